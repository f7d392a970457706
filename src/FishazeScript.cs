/*
 * Runs a swimming enemy that patrols between local x -3 and 3 and breaks into five pieces when
 * killed. Start also serves as the reset: it recentres the fish, re-enables its collider and
 * sprite, and leaves the pieces hidden, still and without gravity. Die hides the fish, flings each
 * piece with a random direction and force, fades the pieces out through AlphaEffect and reports
 * the kill. The shield, DamagePiece-tagged objects or a mop in the isExploiting state kill it; any
 * other mop contact hurts the mop unless it is kicked.
 */
using UnityEngine;
using System.Collections;

public class FishazeScript : MonoBehaviour {
	private MissionManagerScript missionManagerScript;
	private MopScript mop;
	public EnemyType enemyType;
	private tk2dSpriteAnimator animator;
	private tk2dSprite sprite;
	private ParticleSystem killedParticle;
	private GameObject[]part = new GameObject[5];
	
	// Use this for initialization
	void Start () {

		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		mop = GameObject.Find("Mop").GetComponent<MopScript>();
		
		this.transform.localPosition = new Vector2(0.0f, 0.0f);
		GetComponent<Collider2D>().enabled = true;
		
		animator = transform.FindChild("AnimatedSprite").GetComponent<tk2dSpriteAnimator>();
		sprite = transform.FindChild("AnimatedSprite").GetComponent<tk2dSprite>();
		sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		
		this.sprite.GetComponent<Renderer>().enabled = true;
		this.killedParticle = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();
		
		animator.Play("Swimming");
		animator.AnimationCompleted = null;
		
		for(int i=0; i<5; i++){	
			part[i] = transform.Find("Pieces").FindChild("Part"+i).gameObject;
			
			part[i].transform.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,1.0f);
			
			part[i].GetComponent<Rigidbody2D>().gravityScale = 0.0f;
			part[i].GetComponent<Renderer>().enabled = false;
			part[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, 0.0f);
			
			part[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isPaused:
				// Pausing freezes the animation, and movement stops as well because Swim runs only
				// in the playing state.
				animator.Paused = true;
				break;
			case MissionStatus.isPlaying:
				
				if(animator.Paused){
					animator.Paused = false;
				}
				if(GetComponent<Collider2D>().enabled){
					Swim();
				}
				break;
			case MissionStatus.isRestarted:
				SetRestart();
				break;
			default:
				break;
		}
		
	}
	
	void Swim(){
		
		// A scale x of exactly 1 moves left at 2 units per second, and any other value moves
		// right. Passing -3 or 3 flips the scale, so the turn takes effect on the next frame.
		if(this.transform.localScale.x == 1){
			
			if(transform.localPosition.x > -3){
				this.transform.localPosition = new Vector3(this.transform.localPosition.x - (2.0f)*Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
				
			}else{
				this.transform.localScale = new Vector3(-1.0f, this.transform.localScale.y, this.transform.localScale.z);
			}

		}else{
			if(transform.localPosition.x < 3){
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + (2.0f)*Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
			}else{
				this.transform.localScale = new Vector3(1.0f, this.transform.localScale.y, this.transform.localScale.z);
			}
		}

	}
	
	void OnTriggerEnter2D(Collider2D collider){
		
		if(collider.gameObject.name == "Shield" || collider.gameObject.tag == "DamagePiece"){
			
			Die();
			
		}else if(collider.gameObject.name == "Mop"){

			if(mop.GetMopStatus() == MopStatus.isExploiting){
				Die();
			}else{
				if(!mop.GetIsKicked()){
					collider.gameObject.SendMessage("EnemyDamage");
					GameAudio.SFXPlay(GameAudio.SfxEnemyAttack, false, 0.8f);
					missionManagerScript.DamageCount(enemyType);
				}
			}

		}
		
	}
	
	void Die(){
		GetComponent<Collider2D>().enabled = false;
		killedParticle.Play();
		this.sprite.GetComponent<Renderer>().enabled = false;
		
		int axisRandom = 1;
		Vector3 axisDirection = Vector3.up;
		int forceRandom = 1;
		float forceToApply = 250f;
		
		for(int i=0; i<5; i++){
			
			// The integer form of Random.Range excludes its upper bound, so both picks fall in 1
			// to 3 and each switch always sets a value.
			axisRandom =  Random.Range(1,4);
			
			switch(axisRandom){
				case 1:
					axisDirection = Vector3.right;
					break;
				case 2:
					axisDirection = Vector3.left;
					break;
				case 3:
					axisDirection = Vector3.up;
					break;
			}
			
			forceRandom = Random.Range(1,4);
			
			switch(forceRandom){
				case 1:
					forceToApply = 240f;
					break;
				case 2:
					forceToApply = 270f;
					break;
				case 3:
					forceToApply = 300f;
					break;
			}
			
			part[i].GetComponent<Rigidbody2D>().gravityScale = 0.25f;
			// After halving, the force is 120, 135 or 150 along right, left or up.
			part[i].GetComponent<Rigidbody2D>().AddForce(axisDirection*forceToApply/2);
			part[i].GetComponent<Renderer>().enabled = true;
			
		}
		
		StartCoroutine("AlphaEffect");
		
		missionManagerScript.EnemiesCount(enemyType);
		GameAudio.SFXPlay(GameAudio.SfxKilled,false,0.8f);

	}
	
	void AttachAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		
		if(clip.name == "Killed"){
			animator.AnimationCompleted = null;
			
			StartCoroutine("AlphaEffect");
		}else{
			animator.Play("Idle");
		}
	}
	
	/// <summary>
	/// Alpha starts at 255 and drops by 25.5 every 0.05 s through 229.5, 204 and so on down to
	/// exactly 0, so the pieces fade over eleven steps, about 0.55 s.
	/// </summary>
	IEnumerator AlphaEffect(){
		
		float counter = 255f;
		
		while(counter >= 0.0f){
			
			yield return new WaitForSeconds(0.05f);
			
			for(int i=0; i<5; i++){
				part[i].transform.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,counter/255);
			}
			
			
			counter = counter - 25.5f;
		}
		
		
	}
	
	void SetRestart(){
		
		// A living fish with a valid mop reference is left as it is; otherwise Start runs again to
		// rebuild the whole initial state and find the mop.
		if(GetComponent<Collider2D>().enabled && mop){
			return;
		}else{
			Start();
		}
		
	}

}
