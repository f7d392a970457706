/*
 * Mission goal. When the object named Mop enters its trigger, it sets the shared static mission
 * status to finished and starts the base's light, ship particles and sound. Update then keeps that
 * sound only while the status stays finished, stops it in every other non-restart state, and
 * rebuilds the base during restart.
 */
using UnityEngine;

public class RecycleBaseScript : MonoBehaviour {
	private tk2dSpriteAnimator		greenLight;
	private ParticleSystem			shipParticleSystem;

	// Use this for initialization
	void Start () {
		greenLight			= transform.FindChild("Platform").transform.FindChild("GreenLight").GetComponent<tk2dSpriteAnimator>();
		shipParticleSystem	= transform.FindChild("Ship").transform.FindChild("ShipParticleSystem").GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted :
				SetRestart();
			break;

			case MissionStatus.isFinished :
			break;

			default :
				// Any state besides finished or restarting silences the base sound. The sound
				// survives only as long as the mission stays finished.
				if(GameAudio.SFXIsPlaying(GameAudio.SfxRecycleBase)) GameAudio.SFXStop(GameAudio.SfxRecycleBase);
			break;
		}
	}

	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.name == "Mop")
			TurnOnRecycleBase();
	}

	//미션 클리어 연출
	void TurnOnRecycleBase(){
		// Setting the static status here is what the other scripts' Update switches read on their
		// next frame.
		MissionManagerScript.missionStatus = MissionStatus.isFinished;
		greenLight.Play();
		shipParticleSystem.Play();
		GameAudio.SFXPlay(GameAudio.SfxRecycleBase,true,0.2f);
	}

	//미션 초기화
	void SetRestart(){
		GameAudio.SFXStop(GameAudio.SfxRecycleBase);
		greenLight.Stop();
		greenLight.Sprite.SetSprite("endLightOFF");
		shipParticleSystem.Stop();
		// Both colliders are enabled again so the base and its Saluting platform can react in the
		// next attempt.
		transform.GetComponent<Collider2D>().enabled = true;
		transform.FindChild("Platform").transform.FindChild("Saluting").GetComponent<Collider2D>().enabled = true;
	}
}
