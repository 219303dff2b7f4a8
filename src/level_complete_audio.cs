using UnityEngine;

public class level_complete_audio : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioSource fireworks=GetComponent<AudioSource>();
		// Starts the sound three seconds after the scene loads.
		fireworks.PlayDelayed(3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
