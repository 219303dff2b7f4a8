/*
 * Keeps the global audio volume in step with the audioOff setting on every frame.
 */
using UnityEngine;

public class Start_Audio_Check : MonoBehaviour {
	
	void Start() {

	}
	
	void Update () {
		if(PlayerPrefs.GetInt("audioOff") == 1) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
	}
}
