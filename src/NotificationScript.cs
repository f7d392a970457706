/*
 * Drives the in-game notification panel that slides in when an objective makes progress or is
 * completed. Progress notices show a type icon, the description and a score/goal counter.
 * Completion notices show a pair of _yes icons, play an icon animation after one second and stay
 * up three seconds more. notifierStatus tracks whether the enter or the exit animation was last
 * started. notifierType blocks progress notices while a completion is up, until HideNotification
 * resets it.
 */
using UnityEngine;

/// <summary>
/// isHiding is 0, so a fresh component starts in the hiding state without setting it.
/// </summary>
public enum NotifierStatus { isHiding = 0, isShowing };
public enum NotifierType { Progress, Completed };

public class NotificationScript : MonoBehaviour {
	private tk2dSprite iconProgress;
	private tk2dSprite iconComplete;
	private tk2dTextMesh scoreText;
	private tk2dTextMesh objectiveText;
	
	private NotifierStatus notifierStatus;
	private NotifierType notifierType = NotifierType.Progress;
	
	
	// Use this for initialization
	private void Start () {
		transform.localPosition = new Vector3(6f,transform.localPosition.y,transform.localPosition.z);
		
		iconProgress = transform.FindChild("IconProgress").GetComponent<tk2dSprite>();
		iconComplete = transform.FindChild("IconComplete").GetComponent<tk2dSprite>();
		
		scoreText = transform.FindChild("Score").GetComponent<tk2dTextMesh>();
		objectiveText = transform.FindChild("Objective").GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
	
	public void ShowProgressObjective (ObjectType objectType, int score, int goal, string description) {
		// notifierType only returns to Progress in HideNotification, so progress calls are dropped
		// until the completion notice has left.
		if (notifierType == NotifierType.Completed) return; // Don't overlap the completed notifications.
		notifierType = NotifierType.Progress;
		
		// Cancelling first restarts the timer: updates at 0 s and 2 s give a single hide at 5 s.
		CancelInvoke("HideNotification");
		
		switch(objectType) {
			case ObjectType.Enemy:
				iconProgress.SetSprite("enemiesObjective_zero");
				break;
			case ObjectType.Health:
				iconProgress.SetSprite("healthObjective_zero");
				break;
			case ObjectType.Place:
				iconProgress.SetSprite("placesObjective_zero");
				break;
			case ObjectType.PowerUp:
				iconProgress.SetSprite("powerObjective_zero");
				break;
			case ObjectType.TrashItem:
				iconProgress.SetSprite("trashObjective_zero");
				break;
		}

		objectiveText.text = description;
		
		// A goal of three or more digits, e.g. 57/120, gets the smaller text scale.
		if (goal > 99) {
			scoreText.scale = new Vector3(0.35f, 0.35f, 1f);
		}
		else {
			scoreText.scale = new Vector3(0.45f, 0.45f, 1f);
		}
		
		scoreText.text = score +"/"+ goal;
		
		iconComplete.gameObject.SetActive(false);
		iconProgress.gameObject.SetActive(true);
		scoreText.gameObject.SetActive(true);
		
		if (notifierStatus == NotifierStatus.isHiding) {
			// Any animation still running, such as the exit, blocks the enter. The status then
			// stays isHiding and the check below schedules no hide, so only the contents change.
			if (!GetComponent<Animation>().isPlaying) { // Is show animation over ?
				GetComponent<Animation>().Play("NotificationEnterAnimation");
				notifierStatus = NotifierStatus.isShowing;
			}
		}
		
		if (notifierStatus != NotifierStatus.isHiding) {
			Invoke("HideNotification",3f);
		}
	}
	
	public void ShowCompletedObjective (ObjectType objectType, string description) {
		CancelInvoke("HideNotification");
		notifierType = NotifierType.Completed;
		
		iconComplete.gameObject.SetActive(true);
		iconProgress.gameObject.SetActive(false);
		
		tk2dSprite iconCompleteSmall = iconComplete.gameObject.transform.FindChild("Icon").GetComponent<tk2dSprite>();

		switch (objectType) {
			case ObjectType.Enemy:
				iconComplete.SetSprite("enemiesObjective_yes");
				iconCompleteSmall.SetSprite("enemiesObjective_yes");
				break;
			case ObjectType.Health:
				iconComplete.SetSprite("healthObjective_yes");
				iconCompleteSmall.SetSprite("healthObjective_yes");
				break;
			case ObjectType.Place:
				iconComplete.SetSprite("placesObjective_yes");
				iconCompleteSmall.SetSprite("placesObjective_yes");
				break;
			case ObjectType.PowerUp:
				iconComplete.SetSprite("powerObjective_yes");
				iconCompleteSmall.SetSprite("powerObjective_yes");
				break;
			case ObjectType.TrashItem:
				iconComplete.SetSprite("trashObjective_yes");
				iconCompleteSmall.SetSprite("trashObjective_yes");
				break;
		}
		
		objectiveText.text = description;
		
		scoreText.gameObject.SetActive(false);
		
		// A completion comes in even over a running exit animation, so it always gets its hide.
		if (notifierStatus == NotifierStatus.isHiding) {
			if (!GetComponent<Animation>().IsPlaying("NotificationEnterAnimation")) { // Is show animation over ?
				GetComponent<Animation>().Play("NotificationEnterAnimation");
				notifierStatus = NotifierStatus.isShowing;
			}
		}
				
		// The hide is scheduled by IconCompleteAnimation rather than here, so the panel leaves
		// about four seconds after the completion.
		Invoke("IconCompleteAnimation",1.0f);
	}
	
	private void IconCompleteAnimation () {
		iconComplete.transform.FindChild("Icon").GetComponent<Animation>().Play("IconCompleteAnimation");
		
		if (notifierStatus != NotifierStatus.isHiding) {
			Invoke("HideNotification",3f);
		}
	}
	
	private void HideNotification () {
		GetComponent<Animation>().Play("NotificationExitAnimation");
		notifierStatus = NotifierStatus.isHiding;
		// Reopens the panel to progress notices.
		notifierType = NotifierType.Progress;
	}
}
