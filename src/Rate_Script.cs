/*
 * Counts scene starts in PlayCount and shows the rating popup when the count equals rateFreq,
 * unless rateInactive is set. The count wraps to 0 at 13. For example, with rateFreq 5 the popup
 * opens on the start where the stored count is 5.
 */
using UnityEngine;

public class Rate_Script : MonoBehaviour {

	public int playCount;
	private GameObject newRatePopUp;
	
	public GameObject ratePopUp;
	public GameObject UIRoot;
	
	public int rateFreq;

	// Use this for initialization
	void Start () {
		playCount = PlayerPrefs.GetInt("PlayCount");
		print (playCount);
		if(PlayerPrefs.GetInt("rateInactive") == 0) {
			if(playCount == rateFreq) {
				newRatePopUp = NGUITools.AddChild(UIRoot, ratePopUp);
			}
			playCount++;
			PlayerPrefs.SetInt("PlayCount", playCount);
			if(playCount == 13) {
				PlayerPrefs.SetInt("PlayCount", 0);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
