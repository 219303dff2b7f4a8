using UnityEngine;

public class animtest_script : MonoBehaviour {

	
	public GameObject myslider;
	// Use this for initialization
	void Start () {
		// Moves 2 units on x over three seconds.
		iTween.MoveBy(gameObject,iTween.Hash("x",2,"time",3,"easeType","linear"));
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
}
