/*
 * Runs a full-screen GUITexture fade. While the scene starts, each frame eases it toward clear,
 * and it turns itself off once nearly transparent. After four seconds the coroutine switches it to
 * easing toward black, and once it is nearly opaque scene index 1 loads.
 */
using UnityEngine;
using System.Collections;

public class screenFade : MonoBehaviour {
	
	public float fadeSpeed=1.5f;
	private bool sceneStarting = true;
	private bool endingScene = false;
	
	void Awake ()
	{
		
	// The inset is centred on the object and sized to the whole screen.
	GetComponent<GUITexture>().pixelInset = new Rect(-Screen.width/2,-Screen.height/2, Screen.width, Screen.height);
	StartCoroutine("fadeOut");	
	}
	
	void Update () 
	{
		if(sceneStarting)
			StartScene();
		
		if(endingScene)
			EndScene();
	}
	void FadeToClear()
	{
		
		// Lerping by fadeSpeed × deltaTime only approaches the target and never lands on it, which
		// is why 0.05 and 0.95 serve as the cut-off points.
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	
	void FadeToBlack ()
	{
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, fadeSpeed * Time.deltaTime);
	}
	void StartScene()
	{
		
		FadeToClear();
		
		if(GetComponent<GUITexture>().color.a <= 0.05f)
		{
			
			GetComponent<GUITexture>().color = Color.clear;
			GetComponent<GUITexture>().enabled = false;
			sceneStarting = false;
			
		}
	}
	
	IEnumerator fadeOut()
	{
		
		yield return new WaitForSeconds(4.0f);
		
		endingScene = true;

	}
	
    public void EndScene()
	{
		print ("fadingout");
        // Make sure the texture is on screen
        GetComponent<GUITexture>().enabled = true;
		
		FadeToBlack();
		
		if(GetComponent<GUITexture>().color.a >= 0.95f)
		{			
			Application.LoadLevel(1);	
		}
	}
}
