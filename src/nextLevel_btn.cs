/*
 * Shows the pressed sprite and loads the next scene by build index.
 */
using UnityEngine;

public class nextLevel_btn : MonoBehaviour {

	void OnClick() {
		gameObject.GetComponent<UISprite>().spriteName="btn_next_level_pressed";
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
