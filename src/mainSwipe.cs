/*
 * Runs the stage carousel on the level-select screen. Awake places the container at the saved
 * stage. Start fades that stage's background in and, after 0.2 s, turns on only the neighbouring
 * stages. Update polls touches: a quick horizontal swipe tweens the container by 2000 units,
 * crossfades the backgrounds and saves the new ActiveStage. It also turns swiping off until the
 * tween's finish message calls enableSwipe, which turns input back on and refreshes which stages
 * are active. Each frame, Update also applies the audio flag and handles the back key.
 */
using UnityEngine;
using System.Collections;

public class mainSwipe : MonoBehaviour {

	public GameObject[] backgrounds;		
	public GameObject[] stages;
	public GameObject fingerTut;
	public GameObject menu_tut;
	public GameObject levelMenuContainer;

	private Vector2 fingerStartPos = Vector2.zero;   
	/// <summary>
	/// Container x for stage 0; each later stage sits 2000 units further left.
	/// </summary>
	private float basePosition = -2000.0f;
	private bool swipeEnabled=true;
	private float fingerStartTime;
	private int stageInt;
	/// <summary>
	/// A touch counts as a swipe only if it travels more than 50 pixels in under half a second.
	/// </summary>
	private float minSwipeDist = 50.0f;
	private float maxSwipeTime = 0.5f;
	private bool isSwipe = false;

	/// <summary>
	/// Called by name through the tween's callWhenFinished, once the carousel slide ends.
	/// </summary>
	void enableSwipe()
	{
		swipeEnabled=true;
		enableStages();
	}

	void Awake () {
		if (PlayerPrefs.GetInt ("levelSelectTutNew")==1)
		{
			fingerTut.SetActive(false);
		}
		stageInt=PlayerPrefs.GetInt("ActiveStage");
		print (stageInt);
		// Stage is capped at 10; for example, stage 3 gives x = -2000 - 6000 = -8000.
		if (stageInt>10)
		{
			stageInt=10;
		}
		print (stageInt);
		var pos=basePosition-(2000*stageInt);
		levelMenuContainer.transform.localPosition=new Vector3(pos,0,0);
	}

	void Start ()
	{
		// backgrounds needs an entry for every reachable stage index, 0 through 10.
		TweenAlpha.Begin(backgrounds[stageInt],1,1);

		StartCoroutine(waitEnable());
	}

	IEnumerator waitEnable()
	{
		yield return new WaitForSeconds(.2f);
		enableStages();
	}

	void enableStages ()
	{
		for (int i=0;i<stages.Length;i++)
		{
			// Keeps only the current stage and its two neighbours active; at stage 0 that is
			// indexes 0 and 1.
			if (i>=stageInt-1 && i <=stageInt+1)
			{
				stages[i].SetActive(true);
			}
			else
			{
				stages[i].SetActive(false);
			}
		}
	}

	void Update () {

		// Shows the finger hint once the total score reaches 25, unless the hint flag is already
		// set; this check runs every frame.
		if (PlayerPrefs.GetInt("levelSelectTutNew")==0 && PlayerPrefs.GetInt("totalScore")>=25)
		{
			fingerTut.SetActive(true);
		}

		if (PlayerPrefs.GetInt ("audioOff")==1)
		{
			AudioListener.volume=0.0f;
		}
		else
		{
			AudioListener.volume=1.0f;
		}

		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("menu_start");
		}
	
		if (swipeEnabled)
		{
			if(Input.touchCount > 0) 
			{
				// All touches share one start time and position, so with several fingers the last
				// Began touch sets them.
				foreach ( Touch touch in Input.touches ) {
					switch ( touch.phase ) {
						case TouchPhase.Began :
					    	// this is a new touch
					 		isSwipe = true;
					     	fingerStartTime = Time.time;
					     	fingerStartPos = touch.position;
					      break;
					
					    case TouchPhase.Canceled :
					    	// Ignore the touch
					      isSwipe = false;
					      break;
					
					    case TouchPhase.Ended :
					     
					      // For example, lifting 0.3 s and 120 px after the start counts as a
					      // swipe; 0.6 s or 40 px does not.
					      float gestureTime = Time.time - fingerStartTime;
					      float gestureDist = (touch.position - fingerStartPos).magnitude;
					
					      if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
					        Vector2 direction = touch.position - fingerStartPos;
					        Vector2 swipeType = Vector2.zero;
					
					        // Vertical swipes are classified here but nothing below acts on them.
					        if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
					          // the swipe is horizontal:
					          swipeType = Vector2.right * Mathf.Sign(direction.x);
					        }else{
					          // the swipe is vertical:
					          swipeType = Vector2.up * Mathf.Sign(direction.y);
					        }
					
					        if(swipeType.x != 0.0f){
								var containerPos=levelMenuContainer.transform.localPosition.x;
					          	if(swipeType.x > 0.0f)
					          	{
									// A right swipe goes to the previous stage, and only while x
									// is left of stage 0's position.
									if (levelMenuContainer.transform.localPosition.x<basePosition)
									{
										var travelTo=containerPos+2000f;
										// Blocks any new swipe until the finish message reaches
										// enableSwipe, so stageInt and the container stay in step.
										swipeEnabled=false;
										TweenPosition myTweener=TweenPosition.Begin(levelMenuContainer, 0.5f, new Vector3(travelTo, 0, 0));
										myTweener.method=UITweener.Method.EaseOut;
										myTweener.eventReceiver=gameObject;
										myTweener.callWhenFinished="enableSwipe";
										// The stage is saved and the backgrounds are swapped
										// before stageInt changes, so the old index fades out.
										PlayerPrefs.SetInt("ActiveStage",stageInt-1);
										TweenAlpha.Begin(backgrounds[stageInt],1,0);
										TweenAlpha.Begin(backgrounds[stageInt-1],1,1);
										stageInt-=1;
									}
					          	}

					          	if(swipeType.x < 0.0f)
					          	{
									// A left swipe goes to the next stage while x is right of
									// -22000, which is stage 10's position: -2000 - 2000 × 10.
									if (levelMenuContainer.transform.localPosition.x>-22000f)
									{
										print (containerPos);
										var travelTo= containerPos-2000f;
										swipeEnabled=false;
										print (travelTo);
										TweenPosition myTweener=TweenPosition.Begin(levelMenuContainer, 0.5f, new Vector3(travelTo, 0, 0));
										myTweener.method=UITweener.Method.EaseOut;
										myTweener.eventReceiver=gameObject;
										myTweener.callWhenFinished="enableSwipe";
										PlayerPrefs.SetInt("ActiveStage",stageInt+1);
										TweenAlpha.Begin(backgrounds[stageInt],1,0);
										TweenAlpha.Begin(backgrounds[stageInt+1],1,1);
										stageInt+=1;
									}
					          	}
					        }
					      }
					      break;
					}
				}
			}	
		}
	}
}
