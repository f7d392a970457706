using UnityEngine;

public class DeepWaterScript : MonoBehaviour {
	private MissionManagerScript missionManagerScript;
	public EnemyType enemyType;
	private MopScript mopScript;
	private int counter = 0;
	private int countToDamage = 200;

	// Use this for initialization
	void Start () {
		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		mopScript = GameObject.Find("Mop").GetComponent<MopScript>();

		// Starting at countToDamage means the first frame of staying in the water without an
		// entry first deals damage at once.
		counter = countToDamage;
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
	
	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.name == "Mop"){

			// Without a power-up, entering hurts the mop at once and the stay count starts over,
			// as after an exit; with one, the counter is reset so damage resumes as soon as the
			// power-up ends.
			if(mopScript.GetPowerUpActive() == PowerUpActive.None){
				mopScript.SendMessage("DeepWaterDamage");
				missionManagerScript.DamageCount(enemyType);
				counter = 1;
			}else{
				counter = 0;
			}

			
		}		
	}

	void OnTriggerStay2D(Collider2D collider){

		if(collider.gameObject.name == "Mop"){
		
			if(mopScript.GetPowerUpActive() == PowerUpActive.None){
				// Damage repeats every 200 physics stay callbacks: the counter goes from 1 up to
				// 200 and then fires again.
				if(counter == countToDamage || counter == 0){
					mopScript.SendMessage("DeepWaterDamage2");
					missionManagerScript.DamageCount(enemyType);
					counter = 1;
				}else{
					counter++;
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D collider){
		if(collider.gameObject.name == "Mop"){
			// Leaving sets the counter to 1, so re-entering does not also fire stay damage on the
			// next step.
			counter = 1;
		}
	}

	void SetRestart(){

		mopScript =GameObject.Find("Mop").GetComponent<MopScript>();

		counter = 0;

	}

}
