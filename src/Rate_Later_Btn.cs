/*
 * Resets the play counter and closes the rating popup.
 */
using UnityEngine;

public class Rate_Later_Btn : MonoBehaviour {
	
	public GameObject ratePopUp;
	
	void OnClick() {
		PlayerPrefs.SetInt("PlayCount", 0);
		Destroy(ratePopUp);
	}	
}
