/*
 * Keeps one of two direction markers active by enabling only its collider, while both renderers
 * stay hidden. ChangeDirection, sent by a marker, moves to the other one, and Start or a restart
 * status returns to direction1.
 */
using UnityEngine;

public class ChangingDirectionSwitchScript : MonoBehaviour {

	public GameObject direction1;
	public GameObject direction2;
	// Use this for initialization
	void Start () {
	
		SetRestart();
	}
	
	// Update is called once per frame
	void Update () {

		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted:
				SetRestart();
				break;
			default:
				break;
		}
		
	}
	
	void ChangeDirection(){
		// direction1's collider is the only state read, so whenever it is off the switch moves to
		// direction1.
		if(direction1.GetComponent<Collider2D>().enabled){
			EnabledDirection2();
		}else{
			EnabledDirection1();
		}
	}
	
	void EnabledDirection1(){
		
		direction1.GetComponent<Renderer>().enabled = false;
		direction1.GetComponent<Collider2D>().enabled = true;
		direction2.GetComponent<Renderer>().enabled = false;
		direction2.GetComponent<Collider2D>().enabled = false;
	}
	
	void EnabledDirection2(){
		
		direction1.GetComponent<Renderer>().enabled = false;
		direction1.GetComponent<Collider2D>().enabled = false;
		direction2.GetComponent<Renderer>().enabled = false;
		direction2.GetComponent<Collider2D>().enabled = true;
		
	}
	
	void SetRestart(){
		
		EnabledDirection1();
		
	}
}
