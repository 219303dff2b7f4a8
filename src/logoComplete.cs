/*
 * Loads the menu_start scene whenever onLogoComplete is called.
 */
using UnityEngine;

public class logoComplete : MonoBehaviour {

	public void onLogoComplete () {
		Application.LoadLevel("menu_start");
	}	
}
