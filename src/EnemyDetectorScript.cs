/*
 * Tracks whether the object named "Mop" is inside this trigger, and on each entry sends
 * EnemyAttack to the parent object, which can then poll GetMopNear.
 */
using UnityEngine;

public class EnemyDetectorScript : MonoBehaviour {
	private bool isMopNear;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.name != "Mop"){
			return;
		}

		isMopNear = true;
		transform.parent.SendMessage("EnemyAttack");

	}

	void OnTriggerExit2D(Collider2D collider){
		if(collider.gameObject.name != "Mop"){
			return;
		}

		isMopNear = false;
	}

	public bool GetMopNear(){
		return isMopNear;
	}
}
