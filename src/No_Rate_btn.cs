using UnityEngine;

public class No_Rate_btn : MonoBehaviour {
	
	public GameObject ratePopUp;
	
	/// <summary>
	/// Setting rateInactive stops Rate_Script from ever showing the prompt again.
	/// </summary>
	void OnClick() {
		//Set it not to be displayed again
		PlayerPrefs.SetInt("rateInactive", 1);
		Destroy(ratePopUp);
	}
}
