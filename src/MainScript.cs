/*
 * An empty component, attached to objects as a marker.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {

}
