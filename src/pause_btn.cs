/*
 * Toggles a pause popup. The first click turns the controls off and adds the popup under UIRoot;
 * the next click turns the controls back on and destroys the stored popup instance.
 */
using UnityEngine;

public class pause_btn : MonoBehaviour {
	
	public GameObject pausePopUp;
	public GameObject UIRoot;
	public GameObject mainScript;
	public GameObject controlsScript;
	private GameObject newPausePopUp;
	private bool isActive;
	private int moves;
	private int bestMoves;

	void OnClick () 
	{
		if (!isActive)
		{
			isActive=true;
			controlsScript.SetActive(false);
			newPausePopUp=NGUITools.AddChild(UIRoot,pausePopUp);
		}
		else 
		{
			isActive=false;
			controlsScript.SetActive(true);
			Destroy(newPausePopUp);
		}
		
	}
}
