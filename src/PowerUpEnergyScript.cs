/*
 * Energy power-up pickup. It hides itself when the object named Mop enters its trigger, refills
 * that object's energy and plays a halo burst. Update polls the shared static mission status and
 * rebuilds the pickup while the mission is restarting. SetPowerUpActive is sent twice: Energy at
 * pickup and None once the halo animation ends, so the active state lasts only as long as that
 * animation.
 */
using UnityEngine;

public class PowerUpEnergyScript : MonoBehaviour {
	private MissionManagerScript	missionManagerScript;
	private CircleCollider2D		circleCollider2D;
	private tk2dSprite				halo;
	private GameObject				particle;
	private GameObject				flashParticle;

	// Use this for initialization
	void Awake(){
		// Awake runs before any Update, so these references are set before the status polling
		// starts.
		missionManagerScript	= GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();//마션의 상태 체크
		circleCollider2D		= gameObject.GetComponent<CircleCollider2D>();//충돌체
		halo					= transform.FindChild("Halo").GetComponent<tk2dSprite>();//배열 안의 애니메이션
		particle				= transform.FindChild("ParticleSystem").gameObject;//파티클 시스템
		flashParticle			= transform.FindChild("FlashParticleSystem").gameObject;//배열 안의 파티클 시스템
	}
	
	// Update is called once per frame
	void Update(){
		// Restart is polled every frame, so SetRestart has to be cheap and must not run twice.
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted :
				SetRestart();
			break;
		}
	}

	//트리거와의 충돌시 반응
	void OnTriggerEnter2D(Collider2D collider){
		// Hiding the renderer and disabling the collider first keeps a second trigger from
		// granting the power-up again while the halo plays.
		if(collider.gameObject.name == "Mop"){
			TrophySystem.EnergyTrophy();
			GetComponent<Renderer>().enabled	= false;
			circleCollider2D.enabled					= false;
			StartCoroutine(HaloAnimation(collider));
			particle.GetComponent<ParticleSystem>().Stop();
			flashParticle.GetComponent<ParticleSystem>().Stop();

			collider.gameObject.SendMessage("FullEnergy");
			missionManagerScript.PowerUpCount(PowerUpType.Energy);
			collider.gameObject.SendMessage("SetPowerUpActive",PowerUpActive.Energy);
			GameAudio.SFXPlay(GameAudio.SfxMopWahoo,false,0.8f);
			GameAudio.SFXPlay(GameAudio.SfxPowerupEnergy,false,0.6f);
		}
	}

	//하얀 원 만들기
	private System.Collections.IEnumerator HaloAnimation(Collider2D collider){
		halo.gameObject.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.01f);

		// Fifty steps of +0.2 scale and -0.02 alpha. From the scale 1 and alpha 1 that SetRestart
		// sets, this ends at scale 11 and alpha 0. Each step waits at least one frame.
		for(float i = 0; 50 > i ; i++){
			float sX	= halo.gameObject.transform.localScale.x + 0.2f;
			float sY	= halo.gameObject.transform.localScale.y + 0.2f;
			float aC	= halo.color.a - 0.02f;

			halo.gameObject.transform.localScale	= new Vector3(sX,sY,1);
			halo.color								= new Color(1,1,1,aC);
			
			yield return new WaitForSeconds(0.01f);
		}

		halo.gameObject.GetComponent<Renderer>().enabled = false;
		halo.color								= new Color(1,1,1,0);
		// This ends the Energy state that the trigger reported, so the state lasts as long as this
		// animation.
		collider.gameObject.SendMessage("SetPowerUpActive",PowerUpActive.None);
		yield return null;
	}

	//배열 안에 있는 파티클 켜고 끄기
	void Enabled(bool value){
		// The particles are started whatever value is, while their renderers follow value.
		particle.GetComponent<ParticleSystem>().Play();
		flashParticle.GetComponent<ParticleSystem>().Play();
		GetComponent<Renderer>().enabled	= value;
		circleCollider2D.enabled					= value;
		particle.GetComponent<Renderer>().enabled	= value;
		flashParticle.GetComponent<Renderer>().enabled	= value;
	}

	//미션 초기화
	void SetRestart(){
		// A playing particle system means the pickup is already reset or was never taken, so the
		// reset happens once per restart and then stops here.
		if(particle.GetComponent<ParticleSystem>().isPlaying) return;
		GetComponent<Renderer>().enabled			= true;
		circleCollider2D.enabled							= true;
		halo.gameObject.transform.localScale				= new Vector3(1,1,1);
		halo.color											= new Color(1,1,1,1);
		particle.GetComponent<ParticleSystem>().Play();
		flashParticle.GetComponent<ParticleSystem>().Play();
	}
}
