/*
 * Tags a GameObject with a public, inspector-editable side colour string.
 */
using UnityEngine;

public class sideScript : MonoBehaviour {

	public string sideColor;
}
