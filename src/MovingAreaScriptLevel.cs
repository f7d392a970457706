/*
 * Scrolls this object downward during the boss fight, at a speed that rises with Mop's height.
 * SetCanMove, received by message, turns movement on and hides SafePlatforms, or stops movement
 * and shows them. A restart reruns Start to return it to (240, 0, 0).
 */
using UnityEngine;

public class MovingAreaScriptLevel : MonoBehaviour {

	bool canMove;
	Vector3 defaultPosition = new Vector3 (240f, 0f, 0f);
	GameObject mop;
	GameObject safePlatforms;
	public float speed = 1f;

	void Start () {
		this.canMove = false;
		this.transform.position = this.defaultPosition;
		this.mop = GameObject.Find ("Mop");
		this.safePlatforms = GameObject.Find ("SafePlatforms");
		this.safePlatforms.SetActive (false);
	}
	
	void Update () {
		switch(MissionManagerScript.missionStatus) {
			case MissionStatus.isPlaying:
				break;
			case MissionStatus.isRestarted:
				this.SetRestart ();
				break;
		}
		if (this.mop == null) {
			return;
		}
		//set variable speed
		if(mop.transform.position.y < 2) {
			speed = 2.5f;
		} else if(mop.transform.position.y < 4) {
			speed = 2.6f;
		} else if(mop.transform.position.y < 6) {
			speed = 2.7f;
		} else if(mop.transform.position.y < 8) {
			speed = 2.8f;
		} else if(mop.transform.position.y < 10) {
			speed = 2.9f;
		} else if(mop.transform.position.y < 12) {
			speed = 3f;
		} else if(mop.transform.position.y < 14) {
			speed = 3.1f;
		} else {
			speed = 3.2f;
		}
		if(this.canMove && MissionManagerScript.missionStatus == MissionStatus.isPlaying) {
			// Moves down speed/2 units per second, so a speed of 2.7 gives 1.35 units/s.
			this.transform.position = new Vector2(this.transform.position.x, this.transform.position.y - speed/2*Time.deltaTime);
		}
	}
	
	void FixedUpdate() {
	}

	//------------------------------------------------------------
	void SetCanMove(bool val) {
		this.canMove = val;
		this.safePlatforms.SetActive (!val);
	}

	//------------------------------------------------------------	
	private void SetRestart() {
		// Nothing to do when already stopped at the home position with Mop found.
		if (!this.canMove && this.transform.position == this.defaultPosition && this.mop != null) {
			return;
		}
		// SafePlatforms is reactivated first because GameObject.Find in Start only finds active
		// objects. Start then hides it again.
		this.safePlatforms.SetActive (true);
		this.Start ();
	}

}
