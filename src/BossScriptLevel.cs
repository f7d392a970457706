/*
 * Runs a boss encounter built from tk2d sprite animators and particle systems, tracking progress
 * in a BossStatus value. The first collision in the isEnter state starts EnterBoss, which raises
 * the boss, roars, returns it to idle, sends SetCanMove true to the Levels object and schedules
 * PlayAttack every 10 seconds. Each particle hit outside the roar, exploding and dying states
 * costs one life and triggers a roar and a yellow flash. At zero life PlayExplotions halts the
 * mission and fades the body into the destroyed sprite, then Dying sinks the boss and tells Mop to
 * salute. Update watches the shared MissionManagerScript.missionStatus and resets everything
 * through SetRestart on isRestarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossScriptLevel : MonoBehaviour {

	tk2dSpriteAnimator head;
	ParticleSystem leftAttack, rightAttack;
	BoxCollider boxCollider;
	GameObject body;
	tk2dSpriteAnimator[] legs;
	/// <summary>
	/// Starting life. Start sizes lifeSprite from this value, so it must match the number of
	/// Health/LifeN children. SetRestart resets it to the literal 5.
	/// </summary>
	int life = 5;
	BossStatus bossStatus;
	tk2dSpriteAnimator[] explotions;
	GameObject destroyed;

	tk2dSprite[] lifeSprite;

	void Start () {
		// Children are looked up by name. If a named child is missing, FindChild returns null and
		// the chained GetComponent call throws.
		head = transform.FindChild ("Head").GetComponent<tk2dSpriteAnimator>();
		leftAttack = transform.FindChild ("Head").transform.FindChild ("ParticleSystemL").GetComponent<ParticleSystem>();
		rightAttack = transform.FindChild ("Head").transform.FindChild ("ParticleSystemR").GetComponent<ParticleSystem>();
		boxCollider = transform.GetComponent<BoxCollider> ();
		body = transform.FindChild ("Body").gameObject;
		legs = new tk2dSpriteAnimator[6];
		for (int i = 0; i < 6; i++) {
			this.legs[i] = transform.FindChild ("Leg" + (i + 1)).GetComponent<tk2dSpriteAnimator>();
		}
		this.explotions = new tk2dSpriteAnimator[5];
		for (int i = 0; i < 5; i++) {
			this.explotions[i] = this.body.transform.FindChild ("Explotion" + (i + 1)).GetComponent<tk2dSpriteAnimator>();
			// Explosion sprites stay hidden until Explotions enables their renderers one at a
			// time.
			explotions[i].transform.GetComponent<MeshRenderer>().enabled = false;
		}
		this.destroyed = transform.FindChild ("Destroyed").gameObject;
		// The destroyed sprite starts fully transparent, and Explotions raises its alpha as the
		// boss fades.
		this.destroyed.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		// The boss starts below the screen at y -9, and EnterBoss raises it to about -0.3.
		this.transform.position = new Vector2 (244, -9f);
		this.bossStatus = BossStatus.isEnter;
		this.lifeSprite = new tk2dSprite[this.life];
		for (int i = 0; i < this.lifeSprite.Length; i++) {
			this.lifeSprite [i] = this.transform.FindChild ("Health").FindChild("Life" + (i + 1)).GetComponent<tk2dSprite> ();
			// Health squares start invisible and are shown only briefly by ShowHealth after each
			// roar.
			this.lifeSprite [i].color =  new Color(1f, 1f, 1f, 0f);
		}
	}
	
	//------------------------------------------------------------
	void Update () {
		// Only isRestarted acts here. The isPlaying and isPaused cases do nothing.
		switch(MissionManagerScript.missionStatus) {
			case MissionStatus.isPlaying:
				break;
			case MissionStatus.isPaused:
				break;
			case MissionStatus.isRestarted:
				this.SetRestart ();
				break;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		// StartCoroutine runs EnterBoss up to its first yield, and its PlayLegs call switches the
		// status to isMoving at once. So only the first collision passes this check.
		if (this.bossStatus != BossStatus.isEnter) {
			return;
		}
		StartCoroutine ("EnterBoss");
		// Shrinks the 40-high box set by SetRestart to a 5x8x5 box at the origin. SetRestart uses
		// the 40 height to recognise that a reset has already been done.
		this.boxCollider.center = new Vector3 (0f, 0f, 0f);
		this.boxCollider.size = new Vector3 (5f, 8, 5f);
		// Stops physics from moving the incoming body. This requires the other collider to have a
		// rigidbody, otherwise collision.rigidbody is null.
		collision.rigidbody.isKinematic = true;
	}
	
	void OnParticleCollision(GameObject other) {
		// Roaring acts as a short invulnerability window, because each hit sets isRoar until Idle
		// runs 1.6 s later. Hits also count only while the mission is playing.
		if (this.bossStatus != BossStatus.isRoar && this.bossStatus != BossStatus.isExploiting
		    && this.bossStatus != BossStatus.isDying 
		    && MissionManagerScript.missionStatus == MissionStatus.isPlaying) {
			// life - 1 indexes the highest lit square, so squares go off from last to first. With
			// life at 5, the first hit turns off Life5 at index 4.
			this.lifeSprite [this.life - 1].SetSprite ("bossLifeSquare_off");
			this.life--;
			this.PlayRoar ();
			StartCoroutine (HurtColor ());
			// The fifth hit brings life to 0. PlayExplotions then sets the mission to
			// isNotPlaying, so any later particle hits are ignored.
			if(this.life == 0) {
				this.PlayExplotions();
			}
		}
	}
	//------------------------------------------------------------
	void Idle() {
		// Ends a roar or an attack by returning to the idle animation. Called directly and also
		// through Invoke 1.6 s after each roar.
		this.head.Play ("Idle");
		this.bossStatus = BossStatus.isMoving;
	}
	
	IEnumerator EnterBoss() {
		this.PlayLegs ();
		float newY = -9f;
		// Rises 8.7 units in 0.1 steps, one step every 0.01 s.
		while (newY < -0.3) {
			yield return new WaitForSeconds (0.01f);
			this.transform.position = new Vector2 (244, newY);
			newY += 0.1f;
		}
		this.StopLegs ();
		// The roar schedules Idle after 1.6 s. The 1.8 s wait lets that finish before Idle and the
		// legs restart here.
		this.PlayRoar ();
		yield return new WaitForSeconds (1.8f);
		this.Idle ();
		this.PlayLegs ();
		GameObject.Find ("Levels").SendMessage ("SetCanMove", true);
		// The first attack comes 10 s after entry and then repeats every 10 s, until CancelInvoke
		// in PlayExplotions or SetRestart stops it.
		InvokeRepeating ("PlayAttack", 10f, 10f);
		yield break;
	}
	
	void PlayLegs() {
		for (int i = 0; i < 6; i++) {
			this.legs [i].Play ();
		}
		// Besides animating the legs, this ends the isEnter state on its first call.
		this.bossStatus = BossStatus.isMoving;
	}
	
	void StopLegs() {
		for (int i = 0; i < 6; i++) {
			this.legs [i].Stop ();
		}
	}
	
	void PlayRoar() {
		// A hit during an attack cancels the Attack coroutine, its particles and its sound before
		// the roar starts.
		if (bossStatus == BossStatus.isAttacking) {
			StopCoroutine ("Attack");
			this.rightAttack.Stop ();
			this.leftAttack.Stop ();
			GameAudio.SFXStop (GameAudio.SfxBossAttack);
		}
		this.bossStatus = BossStatus.isRoar;
		this.head.Play ("Roar");
		GameAudio.SFXPlay (GameAudio.SfxBossRoar, false, 0.8f);
		GameObject.Find ("Cameras").SendMessage ("RoarEffect");
		// Each roar fades the health bar in, and ShowHealth then chains to HideHealth.
		StartCoroutine ("ShowHealth");
		Invoke ("Idle", 1.6f);
	}
	
	void PlayAttack() {
		// A roar skips this attack. The next attempt comes at the next 10 s repeat.
		if (bossStatus == BossStatus.isRoar) {
			return;
		}
		StartCoroutine ("Attack");
	}
	
	IEnumerator Attack() {
		this.bossStatus = BossStatus.isAttacking;
		GameObject mop = GameObject.Find("Mop");
		int side = 1;
		// Picks the side from Mop's x: left below 238, right above 250. Between those,
		// MopScript.GetMopRight decides, with true giving the right side. At exactly x 244 no
		// branch matches and side keeps its default of 1.
		if(mop.transform.position.x < 238) {
			side = 0;
		} else if(mop.transform.position.x > 250) {
			side = 1;
		} else if(mop.transform.position.x < 244 && !mop.GetComponent<MopScript>().GetMopRight()) {
			side = 0;
		} else if(mop.transform.position.x > 244 && !mop.GetComponent<MopScript>().GetMopRight()) {
			side = 0;
		} else if(mop.transform.position.x < 244 && mop.GetComponent<MopScript>().GetMopRight()) {
			side = 1;
		} else if(mop.transform.position.x > 244 && mop.GetComponent<MopScript>().GetMopRight()) {
			side = 1;
		}
		if (side == 1) {
			// FlipX true faces the head toward the right particle system, and false toward the
			// left one.
			this.head.transform.GetComponent<tk2dSprite>().FlipX = true;
			this.head.Play("Attack");
			// The 0.6 s wait lets the attack animation wind up before the particles start.
			yield return new WaitForSeconds (0.6f);
			this.rightAttack.Play ();
		} else {
			this.head.transform.GetComponent<tk2dSprite>().FlipX = false;
			this.head.Play("Attack");
			yield return new WaitForSeconds (0.6f);
			this.leftAttack.Play ();
		}
		GameAudio.SFXPlay (GameAudio.SfxBossAttack, false, 0.8f);
		// The particles run 2.1 s, then AfterAttack plays for 0.6 s. The whole attack lasts about
		// 3.3 s, well inside the 10 s repeat.
		yield return new WaitForSeconds (2.1f);
		this.head.Play ("AfterAttack");
		yield return new WaitForSeconds (0.6f);
		this.Idle ();
		yield break;
	}
	
	IEnumerator HurtColor() {
		// Sixteen 0.05 s steps alternate yellow and white, giving 8 flashes over 0.8 s. Index 15
		// is odd, so the last colour set is white.
		for (int i = 0; i < 16; i++) {
			if (i % 2 == 0) {
				this.head.GetComponent<tk2dSprite>().color = Color.yellow;
				this.body.GetComponent<tk2dSprite>().color = Color.yellow;
				for (int j = 0; j < 6; j++) {
					this.legs [j].GetComponent<tk2dSprite>().color = Color.yellow;
				}
			} else {
				this.head.GetComponent<tk2dSprite>().color = Color.white;
				this.body.GetComponent<tk2dSprite>().color = Color.white;
				for (int j = 0; j < 6; j++) {
					this.legs [j].GetComponent<tk2dSprite>().color = Color.white;
				}
			}
			yield return new WaitForSeconds (0.05f);
		}
		yield return new WaitForSeconds (0.2f);
		yield break;
	}
	
	void PlayExplotions() {
		// Leaving isPlaying blocks further particle hits during the death sequence.
		MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
		GameObject.Find ("Levels").SendMessage ("SetCanMove", false);
		GameObject.Find ("Mop").SendMessage ("Idle");
		this.leftAttack.Clear ();
		this.rightAttack.Clear ();
		this.StopLegs ();
		// With no argument this cancels both the repeating PlayAttack and any Idle still pending
		// from the last roar.
		this.CancelInvoke ();
		this.bossStatus = BossStatus.isExploiting;
		StartCoroutine ("Explotions");
	}
	
	IEnumerator Explotions() {
		yield return new WaitForSeconds (1f);
		float showDestroyed = 0f;
		float hideBody = 1f;
		// Five steps 0.6 s apart. Body alpha falls 0.2 per step from 0.8 to about 0, while the
		// destroyed sprite's alpha rises 0.33 per step.
		for (int i = 0; i < 5; i++) {
			this.explotions [i].transform.GetComponent<MeshRenderer>().enabled = true;
			this.explotions [i].Play ();
			GameAudio.SFXPlay (GameAudio.SfxBossExplotion, false, 0.8f);
			// The += inside the argument runs before the colour is built, so the first step
			// already uses 0.33.
			this.destroyed.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, showDestroyed += 0.33f);
			hideBody -= 0.2f;
			this.head.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, hideBody);
			this.body.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, hideBody);
			for (int j = 0; j < 6; j++) {
				this.legs [j].GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, hideBody);
			}
			yield return new WaitForSeconds (0.6f);
		}
		yield return new WaitForSeconds (0.5f);
		this.PlayDying ();
		yield break;
	}
	
	void PlayDying() {
		// isFinished is the state in which NarrativeScript starts reading the Submit button.
		MissionManagerScript.missionStatus = MissionStatus.isFinished;
		this.bossStatus = BossStatus.isDying;
		this.destroyed.transform.FindChild ("ExplotionSmoke").GetComponent<EllipsoidParticleEmitter>().emit = true;
		StartCoroutine ("Dying");
		// Fades out any health bar still showing from the final roar.
		StartCoroutine ("HideHealth");
	}
	
	IEnumerator Dying() {
		// Holds the x that shakes between 243.95 and 244.05 as the boss sinks.
		float x = 244f;
		// The reverse of EnterBoss: sinks from -0.3 to -9 in 0.1 steps every 0.025 s. Because x
		// starts at 244, the first step moves it to 243.95.
		for (float y = -0.3f; y > -9f; y -= 0.1f) {
			yield return new WaitForSeconds (0.025f);
			if (x >= 244f) {
				x = 243.95f;
			} else {
				x = 244.05f;
			}
			this.transform.position = new Vector2 (x, y);
		}
		yield return new WaitForSeconds (0.025f);
		this.destroyed.transform.FindChild ("ExplotionSmoke").GetComponent<EllipsoidParticleEmitter>().emit = false;
		// isDestroyed is set only after sinking ends and the smoke stops.
		this.bossStatus = BossStatus.isDestroyed;
		GameObject.Find ("Mop").SendMessage ("Saluting");
		yield break;
	}
	
	IEnumerator ShowHealth() {
		// Alpha climbs in 0.1 steps every 0.01 s, holds for 1.5 s, then HideHealth starts.
		for (float newA = 0f; newA <= 1f; newA += 0.1f) {
			for (int i = 0; i < this.lifeSprite.Length; i++) {
				this.lifeSprite [i].color = new Color (1f, 1f, 1f, newA);
			}
			yield return new WaitForSeconds (0.01f);
		}
		yield return new WaitForSeconds (1.5f);
		StartCoroutine ("HideHealth");
		yield break;
	}
	
	IEnumerator HideHealth() {
		for (float newA = 1f; newA >= 0f; newA -= 0.1f) {
			for (int i = 0; i < this.lifeSprite.Length; i++) {
				this.lifeSprite [i].color = new Color (1f, 1f, 1f, newA);
			}
			yield return new WaitForSeconds (0.05f);
		}
		// Forces alpha to 0 so the bar ends fully hidden, whatever value the stepped loop stopped
		// at.
		for (int i = 0; i < this.lifeSprite.Length; i++) {
			this.lifeSprite [i].color = new Color (1f, 1f, 1f, 0f);
		}
		yield break;
	}
	
	//------------------------------------------------------------
	public BossStatus GetStatus() {
		return this.bossStatus;
	}
	
	//------------------------------------------------------------	
	private void SetRestart() {
		// The 40-high collider is set only here, so seeing it means the reset is already done.
		// This makes the call, repeated every frame while isRestarted, do its work once.
		if (this.boxCollider.size.y == 40) {
			return;
		}
		// Halts entry, attack, flash, explosion, sinking and health fades before the visuals are
		// restored.
		StopAllCoroutines ();
		CancelInvoke ();
		this.transform.position = new Vector2 (244, -9f);
		this.StopLegs ();
		this.head.Stop ();
		this.head.GetComponent<tk2dSprite> ().SetSprite ("head_iddle0001");
		this.leftAttack.Stop ();
		this.rightAttack.Stop ();
		this.leftAttack.Clear ();
		this.rightAttack.Clear ();
		this.CancelInvoke ("PlayAttack");
		// Restores the tall box that OnCollisionEnter shrinks on the next entry.
		this.boxCollider.center = new Vector3 (0f, 15f, 0f);
		this.boxCollider.size = new Vector3 (5f, 40f, 5f);
		this.rightAttack.Stop ();
		this.leftAttack.Stop ();
		GameAudio.SFXStop (GameAudio.SfxBossAttack);
		this.destroyed.transform.FindChild ("ExplotionSmoke").GetComponent<EllipsoidParticleEmitter>().emit = false;
		for (int i = 0; i < 5; i++) {
			this.explotions [i].transform.GetComponent<MeshRenderer>().enabled = false;
		}
		this.destroyed.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		this.head.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		this.body.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		for (int i = 0; i < 6; i++) {
			this.legs [i].GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		}
		// Back to isEnter so the next collision replays the entry sequence.
		this.bossStatus = BossStatus.isEnter;
		this.life = 5;
		for (int i = 0; i < this.lifeSprite.Length; i++) {
			this.lifeSprite [i].SetSprite ("bossLifeSquare_on");
		}
	}
}
