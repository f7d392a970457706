/*
 * Shows the mop's three lives as three battery sprites. DecreaseLife lowers the count, and
 * DownloadBattery animates the battery that matches the new count, failing the mission at zero.
 * SetRestart restores three lit batteries, running each frame while the status is isRestarted.
 */
using UnityEngine;

public class HealthBarScript : MonoBehaviour {
    //MopLifes
	int mopLifes;
	//Battery Animations
	tk2dSpriteAnimator battery0, battery1, battery2;

    private void Start(){
		mopLifes = 3;
		battery0 = transform.FindChild("Battery0").GetComponent<tk2dSpriteAnimator>();
		battery1 = transform.FindChild("Battery1").GetComponent<tk2dSpriteAnimator>();
		battery2 = transform.FindChild("Battery2").GetComponent<tk2dSpriteAnimator>();

		gameObject.GetComponent<tk2dSprite>().SetSprite("statusPauseGUI_32");

		gameObject.transform.FindChild ("PauseButton").gameObject.SetActive (false);
    }

    private void Update(){
        if (MissionManagerScript.missionStatus == MissionStatus.isRestarted)
			SetRestart();
    }

	void DecreaseLife(){
		mopLifes--;
		DownloadBattery();
	}

	public int GetMopLifes(){
		return mopLifes;
	}

	//External Functions
	void DownloadBattery(){
		// The battery index matches the lives left. Dropping from 3 to 2 animates battery2; at 1,
		// battery2 turns off and battery1 animates; at 0, the last battery animates and the
		// mission fails. Negative counts match no case and change nothing.
		switch (mopLifes){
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
		}
	}

	void UnloadBattery(){
		battery2.Stop();
		battery1.Stop();
		battery0.Stop();
		// The display is emptied and lives set to 0 without changing the mission status.
		mopLifes = 0;
		battery2.Sprite.SetSprite("battery2Off");
		battery1.Sprite.SetSprite("battery1Off");
		battery0.Sprite.SetSprite("battery1Off");
	}

	void SetRestart(){
		battery2.Stop();
		battery1.Stop();
		battery0.Stop();
		mopLifes = 3;
		battery2.Sprite.SetSprite("battery2On");
		battery1.Sprite.SetSprite("battery1On");
		battery0.Sprite.SetSprite("battery1On");
	}

}
