/*
 * Runs a scripted intro collapse unless the intro is skipped. A Bridge hit plays a one-off
 * collision animation. The first Tower hit clears canMove, gives the platforms and the mop physics
 * bodies, and sets callCamera. Timed Invokes then run the sequence: the structure slides right for
 * one second, Update pushes the mop until DestroyMop stops it, the mop's collider briefly becomes
 * a trigger, and two trash sounds play.
 */
using UnityEngine;

public class enemyCrushed : MonoBehaviour {

	tk2dSpriteAnimator spEnemy;
	bool once, collisionPlatform;
	/// <summary>
	/// Static, so other scripts can read them; the first Tower hit sets canMove false and
	/// callCamera true, and nothing here resets them.
	/// </summary>
	public static bool canMove = true, callCamera;
	bool pushMop;
	tk2dSpriteAnimator mopSprite;

	// Use this for initialization
	void Start () {
		spEnemy = GameObject.Find ("enemySprite").GetComponent<tk2dSpriteAnimator> ();
		mopSprite = GameObject.Find ("mopSprite").GetComponent<tk2dSpriteAnimator>();
	}

	void OnCollisionEnter2D (Collision2D col){
		if (!LogoAnimation.skipIntro) {
			if (col.collider.tag == "Bridge") {
				if (!spEnemy.IsPlaying ("enemyCollision")) {
					// once limits this animation to the first Bridge hit.
					if (!once) {
						once = true;
						spEnemy.Play ("enemyCollision");
					}
				}
			}
			if (col.collider.tag == "Tower") {
				if(!collisionPlatform){
					collisionPlatform = true;
					canMove = false;
					GameObject.Find ("inestablePlatform").transform.gameObject.AddComponent<Rigidbody2D> ();
					GameObject.Find ("inestablePlatform2").transform.gameObject.AddComponent<Rigidbody2D> ();
					GameObject.Find ("FallStructures").GetComponent<Rigidbody2D> ().gravityScale = .5f;
					mopSprite.transform.gameObject.AddComponent<Rigidbody2D> ();
					mopSprite.GetComponent<Rigidbody2D> ().freezeRotation = true;
					mopSprite.GetComponent<Rigidbody2D> ().freezeRotation = true;
					pushMop = true;
					mopSprite.Play ("mopFalling");
					// Each call moves FallStructures right by 0.5 times the frame's deltaTime,
					// repeating every 0.01 s until cancelStructureMoving stops it at 1 s.
					InvokeRepeating ("moveStructure", .01f, .01f);
					Invoke ("PlayTrashDiveSound", 1.5f);
					Invoke ("PlayTrashOutSound", 7.5f);
					Invoke ("cancelStructureMoving", 1f);
					callCamera = true;
					GameAudio.SFXPlay("MainScene_crash");
					spEnemy.Play ("enemyPlatform");
				}
			}
		}
	}
		
		void moveStructure(){
			GameObject.Find ("FallStructures").transform.Translate (Vector2.right * .5f * Time.deltaTime);
		}

		void cancelStructureMoving(){
			CancelInvoke ("moveStructure");
		}

	void Update(){
		if (!LogoAnimation.skipIntro) {
			if (pushMop) {
				// The step is a fixed 0.01 units per frame, so push speed follows the frame rate.
				mopSprite.transform.Translate (Vector2.right * .01f);
				// Scheduled once, on the first pushed frame: DestroyMop stays pending until it ends
				// the push.
				if (!IsInvoking ("DestroyMop")) {
					Invoke ("TriggerObject", 1f);
					Invoke ("DestroyMop", 2f);
				}
			}
		}
	}

	void DestroyMop(){
		pushMop = false;
		Destroy (mopSprite.GetComponent<Rigidbody2D> ());
		// Cancels a TriggerObject still pending, so the collider is not made a trigger again once
		// the push ends; RemoveTrigger and the delayed trash sounds still run.
		CancelInvoke ("TriggerObject");
	}

	void TriggerObject(){
		mopSprite.GetComponent<CircleCollider2D> ().isTrigger = true;
		Invoke ("RemoveTrigger", 1f);
	}

	void RemoveTrigger(){
		mopSprite.GetComponent<CircleCollider2D> ().isTrigger = false;
	}

	void PlayTrashDiveSound(){
		GameAudio.SFXPlay ("MainScene_trash1");
	}

	void PlayTrashOutSound(){
		GameAudio.SFXPlay ("MainScene_trash2");
	}
}
