/*
 * Adds up the stage score of every group, saves the sum as totalScore, and reports the 150 and 300
 * achievements once those totals are reached.
 */
using UnityEngine;

using GooglePlayGames;
public class totalScore : MonoBehaviour {

	public  levelGroupScript[]  stageScores;
	private int stageTotal;

	// Use this for initialization
	void Start () {
	
	}
	
	public void updateTotal () {
		stageTotal=0;
		for (int i=0; i<stageScores.Length;i++)
		{
			stageTotal+=stageScores[i].stageScore;
		}
		PlayerPrefs.SetInt("totalScore",stageTotal);

		// Reports again on every call once the total qualifies; a total of 200 reports only the
		// 150 achievement.
		if (stageTotal>=150)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_150", 100, (bool success) => {
				
			});
		}
		if (stageTotal>=300)
		{
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_300", 100, (bool success) => {
				
			});
		}
	}
}
