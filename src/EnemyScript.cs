/*
 * Controls a ground enemy that dies when hit by the shield, by a DamagePiece-tagged object, or by
 * the mop landing on its top, and otherwise hurts the mop on contact. A death disables the
 * collider, plays the killed animation, particles and sound, and reports to the mission manager; a
 * hit reports damage instead. Drante and Socker also own an attack sprite, which the
 * AnimationCompleted callback finishes. While alive, the enemy mirrors itself to match the mop's
 * facing, and a restart revives it.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {
	private MissionManagerScript missionManagerScript;
	public EnemyType enemyType;
	private tk2dSpriteAnimator enemyAnimation;
	private ParticleSystem killedParticle;
	private tk2dSpriteAnimator enemyAttack;

	private MopScript mop;


	// Use this for initialization
	void Start () {
		mop = GameObject.Find("Mop").GetComponent<MopScript>();

		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		enemyAnimation = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
		killedParticle = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();

		// Only these two types look up an AnimatedSpriteAttack child; the others leave enemyAttack
		// null and never use it.
		switch(enemyType){
		case EnemyType.Drante:
		case EnemyType.Socker:
			enemyAttack = transform.FindChild("AnimatedSpriteAttack").GetComponent<tk2dSpriteAnimator>();
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

		switch(MissionManagerScript.missionStatus){
		case MissionStatus.isPaused:
			break;
		case MissionStatus.isPlaying:
			break;
		case MissionStatus.isRestarted:
			SetRestart();
			break;
		default:
			break;
		}
		
		// A disabled collider marks a dead enemy, which then stops turning.
		if(GetComponent<Collider2D>().enabled){	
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
		
	}
	
	void OnCollisionEnter2D(Collision2D collision){
		
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		
		if(collider.gameObject.name == "Shield" || collider.gameObject.tag == "DamagePiece"){
			
			GetComponent<Collider2D>().enabled = false;
			enemyAnimation.Play("Killed");
			killedParticle.Play();
			
			GameAudio.SFXPlay(GameAudio.SfxKilled,false,0.8f);
			
			missionManagerScript.EnemiesCount(enemyType);
			
		}else if(collider.gameObject.name == "Mop"){
			
			// Two short upward rays, starting 0.3 left and right of centre and 0.41 above it and
			// reaching 0.2 further, check whether the mop is on the enemy's top; a hit counts as a
			// stomp rather than a side contact.
			RaycastHit2D point1 = Physics2D.Raycast(new Vector2(transform.position.x + 0.3f, transform.position.y + 0.41f), Vector2.up, 0.2f);
			RaycastHit2D point2 = Physics2D.Raycast(new Vector2(transform.position.x - 0.3f, transform.position.y + 0.41f), Vector2.up, 0.2f);
			
			if(point1.collider == collider || point2.collider == collider){
				
				collider.gameObject.SendMessage("JumpingEnemy");
				
				GetComponent<Collider2D>().enabled = false;
				enemyAnimation.Play("Killed");
				killedParticle.Play();
				
				GameAudio.SFXPlay(GameAudio.SfxKilled,false,0.8f);
				
				missionManagerScript.EnemiesCount(enemyType);
				
				
			}else{
				
				// A kicked mop takes no further damage, and the enemy stays alive.
				if(!mop.GetIsKicked()){
					
					collider.gameObject.SendMessage("EnemyDamage");
					
					enemyAnimation.Play("Attack");
					// When the attack clip ends, this callback resets the attack sprite and
					// returns to Idle.
					enemyAnimation.AnimationCompleted = AttachAnimation;
					
					switch(enemyType){
					case EnemyType.Drante:
						enemyAttack.GetComponent<Renderer>().enabled = true;
						enemyAttack.Play();
						
						GameAudio.SFXPlay(GameAudio.SfxDranteEnemyAttack, false, 0.8f);
						
						break;
					case EnemyType.Socker:
						GameAudio.SFXPlay(GameAudio.SfxEnemyAttack, false, 0.8f);
						
						break;
					default:
						GameAudio.SFXPlay(GameAudio.SfxEnemyAttack, false, 0.8f);
						break;
					}
					
					missionManagerScript.DamageCount(enemyType);
				}
			}
			
		}
		
	}

	void OnTriggerExit2D(Collider2D collider){	}

	/// <summary>
	/// Drante hides its attack sprite once the clip ends, while Socker only now shows its shot and
	/// starts SockerShoot. The callback clears itself so that later clips, such as Killed, do not
	/// trigger it.
	/// </summary>
	void AttachAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		
		switch(enemyType){
		case EnemyType.Drante:
			enemyAttack.GetComponent<Renderer>().enabled = false;
			enemyAttack.Stop();
			break;
		case EnemyType.Socker:
			enemyAttack.GetComponent<Renderer>().enabled = true;
			StartCoroutine("SockerShoot");
			break;
		default:
			break;
		}
		
		enemyAnimation.Play("Idle");
		enemyAnimation.AnimationCompleted = null;
		
	}
	
	/// <summary>
	/// Moves the shot in four 0.025 s steps of 0.25 left and 0.3 down, from (-1.25, -0.3) to (-2.0,
	/// -1.2). It then holds for 0.5 s, hides the shot and resets it to (-1, 0) with the first
	/// frame.
	/// </summary>
	IEnumerator SockerShoot(){
		
		tk2dSprite attack = enemyAttack.transform.GetComponent<tk2dSprite>();
		
		yield return new WaitForSeconds(0.025f);
		attack.SetSprite("sockerShoot0002");
		enemyAttack.transform.localPosition = new Vector3(-1.25f, -0.3f, 1.0f);
		
		yield return new WaitForSeconds(0.025f);
		attack.SetSprite("sockerShoot0003");
		enemyAttack.transform.localPosition = new Vector3(-1.5f, -0.6f, 1.0f);
		
		yield return new WaitForSeconds(0.025f);
		attack.SetSprite("sockerShoot0004");
		enemyAttack.transform.localPosition = new Vector3(-1.75f, -0.9f, 1.0f);
		
		yield return new WaitForSeconds(0.025f);
		attack.SetSprite("sockerShoot0005");
		enemyAttack.transform.localPosition = new Vector3(-2.0f, -1.2f, 1.0f);
		
		yield return new WaitForSeconds(0.5f);
		enemyAttack.GetComponent<Renderer>().enabled = false;
		enemyAttack.transform.localPosition = new Vector3(-1.0f, -0.0f, 1.0f);
		attack.SetSprite("sockerShoot0001");
		
	}
	
	void SetToasterKilledPosition(){
		enemyAnimation.transform.localPosition = new Vector3(0.0f, -0.06f, 0.0f);
	}


	void SetRestart(){

		
		// A living enemy with a valid mop reference is left untouched; a dead one, or any enemy
		// after the mop object is gone, is revived and looks up the mop again.
		if(GetComponent<Collider2D>().enabled && mop){
			return;
		}

		enemyAnimation.Play("Idle");
		enemyAnimation.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		GetComponent<Collider2D>().enabled = true;
		
		mop = GameObject.Find("Mop").GetComponent<MopScript>();


	}


}
