/*
 * On click, shows the pressed sprite and then loads the level-select menu scene straight away.
 */
using UnityEngine;

public class levelSelect_btn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick ()
	{
		gameObject.GetComponent<UISprite>().spriteName="btn_level_select_pressed";
		Application.LoadLevel("menu_level_select");

	}

}
