/*
 * Drives a slide-in notice for objective progress and completion. ShowProgressObjective fills in a
 * type icon, the description and a score/goal line. ShowCompletedObjective swaps to a completed
 * icon whose own animation starts a second later. Both schedule HideNotification three seconds
 * ahead through Invoke. notifierStatus tracks whether the notice is showing or hiding, and
 * notifierType blocks progress notices while a completion is on screen until the hide resets it.
 */
using UnityEngine;

public class NotificationScriptBoss : MonoBehaviour 
{
	private tk2dSprite iconProgress;
	private tk2dSprite iconComplete; 
	private tk2dTextMesh scoreText;
	private tk2dTextMesh objectiveText;
	private NotifierStatus notifierStatus;
	private NotifierType notifierType = NotifierType.Progress;

	private void Start () 
	{
		// Moves the notice to x = 6 and keeps its y and z.
		transform.localPosition = new Vector3 (6f, transform.localPosition.y, transform.localPosition.z); 
		iconProgress = transform.FindChild ("IconProgress").GetComponent<tk2dSprite>();
		iconComplete = transform.FindChild ("IconComplete").GetComponent<tk2dSprite>();
		scoreText = transform.FindChild ("Score").GetComponent<tk2dTextMesh>();
		objectiveText = transform.FindChild ("Objective").GetComponent<tk2dTextMesh> ();
	}
	
	private void Update () 
	{
	}

	public void ShowProgressObjective (ObjectType objectType, int score, int goal, string description)
	{	
		// A completion on screen takes priority, so progress calls are dropped until
		// HideNotification sets the type back to Progress.
		if (notifierType == NotifierType.Completed) {
			return;
		}
		notifierType = NotifierType.Progress;
		// Cancelling the pending hide makes each new progress call restart the three-second
		// window.
		CancelInvoke ("HideNotification");
		switch (objectType) {
		case ObjectType.Enemy:
			iconProgress.SetSprite ("enemiesObjective_zero");
			break;
		case ObjectType.Health:
			iconProgress.SetSprite ("healthObjective_zero");
			break;
		case ObjectType.Place:
			iconProgress.SetSprite ("placesObjective_zero");
			break;
		case ObjectType.PowerUp:
			iconProgress.SetSprite ("powerObjective_zero");
			break;
		case ObjectType.TrashItem:
			iconProgress.SetSprite ("trashObjective_zero");
			break;
		}
		objectiveText.text = description;
		// Goals of three digits or more get a smaller score text, so 45/120 is drawn at 0.5
		// instead of 0.6.
		if (goal > 99) {
			scoreText.scale = new Vector3(0.5f,0.5f,1f);
		} else {
			scoreText.scale = new Vector3(0.6f,0.6f,1f);
		}
		scoreText.text = score + "/" + goal;
		iconComplete.gameObject.SetActive (false);
		iconProgress.gameObject.SetActive (true);
		scoreText.gameObject.SetActive (true);
		// The enter animation plays only if the notice is hiding and no animation is running. If
		// an exit is still running, the texts update but the status stays hiding and no hide is
		// scheduled.
		if (notifierStatus == NotifierStatus.isHiding && !GetComponent<Animation>().isPlaying) {
			GetComponent<Animation>().Play ("NotificationEnterAnimation");
			notifierStatus = NotifierStatus.isShowing;
		}
		if (notifierStatus != NotifierStatus.isHiding) {
			Invoke("HideNotification", 3f);
		}
	}

	public void ShowCompletedObjective (ObjectType objectType, string description)
	{
		CancelInvoke ("HideNotification");
		notifierType = NotifierType.Completed;
		iconComplete.gameObject.SetActive (true);
		iconProgress.gameObject.SetActive (false);
		tk2dSprite icon = iconComplete.gameObject.transform.FindChild ("Icon").GetComponent<tk2dSprite>();
		switch (objectType) {
		case ObjectType.Enemy:
			iconComplete.SetSprite ("enemiesObjective_yes");
			icon.SetSprite ("enemiesObjective_yes");
			break;
		case ObjectType.Health:
			iconComplete.SetSprite ("healthObjective_yes");
			icon.SetSprite ("healthObjective_yes");
			break;
		case ObjectType.Place:
			iconComplete.SetSprite ("placesObjective_yes");
			icon.SetSprite ("placesObjective_yes");
			break;
		case ObjectType.PowerUp:
			iconComplete.SetSprite ("powerObjective_yes");
			icon.SetSprite ("powerObjective_yes");
			break;
		case ObjectType.TrashItem:
			iconComplete.SetSprite ("trashObjective_yes");
			icon.SetSprite ("trashObjective_yes");
			break;
		}
		objectiveText.text = description;
		scoreText.gameObject.SetActive (false);
		// A completion comes in even over a running exit animation, so it always gets its hide.
		if (notifierStatus == NotifierStatus.isHiding && !GetComponent<Animation>().IsPlaying ("NotificationEnterAnimation")) {
			GetComponent<Animation>().Play ("NotificationEnterAnimation");
			notifierStatus = NotifierStatus.isShowing;
		}
		// The completed icon's animation starts one second later, and that call is what schedules
		// the hide.
		Invoke ("IconCompleteAnimation", 1f);
	}

	private void IconCompleteAnimation ()
	{
		iconComplete.transform.FindChild ("Icon").GetComponent<Animation>().Play ("IconCompleteAnimation");
		// While the notice is hiding, no further hide is queued.
		if (notifierStatus != NotifierStatus.isHiding) {
			Invoke("HideNotification", 3f);
		}
	}

	private void HideNotification ()
	{
		// Setting the type back to Progress lets progress notices through again.
		GetComponent<Animation>().Play ("NotificationExitAnimation");
		notifierStatus = NotifierStatus.isHiding;
		notifierType = NotifierType.Progress;
	}
}
