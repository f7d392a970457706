/*
 * Finishes the mission when an object named "Mop" enters this trigger, and on each frame while the
 * mission status is restarted re-enables the colliders on itself and on its "Ship/Doubting" child.
 */
using UnityEngine;

public class BrokenRecycleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted:
				SetRestart();
				break;
			case MissionStatus.isFinished:
				break;
			default:
				break;
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		
		if(collider.gameObject.name == "Mop"){
			MissionManagerScript.missionStatus = MissionStatus.isFinished;
		}
		
	}
	
	void SetRestart(){
		
		transform.GetComponent<Collider2D>().enabled = true;
		transform.FindChild("Ship").transform.FindChild("Doubting").GetComponent<Collider2D>().enabled = true;

	}
}
