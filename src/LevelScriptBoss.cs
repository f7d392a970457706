/*
 * Manages one vertically stacked level segment that shows one of its FormPropertiesScript child
 * forms at a time. Start links it to a neighbour segment found by name, hides all forms, shows
 * currentForm, and saves that form and its position for restarts. While playing, once the segment
 * falls below y -38, it shows a random form from the compatibleForms list of the neighbour's
 * active form. It then moves itself 38 units above that neighbour. On restart it returns to the
 * saved form and position.
 */
using UnityEngine;

public class LevelScriptBoss : MonoBehaviour {

	public int currentForm = 1;
	public GameObject previousForm;

	FormPropertiesScript[] forms;
	int defaultForm;
	Vector3 defaultPosition;

	void Start () {
		// level management
		int levelNumber = 0;
		if (this.name.Contains("(")) {
			// Index 7 follows the "Level (" prefix, so names like "Level (2)" give their digit.
			// Only one character is read, so numbers above 9 are not parsed whole. The neighbour
			// is the next numbered level, or "Level" when that does not exist.
			levelNumber = int.Parse (this.name.Substring (7, 1));
			if (GameObject.Find ("Level (" + (levelNumber + 1) + ")") != null) {
				this.previousForm = GameObject.Find ("Level (" + (levelNumber + 1) + ")").gameObject;	
			} else {
				this.previousForm = GameObject.Find ("Level").gameObject;
			}
		} else {
			// The unnumbered Level links to Level (1), so the segments form a ring.
			this.previousForm = GameObject.Find ("Level (" + (1) + ")").gameObject;
		}
		// form management
		// desactivate all forms
		forms = this.transform.GetComponentsInChildren<FormPropertiesScript>();
		foreach(FormPropertiesScript form in forms) {
			form.gameObject.SetActive(false);
		}
		// activate the current form
		this.forms[this.currentForm - 1].gameObject.SetActive (true);
		this.defaultForm = this.currentForm;
		this.defaultPosition = this.transform.position;
	}
	
	void Update () {
		switch(MissionManagerScript.missionStatus) {
			case MissionStatus.isPlaying:
				if (this.transform.position.y < -38f) {
					this.ChangeForm();
				}
				break;
			case MissionStatus.isRestarted:
				this.SetRestart ();
				break;
		}
	}
	//------------------------------------------------------------
	int GetCurrentForm() {
		return this.currentForm;
	}

	void ChangeForm() {
		// desactivate all forms
		foreach(FormPropertiesScript form in forms) {
			form.gameObject.SetActive(false);
		}
		
		int previousFormActive  = this.previousForm.GetComponent<LevelScriptBoss>().GetCurrentForm();
		// compatibleForms holds 1-based form numbers. An empty list makes Random.Range(0, 0)
		// return 0, and the index then fails.
		int[] allowedForms = this.forms [previousFormActive - 1].compatibleForms;
		int formIndex = Random.Range(0, allowedForms.Length);
		
		this.forms [allowedForms [formIndex] - 1].gameObject.SetActive (true);
		this.currentForm = allowedForms [formIndex];
		// Stacks this segment on its neighbour: a neighbour at local y 10 puts it at 48.
		this.transform.localPosition = new Vector2 (this.previousForm.transform.localPosition.x, this.previousForm.transform.localPosition.y + 38);
	}
	
	//------------------------------------------------------------
	void SetRestart() {
		// exit when (this.currentForm = default form, this.transform.position = default position)
		if (this.currentForm == this.defaultForm && this.transform.position == this.defaultPosition) {
			return;
		}
		this.currentForm = this.defaultForm;
		this.transform.position = this.defaultPosition;
		// desactivate all forms
		foreach(FormPropertiesScript form in forms) {
			form.gameObject.SetActive(false);
		}
		// activate default form
		this.forms[this.currentForm - 1].gameObject.SetActive (true);
	}
}
