/*
 * Holds a direction string for shifter blocks; this file has no logic of its own.
 */
using UnityEngine;

public class ShifterScript : MonoBehaviour {
	
	public string moveDir;
	
}
