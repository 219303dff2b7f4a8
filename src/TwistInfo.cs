/*
 * Attaches a public, inspector-editable twist direction string to a GameObject.
 */
using UnityEngine;

public class TwistInfo : MonoBehaviour {
	public string twistDir;
}
