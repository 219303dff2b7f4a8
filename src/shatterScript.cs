/*
 * When an object named cube_slider enters the trigger, tweens this object up to y 10.
 */
using UnityEngine;

public class shatterScript : MonoBehaviour {

	
	void OnTriggerEnter (Collider other) 
	{
		print(other.gameObject.name);
		if (other.gameObject.name=="cube_slider")
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",10,"time",.75));
		}
	}
}
