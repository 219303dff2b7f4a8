/*
 * Keeps the display from sleeping and quits on Escape, which is Android's back key. On click, it
 * fades the Fade object in over one second and then loads the level-select menu.
 */
using UnityEngine;
using GooglePlayGames;

public class startScreen : MonoBehaviour {

	public GameObject myFader;
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Signs in to Play Games, so achievements can be shown and reported.
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
		});
	}
	
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
	void OnClick ()
	{
		myFader=GameObject.Find("Fade");
		print(myFader);
		TweenAlpha myFade=TweenAlpha.Begin(myFader,1,1);		
		// The scene loads only from the tween's finish event, after the fade completes.
		EventDelegate.Add(myFade.onFinished,loadLevel);
	}
	
	void loadLevel()
	{
		Application.LoadLevel("menu_level_select");
	}
	
}
