/*
 * A floor trigger tile that belongs to one phase. When a cube's triggerSide enters while that
 * phase is current, the phase's remaining count in LevelScript goes down by one, and at zero
 * checkPhase is called. When the cube leaves, the count goes back up only if the phase is still
 * current, so a finished phase stays finished. While the tile is covered and its phase count is 0,
 * Update spawns the trigger prefab once, at height -0.16. When the cube leaves, that spawned copy
 * is destroyed.
 */
using UnityEngine;

public class TriggerScript : MonoBehaviour {

	public GameObject trigger;
	private GameObject LevelGo;
	public string triggerColor;
	public int triggerPhase;
	private GameObject newTrigger;
	
	private bool triggerActive;
	
	public GameObject mainScript;
	
	// Use this for initialization
	void Start () {
		    LevelGo = GameObject.Find("level_base");
	}
	
	// Update is called once per frame
	void Update () {
		if(triggerActive) {
			// The count stays 0 after checkPhase moves on, so the marker still appears for a
			// finished phase.
			if(LevelGo.GetComponent<LevelScript>().phaseTriggers[triggerPhase -1] == 0) {
				newTrigger = (GameObject)Instantiate(trigger, new Vector3(gameObject.transform.position.x, -.16f,
				gameObject.transform.position.z), Quaternion.identity);
				triggerActive = false;
			}
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		
		if(LevelGo.GetComponent<LevelScript>().currentPhase == triggerPhase 
		&& other.gameObject.name == "triggerSide") {
			
            triggerActive = true;
			if(LevelGo.GetComponent<LevelScript>().currentPhase == triggerPhase) {
				LevelGo.GetComponent<LevelScript>().phaseTriggers[triggerPhase -1]--;
				if(LevelGo.GetComponent<LevelScript>().phaseTriggers[triggerPhase -1] == 0) {
					LevelGo.GetComponent<LevelScript>().checkPhase(triggerPhase);
				}
			}
			
			
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.name == "triggerSide") {
			Destroy(newTrigger);
			triggerActive = false;
			if(LevelGo.GetComponent<LevelScript>().currentPhase == triggerPhase) {
				LevelGo.GetComponent<LevelScript>().phaseTriggers[triggerPhase -1]++;
			}
		}
	}
}
