/*
 * Sets the isRetry flag, shows the pressed sprite, then reloads the current scene by index.
 */
using UnityEngine;

public class replayLevel_btn : MonoBehaviour {

	void OnClick ()
	{
		gameObject.GetComponent<UISprite>().spriteName="btn_replay_level_pressed";
		PlayerPrefs.SetInt("isRetry",1);
		Application.LoadLevel(Application.loadedLevel);
	}
}
