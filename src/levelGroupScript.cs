/*
 * Sums the saved scores of a stage's level buttons, shows the sum out of 30, refreshes the global
 * total, and reports achievements once the stage is full.
 */
using UnityEngine;
using GooglePlayGames;
public class levelGroupScript : MonoBehaviour {

	public string stageAchievement;
	public string stageGroupAchievement;
	public GameObject[] levels;
	public bool[] levelsUnlocked;
	public  btn_levelSelect[]  levelScores;
	public UILabel levelScoreLabel;
	public totalScore scoreCounter;
	public int stageScore;
	public int stageComplete;
	public string stageName;

	// Use this for initialization
	void Start () {
		
		stageComplete=PlayerPrefs.GetInt(stageName);
		// Each button's Awake has already set myLevelScore, because Unity runs Awake before any
		// Start.
		for (int i =0;i<=levelScores.Length-1;i++)
		{
			stageScore+=levelScores[i].myLevelScore;
		}
		
		levelScoreLabel.text=stageScore+"/30";

		scoreCounter.updateTotal();
		if (stageScore==30)
		{
			Social.ReportProgress(stageAchievement, 100, (bool success) => {

			});
			// The stage key marks the stage as complete, so the group achievement goes up once per
			// stage and not on every visit.
			if (stageComplete==0)
			{
				print(stageName);
				PlayerPrefs.SetInt(stageName,1);
				PlayGamesPlatform.Instance.IncrementAchievement( stageGroupAchievement, 1, (bool success) => {
				});
			}
		}

	}
	

}
