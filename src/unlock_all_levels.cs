/*
 * Writes progress 11 to each listed stage key and a total score of 300. That passes any button
 * check whose level number is 11 or less, and any stage lock that needs up to 300.
 */
using UnityEngine;

public class unlock_all_levels : MonoBehaviour {

	// Use this for initialization
	void Start () {		
		
		PlayerPrefs.SetInt("mahogany",11);
		PlayerPrefs.SetInt("beech",11);
		PlayerPrefs.SetInt("birch",11);
		PlayerPrefs.SetInt("pine",11);
		PlayerPrefs.SetInt("teak",11);
		PlayerPrefs.SetInt("cherry",11);
		PlayerPrefs.SetInt("chestnut",11);
		PlayerPrefs.SetInt("maple",11);
		PlayerPrefs.SetInt("oak",11);
		PlayerPrefs.SetInt("walnut",11);
		PlayerPrefs.SetInt("totalScore",300);
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
