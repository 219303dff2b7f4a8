using UnityEngine;

public class rotationTest : MonoBehaviour {

	public GameObject myCube;
	// Use this for initialization
	void Start () {
		// Rotates by a quarter turn on x over one second.
		iTween.RotateBy(myCube,iTween.Hash("x",.25,"time",1.0f));
	}
	
	// Update is called once per frame
	void Update () {
	}
}
