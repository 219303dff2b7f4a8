/*
 * Closes the popup, stops future rating prompts, then opens the store page.
 */
using UnityEngine;

public class Rate_btn : MonoBehaviour {
	
	public GameObject ratePopUp;
	
	void OnClick() {
		Destroy(ratePopUp);
		PlayerPrefs.SetInt("rateInactive", 1);
		Application.OpenURL ("market://details?id=com.WelmetroGames.CubixChallenge");
	}
}
