/*
 * Shows the Play Games achievements list, but only while the player is signed in. Update greys the
 * sprite and sets buttonEnabled every frame from the sign-in state. A click counts the visit in
 * PlayerPrefs and raises an achievement before opening the list.
 */
using UnityEngine;
using GooglePlayGames;

public class Show_Achievements_btn : MonoBehaviour {

	public bool buttonEnabled;
	
	public int checkedAchievements;
	// Use this for initialization
	void Start () {
		checkedAchievements = PlayerPrefs.GetInt("checkedAchievements");
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayGamesPlatform.Instance.IsAuthenticated()) {
			gameObject.GetComponent<UISprite>().color = Color.white;
			buttonEnabled = true;
		} else {
			gameObject.GetComponent<UISprite>().color = Color.grey;
			buttonEnabled = false;
		}
	}
	
	void OnClick() {
		// buttonEnabled is refreshed every frame, so a click only works during the frames when the
		// player is signed in.
		if(buttonEnabled) {
			checkedAchievements++;
			PlayerPrefs.SetInt("checkedAchievements", checkedAchievements);
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_CHECK_ACHIEVEMENTS", 1, (bool success) => {
				return;
			});
			Social.ShowAchievementsUI();
		}
	}
}
