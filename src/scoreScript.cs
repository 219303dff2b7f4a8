/*
 * Hides the medals above the given score: 1 leaves only medal1, 2 hides medal3, and other values
 * hide nothing.
 */
using UnityEngine;

public class scoreScript : MonoBehaviour {

	public GameObject medal1_go;
	public GameObject medal2_go;
	public GameObject medal3_go;
	public GameObject movesText;
	
	public void medalCheck (int score) {
		if (score==1)
		{
			medal2_go.SetActive(false);
			medal3_go.SetActive(false);
		}
		
		if (score==2)
		{
			medal3_go.SetActive(false);
		}
	}
}
