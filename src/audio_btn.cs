/*
 * Toggles a saved audio-off flag in PlayerPrefs and swaps the button sprite to match, while Start
 * applies the saved flag to the global listener volume.
 */
using UnityEngine;

public class audio_btn : MonoBehaviour {

	void OnClick () {
	
		// A missing key reads as 0, so audio counts as on; a click only stores the flag, and the
		// volume follows when this Start or mainSwipe's Update reads it.
		if (PlayerPrefs.GetInt("audioOff")==0)
		{
			gameObject.GetComponent<UISprite>().spriteName="btn_audio_off";
			PlayerPrefs.SetInt("audioOff",1);
		}
		else
		{
			gameObject.GetComponent<UISprite>().spriteName="btn_audio_on";
			PlayerPrefs.SetInt("audioOff",0);
		}
	
	}
	// Use this for initialization
	void Start () {
		
		if (PlayerPrefs.GetInt("audioOff")==1)
		{
			gameObject.GetComponent<UISprite>().spriteName="btn_audio_off";
			AudioListener.volume=0.0f;
		}
		else
		{
			gameObject.GetComponent<UISprite>().spriteName="btn_audio_on";
			AudioListener.volume=1.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
