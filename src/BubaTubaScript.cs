/*
 * Drives a stationary enemy that hurts the mop on contact and attacks while a child detector
 * reports the mop nearby. The detector sends EnemyAttack on entry, and the Attack coroutine plays
 * the attack animation, particles and sound. After its cool-down, the coroutine starts again if
 * the detector still reports the mop. Each frame the sprite is mirrored to match the mop's facing,
 * and the audio follows the mute setting and the pause state.
 */
using UnityEngine;
using System.Collections;

public class BubaTubaScript : MonoBehaviour {
	private MissionManagerScript missionManagerScript;
	private MopScript mop;
	public EnemyType enemyType;
	private tk2dSpriteAnimator enemyAnimation;
	private ParticleSystem attackParticle;
	private EnemyDetectorScript enemyDetectorScript;
	private AudioSource audioSource;
	private bool isAttacking;
	
	// Use this for initialization
	void Start () {

		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		mop = GameObject.Find("Mop").GetComponent<MopScript>();
		enemyAnimation = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
		attackParticle = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
		enemyDetectorScript = transform.FindChild("Detector").GetComponent<EnemyDetectorScript>();
		audioSource = GetComponent<AudioSource>();
		isAttacking = false;

	}
	
	// Update is called once per frame
	void Update () {

		if (GameAudio.isSFXMute) {
			audioSource.mute = true;
		} else {
			audioSource.mute = false;
		}

		switch(MissionManagerScript.missionStatus){
		case MissionStatus.isPaused:
			if(audioSource.isPlaying){
				audioSource.Pause();
			}
			break;
		case MissionStatus.isPlaying:
			audioSource.UnPause();
			break;
		case MissionStatus.isRestarted:
			SetRestart();
			break;
		default:
			break;
		}
		
		if(mop.GetMopIsLookingRight()){
			if(transform.localScale.x < 0){
				transform.localScale = new Vector3(0.5f, transform.localScale.y, transform.localScale.z);
			}
		}else if(!mop.GetMopIsLookingRight()){
			if(transform.localScale.x > 0){
				transform.localScale = new Vector3(-0.5f, transform.localScale.y, transform.localScale.z);
			}
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		
		// Damage applies only while the mop has no power-up and is not already kicked, so contact
		// in either state is harmless.
		if(collider.gameObject.name == "Mop" && mop.GetPowerUpActive() == PowerUpActive.None && !mop.GetIsKicked()){
			collider.gameObject.SendMessage("EnemyDamage");
			missionManagerScript.DamageCount(enemyType);
		}
		
	}

	void OnParticleCollision(GameObject gameObject){
	}
	
	void EnemyAttack(){

		// The flag stops detector calls that arrive mid-attack from starting a second, overlapping
		// coroutine.
		if(isAttacking){
			return;
		}
		
		StartCoroutine("Attack");
		
	}

	IEnumerator Attack(){
		
		isAttacking = true;
		
		enemyAnimation.Play("Attack");
		attackParticle.Play();

		audioSource.Play();
		
		yield return new WaitForSeconds(0.6f);

		enemyAnimation.Play("Idle");
		
		// One cycle is 0.6 s of attack plus 0.9 s of idle, so a mop that stays in range is
		// attacked every 1.5 s.
		yield return new WaitForSeconds(0.9f);

		isAttacking = false;
		
		if(enemyDetectorScript.GetMopNear()){
			  EnemyAttack();
		}
	}

	void SetRestart(){

		// While the mop reference still tests true, the restart does nothing; only after that
		// object is gone is the attack state reset and the mop looked up again.
		if(mop){
			return;
		}

		isAttacking = false;

		enemyAnimation.Play("Idle");
		mop = GameObject.Find("Mop").GetComponent<MopScript>();

	}

}
