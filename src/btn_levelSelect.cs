/*
 * A level button that unlocks itself when the stage's saved progress reaches its level number,
 * shows one medal object per saved point, and on click fades in the Fade object before loading its
 * scene.
 */
using UnityEngine;

public class btn_levelSelect : MonoBehaviour {
	public string myLevel;
	public int myLevelNum;
	public string myStageName;
	public int myLevelScore;
	public GameObject[] score;
	private GameObject myFader;
	public Transform buttonBG;
	void Awake ()
	{
		buttonBG=transform.Find("button_bg");
		
		// For example, progress 3 with myLevelNum 2 unlocks; a missing key reads 0, so the
		// collider stays as the scene set it.
		if (PlayerPrefs.GetInt(myStageName)>=myLevelNum)
		{
			gameObject.GetComponent<Collider>().enabled=true;
			GameObject levelName=transform.FindChild("Level Name").gameObject;
			levelName.GetComponent<UILabel>().color=Color.white;
			myLevelScore=PlayerPrefs.GetInt(myLevel);
			// The saved score must not be larger than score.Length, or the indexing throws.
			for (int n=0;n<PlayerPrefs.GetInt(myLevel);n++)
			{
				score[n].SetActive(true);
			}
		}
	}	
	void OnClick()
	{
		buttonBG.gameObject.GetComponent<UISprite>().spriteName="whiteSquare";
		myFader=GameObject.Find("Fade");
		TweenAlpha myFade=TweenAlpha.Begin(myFader,.5f,1);
		
		// The scene loads only when the half-second alpha tween finishes.
		EventDelegate.Add(myFade.onFinished,loadLevel);
	}
	
	void loadLevel()
	{
		Application.LoadLevel(myLevel);
	}
}
