/*
 * Slides a slider block along the floor until it is next to another cube. slideMe casts a ray and
 * works out how many whole units are free. iTweenMove then starts a 0.2 s move, and completeTween
 * ends it. While a slide runs, the stopInput.activeEvents counter on level_base stays raised and
 * every ActiveCubes cube has isMoving set, so no other input is taken. CoDoSlide is a
 * frame-by-frame version of the same move; it lowers the counter but never raises it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SliderScript : MonoBehaviour {

	public string directionString;
	public string position;
	private float distance;
	public GameObject mainScript;
	public bool enabled = true;
	private GameObject[] cubes;
	public AudioClip sliderSound;

	// Use this for initialization
	void Start () {
		cubes = GameObject.FindGameObjectsWithTag("ActiveCubes");
		mainScript = GameObject.Find("level_base");
	}
	
	public void slideMe(string slideDir, Vector3 direction) {
		
		RaycastHit hit;
		// Only colliders on layer 10 are hit, up to 20 units away.
		int layerMask = 1 << 10;
		if(Physics.Raycast(gameObject.transform.position, direction, out hit, 20, layerMask)) {
			if(hit.collider.tag == "StaticCubes" || hit.collider.tag == "ActiveCubes" || 
			hit.collider.tag == "ActiveGoldCubes" || hit.collider.tag == "StaticHiddenCubes") {
				// The ray starts at the slider's centre, so with unit cubes a neighbour 0.5 away
				// gives ceil(0.5)-1 = 0, with no move. A hit 2.5 away gives 2, which leaves the
				// slider touching the obstacle.
				distance = Mathf.Ceil(hit.distance) -1;
				// The counter is raised only when a move actually starts, so it pairs with the one
				// decrement in completeTween.
				if(distance != 0) {
					mainScript.GetComponent<stopInput>().activeEvents++;
					iTweenMove(slideDir);
				}
			}
		}
	}
	
	/// <summary>
	/// Only the exact names Right, Left, Back and Forward start a tween. Each tween adds distance
	/// on one axis and calls completeTween when it ends.
	/// </summary>
	public void iTweenMove(string direction) {
		GetComponent<AudioSource>().PlayOneShot(sliderSound, 1.0f);
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = true;
		}
		if(direction == "Right") {
		
			iTween.MoveTo(gameObject, iTween.Hash("position",
			new Vector3(transform.localPosition.x + distance, transform.localPosition.y, transform.localPosition.z),
			"time", .2, "easeType", "easeInOutQuad", "oncomplete", "completeTween"));
			
		}
		
		if(direction == "Left") {
		
			iTween.MoveTo(gameObject, iTween.Hash("position",
			new Vector3(transform.localPosition.x - distance, transform.localPosition.y, transform.localPosition.z),
			"time", .2, "easeType", "easeInOutQuad", "oncomplete", "completeTween"));
			
		}
		
		if(direction == "Back") {
		
			iTween.MoveTo(gameObject, iTween.Hash("position",
			new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - distance),
			"time", .2, "easeType", "easeInOutQuad", "oncomplete", "completeTween"));
			
		}
		
		if(direction == "Forward") {
		
			iTween.MoveTo(gameObject, iTween.Hash("position",
			new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + distance),
			"time", .2, "easeType", "easeInOutQuad", "oncomplete", "completeTween"));
			
		}
		
		
		
	}
	
	/// <summary>
	/// Undoes what slideMe and iTweenMove set up: it lowers the counter and clears isMoving so
	/// input resumes.
	/// </summary>
	public void completeTween() {
		enabled = true;
		mainScript.GetComponent<stopInput>().activeEvents--;
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = false;
		}
	}
	
	
	/// <summary>
	/// Lerps toward the target with t growing by the frame time. The start point moves each frame,
	/// so the block eases in and lands exactly on the target once t reaches 1.
	/// </summary>
	IEnumerator CoDoSlide (string direction) {
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = true;
		}
		
        float t = 0.0f;
		
		enabled = false;
		
		// If the direction matches none of the four names, the target stays at the local origin.
		Vector3 myDestination = new Vector3(0,0,0);
		
		if(direction == "Right") {
			myDestination = new Vector3(transform.localPosition.x + distance, transform.localPosition.y, transform.localPosition.z);
		}
		
		if(direction == "Left") {
			myDestination = new Vector3(transform.localPosition.x - distance, transform.localPosition.y, transform.localPosition.z);
		}
		
		if(direction == "Back") {
			myDestination = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - distance);
		}
		
		if(direction == "Forward") {
			myDestination = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + distance);
		}
		
 		while (t < 1.0f) {
            t += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, myDestination, t);
            yield return 0;
        }
		
		// Lowers the counter, so whoever calls doSlide must already have raised it.
		mainScript.GetComponent<stopInput>().activeEvents--;
		enabled = true;
		foreach(GameObject cube in cubes) {
			cube.GetComponent<CubeScript>().isMoving = false;
		}
    }
   
    public void doSlide (string direction) {
        StartCoroutine(CoDoSlide(direction));
    }
}
