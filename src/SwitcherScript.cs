/*
 * Moves a pair of linked switchers, one up and one down. A switchMe call on an Up switcher first
 * checks that nothing sits above its partner. It then raises the activeEvents counter, starts
 * switchState to move this block one unit and calls switchMe on the partner. Each block flips its
 * state only when its move ends, then lowers the counter and clears isMoving on the cubes.
 * iTweenSwitchState is a tween-based version that moves to a fixed height of 0.5 or -0.5.
 */
using UnityEngine;
using System.Collections;

public class SwitcherScript : MonoBehaviour {
	
	/// <summary>
	/// Expected to be "Up" or "Down"; TouchControls only calls switchMe on a switcher that is Up.
	/// </summary>
	public string state;
	private string myTempState;
	public GameObject otherSwitcher;
	public GameObject mainScript;
	private GameObject[] cubes;
	private Vector3 myDestination;
	public AudioClip switchSound;
	public bool enabled = true;
	
	// Use this for initialization
	void Start () {
		cubes = GameObject.FindGameObjectsWithTag("ActiveCubes");
		mainScript = GameObject.Find("level_base");
	}
	
	public void switchMe() {
		if(checkIfAllowed()) {
			mainScript.GetComponent<stopInput>().activeEvents++;
			StartCoroutine(switchState());
			
			// switchState only writes state after its loop, so this test still sees the old value.
			// When the partner is Down, its own switchMe call does not call back here.
			if(state == "Up") {
				GetComponent<AudioSource>().PlayOneShot(switchSound, 1.0f);
				otherSwitcher.GetComponent<SwitcherScript>().switchMe();
			}
		}
	}
	
	private void iTweenSwitchState() {
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = true;
		}
		enabled = false;
		if(state == "Down") {
			myDestination = new Vector3(transform.localPosition.x, .5f, transform.localPosition.z);
			myTempState = "Up";
			iTween.MoveTo(gameObject, iTween.Hash("position", 
			myDestination, "time", .2, "easeType", "easeInOutQuad", "oncomplete", "iTweenSwitchStateComplete"));
		}
		if(state == "Up") {
			myDestination = new Vector3(transform.localPosition.x, -.5f, transform.localPosition.z);
			myTempState = "Down";
			iTween.MoveTo(gameObject, iTween.Hash("position", 
			myDestination, "time", .2, "easeType", "easeInOutQuad", "oncomplete", "iTweenSwitchStateComplete"));
		}
	}
	
	private void iTweenSwitchStateComplete() {
		state = myTempState;
		enabled = true;
		mainScript.GetComponent<stopInput>().activeEvents--;
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = false;
		}
	}
	
	IEnumerator switchState () {
		// Looks up ActiveCubes again instead of using the field, and the same local array is
		// cleared at the end.
		GameObject[] cubes = GameObject.FindGameObjectsWithTag("ActiveCubes");
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = true;
		}
		enabled = false;
		if(state == "Down") {
			// Steps exactly one unit up or down from where the block is now.
			myDestination = new Vector3(transform.localPosition.x, transform.localPosition.y + 1f, transform.localPosition.z);
			myTempState = "Up";
		}
		if(state == "Up") {
			myDestination = new Vector3(transform.localPosition.x, transform.localPosition.y - 1f, transform.localPosition.z);
			myTempState = "Down";
		}
        float t = 0.0f;
		// Same easing as the slider: once t reaches 1, the Lerp lands exactly on the target.
		while (t < 1.0f) {
            t += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, myDestination, t);
            yield return 0;
        }
		state = myTempState;
		enabled = true;
		mainScript.GetComponent<stopInput>().activeEvents--;
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = false;
		}
    }
	
	bool checkIfAllowed() {
		// Anything within 2 units above the partner blocks the switch. The ray has no layer mask,
		// so any collider counts.
		if(Physics.Raycast(otherSwitcher.transform.position, Vector3.up, 2)) {
			Social.ReportProgress("ACHIEVEMENT_ID_SWITCH_BLOCKED", 100, (bool success) => {
			return;
			});
			return false;
		} else {
			return true;
		}
	}
}
