/*
 * Turns key, mouse and touch input into moves, but only while the stopInput.activeEvents counter
 * on level_base is 0. Arrow keys move all regular play cubes. A click or touch on an Up Switcher
 * toggles it. When a touch begins, the code records in cubeType and hitCube what was touched. When
 * it ends, a fast, long enough swipe is sorted by its main axis. It then either moves every cube
 * in the touched group through their CubeScript swipe methods or slides the touched slider.
 */
using UnityEngine;

public class TouchControls : MonoBehaviour {
	
	public bool doubleTapEnabled = true;
	public bool pinchEnabled = true;
	
	public float doubleTapTime = .5f;
	
	public float maxSwipeTime = .5f;
	/// <summary>
	/// Compared with the distance between touch positions, which are in screen pixels.
	/// </summary>
	public float minSwipeDist = 80;
	public bool swipeLeft;
	public bool swipeRight;
	public bool swipeUp;
	public bool swipeDown;

	public float defaultFov = 51;
	public float fovSpeed = .5f;
	public GameObject mainCam;

	private GameObject[] cubes;
	private GameObject[] goldCubes;
	private GameObject[] selectedCubes;
	private Vector2 startPos;
	private Vector2 endPos;
	private float swipeDist;
	private float startTime;
	private float endTime;
	private float swipeTime;
	private int tapCount;
	private float xDistance;
	private float yDistance;
	private Vector2 currPinchDistance;
	private Vector2 prevPinchDistance;
	private string cubeType;
	private GameObject hitCube;
	public GameObject mainScript;
	
	public bool controlsEnabled = true;

	// Use this for initialization
	void Start () {
		mainScript = GameObject.Find("level_base");
		cubes = GameObject.FindGameObjectsWithTag("ActiveCubes");
		goldCubes = GameObject.FindGameObjectsWithTag("ActiveGoldCubes");
	}
	
	// Update is called once per frame
	void Update () {
		// Any running slide or switch holds this counter above zero, so all input is ignored until
		// it finishes.
		if(mainScript.GetComponent<stopInput>().activeEvents == 0) {
			
			if(Input.GetKeyDown("up")) {
				// The keyboard always drives the regular cubes, never the gold ones.
				cubeType = "playCube";
				moveCubes("up");
			}
			if(Input.GetKeyDown("down")) {
				cubeType = "playCube";
				moveCubes("down");
			}
			if(Input.GetKeyDown("left")) {
				cubeType = "playCube";
				moveCubes("left");
			}
			if(Input.GetKeyDown("right")) {
				cubeType = "playCube";
				moveCubes("right");
			}
			
			
			//Editor Mouse control
			
			if(Input.GetMouseButtonDown(0)) { 
				Ray ray = mainCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition); 
		        RaycastHit rayhit;
		        if (Physics.Raycast(ray, out rayhit)) { 
		            if
		            (rayhit.collider.name =="Switcher" && 
		            rayhit.collider.gameObject.GetComponent<SwitcherScript>().state == "Up") {
		                rayhit.collider.gameObject.GetComponent<SwitcherScript>().switchMe();
		        	}
		        }
			}
			
			
			
			
			// Only single-finger touches count; with two or more fingers nothing happens.
			if(Input.touchCount == 1) {
		        Touch touch = Input.touches[0];
		        switch (touch.phase)
		        {
		        case TouchPhase.Began:
					// Resets the touch state so that a touch on empty space leaves cubeType empty
					// and the later swipe does nothing.
					cubeType = string.Empty;
					hitCube = null;
					Ray ray = mainCam.GetComponent<Camera>().ScreenPointToRay(touch.position); 
		            RaycastHit rayhit;
		            if (Physics.Raycast(ray, out rayhit)) {
						hitCube = rayhit.collider.gameObject;
		                if
		                (rayhit.collider.name =="Switcher" && rayhit.collider.gameObject.GetComponent<SwitcherScript>().state == "Up") {
		                    rayhit.collider.gameObject.GetComponent<SwitcherScript>().switchMe();
		            	}
						if(rayhit.collider.name == "cube_play" || rayhit.collider.name == "triggerSide") {
							cubeType = "playCube";
						}
						
						// This test comes after the regular one, so a triggerSide whose
						// grandparent is tagged ActiveGoldCubes ends up as playCube_gold.
						if(rayhit.collider.name == "cube_play_gold" || (rayhit.collider.name == "triggerSide" && rayhit.collider.transform.parent.parent.tag == "ActiveGoldCubes")) {
							cubeType = "playCube_gold";
						}
						
						if(rayhit.collider.name == "cube_slider") {
							cubeType = "Slider";
						}

		            }
					
		        
		        // Recorded even when the ray hits nothing, so the swipe is still measured.
		        startPos = touch.position;
		        startTime = Time.time;
		        break;
		        case TouchPhase.Ended:
		        endPos = touch.position;
		        swipeTime = Time.time - startTime;
		        swipeDist = (endPos - startPos).magnitude;
		        // With the defaults, 120 pixels in 0.3 s counts as a swipe, while 60 pixels, or
		        // any swipe taking 0.5 s or more, does not.
		        if (swipeDist > minSwipeDist && swipeTime < maxSwipeTime)
					checkSwipeDirection();
		        break;
				}//touchphase		
			}//touchcount 1
		}//end activeEvents check
	}
	
	void checkSwipeDirection () {
        xDistance = Mathf.Abs(startPos.x - endPos.x);
        yDistance = Mathf.Abs(startPos.y - endPos.y);
		if(mainScript.GetComponent<stopInput>().activeEvents == 0) {
			// The larger screen axis wins, and a tie counts as vertical. Screen up maps to Forward
			// for a slider and to "up" for cubes.
			if (xDistance > yDistance) {
		             if (endPos.x > startPos.x) {
						if(cubeType == "playCube" || cubeType == "playCube_gold") {
							moveCubes("right");
						} else if(cubeType == "Slider") {
							hitCube.GetComponent<SliderScript>().slideMe("Right", Vector3.right);
						}
					} else {
						if(cubeType == "playCube" || cubeType == "playCube_gold") {
							moveCubes("left");
						} else if(cubeType == "Slider") {
							hitCube.GetComponent<SliderScript>().slideMe("Left", Vector3.left);
						}
					}
		    } else {
		             if (endPos.y > startPos.y) {
						if(cubeType == "playCube" || cubeType == "playCube_gold") {
							moveCubes("up");
						} else if(cubeType == "Slider") {
							hitCube.GetComponent<SliderScript>().slideMe("Forward", Vector3.forward);
						}
					} else {
						if(cubeType == "playCube" || cubeType == "playCube_gold") {
							moveCubes("down");
						} else if(cubeType == "Slider") {
							hitCube.GetComponent<SliderScript>().slideMe("Back", Vector3.back);
						}
					}
			}
		}
	}
	
	/// <summary>
	/// Every call site first sets cubeType to playCube or playCube_gold, so selectedCubes is always
	/// one of the two tagged groups.
	/// </summary>
	void moveCubes(string direction) {
		if(cubeType == "playCube") {
			selectedCubes = cubes;
		}
		if(cubeType == "playCube_gold") {
			selectedCubes = goldCubes;
		}
		foreach(GameObject Cube in selectedCubes) {
    	
    	    if(direction == "right") {
    	        Cube.GetComponent<CubeScript>().swipeRightFunc();
    	    }
    	
       		if(direction == "left") {
    	        Cube.GetComponent<CubeScript>().swipeLeftFunc();
    	    }
    	
    	    if(direction == "up") {
    	        Cube.GetComponent<CubeScript>().swipeUpFunc();
    	    }
    	
    	    if(direction == "down") {
    	        Cube.GetComponent<CubeScript>().swipeDownFunc();
    	    }    
    
    	}
	}
}
