/*
 * Holds public counters for rolling cubes and active events, plus an input-allowed flag.
 */
using UnityEngine;

public class stopInput : MonoBehaviour {

	public int rollingCubes=0;
	public int activeEvents=0;
	public bool inputAllowed;

}
