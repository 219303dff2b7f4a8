/*
 * Draws an IMGUI box with a button that clears every PlayerPrefs key.
 */
using UnityEngine;

public class mainmenuScript : MonoBehaviour {

	void OnGUI() {
 		GUI.Box(new Rect(10, 10, 180, 120), "Level Controls");
 		
		if(GUI.Button(new Rect(15, 40, 170, 40), "Reset Prefs")){
			PlayerPrefs.DeleteAll();
		}
	}
}
