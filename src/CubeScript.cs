using UnityEngine;
using System.Collections;

/// <summary>
/// A play cube. A swipe rolls it one cell over its bottom edge, turning its "cubeRotation" child a
/// quarter turn so that the face which looked the roll's way ends facing down. While it rolls,
/// isMoving is set and stopInput.rollingCubes counts it.
/// </summary>
public class CubeScript : MonoBehaviour {

	public bool isMoving;
	public GameObject teleportDestination;
	private GameObject mainScript;
	private Transform cubeRotation;

	// Use this for initialization
	void Start () {
		mainScript = GameObject.Find("level_base");
		cubeRotation = transform.Find("cubeRotation");
	}
	
	public void swipeRightFunc() {
		roll(Vector3.right, Vector3.back);
	}
	
	public void swipeLeftFunc() {
		roll(Vector3.left, Vector3.forward);
	}
	
	// Screen up maps to Forward and screen down to Back.
	public void swipeUpFunc() {
		roll(Vector3.forward, Vector3.right);
	}
	
	public void swipeDownFunc() {
		roll(Vector3.back, Vector3.left);
	}
	
	void roll(Vector3 direction, Vector3 axis) {
		RaycastHit hit;
		// A cube on layer 10 within one unit, such as a wall, stops the roll.
		int layerMask = 1 << 10;
		if(isMoving || Physics.Raycast(transform.localPosition, direction, out hit, 1, layerMask)) {
			return;
		}
		isMoving = true;
		teleportDestination = null;
		stopInput input = mainScript.GetComponent<stopInput>();
		// Every cube of a group gets the same swipe in one frame, so the first to start counts it.
		if(input.rollingCubes == 0) {
			LevelScript level = mainScript.GetComponent<LevelScript>();
			level.moves++;
			level.rolls.GetComponent<UILabel>().text = level.moves.ToString();
		}
		input.rollingCubes++;
		StartCoroutine(CoRoll(direction, axis));
	}
	
	IEnumerator CoRoll(Vector3 direction, Vector3 axis) {
		Vector3 start = transform.localPosition;
		Quaternion startRotation = cubeRotation.localRotation;
		Vector3 pivot = start + (direction - Vector3.up) * .5f;
		float angle = 0.0f;
		// A fifth of a second a roll.
		while (angle < 90) {
			angle += 90 * Time.deltaTime / .2f;
			if(angle > 90) {
				angle = 90;
			}
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			transform.localPosition = pivot + turn * (start - pivot);
			cubeRotation.localRotation = turn * startRotation;
			yield return 0;
		}
		transform.localPosition = start + direction;
		
		// One frame lets a teleport pad under the cube report it.
		yield return 0;
		if(teleportDestination != null && !teleportDestination.GetComponent<teleportScript>().occupied) {
			Vector3 port = teleportDestination.transform.position;
			transform.localPosition = new Vector3(port.x, transform.localPosition.y, port.z);
		}
		teleportDestination = null;
		isMoving = false;
		mainScript.GetComponent<stopInput>().rollingCubes--;
	}
}
