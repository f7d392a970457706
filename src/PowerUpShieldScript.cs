/*
 * Shield power-up pickup. When the object named Mop enters its trigger, it swaps to the shield
 * sprite, starts the active particles, grows its collider to radius 1.52 and follows Mop's x and y
 * for duration seconds. The timer coroutine is started by name so that it can be cancelled by
 * name. Update polls the shared static mission status: it follows Mop while playing, rebuilds on
 * restart and ends the effect on failure. SetPowerUpActive carries Shield at pickup and None when
 * the timer ends.
 */
using UnityEngine;

public class PowerUpShieldScript : MonoBehaviour {
	private MissionManagerScript	missionManagerScript;
	private CircleCollider2D		circleCollider2D;
	private tk2dSprite				sprite;
	private GameObject				flashParticle;
	private GameObject				activeParticle;
	private tk2dSprite				halo;
	private bool					followMop;
	private GameObject				mopGameObject;
	/// <summary>
	/// A value of zero or less is replaced by 5 seconds in Start.
	/// </summary>
	public float					duration;

	// Use this for initialization
	void Start(){
		//초기화
		missionManagerScript	= GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();//마션의 상태 체크
		circleCollider2D		= gameObject.GetComponent<CircleCollider2D>();//충돌체
		sprite					= gameObject.GetComponent<tk2dSprite>();//나옵 방패 모양으로 변한 이미지
		flashParticle			= transform.FindChild("FlashParticleSystem").gameObject;//배열 안의 반짝거리는 파티클 시스템
		activeParticle			= transform.FindChild("ActiveParticleSystem").gameObject;//배열 안의 무언가 감싸는 파티클 시스템
		halo					= transform.FindChild("Halo").GetComponent<tk2dSprite>();//배열 안의 애니메이션
		followMop				= false;//마옵의 움직임을 따라하게 하는 값
		mopGameObject			= GameObject.Find("Mop");//배열 안의 마옵 게임 오브젝트

		//배열의 지속시간 초기화
		if(duration <= 0) duration = 5;
	}

	// Update is called once per frame
	void Update(){
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isPlaying :
				// Only x and y follow Mop, so the shield keeps its own z for draw order.
				if(followMop) transform.position = new Vector3(mopGameObject.transform.position.x, mopGameObject.transform.position.y , transform.position.z);
			break;

			case MissionStatus.isRestarted :
				SetRestart();
			break;

			case MissionStatus.isFailed :
				StopCoroutine("StopFollowMop");
				StopFollowMop();
			break;
		}
	}

	//트리거와의 충돌시 반응
	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.name == "Mop"){
			// The sprite name is the visible switch between the idle pickup and the worn shield,
			// and SetRestart switches back with PowerUp_Shield.
			sprite.SetSprite("PowerUp_Shield2");
			activeParticle.GetComponent<ParticleSystem>().Play();
			// Radius 1.52 is the worn-shield size, up from the pickup radius of 1 that SetRestart
			// sets.
			circleCollider2D.radius					= 1.52f;
			StartCoroutine(HaloAnimation());
			followMop								= true;
			// Starting by string name is what lets StopCoroutine("StopFollowMop") cancel it in the
			// failure and restart paths.
			StartCoroutine("StopFollowMop");

			missionManagerScript.PowerUpCount(PowerUpType.Shield);
			mopGameObject.SendMessage("SetPowerUpActive",PowerUpActive.Shield);
			GameAudio.SFXPlay(GameAudio.SfxMopWahoo,false,0.8f);
			GameAudio.SFXPlay(GameAudio.SfxPowerupShield,false,0.6f);
		}
	}

	//트리거와의 떨어질시 반응
	void OnTriggerExit2D(Collider2D collider){
	}

	//시간 끝나면 발동
	private System.Collections.IEnumerator StopFollowMop(){
		// After duration seconds, both particle systems stop and the shield is hidden and made
		// non-colliding before Mop is told no power-up is active.
		yield return new WaitForSeconds(duration);
		flashParticle.GetComponent<ParticleSystem>().Stop();
		activeParticle.GetComponent<ParticleSystem>().Stop();
		GetComponent<Renderer>().enabled		= false;
		followMop								= false;
		circleCollider2D.enabled					= false;

		mopGameObject.SendMessage("SetPowerUpActive",PowerUpActive.None);
	}

	//하얀 원 만들기
	private System.Collections.IEnumerator HaloAnimation(){
		halo.gameObject.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.01f);
		
		// Fifty steps of +0.2 scale and -0.02 alpha take the halo from scale 1 and alpha 1 to
		// scale 11 and alpha 0.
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
		yield return null;
	}

	//미션 초기화
	void SetRestart(){
		if(mopGameObject) return;
		StopCoroutine("StopFollowMop");
		// The pickup returns to its parent's origin, which undoes any position it took while
		// following Mop.
		transform.localPosition							= new Vector3(0,0,0);
		sprite.SetSprite("PowerUp_Shield");
		flashParticle.GetComponent<ParticleSystem>().Play();
		activeParticle.GetComponent<ParticleSystem>().Stop();
		GetComponent<Renderer>().enabled			= true;
		circleCollider2D.enabled							= true;
		circleCollider2D.radius								= 1f;
		halo.gameObject.transform.localScale				= new Vector3(1,1,1);
		halo.color											= new Color(1,1,1,1);
		followMop								= false;
		mopGameObject							= GameObject.Find("Mop");
	}
}
