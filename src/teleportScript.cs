/*
 * A trigger pad that points entering play cubes at its paired pad and records whether something is
 * inside it.
 */
using UnityEngine;

public class teleportScript : MonoBehaviour {

	public GameObject sisterPort;
	public GameObject teleportEffect;
	public bool occupied=false;

	void OnTriggerEnter (Collider other)
	{
		if (other.name=="cube_play" ||other.name=="cube_play_gold")
		{
			other.GetComponent<CubeScript>().teleportDestination=sisterPort;
		}
		// Set for any collider that enters, not only play cubes.
		occupied=true;

	}
	
	void OnTriggerExit (Collider other)
	{
		occupied=false;
	}
}
