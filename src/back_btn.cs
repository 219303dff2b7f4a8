/*
 * Clicking this NGUI button returns to the menu_start scene.
 */
using UnityEngine;

public class back_btn : MonoBehaviour {
	
	void OnClick ()
	{
		Application.LoadLevel("menu_start");
	}
}
