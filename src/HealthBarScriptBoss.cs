/*
 * Keeps a count of three mop lives and mirrors it on three battery sprite animators found under
 * this object. Each lost life changes the batteries according to the new count, and reaching zero
 * sets the shared mission status to failed. While that status reads restarted, the count and the
 * battery sprites go back to full.
 */
using UnityEngine;

public class HealthBarScriptBoss : MonoBehaviour {
	
	private int mopLifes;
	private tk2dSpriteAnimator battery0;
	private tk2dSpriteAnimator battery1;
	private tk2dSpriteAnimator battery2;
	
	private void Start () {
		//Set Mop Lifes
		mopLifes = 3;
		//Get Components
		battery0 = transform.FindChild("Battery0").GetComponent<tk2dSpriteAnimator>();
		battery1 = transform.FindChild("Battery1").GetComponent<tk2dSpriteAnimator>();
		battery2 = transform.FindChild("Battery2").GetComponent<tk2dSpriteAnimator>();
	}
	
	/// <summary>
	/// SetRestart runs on every frame that the shared status stays isRestarted, so the reset has to
	/// be safe to repeat.
	/// </summary>
	private void Update () {
		switch(MissionManagerScript.missionStatus){
		case MissionStatus.isRestarted:
			SetRestart();
			break;
		default:
			break;
		}
	}
	
	private void DecreaseLife(){
		mopLifes--;
		DownloadBattery();
	}
	
	public int GetMopLifes(){
		return mopLifes;
	}
	
	private void DownloadBattery(){
		// Each case expects lives to drop one at a time from 3. At 2 only battery2 animates. At 1
		// battery2 is frozen on its off sprite and battery1 animates. At 0 both are off, battery0
		// animates and the mission fails. Other counts change nothing.
		switch(mopLifes){
		case 2:
			battery2.Play();
			break;
		case 1:
			battery2.Stop();
			battery2.Sprite.SetSprite("battery2Off");
			battery1.Play();
			break;
		case 0:
			battery2.Stop();
			battery2.Sprite.SetSprite("battery2Off");
			battery1.Stop();
			battery1.Sprite.SetSprite("battery1Off");
			battery0.Play();
			MissionManagerScript.missionStatus = MissionStatus.isFailed;
			break;
		default:
			break;
		}
	}
	
	private void SetRestart(){
		battery2.Stop();
		battery1.Stop();
		battery0.Stop();
		mopLifes = 3;
		battery2.Sprite.SetSprite("battery2On");
		battery1.Sprite.SetSprite("battery1On");
		battery0.Sprite.SetSprite("battery1On");
	}
}
