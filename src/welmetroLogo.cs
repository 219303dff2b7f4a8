using UnityEngine;

public class welmetroLogo : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Scales to 1024 by 1024 over one second.
		iTween.ScaleTo(gameObject,iTween.Hash("x",1024,"y",1024,"time",1));
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
