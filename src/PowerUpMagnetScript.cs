/*
 * Magnet power-up pickup. When the object named Mop enters its trigger, it widens its collider to
 * radius 10 and then follows Mop's x and y each playing frame for duration seconds. StopFollowMop
 * is started by name so that both the failure branch and SetRestart can cancel it with
 * StopCoroutine. The mission status is a shared static, polled every frame.
 */
using UnityEngine;

public class PowerUpMagnetScript : MonoBehaviour {
	private MissionManagerScript	missionManagerScript;
	private CircleCollider2D		circleCollider2D;
	private tk2dSprite				halo;
	private GameObject				particle;
	private bool					followMop;
	private GameObject				mopGameObject;
	/// <summary>
	/// A value of zero or less in the inspector is replaced by 5 seconds in Start.
	/// </summary>
	public float					duration;

	// Use this for initialization
	void Start () {
		//초기화
		missionManagerScript	= GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();//마션의 상태 체크
		circleCollider2D		= gameObject.GetComponent<CircleCollider2D>();//충돌체
		halo					= transform.FindChild("Halo").GetComponent<tk2dSprite>();//배열 안의 애니메이션
		particle				= transform.FindChild("ParticleSystem").gameObject;//파티클 시스템
		followMop				= false;//마옵의 움직임을 따라하게 하는 값
		mopGameObject			= GameObject.Find("Mop");//배열 안의 마옵 게임 오브젝트

		//배열의 지속시간 초기화
		if(duration <= 0) duration = 5;
	}

	// Update is called once per frame
	void Update(){
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isPlaying :
				// Only x and y are copied, so the pickup keeps its own z depth while it tracks
				// Mop.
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
		// The followMop guard stops a second pickup from restarting the timer while the magnet is
		// already active.
		if(collider.gameObject.name == "Mop" && !followMop){
			GetComponent<Renderer>().enabled	= false;
			// The enlarged trigger moves with Mop, so the area around Mop reaches 10 units for the
			// whole duration.
			circleCollider2D.radius					= 10.0f;
			StartCoroutine(HaloAnimation());
			followMop								= true;
			StartCoroutine("StopFollowMop");

			missionManagerScript.PowerUpCount(PowerUpType.Magnet);
			mopGameObject.SendMessage("SetPowerUpActive",PowerUpActive.Magnet);
			GameAudio.SFXPlay(GameAudio.SfxMopWahoo,false,0.8f);
			GameAudio.SFXPlay(GameAudio.SfxPowerupMagnet,false,0.6f);
		}
	}

	//시간 끝나면 발동
	private System.Collections.IEnumerator StopFollowMop(){
		// After duration seconds, with the default of 5, following stops. The collider and
		// particles are turned off and Mop is told no power-up is active.
		yield return new WaitForSeconds(duration);
		followMop								= false;
		circleCollider2D.enabled					= false;
		particle.GetComponent<ParticleSystem>().Stop();

		mopGameObject.SendMessage("SetPowerUpActive",PowerUpActive.None);
	}

	//하얀 원 만들기
	private System.Collections.IEnumerator HaloAnimation(){
		halo.gameObject.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.01f);

		// This is the same 50-step halo burst as the energy pickup. It grows scale by 0.2 and cuts
		// alpha by 0.02 a step, from 1 and 1 to 11 and 0.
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
		followMop								= false;
		// The pickup goes back to its parent's origin, which undoes the position it took while
		// following Mop.
		transform.localPosition							= new Vector3(0,0,0);
		GetComponent<Renderer>().enabled			= true;
		circleCollider2D.enabled							= true;
		// The pickup radius of 0.94 comes back after the enlarged 10 set at pickup.
		circleCollider2D.radius								= 0.94f;
		halo.gameObject.transform.localScale				= new Vector3(1,1,1);
		halo.color											= new Color(1,1,1,1);
		particle.GetComponent<ParticleSystem>().Play();
		mopGameObject							= GameObject.Find("Mop");
	}
}
