/*
 * Each frame, shows the saved total score against the score needed, capped at that amount, and
 * hides this lock once it is reached; for example, 40 against 25 shows 25/25.
 */
using UnityEngine;

public class stageLock : MonoBehaviour {
	public UILabel stageScoreLabel;
	public totalScore scoreHolder;
	public int scoreNeeded;
	private int scoreAchieved;
	public GameObject levelSelectGroup;
	public int groupNum;
	
	// Update is called once per frame
	void Update () {
		scoreAchieved=PlayerPrefs.GetInt("totalScore");
		if (scoreAchieved>scoreNeeded)
		{
			scoreAchieved=scoreNeeded;
		}
		stageScoreLabel.text=scoreAchieved+"/"+scoreNeeded;
		
		if (scoreAchieved>=scoreNeeded)
		{
			gameObject.SetActive(false);
		}
		
	
	
	}


}
