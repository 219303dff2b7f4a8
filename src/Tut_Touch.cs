/*
 * A tutorial hint that, after one second, turns on its fade and move tweens and hides itself at
 * the first single-finger touch. On the level select screen it also sets levelSelectTutNew to 1.
 */
using UnityEngine;
using System.Collections;

public class Tut_Touch : MonoBehaviour {
	
	public bool isLevelSelect;
	
	public  bool hasTweens = true;
	
	// Use this for initialization
	void Start () {
		if(hasTweens) {
		   StartCoroutine(startTweens());
		}
	}

	IEnumerator startTweens() {
	    yield return new WaitForSeconds(1);

	    gameObject.GetComponent<TweenAlpha>().enabled = true;
	    gameObject.GetComponent<TweenPosition>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1) {
			if(isLevelSelect == true) {
				PlayerPrefs.SetInt("levelSelectTutNew", 1);
			}
			// Turning the object off also stops this Update, so the flag is written once.
			gameObject.SetActive(false);
		}
	}
}
