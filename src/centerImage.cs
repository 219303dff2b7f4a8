/*
 * On wake, places the GUITexture's 1024-pixel inset relative to the screen centre.
 */
using UnityEngine;

public class centerImage : MonoBehaviour {

	void Awake () {
		GetComponent<GUITexture>().pixelInset = new Rect(Screen.width/2-500,-Screen.height/2+300, 1024, 1024);
	}
}
