using UnityEngine;

public class deletePlayerprefs : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clears every saved key, including progress and the audio setting, each time this loads.
		PlayerPrefs.DeleteAll();
	}
}
