/*
 * Keeps at most one SoapBombScript2Level child enabled, chosen at random. At start and on restart,
 * only a holder whose grandparent is named Level enables one. While playing, each time the parent
 * falls below y -37, every bomb is reset and disabled and a fresh one is enabled.
 */
using UnityEngine;

public class RandomSoapBombScriptLevel : MonoBehaviour {

	SoapBombScript2Level[] randomObjects;
	bool isReset;
	bool isUpdate;
	
	void Start () {
		// collect our objects
		randomObjects = this.transform.GetComponentsInChildren<SoapBombScript2Level> ();
		foreach (SoapBombScript2Level soapBomb in randomObjects) {
			soapBomb.SendMessage("Enabled", false);
		}
		// select one
		int randomIndex = Random.Range (0, randomObjects.Length);
		// Only the segment named Level gets a bomb at start; other segments get one when they
		// first recycle.
		if(this.transform.parent.transform.parent.name == "Level") {
			this.randomObjects [randomIndex].SendMessage("Enabled", true);
		}
	}
	
	void Update() {
		switch(MissionManagerScript.missionStatus) {
			case MissionStatus.isPlaying:
				if (this.isReset) {
					this.isReset = false;	
				}
				// isUpdate limits the reselect to once per drop. It clears after the parent is
				// back above -37.
				if(this.transform.parent.position.y < -37) {
					this.SelectObject();
				} else if(this.isUpdate) {
					this.isUpdate = false;
				}
				break;
			case MissionStatus.isRestarted:
				this.SetRestart ();
				break;
		}
	}
	
	//------------------------------------------------------------
	void SelectObject() {
		if (this.isUpdate) {
			return;
		}
		// desactivate all objects
		foreach (SoapBombScript2Level soapBomb in randomObjects) {
			soapBomb.SendMessage("SetRestart");
			soapBomb.SendMessage("Enabled", false);
		}
		// select one
		int randomIndex = Random.Range (0, randomObjects.Length);
		this.randomObjects [randomIndex].SendMessage("Enabled", true);
		this.isUpdate = true;
	}
	
	//------------------------------------------------------------
	void SetRestart() {
		// isReset stops the repeated isRestarted frames from redrawing. It clears on the next
		// playing frame.
		if (this.isReset) {
			return;
		}
		// desactivate all objects
		foreach (SoapBombScript2Level soapBomb in randomObjects) {
			soapBomb.SendMessage("Enabled", false);
		}
		int randomIndex = Random.Range (0, randomObjects.Length);
		if(this.transform.parent.transform.parent.name == "Level") {
			this.randomObjects [randomIndex].SendMessage ("Enabled", true);
		}
		this.isReset = true;
	}
}
