/*
 * Makes this trigger a direction marker: when the mop enters, it tells the parent switch to swap
 * the active marker and sets the mop's direction to true only if this object is named
 * "ChangingDirectionRight".
 */
using UnityEngine;

public class ChangingDirectionScript : MonoBehaviour {
	private ChangingDirectionSwitchScript changingDirectionSwitchScript;

	// Use this for initialization
	void Start () {
		changingDirectionSwitchScript = transform.GetComponentInParent<ChangingDirectionSwitchScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		
		if(collider.name != "Mop"){
			return;
		}
		
		changingDirectionSwitchScript.SendMessage("ChangeDirection");
		
		if(this.name == "ChangingDirectionRight"){
			collider.SendMessage("SetMopDirection", true);
		}else{
			collider.SendMessage("SetMopDirection", false);
		}
		  
	}
}
