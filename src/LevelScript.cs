/*
 * Runs one level: its phases, its medal score and its end. Start clears the retry flag, fills in
 * the level label and collects the cubes tagged ActiveCubes and ActiveGoldCubes. TriggerScript
 * calls checkPhase when a phase has no triggers left to cover. Before the last phase, checkPhase
 * advances currentPhase and nextPhase recolours every collected cube. On the last phase,
 * levelComplete saves progress, works out a 1 to 3 medal score, reports achievements and starts
 * makePopUp. Start must run before nextPhase, since nextPhase walks the cube arrays that Start
 * fills.
 */
using UnityEngine;
using System.Collections;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LevelScript : MonoBehaviour {
	public int levelNumber;
	public int moves;
	public int bestMoves;
	public int maxMoves;
	public int currentPhase;
	public int phases;
	private int gameOvers;
	public int retrys;
	public int isRetry;
	/// <summary>
	/// Holds, for each phase, how many triggers are still uncovered, indexed by phase minus one.
	/// TriggerScript lowers a count when a trigger is covered and raises it when the cube leaves.
	/// </summary>
	public int[] phaseTriggers;
	
	/// <summary>
	/// Indexed by currentPhase minus one in nextPhase, so index phases minus one is the highest one
	/// read.
	/// </summary>
	public Color[] phaseColor;
	public Material[] phaseMaterials;
	public GameObject mainScript;
	//Level naming information
	public int myLevelNum;
	public string myStageName;

	//From Google Play services
	public string gameOverAchievement = "ACHIEVEMENT_ID_GAME_OVER";
	public string retryAchievement = "ACHIEVEMENT_ID_RETRY";

	public GameObject gameOverPopUp;
	public GameObject levelName;
	private GameObject newGameOverPopUp;
	private Timer timerInst;

	private bool complete;
	private GameObject[] Cubes;
	private GameObject[] GoldCubes;
	public GameObject UIRoot;
	public GameObject LevelComplete_popup;
	public GameObject pauseButton;
	public GameObject restartButton;
	public GameObject rolls;
	private GameObject max;
	private GameObject best;

	private int levelScore;
	
	//Sounds
	public AudioClip levelSuccess;
	public AudioClip phase1;
	public AudioClip phase2;
	public AudioClip phase3;
	public AudioClip gameOverSound;
	
	private bool gameOver;

	/// <summary>
	/// Returns an empty string unchanged, which keeps the [0] index below from throwing. For
	/// example, "dark woods" becomes "Dark woods".
	/// </summary>
	private string CapitalizeFirstLetter(string stringToConvert)
	{
		if (stringToConvert.Length == 0) return stringToConvert;
		var firstLetter = stringToConvert[0].ToString();
		return firstLetter.ToUpper() + stringToConvert.Substring(1);
	}
	
	// Use this for initialization
	void Start () {
		// Only the achievement call depends on this test. The flag is then always reset to 0, so
		// the next load counts as a fresh attempt unless the flag is set again.
		if(PlayerPrefs.GetInt("isRetry") == 1)
		PlayGamesPlatform.Instance.IncrementAchievement(retryAchievement, 1, (bool success) => {
			return;
		});
		PlayerPrefs.SetInt("isRetry",0);
		
		gameOvers = PlayerPrefs.GetInt("GameOvers");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		string t = myStageName.Replace("_" , " ");
		string newName = CapitalizeFirstLetter(t);
		
		// For example, stage "dark_woods" with level 3 shows "Dark woods 3".
		levelName.GetComponent<UILabel>().text = newName + " " + myLevelNum;
		
		Cubes = GameObject.FindGameObjectsWithTag("ActiveCubes");
		GoldCubes = GameObject.FindGameObjectsWithTag("ActiveGoldCubes");
		
		rolls = GameObject.Find("rolls");
		max = GameObject.Find("max");
		best = GameObject.Find("best");
		best.GetComponent<UILabel>().text = bestMoves.ToString();

	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("audioOff") == 1) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.LoadLevel ("menu_level_select");
		}
	}
	
	IEnumerator levelComplete() {
		// For example, with bestMoves 10 the increment happens at 20 or more moves.
		if(moves >= bestMoves*2)
		PlayGamesPlatform.Instance.IncrementAchievement(gameOverAchievement, 1, (bool success) => {
			return;
		});
		yield return new WaitForSeconds(.5f);
		print(moves);
		
		levelScore = 1;
		pauseButton.SetActive(false);
		restartButton.SetActive(false);
		
		//Level Data
		
		if(PlayerPrefs.GetInt(myStageName) <= myLevelNum) {
			PlayerPrefs.SetInt(myStageName, (myLevelNum+1));
		}
		
		// The per-scene medal record only ever goes up, so a worse replay never lowers it.
		if(PlayerPrefs.GetInt(Application.loadedLevelName) < 1) {
			PlayerPrefs.SetInt(Application.loadedLevelName, 1);
		}
		
		// bestMoves/2 is integer division, so Round has no fraction left to round. With bestMoves
		// 7 the limit is 7+3=10: 10 moves earns 2 medals, 7 or fewer earns 3, and 11 stays at 1.
		if(moves <= Mathf.Round(bestMoves+(bestMoves/2))) {
			if(PlayerPrefs.GetInt(Application.loadedLevelName) < 2) {
			PlayerPrefs.SetInt(Application.loadedLevelName, 2);
			}
			levelScore = 2;
		}
		if(moves <= bestMoves) {
			if(PlayerPrefs.GetInt(Application.loadedLevelName) < 3) {
			PlayerPrefs.SetInt(Application.loadedLevelName, 3);
			}
			levelScore = 3;
		}
		
		if(moves < bestMoves)
		Social.ReportProgress("ACHIEVEMENT_ID_UNDER_BEST", 100, (bool success) => {
			return;
		});
		if(moves == bestMoves+1)
		Social.ReportProgress("ACHIEVEMENT_ID_ONE_OVER_BEST", 100, (bool success) => {
			return;
		});

		
		print (levelScore);
		complete = true;
		
		// Turning mainScript off once the level is won leaves the level in its finished state.
		mainScript.SetActive(false);
		
		GetComponent<AudioSource>().PlayOneShot(levelSuccess, 1.0f);
		Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_COMPLETE", 100, (bool success) => {
				return;
			});
		//pop up
		StartCoroutine(makePopUp());
		
	}
	
	IEnumerator makePopUp() {
		yield return new WaitForSeconds(.5f);
		// The popup appears half a second after the success sound, under UIRoot, and shows the
		// score as moves over bestMoves, for example "9/7".
		GameObject newCompletePopup = NGUITools.AddChild(UIRoot, LevelComplete_popup);
		newCompletePopup.GetComponent<scoreScript>()
		.movesText.GetComponent<UILabel>().text = "" + moves + "/" + bestMoves;
		newCompletePopup.GetComponent<scoreScript>().medalCheck(levelScore);
	}
	
	/// <summary>
	/// Branches on the currentPhase field. Reaching the last phase ends the level; any earlier
	/// phase plays its cue and advances.
	/// </summary>
	public void checkPhase(int currPhase) {
		if(currentPhase == phases) {
			complete = true;
			gameOver = true;
			GetComponent<AudioSource>().PlayOneShot(phase3, 1.0f);
			StartCoroutine(levelComplete());
			
		} else {
			
			// Only phases 1 and 2 have their own cue; later non-final phases advance without a
			// sound.
			if(currentPhase == 1) {
				GetComponent<AudioSource>().PlayOneShot(phase1, 1.0f);
			}
			
			if(currentPhase == 2) {
				GetComponent<AudioSource>().PlayOneShot(phase2, 1.0f);
			}
			
			currentPhase++;
			nextPhase();
		}
	}
	
	/// <summary>
	/// Recolours the trigger side, colour strip and point light of every cube to the colours of the
	/// new phase. Each cube must have the cubeRotation/triggerSide children, because Find returns
	/// null when a path is absent.
	/// </summary>
	void nextPhase() {
		foreach(GameObject cube in GoldCubes) {
			Transform activeTriggerColor = cube.transform.Find("cubeRotation/triggerSide");
			Transform colorStrip = cube.transform.Find("cubeRotation/triggerSide/colorStrip");
			Transform light = cube.transform.Find("cubeRotation/triggerSide/Point light");
			
			light.GetComponent<Light>().color = phaseColor[currentPhase - 1];
			activeTriggerColor.GetComponent<Renderer>().material = phaseMaterials[currentPhase - 1];
			colorStrip.GetComponent<Renderer>().material = phaseMaterials[currentPhase - 1];
		}
		foreach(GameObject cube in Cubes) {
			Transform activeTriggerColor = cube.transform.Find("cubeRotation/triggerSide");
			Transform colorStrip = cube.transform.Find("cubeRotation/triggerSide/colorStrip");
			Transform light = cube.transform.Find("cubeRotation/triggerSide/Point light");
			
			light.GetComponent<Light>().color = phaseColor[currentPhase - 1];
			activeTriggerColor.GetComponent<Renderer>().material = phaseMaterials[currentPhase - 1];
			colorStrip.GetComponent<Renderer>().material = phaseMaterials[currentPhase - 1];
		}
	}
	
}
