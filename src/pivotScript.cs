using UnityEngine;

public class pivotScript : MonoBehaviour {

	private Color gizmoColor;
	private float Radius;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
