/*
 * Runs a 2D player character as a state machine held in `status`. Update turns GameControl
 * buttons, mouse clicks and touches into runs, jumps, wall jumps, slides, swim strokes and water
 * attacks. FixedUpdate sets the horizontal speed for each status, freezes and restores the body
 * around a pause, and caps fall speed. The collision and trigger callbacks probe the surroundings
 * with FindHit's short raycasts and choose the next state. Each state method sets `status`, plays
 * a tk2d clip, changes the Rigidbody2D and offsets the sprite; one-shot clips pass control back
 * through AttachAnimation. All of this waits on the static MissionManagerScript.missionStatus, and
 * a fatal hit ends in SetRestart, which spawns a fresh Mop prefab and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// States read by Update, FixedUpdate, OnCollisionEnter2D and AttachAnimation.
/// SetAnimatedSpritePosition has no case for isHanging, isWaiting, isWaterStumbling or damaged, so
/// in those states the sprite keeps the offset left by the previous state.
/// </summary>
public enum MopStatus { isIdle, isRunning, isJumping, isJumpingWall, isLanding, isFalling, isClimbing, isHanging, isSliding, isFloating, isSwimming, isWaterStumbling, isAttackingInWater, isStumbling, isCrashing, isExploiting, isRotating, isFlying, isSaluting, isWaiting, damaged };
/// <summary>
/// Shield is the only value this class checks: with it set, a Mine trigger has no effect.
/// </summary>
public enum PowerUpActive { None, Energy, Magnet, Shield };

public class MopScript : MonoBehaviour 
{
	/// <summary>
	/// Same object as `gameObject`. Mirroring its localScale.x turns the character around, and
	/// SetRestart destroys it.
	/// </summary>
	private GameObject mopGameObject;
	/// <summary>
	/// Child holding the tk2d sprite. Its localPosition is shifted for each state so that the
	/// frames line up with the body.
	/// </summary>
	private GameObject animatedSprite;	
	private tk2dSpriteAnimator spriteAnimator;
	/// <summary>
	/// Child that is shown in place of the sprite when the character explodes. Every tk2dSprite
	/// inside it except MopDamage is given a random push.
	/// </summary>
	private GameObject pieces;
	/// <summary>
	/// Respawn point copied in Start; SetRestart uses it outside boss scenes.
	/// </summary>
	private Vector3 mopStartPosition;
	private MopStatus status;	
	private HealthBarScript healthBarScript;
	/// <summary>
	/// Gates jumping from input. Falling clears it after a second jump or when the jump count is
	/// zero, JumpingWall and the damage and death states clear it, and running, landing, climbing
	/// and floating set it again.
	/// </summary>
	private bool canUp;
	private bool isLookingRight;
	/// <summary>
	/// 0 after any ground or wall contact in OnCollisionEnter2D, 1 after the first jump and 2 after
	/// the air jump. At 2, canUp is cleared.
	/// </summary>
	private int jumpCount;
	private float runningAngle;	
	/// <summary>
	/// Velocity saved when a pause begins. The zero vector means nothing is saved, which is why it
	/// is reset after being restored.
	/// </summary>
	private Vector2 lastVelocity;
	/// <summary>
	/// Last collider touched. Update reads its name to start a slide on RampFloor, and Jumping and
	/// the drop input send DisableZipLine to it while hanging.
	/// </summary>
	private Collider2D currentCollider;
	private Vector3 pointToGo;
	private bool isTriggerCollisionExit;
	/// <summary>
	/// Set on entering or staying in the "Water" trigger and cleared on leaving it. It switches
	/// both input and physics to the swimming rules.
	/// </summary>
	private bool isInWater;
	/// <summary>
	/// Direction of travel, changed only by the direction triggers. isLookingRight is the sprite
	/// facing, which can differ briefly, for example during a climb or a backwards landing.
	/// </summary>
	private bool moveRight;
	private bool enteringBase;
	/// <summary>
	/// True while StumblingColor runs, for about one second after a hit.
	/// </summary>
	private bool isKicked;
	private RaycastHit2D hitUp, hitRight, hitLeft, hitDown, hitDownL, hitDownR, hitCornerR, hitCornerRD, hitCornerL, hitCornerLD;
	/// <summary>
	/// Debounce for the water attack: one wheel flick, right click or swipe gives one attack until
	/// the input rests.
	/// </summary>
	private bool canAttack;
	private PowerUpActive powerUpActive;
	private GameObject diveWaterParticles;
	private ParticleSystem swimmingBubbleParticles;
	private ParticleSystem attackBubbleParticles;
	/// <summary>
	/// When true at the end of a landing clip, the character waits instead of running;
	/// AttachAnimation clears it as it uses it.
	/// </summary>
	private bool shouldWait;
	
	// Use this for initialization
	void Start () 
	{
		// Variables
		mopGameObject 		= gameObject;
		animatedSprite 		= transform.FindChild("AnimatedSprite").gameObject;
		spriteAnimator 		= animatedSprite.GetComponent<tk2dSpriteAnimator>();
		pieces 				= transform.FindChild("Pieces").gameObject;
		// A copy of the start position, so later movement of the transform does not change the
		// respawn point.
		mopStartPosition 	= new Vector3(transform.position.x, transform.position.y, transform.position.z);
		status 				= MopStatus.isIdle;
		healthBarScript 	= GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthBarScript>();
		canUp 				= false;
		isLookingRight 		= true;
		lastVelocity 		= new Vector2(0, 0);
		// While the mission is not playing, Update returns early, so input and movement begin one
		// second after the scene starts.
		Invoke("DelayToPlay", 1.0f);
		isInWater			= false;
		moveRight			= true;
		canAttack			= true;
		powerUpActive		= PowerUpActive.None;
		isKicked			= false;
		// A shared scene object found by name. On entering and leaving water it is moved to this
		// character's x, keeping its own height, before its two splash systems play.
		diveWaterParticles 	= GameObject.Find("DiveWaterParticles");
		swimmingBubbleParticles	= animatedSprite.transform.FindChild("SwimmingBubbleParticles").GetComponent<ParticleSystem>();
		attackBubbleParticles 	= animatedSprite.transform.FindChild("AttackBubbleParticles").GetComponent<ParticleSystem>();

		// The HangingCollider child stays active only in zone 5.
		if(GlobalVariables.Zone != 5)
		{
			transform.FindChild("HangingCollider").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Invoked once from Start; it starts play for the whole mission through the static status.
	/// </summary>
	void DelayToPlay()
	{
		MissionManagerScript.missionStatus = MissionStatus.isPlaying;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// When play stops, a running character is set idle, which stops the run sound and makes
		// FixedUpdate stop driving it.
		if(MissionManagerScript.missionStatus == MissionStatus.isNotPlaying)
		{
			if(status == MopStatus.isRunning)
			Idle();
		}
		
		// Paused, failed and restarted missions all return here, so nothing below runs outside
		// active play.
		if(MissionManagerScript.missionStatus != MissionStatus.isPlaying)
			return;
		
		
		// Raycasts are refreshed every frame before the fall check below uses them.
		FindHit();
		
		// No wall ray on either side, neither foot ray touching and not in water means nothing
		// supports the body. Grounded states such as running, landing, stumbling, climbing and
		// crashing then switch to Falling, while the airborne and special states listed are left
		// alone. The centre down ray is not part of this test.
		if(!hitRight && !hitLeft && !hitDownL && !hitDownR && !isInWater)
		{
			switch(status)
			{
				case MopStatus.isExploiting 	: 
				case MopStatus.isFalling		:
				case MopStatus.isFlying			:
				case MopStatus.isIdle			:
				case MopStatus.isJumping		:
				case MopStatus.isJumpingWall	:
				case MopStatus.isRotating		:
				case MopStatus.isSliding		:
				case MopStatus.isHanging		:
				case MopStatus.isWaiting		:	break;
				default							:	Falling();
													break;
			}
		}
		
		// A press schedules a forward stroke 0.1 s later. Each held frame calls Invoke again, so
		// upward strokes keep firing 0.2 s behind the held button, and release cancels any that
		// are still pending.
		if(isInWater && (status == MopStatus.isFloating || status == MopStatus.isSwimming || status == MopStatus.isWaterStumbling))
		{
			if(GameControl.isButtonDown("Action1"))
			{
				Invoke("SwimmingForward", 0.10f);
			}
			else if(GameControl.isButtonUp("Action1"))
			{
				CancelInvoke("Swimming");
			}
			else if(GameControl.isButton("Action1"))
			{
				Invoke("Swimming", 0.2f);
			}
		}
		else
		{
			// The order of the checks decides what one press does. The first press from idle
			// starts the run instead of a jump, a climb turns into a wall jump, and a press on
			// RampFloor starts a slide. Only otherwise does the press jump, and then only while
			// canUp allows it.
			if(GameControl.isButtonDown("Action1"))
			{
				if(status == MopStatus.isIdle)
				{
					GameAudio.SFXPlay(GameAudio.SfxMopLetsGo, false, 0.8f);
					Running();
				}
				else if(status == MopStatus.isClimbing)
				{
					JumpingWall();
				}
				else if(currentCollider.gameObject.name == "RampFloor" && status != MopStatus.isSliding)
				{
					Sliding();
				}
				else if(canUp && !isInWater)
				{
					if(status == MopStatus.isHanging)
					{
						// The zip line object is told to release before the jump takes the body
						// off it.
						currentCollider.SendMessage("DisableZipLine");
					}
					Jumping();
				}
			}
			else if(GameControl.isButtonDown("Action2"))
			{
				// Dropping from a zip line: the body is made non-kinematic so gravity acts again,
				// thrown 6 units forward and 5 down, then put into Falling.
				if(status == MopStatus.isHanging)
				{
					GetComponent<Rigidbody2D>().isKinematic = false;
					currentCollider.SendMessage("DisableZipLine");
					
					if(isLookingRight)
					{
						GetComponent<Rigidbody2D>().velocity = new Vector2(6.0f, -5.0f);
					}
					else
					{
						GetComponent<Rigidbody2D>().velocity = new Vector2(-6.0f, -5.0f);
					}
					
					Falling();
				}
			}
		}
		
		// Pending strokes are cancelled first, so a delayed Swimming or SwimmingForward cannot
		// overwrite the attack's dash velocity a moment later.
		if(GameControl.isButtonDown("Action2") && isInWater)
		{
			CancelInvoke("Swimming");
			CancelInvoke("SwimmingForward");
			AttackingInWater();
		}
		
		
		/*-------------------------------CLICK EVENTS-----------------------------------------------------*/
		// A touch screen also reports each touch as a click; the touch events below handle it.
		if(isInWater && (status == MopStatus.isFloating || status == MopStatus.isSwimming || status == MopStatus.isWaterStumbling) && Input.touchCount == 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Invoke("SwimmingForward", 0.10f);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				CancelInvoke("Swimming");
			}
			else if(Input.GetMouseButton(0))
			{
				Invoke("Swimming", 0.2f);
			}
			else if(Input.GetMouseButtonDown(1) || Input.GetAxis("Mouse ScrollWheel") > 0.75f)
			{
				if(canAttack)
				{
					canAttack = false;
					CancelInvoke("Swimming");
					CancelInvoke("SwimmingForward");
					AttackingInWater();
				}
			}
			else if(Input.GetAxis("Mouse ScrollWheel") == 0)
			{
				canAttack = true;
			}
		}
		else if(Input.touchCount == 0)
		{
			// Same dispatch as the Action1 press above, for the left mouse button on ground and in
			// the air.
			if(Input.GetMouseButtonDown(0))
			{
				if(status == MopStatus.isIdle)
				{
					GameAudio.SFXPlay(GameAudio.SfxMopLetsGo, false, 0.8f);
					Running();
				}
				else if(status == MopStatus.isClimbing)
				{
					JumpingWall();
				}
				else if(currentCollider.gameObject.name == "RampFloor" && status != MopStatus.isSliding)
				{
					Sliding();
				}
				else if(canUp && !isInWater)
				{
					if(status == MopStatus.isHanging)
					{
						currentCollider.SendMessage("DisableZipLine");
					}
					
					Jumping();
				}
			}
		}
		
		
		
	/*-------------------------------TOUCH EVENTS-----------------------------------------------------*/
		
		if(Input.touchCount > 0)
		{
			// On Water
			if(isInWater && (status == MopStatus.isFloating || status == MopStatus.isSwimming || status == MopStatus.isWaterStumbling))
			{
				// Only the first touch is read. Began is a forward stroke, Stationary keeps
				// scheduling upward strokes, Ended cancels them, and a Moved frame with a delta
				// above 5 pixels is a swipe attack. canAttack blocks a second swipe until the
				// touch begins, rests or ends.
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					canAttack = true;
					Invoke("SwimmingForward", 0.10f);
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					canAttack = true;
					CancelInvoke("Swimming");
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					if(status == MopStatus.isFloating || status == MopStatus.isSwimming || status == MopStatus.isWaterStumbling)
					{
						Invoke("Swimming", 0.2f);
					}
					canAttack = true;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved && isInWater && canAttack)
				{
					if(Input.GetTouch(0).deltaPosition.magnitude > 5.0f)
					{
						canAttack = false;
						CancelInvoke("Swimming");
						CancelInvoke("SwimmingForward");
						AttackingInWater();
					}
				}
			}
			// On Ground and Air
			else if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(status == MopStatus.isIdle)
					{
						GameAudio.SFXPlay(GameAudio.SfxMopLetsGo, false, 0.8f);
						Running();
					}
					else if(status == MopStatus.isClimbing)
					{
						JumpingWall();
					}
					else if(currentCollider.gameObject.name == "RampFloor" && status != MopStatus.isSliding)
					{
						Sliding();
					}
					else if(canUp && !isInWater)
					{
						if(status == MopStatus.isHanging)
						{
							// From a zip line the jump is delayed 0.08 s, so a swipe in the next
							// frames can cancel it below and drop instead.
							Invoke("Jumping", 0.08f);
						}
						else
						{
							Jumping();
						}
					}
					
					canAttack = true;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if(status == MopStatus.isHanging)
					{
						// A drag of more than 2 pixels while hanging cancels the pending jump and
						// drops with the same 6/−5 throw as Action2.
						if(Input.GetTouch(0).deltaPosition.magnitude > 2.0f)
						{
							CancelInvoke("Jumping");
							
							GetComponent<Rigidbody2D>().isKinematic = false;
							currentCollider.SendMessage("DisableZipLine");
							
							if(isLookingRight)
							{
								GetComponent<Rigidbody2D>().velocity = new Vector2(6.0f, -5.0f);
							}
							else
							{
								GetComponent<Rigidbody2D>().velocity = new Vector2(-6.0f, -5.0f);
							}
							
							Falling();
						}
					}
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		// No movement is applied while not playing, idle or waiting, so a waiting or idle
		// character keeps whatever velocity physics gives it.
		if(MissionManagerScript.missionStatus == MissionStatus.isNotPlaying || status == MopStatus.isIdle || status == MopStatus.isWaiting)
			return;
		
		if(MissionManagerScript.missionStatus == MissionStatus.isPaused)
		{
			// Only the first paused step saves and zeroes the velocity; after that the saved value
			// is non-zero and the block is skipped. If the body was already still, the block
			// simply repeats each paused step.
			if(lastVelocity.x == 0 && lastVelocity.y == 0)
			{
				lastVelocity = GetComponent<Rigidbody2D>().velocity;
				GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
				GetComponent<Rigidbody2D>().gravityScale = 0;
			}
			
			return;
		}
		
		// A gravity scale of zero is read as "just resumed from pause", unless the mission has
		// failed and the dead body stays frozen. The saved velocity is restored, and gravity goes
		// back to 1 in water or 3 on land.
		if(GetComponent<Rigidbody2D>().gravityScale == 0 && MissionManagerScript.missionStatus != MissionStatus.isFailed)
		{
			GetComponent<Rigidbody2D>().velocity = lastVelocity;
			// Cleared so that the next pause saves a fresh velocity.
			lastVelocity = new Vector2(0,0);
			if(isInWater)
			{
				GetComponent<Rigidbody2D>().gravityScale = 1.0f;
			}
			else
			{
				GetComponent<Rigidbody2D>().gravityScale = 3.0f;
			}
		}
		
		// Ground states move at a fixed 4 units in the travel direction while keeping vertical
		// speed, so gravity still acts. Landing zeroes the velocity, but the next step here sets x
		// back to ±4.
		if(status == MopStatus.isRunning || status == MopStatus.isStumbling || status == MopStatus.isLanding)
		{
			float vel = 4.0f;
			
			if(moveRight)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(vel, GetComponent<Rigidbody2D>().velocity.y);
			}
			else
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(-vel, GetComponent<Rigidbody2D>().velocity.y);
			}
		}
		else if(status == MopStatus.isFloating)
		{
			if(moveRight)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(1.0f, GetComponent<Rigidbody2D>().velocity.y);
			}
			else
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(-1.0f, GetComponent<Rigidbody2D>().velocity.y);
			}
		}
		
		// Fall speed cap: −3 in water and −8 on land. For example, a velocity of (4, −10) on land
		// becomes (4, −8).
		if(isInWater)
		{
			if(GetComponent<Rigidbody2D>().velocity.y < -3.0f)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, -3.0f);
			}
		}
		else
		{
			if(GetComponent<Rigidbody2D>().velocity.y < -8.0f)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, -8.0f);
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Stored before the early return, so contacts made while idle or paused still update the
		// ramp check in Update and GetCurrentCollider.
		currentCollider = collision.collider;
		
		// Idle, waiting and saluting characters and a stopped or paused mission ignore contacts
		// entirely.
		if(status == MopStatus.isIdle || status == MopStatus.isWaiting || status == MopStatus.isSaluting || MissionManagerScript.missionStatus == MissionStatus.isPaused || MissionManagerScript.missionStatus == MissionStatus.isNotPlaying)
			return;
		
		// Any handled contact restores both jumps and cancels the Falling that a jump scheduled
		// 0.4 s ahead.
		jumpCount = 0;
		CancelInvoke("Falling");
		
		FindHit();
		
		// Collision on Water
		if(isInWater)
		{
			// In water only a wall in the direction of travel matters, and it causes a crash
			// bounce; the ramp, wall and corner rules below never run in water.
			if(moveRight)
			{
				if(hitRight)
				{
					Crashing();
				}
			}
			else
			{
				if(hitLeft)
				{
					Crashing();
				}
			}
			
			return;
		}
		
		// Ramps only end a fall. Tent contacts set the wall-jump status without changing velocity.
		if(collision.gameObject.name == "RampFloor" || collision.gameObject.name == "RampFloor2")
		{
			if(status == MopStatus.isFalling)
			{
				Landing();
			}
		}
		else if(collision.gameObject.name == "TentR" || collision.gameObject.name == "TentL")
		{
			status = MopStatus.isJumpingWall;
		}
		else if(hitRight)
		{
			switch(status)
			{
				case MopStatus.isJumping 	: 
				case MopStatus.isJumpingWall:
				case MopStatus.isLanding 	:
				case MopStatus.isRunning 	:
				case MopStatus.isStumbling 	:
				case MopStatus.isClimbing	:
				case MopStatus.isFalling	:	isLookingRight = true;
												
												if(hitDownL || hitDownR)
												{
													if(!moveRight)
													{
														Landing();
													}
													else
													{
														Crashing();
													}
												}
												else
												{
													Climbing();
												}
													
												break;
												
				case MopStatus.isCrashing 	:	break;
				
				case MopStatus.isExploiting :	break;
			}
		}
		else if(hitLeft)
		{
			switch(status)
			{
				case MopStatus.isJumping 	: 
				case MopStatus.isJumpingWall:
				case MopStatus.isLanding 	:
				case MopStatus.isRunning 	:
				case MopStatus.isStumbling 	:
				case MopStatus.isClimbing	: 
				case MopStatus.isFalling	:		isLookingRight = false;
													if(hitDownL || hitDownR)
													{
														if(moveRight)
														{
															Landing();
														}
														else
														{
															Crashing();
														}
													}
													else
													{
														Climbing();
													}

													break;
													
				case MopStatus.isCrashing 	:   break;
				
				case MopStatus.isExploiting	:	break;
			}
		}
		else if(hitDownL || hitDownR)
		{
			switch(status)
			{
				case MopStatus.isCrashing 	:   break;
				
				case MopStatus.isRunning 	:
				case MopStatus.isStumbling 	:	break;
					
				default 					:		if(hitRight)
													{
														if(!moveRight)
														{
															Landing();
														}
														else
														{
															Crashing();
														}
													}
													else if(hitLeft)
													{
														if(moveRight)
														{
															Landing();
														}
														else
														{
															Crashing();
														}
													}
													else
													{
														Landing();
													}
														
													break;
			}
		}
		else if(hitCornerR)
		{
			switch(status)
			{
				case MopStatus.isFalling 	:
				case MopStatus.isJumping 	:
				case MopStatus.isJumpingWall:	Rotating();	break;
			}
		}
		else if(hitCornerRD)
		{
			switch(status)
			{
				case MopStatus.isFalling 	:
				case MopStatus.isJumping 	:
				case MopStatus.isJumpingWall:	Rotating();	break;
			}
		}
		else if(hitCornerL)
		{
			switch(status)
			{
				case MopStatus.isFalling 	:
				case MopStatus.isJumping 	:
				case MopStatus.isJumpingWall:	Rotating();	break;
			}
		}
		else if(hitCornerLD)
		{
			switch(status)
			{
				case MopStatus.isFalling 	:
				case MopStatus.isJumping 	:
				case MopStatus.isJumpingWall:	Rotating();	break;
			}
		}
		else if(hitUp)
		{
			Falling();
		}
	}
	
	void OnCollisionStay2D(Collision2D collision)
	{
	}
	
	void OnCollisionExit2D(Collision2D collision)
	{
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		// Each of these one-shot triggers disables itself so it fires only once per pass.
		if(collider.gameObject.tag == "RecycleBase")
		{
			collider.enabled = false;
			enteringBase = true;
		}
		else if(collider.gameObject.name == "Saluting")
		{
			collider.enabled = false;
			Saluting();
		}
		else if(collider.gameObject.name == "FlyingDetector")
		{
			// Leaving the end of a slide launches the flight. OnTriggerExit2D checks the same
			// detector, so either edge of it can start the flight.
			if(status == MopStatus.isSliding)
			{
				Flying();
			}
		}
		else if(collider.gameObject.name == "DieFloor")
		{
			// DieFloor is kept as the current collider before the fog death begins.
			currentCollider = collider;
			ExploitingInFog();
		}
		else if(collider.gameObject.name == "RampFloor" || collider.gameObject.name == "RampFloor2")
		{
			if(status == MopStatus.isSliding)
			{
				// While sliding, the body copies the ramp's rotation so it lies along the slope.
				mopGameObject.transform.localEulerAngles = new Vector3(collider.gameObject.transform.localEulerAngles.x, collider.gameObject.transform.localEulerAngles.y, collider.gameObject.transform.localEulerAngles.z); 
			}
		}
		else if(collider.gameObject.name == "MaxSliding1")
		{
			// Speed boosts that push right only, whatever moveRight is.
			if(status == MopStatus.isSliding)
				GetComponent<Rigidbody2D>().AddForce(Vector3.right * 300);
		}
		else if(collider.gameObject.name == "MaxSliding2")
		{
			if(status == MopStatus.isSliding)
				GetComponent<Rigidbody2D>().AddForce(Vector3.right * 600);
		}
		else if(collider.gameObject.name == "SignRoute")
		{
			// The mission manager is looked up by name each time a sign is passed.
			MissionManagerScript MM = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
			MM.DiscoverPlace();
		}
		else if(collider.gameObject.name == "ChangingDirectionRight")
		{
			moveRight = true;
			// SetMopDirection also assigns moveRight. A running character plays a turn-around
			// landing and a swimming one refloats facing the new way.
			SetMopDirection(moveRight);
		}
		else if(collider.gameObject.name == "ChangingDirectionLeft")
		{
			moveRight = false;
			SetMopDirection(moveRight);
		}
		else if(collider.gameObject.name == "ChangingDirection")
		{
			if(moveRight)
			{
				moveRight = false;
			}
			else
			{
				moveRight = true;
			}
			
			SetMopDirection(moveRight);
		}
		else if(collider.gameObject.name == "Mine" && powerUpActive != PowerUpActive.Shield)
		{
			// A mine skips PreExploiting and goes straight to the explosion, which fails the
			// mission. The battery is then unloaded through the health bar.
			currentCollider = collider;
			Exploiting();
			GameAudio.SFXPlay(GameAudio.SfxMineWaterExploiting, false, 0.6f);
			healthBarScript.SendMessage("UnloadBattery");
		}
		else if(collider.gameObject.name == "Water")
		{
			// Entering water turns off the low-life smoke, sets a downward speed of 3 that matches
			// the in-water cap, and lowers gravity to 1 before floating.
			animatedSprite.transform.FindChild("BeforeExplotionSmoke3").GetComponent<ParticleEmitter>().emit = false;
			isInWater = true;
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -3.0f);
			GetComponent<Rigidbody2D>().gravityScale = 1;
			Floating();
			GameAudio.SFXPlay(GameAudio.SfxJumpingToWater, false, 0.6f);
			
			diveWaterParticles.transform.position = new Vector2(transform.position.x, diveWaterParticles.transform.position.y);
			diveWaterParticles.transform.FindChild("DiveParticle_A").GetComponent<ParticleSystem>().Play();
			diveWaterParticles.transform.FindChild("DiveParticle_B").GetComponent<ParticleSystem>().Play();
		}
		else if(collider.gameObject.name == "ConnectorL")
		{
			// Zip line ends release the rider with a throw of 6 units outward and 3 down.
			if(status == MopStatus.isHanging)
			{
				GetComponent<Rigidbody2D>().isKinematic = false;
				GetComponent<Rigidbody2D>().velocity = new Vector2(-6.0f, -3.0f);
				Falling();
			}
		}
		else if(collider.gameObject.name == "ConnectorR")
		{
			if(status == MopStatus.isHanging)
			{
				GetComponent<Rigidbody2D>().isKinematic = false;
				GetComponent<Rigidbody2D>().velocity = new Vector2(6.0f, -3.0f);
				Falling();
			}
		}
		else if(collider.gameObject.name == "Line")
		{
			// The line is remembered so that a jump or a drop can send it DisableZipLine.
			currentCollider = collider;
		}
		else if(collider.gameObject.name == "Doubting")
		{
			collider.enabled = false;
			Doubting();
		}
	}
	
	/// <summary>
	/// Keeps the water flag set for as long as the body overlaps water, even if it was cleared
	/// meanwhile.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider)
	{
		if(collider.gameObject.name == "Water")
		{
			isInWater = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.gameObject.name == "FlyingDetector")
		{
			if(status == MopStatus.isSliding)
			{
				Flying();
			}
		}
		else if(collider.gameObject.name == "Water")
		{
			// Leaving water restores land gravity and zeroes the velocity, then JumpingFromWater
			// gives the exit leap. With one life left, the smoke that was turned off on entry
			// comes back on, as it does in HealthCheck on land.
			isInWater = false;
			GetComponent<Rigidbody2D>().gravityScale = 3;
			GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			JumpingFromWater();
			
			if(healthBarScript.GetMopLifes() == 1)
			{
				animatedSprite.transform.FindChild("BeforeExplotionSmoke3").GetComponent<ParticleEmitter>().emit = true;
			}
			
			diveWaterParticles.transform.position = new Vector2(transform.position.x, diveWaterParticles.transform.position.y);
			diveWaterParticles.transform.FindChild("DiveParticle_A").GetComponent<ParticleSystem>().Play();
			diveWaterParticles.transform.FindChild("DiveParticle_B").GetComponent<ParticleSystem>().Play();
		}
	}
	
	/// <summary>
	/// Ten short rays from points just outside the body. Side and top rays start 0.41 from the
	/// centre and reach 0.10. The two foot rays start 0.15 either side of the centre and reach
	/// 0.125. Corner rays start at (±0.29, −0.29) and reach 0.25 sideways or down. Each
	/// RaycastHit2D converts to true when its ray hit a collider.
	/// </summary>
	void FindHit()
	{
		hitUp 		= Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.41f), Vector2.up, 0.10f); 				// Center UP
		hitRight 	= Physics2D.Raycast(new Vector2(transform.position.x + 0.41f, transform.position.y), Vector2.right, 0.10f); 			// Center Right
		hitLeft 	= Physics2D.Raycast(new Vector2(transform.position.x - 0.41f, transform.position.y), -Vector2.right, 0.10f); 			// Center	Left
		
		hitDown 	= Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.41f), -Vector2.up, 0.10f); 				// Center Down
		hitDownL	= Physics2D.Raycast(new Vector2(transform.position.x - 0.15f, transform.position.y - 0.41f), -Vector2.up, 0.125f); 		// Left Down
		hitDownR	= Physics2D.Raycast(new Vector2(transform.position.x + 0.15f, transform.position.y - 0.41f), -Vector2.up, 0.125f); 		// Right Down
		
		hitCornerR = Physics2D.Raycast(new Vector2(transform.position.x + 0.29f, transform.position.y - 0.29f), Vector2.right, 0.25f); 	// Corner right
		hitCornerRD = Physics2D.Raycast(new Vector2(transform.position.x + 0.29f, transform.position.y - 0.29f), -Vector2.up, 0.25f); 	// Corner right down
		
		hitCornerL = Physics2D.Raycast(new Vector2(transform.position.x - 0.29f, transform.position.y - 0.29f), -Vector2.right, 0.25f);	// Corner left
		hitCornerLD = Physics2D.Raycast(new Vector2(transform.position.x - 0.29f, transform.position.y - 0.29f), -Vector2.up, 0.25f);	// Corner left down
		
		// Only rays that hit are drawn, and the lines are visible in the editor's Scene view.
		if(hitUp)
		{
			Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.41f), Vector2.up * 0.10f, Color.yellow);
		}		
		if(hitRight)
		{
			Debug.DrawRay(new Vector2(transform.position.x + 0.41f, transform.position.y), Vector2.right * 0.10f, Color.yellow);
		}
		if(hitLeft)
		{
			Debug.DrawRay(new Vector2(transform.position.x - 0.41f, transform.position.y), -Vector2.right * 0.10f, Color.yellow);
		}
		
		if(hitDown)
		{
			Debug.DrawRay(new Vector2(transform.position.x, transform.position.y - 0.41f), -Vector2.up * 0.10f, Color.yellow);
		}
		if(hitDownL)
		{
			Debug.DrawRay(new Vector2(transform.position.x - 0.15f, transform.position.y - 0.41f), -Vector2.up * 0.125f, Color.yellow);
		}
		if(hitDownR)
		{
			Debug.DrawRay(new Vector2(transform.position.x + 0.15f, transform.position.y - 0.41f), -Vector2.up * 0.125f, Color.yellow);
		}
		
		if(hitCornerR)
		{
			Debug.DrawRay(new Vector2(transform.position.x + 0.29f, transform.position.y - 0.29f), Vector2.right * 0.25f, Color.yellow);
		}
		if(hitCornerRD)
		{
			Debug.DrawRay(new Vector2(transform.position.x + 0.29f, transform.position.y - 0.29f), -Vector2.up * 0.25f, Color.yellow);
		}
		if(hitCornerL)
		{
			Debug.DrawRay(new Vector2(transform.position.x - 0.29f, transform.position.y - 0.29f), -Vector2.right * 0.25f, Color.yellow);
		}
		if(hitCornerLD)
		{
			Debug.DrawRay(new Vector2(transform.position.x - 0.29f, transform.position.y - 0.29f), -Vector2.up * 0.25f, Color.yellow);
		}
	}
	
	private void FullEnergy()
	{
		// Restores the health bar and stops the low-life smoke.
		healthBarScript.SendMessage("SetRestart");
		animatedSprite.transform.FindChild("BeforeExplotionSmoke3").GetComponent<ParticleEmitter>().emit = false;
	}
	
	private void EnemyDamage()
	{
		// Takes a life, then HealthCheck chooses between stumbling and exploding.
		healthBarScript.SendMessage("DecreaseLife");
		HealthCheck();
	}
	
	private IEnumerator StumblingColor()
	{
		// isKicked stays true for the flash and 0.2 s after it.
		isKicked = true;
		
		// 16 steps of 0.05 s alternate red on even steps and white on odd ones, so the flash lasts
		// 0.8 s and ends white.
		for(int i = 0; i < 16; i++)
		{
			if(i%2 == 0)
			{
				animatedSprite.GetComponent<tk2dSprite>().color = Color.red;
			}
			else
			{
				animatedSprite.GetComponent<tk2dSprite>().color = Color.white;
			}
			
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		isKicked = false;
	}
	
	private void NormalColor()
	{
		animatedSprite.GetComponent<tk2dSprite>().color = Color.white;
	}
	
	
	/// <summary>
	/// A life lost under water. At zero lives the character explodes; otherwise it stumbles with an
	/// upward kick of 6 and returns to Floating when the clip ends.
	/// </summary>
	private void DeepWaterDamage()
	{
		healthBarScript.SendMessage("DecreaseLife");
		
		if(healthBarScript.GetMopLifes() == 0)
		{
			PreExploiting();
		}
		else
		{
			spriteAnimator.Play("Stumbling");
			GameAudio.SFXPlay(GameAudio.SfxKicked, false, 0.6f);
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 6.0f);
			StartCoroutine(StumblingColor());
			status = MopStatus.isWaterStumbling;
			canUp = false;
			spriteAnimator.AnimationCompleted = AttachAnimation;
			
			SetAnimatedSpritePosition();
		}
	}
	
	/// <summary>
	/// Same as DeepWaterDamage but without the upward kick, keeping the current velocity.
	/// </summary>
	private void DeepWaterDamage2()
	{
		healthBarScript.SendMessage("DecreaseLife");
		
		if(healthBarScript.GetMopLifes() == 0)
		{
			PreExploiting();
		}
		else
		{
			spriteAnimator.Play("Stumbling");
			GameAudio.SFXPlay(GameAudio.SfxKicked, false, 0.6f);
			StartCoroutine(StumblingColor());
			status = MopStatus.isWaterStumbling;
			canUp = false;
			spriteAnimator.AnimationCompleted = AttachAnimation;
			
			SetAnimatedSpritePosition();
		}
	}
	
	private void AttackingInWater()
	{
		// Cancels every pending Invoke, including queued strokes and a scheduled Falling, before
		// the dash.
		CancelInvoke();
		spriteAnimator.Play("AttackingInWater");
		attackBubbleParticles.Play();
		status = MopStatus.isAttackingInWater;
		GameAudio.SFXPlay(GameAudio.SfxAttackingInWater, false, 0.6f);
		
		// The bubble system is turned 0 or 180 degrees about Y so that it trails the dash. The
		// dash is 4 units in the travel direction; when the clip ends, AttachAnimation returns to
		// Floating.
		Vector3 vect = attackBubbleParticles.transform.eulerAngles;
		if(moveRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(4.0f, GetComponent<Rigidbody2D>().velocity.y);
			attackBubbleParticles.transform.eulerAngles = new Vector3(vect.x, 0, vect.z);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-4.0f, GetComponent<Rigidbody2D>().velocity.y);
			attackBubbleParticles.transform.eulerAngles = new Vector3(vect.x, 180, vect.z);
		}
		
		spriteAnimator.AnimationCompleted = AttachAnimation;
		SetAnimatedSpritePosition();
	}
	
	private void Climbing()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		
		// A climb is never started during the corner hop, so the hop's clip and Rotating2 can
		// finish.
		if(status == MopStatus.isRotating)
			return;
		
		FlipMyself();
		
		if(isLookingRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(8.0f, GetComponent<Rigidbody2D>().velocity.y);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-8.0f, GetComponent<Rigidbody2D>().velocity.y);
		}
		
		spriteAnimator.Play("Climbing");
		GameAudio.SFXPlay(GameAudio.SfxClimbing, true, 0.4f);
		status = MopStatus.isClimbing;
		canUp = true;
		// Drag 5 slows the slide down the wall. canUp set here is what lets JumpingWall fire.
		GetComponent<Rigidbody2D>().drag = 5;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		SetAnimatedSpritePosition();
	}
	
	private void Crashing()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		
		// All pending Invokes are cancelled, so a queued Falling or stroke cannot interrupt the
		// bounce.
		CancelInvoke();
		
		switch(status)
		{
			case MopStatus.isCrashing : break;
			
			// The bounce is 9.5 units away from the facing direction with vertical speed kept.
			// When the clip ends, the character floats if in water and runs otherwise.
			default					  : spriteAnimator.Play("Crashing");
										
										if(isInWater)
										{
											if(isLookingRight)
											{
												GetComponent<Rigidbody2D>().velocity = new Vector2(-9.5f, GetComponent<Rigidbody2D>().velocity.y);
											}
											else
											{
												GetComponent<Rigidbody2D>().velocity = new Vector2(9.5f, GetComponent<Rigidbody2D>().velocity.y);
											}
											
											spriteAnimator.AnimationCompleted = AttachAnimation;
										}
										else
										{
											if(isLookingRight)
											{
												GetComponent<Rigidbody2D>().velocity = new Vector2(-9.5f, GetComponent<Rigidbody2D>().velocity.y);
											}
											else
											{
												GetComponent<Rigidbody2D>().velocity = new Vector2(9.5f, GetComponent<Rigidbody2D>().velocity.y);
											}
											
											spriteAnimator.AnimationCompleted = AttachAnimation;
										}
										
										status = MopStatus.isCrashing;
										canUp = false;
										SetAnimatedSpritePosition();
										
										GameAudio.SFXPlay(GameAudio.SfxCrashing, false, 0.2f);
										
										break;
		}
	}

	private void Doubting()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		
		spriteAnimator.Play("Doubting");
		GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
		// Uses the saluting status, so contacts are ignored and FixedUpdate applies no horizontal
		// speed. The sprite gets its own offset instead of the saluting one.
		status = MopStatus.isSaluting;
		canUp = false;
		
		SetDoubtingPosition();
	}
	
	private void PlayRoarSound()
	{
		GameAudio.SFXPlay(GameAudio.SfxBossRoar, false, 0.8f);
	}
	
	private void Exploiting()
	{
		// Final explosion. The mission is failed, the sprite is replaced by the pieces, and the
		// body is frozen with gravity 0 and its collider off.
		int axisRandom = 1;
		Vector3 axisDirection = Vector3.up;
		int forceRandom = 1;
		float forceToApply = 250.0f;
		
		status 										= MopStatus.isExploiting;
		MissionManagerScript.missionStatus 			= MissionStatus.isFailed;
		animatedSprite.SetActive(false);
		pieces.SetActive(true);
		GetComponent<Rigidbody2D>().gravityScale 	= 0;
		GetComponent<Collider2D>().enabled 			= false;
		GetComponent<Rigidbody2D>().velocity 		= new Vector3(0, 0);
		
		tk2dSprite[] pieceSprites = pieces.transform.GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite pieceSprite in pieceSprites)
		{
			if(pieceSprite.name != "MopDamage")
			{
				// Random.Range with int bounds excludes the upper one, so both draws give 1, 2 or
				// 3. Each piece gets a push right, left or up of 240, 270 or 300.
				axisRandom = Random.Range(1, 4);
				
				switch(axisRandom)
				{
					case 1 : axisDirection = Vector3.right; 	break;
					case 2 : axisDirection =	Vector3.left; 	break;
					case 3 : axisDirection = Vector3.up; 	break;
				}
				
				forceRandom = Random.Range(1, 4);
				
				switch(forceRandom)
				{
					case 1 : forceToApply = 240.0f; 	break;
					case 2 : forceToApply = 270.0f; 	break;
					case 3 : forceToApply = 300.0f; 	break;
				}
				
				// In water the pieces sink with gravity 0.4 instead of 1.
				if(isInWater)
				{
					pieceSprite.GetComponent<Rigidbody2D>().gravityScale = 0.4f;
					pieceSprite.GetComponent<Rigidbody2D>().AddForce(axisDirection * forceToApply);
				}
				else
				{
					pieceSprite.GetComponent<Rigidbody2D>().gravityScale = 1;
					pieceSprite.GetComponent<Rigidbody2D>().AddForce(axisDirection * forceToApply);
				}
			}
		}
		
		if(isInWater)
		{
			transform.FindChild("AfterExplotionBubbles").GetComponent<ParticleSystem>().Play();
		}
		else
		{
			transform.FindChild("AfterExplotionSmoke").GetComponent<ParticleEmitter>().emit = true;
		}
		// After 2.5 s, clearSmoke stops the smoke and SetRestart respawns.
		Invoke("clearSmoke", 2.5f);
	}
	
	private void ExploitingInFog()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		
		spriteAnimator.Play("Stumbling");
		// Random.Range(0, 2) gives 0 or 1, picking one of two voice lines.
		int mopDead = Random.Range(0, 2);
		if(mopDead == 0)
		{
			GameAudio.SFXPlay(GameAudio.SfxMopDeadShort, false, 0.8f);
		}
		else
		{
			GameAudio.SFXPlay(GameAudio.SfxMopBye, false, 0.8f);
		}
		
		status = MopStatus.isExploiting;
		MissionManagerScript.missionStatus = MissionStatus.isFailed;
		canUp = false;
		
		GetComponent<Rigidbody2D>().drag = 0;
		// Launched upward at 15 with its collider off, so the body falls through the level. When
		// the stumble clip ends, AttachAnimation sees the exploding status and calls Exploiting.
		GetComponent<Rigidbody2D>().velocity = new Vector3(0, 15.0f);
		GetComponent<Collider2D>().enabled = false;
		
		spriteAnimator.AnimationCompleted = AttachAnimation;
		SetAnimatedSpritePosition();
		GameAudio.SFXPlay(GameAudio.SfxExploiting, false, 0.6f);
		healthBarScript.SendMessage("UnloadBattery");
	}
	
	private void Falling()
	{
		// Returns on a repeat call and never interrupts a death.
		if(status == MopStatus.isFalling || status == MopStatus.isExploiting)
			return;
		
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		GameAudio.SFXStop(GameAudio.SfxSliding);
		GameAudio.SFXStop(GameAudio.SfxZipLine);
			

		spriteAnimator.Play("Falling");
			
		if(isLookingRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y);
		}
		
		status = MopStatus.isFalling;
		GetComponent<Rigidbody2D>().drag = 0;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		
		// After a single jump, jumpCount is 1 and canUp is kept, so one air jump is still allowed
		// while falling. At 0 (walked off an edge) or 2 it is cleared.
		if(jumpCount == 2 || jumpCount == 0)
		{
			canUp = false;
		}
		
		SetAnimatedSpritePosition();
	}
	
	private void Floating()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		
		// On entering the float, facing follows the travel direction.
		if(moveRight)
		{
			isLookingRight = true;
		}
		else
		{
			isLookingRight = false;
		}
		FlipMyself();
		
		spriteAnimator.Play("Floating");
		status = MopStatus.isFloating;
		canUp = true;
		GetComponent<Rigidbody2D>().drag = 0;
		SetAnimatedSpritePosition();
	}
	
	private void Flying()
	{
		if(status == MopStatus.isFlying)
			return;
		
		GameAudio.SFXStop(GameAudio.SfxSliding);
		
		spriteAnimator.Play("Flying");
		
		// One of three cries is chosen at random; the same pick is made in Hanging.
		int cry = Random.Range(0, 3);
		
		switch(cry)
		{
			case 0 : GameAudio.SFXPlay(GameAudio.SfxMopYaaah, false, 0.8f); break;
			case 1 : GameAudio.SFXPlay(GameAudio.SfxMopYahoo, false, 0.8f); break;
			default: GameAudio.SFXPlay(GameAudio.SfxMopWahoo, false, 0.8f); break;
		}
		
		status = MopStatus.isFlying;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		
		if(jumpCount == 2 || jumpCount == 0)
		{
			canUp = false;
		}
		SetAnimatedSpritePosition();
	}
	
	
	private void Hanging()
	{
		if(status == MopStatus.isExploiting || status == MopStatus.isHanging)
			return;
		
		// The Falling that a jump scheduled is cancelled so that it does not knock the character
		// off the line.
		CancelInvoke("Falling");
		
		// Made kinematic so that gravity and collisions no longer move the body while it hangs.
		GetComponent<Rigidbody2D>().isKinematic = true;
		
		if(moveRight)
		{
			isLookingRight = true;
		}
		else
		{
			isLookingRight = false;
		}
		
		spriteAnimator.Play("Hanging");
		
		int cry = Random.Range(0, 3);
		
		switch(cry)
		{
			case 0 : GameAudio.SFXPlay(GameAudio.SfxMopYaaah, false, 0.8f); break;
			case 1 : GameAudio.SFXPlay(GameAudio.SfxMopYahoo, false, 0.8f); break;
			default: GameAudio.SFXPlay(GameAudio.SfxMopWahoo, false, 0.8f); break;
		}
		
		GameAudio.SFXPlay(GameAudio.SfxZipLine, true, 0.2f);

		status = MopStatus.isHanging;
		canUp = true;
	}
	
	private void Idle()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		GameAudio.SFXStop(GameAudio.SfxZipLine);
		
		spriteAnimator.Play("Idle");
		status = MopStatus.isIdle;
		// An idle character may jump, but Update's first press from idle starts the run instead.
		canUp = true;
		SetAnimatedSpritePosition();
	}
	
	private void Jumping()
	{
		if(status == MopStatus.isHanging)
		{
			currentCollider.SendMessage("DisableZipLine");
		}
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		GameAudio.SFXStop(GameAudio.SfxSliding);
		GameAudio.SFXStop(GameAudio.SfxZipLine);
			

		// First jump: at a horizontal speed of 0.9 or less it uses a fixed 4 units sideways and 9
		// up; above that it keeps its speed and adds 9 up. For example, running right at 4 keeps
		// 4, while running left at −4 passes the test and gets (−4, 9).
		if(jumpCount == 0)
		{
			if(GetComponent<Rigidbody2D>().velocity.x <= 0.9f)
			{
				if(moveRight)
				{
					GetComponent<Rigidbody2D>().velocity = new Vector2(4.0f, 9.0f);
					isLookingRight = true;
				}
				else
				{
					GetComponent<Rigidbody2D>().velocity = new Vector2(-4.0f, 9.0f);
					isLookingRight = false;
				}
			}
			else
			{
				if(moveRight)
				{
					GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 9.0f);
					isLookingRight = true;
				}
				else
				{
					GetComponent<Rigidbody2D>().velocity = new Vector2(-GetComponent<Rigidbody2D>().velocity.x, 9.0f);
					isLookingRight = false;
				}
			}
		}
		else
		{
			// Air jump: it cancels the earlier scheduled fall and jumps 12 up, 4 sideways, in the
			// facing direction.
			CancelInvoke("Falling");
			
			if(isLookingRight)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(4.0f, 12.0f);
			}
			else
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(-4.0f, 12.0f);
			}
		}
		
		spriteAnimator.Play("Jumping");
		GameAudio.SFXPlay(GameAudio.SfxJump, false, 0.2f);
		status = MopStatus.isJumping;
		// A rise lasts 0.4 s before Falling takes over, unless a contact cancels it first.
		Invoke("Falling", 0.40f);
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		
		jumpCount++;
		
		// Trace: a ground press makes jumpCount 1 with canUp still true, and an air press makes it
		// 2 and clears canUp until the next contact resets the count.
		if(jumpCount == 2)
		{
			canUp = false;
		}
		
		SetAnimatedSpritePosition();
	}
	
	/// <summary>
	/// A stronger jump. From the ground it is 8 sideways and 12 up; in the air it adds 8 and 12 to
	/// the current velocity, so moving right at (3, −2) gives (11, 10).
	/// </summary>
	private void Jumping2()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
		
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		GameAudio.SFXStop(GameAudio.SfxSliding);
		GameAudio.SFXStop(GameAudio.SfxZipLine);
		
		if(jumpCount == 0)
		{
			if(moveRight)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(8.0f, 12.0f);
				isLookingRight = true;
			}
			else
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(-8.0f, 12.0f);
				isLookingRight = false;
			}
		}
		else
		{
			CancelInvoke("Falling");
			
			if(moveRight)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x + 8.0f, GetComponent<Rigidbody2D>().velocity.y + 12.0f);
				isLookingRight = true;
			}
			else
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(-GetComponent<Rigidbody2D>().velocity.x - 8.0f, GetComponent<Rigidbody2D>().velocity.y + 12.0f);
				isLookingRight = false;
			}
		}
		
		spriteAnimator.Play("Jumping");
		GameAudio.SFXPlay(GameAudio.SfxJump, false, 0.2f);
		status = MopStatus.isJumping;
		Invoke("Falling", 0.40f);
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		
		jumpCount++;
		
		if(jumpCount == 2)
		{
			canUp = false;
		}
		
		SetAnimatedSpritePosition();
	}
	
	private void JumpingEnemy()
	{
		// During a wall jump the facing is realigned first, then a small bounce of 4 and 6 leaves
		// one more jump available, as jumpCount is 1 and canUp is true.
		if(status == MopStatus.isJumpingWall)
		{
			FlipMyself();
		}
		
		if(isLookingRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(4.0f, 6.0f);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-4.0f, 6.0f);
		}
		
		spriteAnimator.Play("Jumping");

		status = MopStatus.isJumping;
		canUp = true;
		jumpCount = 1;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		SetAnimatedSpritePosition();
	}
	
	private void JumpingFromWater()
	{
		// Leaving water cancels queued strokes and stops both bubble systems. The leap of 6 and 12
		// leaves canUp false, so there is no jump until the next landing or climb.
		CancelInvoke("Swimming");
		
		swimmingBubbleParticles.Stop();
		attackBubbleParticles.Stop();
		
		if(isLookingRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(6.0f, 12.0f);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-6.0f, 12.0f);
		}
		
		spriteAnimator.Play("Jumping");
		GameAudio.SFXPlay(GameAudio.SfxJump, false, 0.2f);
		GameAudio.SFXPlay(GameAudio.SfxJumpingFromWater, false, 0.6f);
		status = MopStatus.isJumping;
		canUp = false;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		SetAnimatedSpritePosition();
	}
	
	private void JumpingWall()
	{
		// Only a climb sets canUp before a wall jump, and the wall jump clears it again, so each
		// climb allows one leap.
		if(!canUp)
			return;
		
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		
		// The leap is 7 units away from the wall and 9 up, and the facing turns to match.
		if(isLookingRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(-7.0f, 9.0f);
			isLookingRight = false;
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(7.0f, 9.0f);
			isLookingRight = true;
		}
		
		spriteAnimator.Play("JumpingWall");
		GameAudio.SFXPlay(GameAudio.SfxJump, false, 0.2f);
		status = MopStatus.isJumpingWall;
		GetComponent<Rigidbody2D>().drag = 0;
		canUp = false;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		SetAnimatedSpritePosition();
	}
	
	private void Landing()
	{
		if(status == MopStatus.isLanding)
			return;
		
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		
		// Animation
		if(isLookingRight && moveRight)
		{
			spriteAnimator.Play("Landing");
		}
		else if(!isLookingRight && !moveRight)
		{
			spriteAnimator.Play("Landing");
		}
		else
		{
			// When facing disagrees with the travel direction, the backwards landing plays, the
			// object is mirrored by negating scale x and the facing is toggled. The FlipMyself
			// call below then finds scale and facing in agreement.
			spriteAnimator.Play("LandingBack");
			
			float x = mopGameObject.transform.localScale.x;
			float y = mopGameObject.transform.localScale.y;
			float z = mopGameObject.transform.localScale.z;
			
			if(x < 0)
			{
				x = -x;
				mopGameObject.transform.localScale = new Vector3(x, y, z);
			}
			else if(x >= 0)
			{
				x = -x;
				mopGameObject.transform.localScale = new Vector3(x, y, z);
			}
			
			if(isLookingRight)
			{
				isLookingRight = false;
			}
			else
			{
				isLookingRight = true;
			}
		}
		
		// When the clip ends, AttachAnimation runs again, or waits if shouldWait was set.
		spriteAnimator.AnimationCompleted = AttachAnimation;
		
		FlipMyself();
		SetAnimatedSpritePosition();
		
		// Movement
		GetComponent<Rigidbody2D>().velocity = new Vector3(0,0);
		
		status = MopStatus.isLanding;
		canUp = true;
	}
	
	private void PreExploiting()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		GameAudio.SFXStop(GameAudio.SfxClimbing);
		GameAudio.SFXStop(GameAudio.SfxZipLine);
		CancelInvoke();
		
		// One of three voice lines. Index 2, the default, gives the third.
		int mopDead = Random.Range(0, 3);
		switch(mopDead)
		{
			case 0 : GameAudio.SFXPlay(GameAudio.SfxMopDeadShort, false, 0.8f); break;
			case 1 : GameAudio.SFXPlay(GameAudio.SfxMopOhoh, false, 0.8f); break;
			default: GameAudio.SFXPlay(GameAudio.SfxMopBye, false, 0.8f); break;
		}
		
		if(isInWater)
		{
			// In water the body sinks slowly at 0.5 diagonally. On land it stops and smokes.
			spriteAnimator.Play("PreExplotionWater");
			if(isLookingRight)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector3(0.50f, -0.50f);
			}
			else
			{
				GetComponent<Rigidbody2D>().velocity = new Vector3(-0.50f, -0.50f);
			}	
			GameAudio.SFXPlay(GameAudio.SfxWaterExploiting, false, 0.6f);
		}
		else
		{
			spriteAnimator.Play("PreExplotion");
			ShowSmoke();
			GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0);
			GameAudio.SFXPlay(GameAudio.SfxExploiting, false, 0.6f);
		}
		
		status = MopStatus.isExploiting;
		canUp = false;
		
		// When the pre-explosion clip ends, AttachAnimation calls Exploiting. Zero gravity and a
		// disabled collider hold the body in place until then.
		spriteAnimator.AnimationCompleted = AttachAnimation;
		SetAnimatedSpritePosition();

		MissionManagerScript.missionStatus = MissionStatus.isFailed;
		GetComponent<Rigidbody2D>().gravityScale = 0;
		GetComponent<Collider2D>().enabled = false;
	}
	
	private void Rotating()
	{
		if(status == MopStatus.isRotating)
			return;
		
		FlipMyself();
		
		if(isLookingRight)
		{
			// Small hop of 2 and 8 over the ledge. After 0.2 s, Rotating2 sets the horizontal
			// speed to 6 while keeping vertical speed, and the end of the clip starts Falling.
			GetComponent<Rigidbody2D>().velocity = new Vector3(2.0f, 8.0f);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector3(-2.0f, 8.0f);
		}
		
		spriteAnimator.Play("RotateLanding");
		status = MopStatus.isRotating;
		Invoke("Rotating2", 0.2f);
		
		spriteAnimator.AnimationCompleted = AttachAnimation;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		SetAnimatedSpritePosition();
	}
	
	private void Rotating2()
	{
		if(isLookingRight)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector3(6.0f, GetComponent<Rigidbody2D>().velocity.y);
		}
		else
		{
			GetComponent<Rigidbody2D>().velocity = new Vector3(-6.0f, GetComponent<Rigidbody2D>().velocity.y);
		}
	}
	
	/// <summary>
	/// tk2d calls this when a clip attached with AnimationCompleted finishes. It picks the
	/// follow-up state from `status`, then detaches itself so that looping clips started afterwards
	/// do not trigger it. A follow-up method that set its own callback here would lose it to the
	/// line at the end.
	/// </summary>
	private void AttachAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		switch(status)
		{
			case MopStatus.isAttackingInWater 	:	Floating(); 				
													break;
				
			case MopStatus.isCrashing 			:	if(isInWater)
													{
														Floating();
													}
													else
													{
														Running();
													}
													break;
			
			case MopStatus.isExploiting 		:	Exploiting(); 				
													break;
			
			case MopStatus.isLanding			:	if(shouldWait)
													{
														shouldWait = false;
														Waiting();
													}
													else
													{
														Running();
													}
													break;
			
			case MopStatus.isStumbling 			:	Running();
													NormalColor(); 				
													break;
													
			case MopStatus.isWaterStumbling 	:	Floating();
													break;
													
			case MopStatus.isRotating 			:	Falling(); 					
													break;
				
			case MopStatus.isSwimming 			:	Floating(); 				
													break;
				
			default 							: 	break;
				
		}
		
		spriteAnimator.AnimationCompleted = null;
	}
	
	private void Running()
	{
		// A second call while running does nothing, so the run sound loop is not restarted.
		if(status == MopStatus.isRunning)
			return;
		
		if(moveRight)
		{
			isLookingRight = true;
		}
		else
		{
			isLookingRight = false;
		}
		
		FlipMyself();
		
		spriteAnimator.Play("Running");
		// The run sound loops until a later state stops it.
		GameAudio.SFXPlay(GameAudio.SfxRun, true, 0.2f);
		status = MopStatus.isRunning;
		canUp = true;
		GetComponent<Rigidbody2D>().drag = 0;
		mopGameObject.transform.localEulerAngles = new Vector3(0,0,0);
		SetAnimatedSpritePosition();
	}
	
	private void Saluting()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		
		spriteAnimator.Play("Saluting");
		// The saluting clip plays at once, the voice line after 1.8 s, and the body becomes
		// kinematic so it stays still.
		StartCoroutine(PlayDada());
		GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
		status = MopStatus.isSaluting;
		canUp = false;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	
	private IEnumerator PlayDada()
	{
		yield return new WaitForSeconds(1.8f);
		GameAudio.SFXPlay(GameAudio.SfxMopDada, false, 0.8f);
	}
	
	private void Sliding()
	{
		// Avoid consecutive colisions
		if(status == MopStatus.isSliding)
		{
			return;
		}
		
		// canUp set below allows a jump off the slide.
		GameAudio.SFXStop(GameAudio.SfxRun);

		spriteAnimator.Play("Sliding");
		GameAudio.SFXPlay(GameAudio.SfxSliding, true, 0.4f);
		
		status = MopStatus.isSliding;
		canUp = true;
		GetComponent<Rigidbody2D>().drag = 0;
		SetAnimatedSpritePosition();
	}
	
	private void Stumbling()
	{
		if(status == MopStatus.isExploiting)
			return;

		spriteAnimator.Play("Stumbling");
		GameAudio.SFXStop(GameAudio.SfxRun);
		StartCoroutine(StumblingColor());
		
		status = MopStatus.isStumbling;
		// Unlike the water version, this is reached only with lives left, and the end of the clip
		// returns to running with normal colour.
		canUp = true;
		spriteAnimator.AnimationCompleted = AttachAnimation;
		SetAnimatedSpritePosition();
		GameAudio.SFXPlay(GameAudio.SfxKicked, false, 0.6f);
	}
	
	private void WaterStumbling()
	{
		if(status == MopStatus.isExploiting)
			return;

		spriteAnimator.Play("Stumbling");
		GameAudio.SFXPlay(GameAudio.SfxKicked, false, 0.6f);
		StartCoroutine(StumblingColor());
		
		status = MopStatus.isWaterStumbling;
		canUp = true;
		spriteAnimator.AnimationCompleted = AttachAnimation;
		SetAnimatedSpritePosition();
	}
	
	private void Swimming()
	{
		// Ignored while crashing or exploiting. This matters for the damage methods, whose delayed
		// call is still queued after the character has started to explode.
		if(status == MopStatus.isCrashing || status == MopStatus.isExploiting)
		{
			return;
		}
		
		// An upward stroke replaces any pending forward stroke.
		CancelInvoke("SwimmingForward");
		
		// The callback is detached before the new clip starts and attached again after it, so the
		// end of the swim clip returns to Floating.
		spriteAnimator.AnimationCompleted = null;
		spriteAnimator.Play("Swimming");
		swimmingBubbleParticles.Play();
		
		// The swim sound is started only when it is not already playing, so repeated strokes do
		// not stack it.
		if(!GameAudio.SFXIsPlaying(GameAudio.SfxSwimming))
		{
			GameAudio.SFXPlay(GameAudio.SfxSwimming, false, 0.4f);
		}
		
		status = MopStatus.isSwimming;
		
		spriteAnimator.AnimationCompleted = AttachAnimation;
		
		Vector3 vect = swimmingBubbleParticles.transform.eulerAngles;
		if(moveRight)
		{
			isLookingRight = true;
			// Upward stroke: 1 sideways and 4 up. Bubbles trail it by turning 0 or 180 degrees.
			GetComponent<Rigidbody2D>().velocity = new Vector2(1.0f, 4.0f);
			swimmingBubbleParticles.transform.eulerAngles = new Vector3(vect.x, 0, vect.z);
		}
		else
		{
			isLookingRight = false;
			GetComponent<Rigidbody2D>().velocity = new Vector2(-1.0f, 4.0f);
			swimmingBubbleParticles.transform.eulerAngles = new Vector3(vect.x, 180, vect.z);
		}
		
		SetAnimatedSpritePosition();
	}
	
	/// <summary>
	/// Forward stroke: 2 sideways and 1.5 up, otherwise the same as Swimming. Unlike Swimming, it
	/// is not stopped while exploiting.
	/// </summary>
	private void SwimmingForward()
	{
		if(status == MopStatus.isCrashing)
		{
			return;
		}
		
		spriteAnimator.AnimationCompleted = null;
		spriteAnimator.Play("Swimming");
		swimmingBubbleParticles.Play();
		
		if(!GameAudio.SFXIsPlaying(GameAudio.SfxSwimming))
		{
			GameAudio.SFXPlay(GameAudio.SfxSwimming, false, 0.4f);
		}
		
		status = MopStatus.isSwimming;
		
		spriteAnimator.AnimationCompleted = AttachAnimation;
		
		Vector3 vect = swimmingBubbleParticles.transform.eulerAngles;
		if(moveRight)
		{
			isLookingRight = true;
			GetComponent<Rigidbody2D>().velocity = new Vector2(2.0f, 1.5f);
			swimmingBubbleParticles.transform.eulerAngles = new Vector3(vect.x, 0, vect.z);
		}
		else
		{
			isLookingRight = false;
			GetComponent<Rigidbody2D>().velocity = new Vector2(-2.0f, 1.5f);
			swimmingBubbleParticles.transform.eulerAngles = new Vector3(vect.x, 180, vect.z);
		}
		
		SetAnimatedSpritePosition();
	}
	
	private void Waiting()
	{
		GameAudio.SFXStop(GameAudio.SfxRun);
		
		spriteAnimator.Play("Idle");
		status = MopStatus.isWaiting;
		canUp = true;
		SetAnimatedSpritePosition();
	}
	
	private void ShowSmoke()
	{
		// Three smoke emitters under the sprite. HealthCheck lights only the third one when one
		// life remains.
		animatedSprite.transform.FindChild("BeforeExplotionSmoke1").GetComponent<ParticleEmitter>().emit = true;
		animatedSprite.transform.FindChild("BeforeExplotionSmoke2").GetComponent<ParticleEmitter>().emit = true;
		animatedSprite.transform.FindChild("BeforeExplotionSmoke3").GetComponent<ParticleEmitter>().emit = true;
	}
	
	private void clearSmoke()
	{
		transform.FindChild("AfterExplotionSmoke").GetComponent<ParticleEmitter>().emit = false;
		SetRestart();
	}
	
	
	private void DamageUp()
	{
		// All four damage methods work the same way: take a life, let HealthCheck choose stumbling
		// or exploding, push the body away from the hit side at 4, and resume swimming a third of
		// a second later. For example, a hit from above sets vertical speed to −4.
		status = MopStatus.isCrashing;		
		healthBarScript.SendMessage("DecreaseLife");
		HealthCheck();
		
		GetComponent<Rigidbody2D>().velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, -4.0f);
		
		Invoke("Swimming", 0.3333333f);
	}
	
	private void DamageDown()
	{
		status = MopStatus.isCrashing;
		healthBarScript.SendMessage("DecreaseLife");
		HealthCheck();
		
		GetComponent<Rigidbody2D>().velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, 4.0f);
		
		Invoke("Swimming", 0.3333333f);
	}
	
	private void DamageLeft()
	{
		status = MopStatus.isCrashing;
		healthBarScript.SendMessage("DecreaseLife");
		HealthCheck();
		
		GetComponent<Rigidbody2D>().velocity = new Vector3(4.0f, GetComponent<Rigidbody2D>().velocity.y);
		
		Invoke("Swimming", 0.3333333f);
	}
	
	private void DamageRight()
	{
		status = MopStatus.isCrashing;
		healthBarScript.SendMessage("DecreaseLife");
		HealthCheck();
		
		GetComponent<Rigidbody2D>().velocity = new Vector3(-4.0f, GetComponent<Rigidbody2D>().velocity.y);
		
		Invoke("Swimming", 0.3333333f);
		// Logs the velocity after the push.
		Debug.Log("Velocity: "+GetComponent<Rigidbody2D>().velocity);
	}
	
	private void ShowEndMenu()
	{
	}
	
	private void HealthCheck()
	{
		// At zero lives the character explodes. On land at one life left, the smoke is lit and a
		// different cry plays.
		if(healthBarScript.GetMopLifes() == 0)
		{
			PreExploiting();
		}
		else
		{
			if(healthBarScript.GetMopLifes() == 1 && !isInWater)
			{
				animatedSprite.transform.FindChild("BeforeExplotionSmoke3").GetComponent<ParticleEmitter>().emit = true;
				GameAudio.SFXPlay(GameAudio.SfxMopAy2, false, 0.8f);
			}
			else
			{
				GameAudio.SFXPlay(GameAudio.SfxMopAy, false, 0.8f);
			}
			
			if(isInWater)
			{
				WaterStumbling();
			}
			else
			{
				Stumbling();
			}
		}
	}
	
	/// <summary>
	/// A positive scale x faces right. Only a mismatch between the sign and isLookingRight flips
	/// it, so calling it again changes nothing.
	/// </summary>
	private void FlipMyself()
	{
		float x = mopGameObject.transform.localScale.x;
		float y = mopGameObject.transform.localScale.y;
		float z = mopGameObject.transform.localScale.z;
		
		if(isLookingRight && x < 0)
		{
			x = -x;
			mopGameObject.transform.localScale = new Vector3(x, y, z);
		}
		else if(!isLookingRight && x >= 0)
		{
			isLookingRight = false;
			x = -x;
			mopGameObject.transform.localScale = new Vector3(x, y, z);
		}
	}
	
	private void SetRestart()
	{
		// Resets this object's flags and gravity before the object is destroyed.
		enteringBase = false;
		isInWater = false;
		GetComponent<Rigidbody2D>().gravityScale = 3;
		
		// Create the New Mop
		
		GameObject newMop = (GameObject) Instantiate(Resources.Load("Prefabs/Mop"));
		newMop.name = "Mop";
		if(GlobalVariables.isBossScene)
		{
			newMop.transform.localPosition = new Vector3(235, 5, mopStartPosition.z);
		}
		else
		{
			newMop.transform.localPosition = new Vector3(mopStartPosition.x, mopStartPosition.y, mopStartPosition.z);
		}
		
		// Destroyed immediately so the new object is the only one named Mop before the mission is
		// marked restarted.
		DestroyImmediate(mopGameObject);
		
		MissionManagerScript.missionStatus = MissionStatus.isRestarted;
	}
	
	public MopStatus GetMopStatus()
	{
		return status;
	}
	
	public bool GetEnteringBase()
	{
		return enteringBase;
	}
	
	public string GetCurrentCollider()
	{
		string val;
		
		// Platforms report their tag and other colliders their name. The result is empty before
		// any contact.
		if(currentCollider != null)
		{
			switch(currentCollider.gameObject.tag)
			{
				case "Platform" : val = currentCollider.gameObject.tag; break;
				default 		: val = currentCollider.gameObject.name; break;
			}
		}
		else
		{
			val = string.Empty;
		}
		
		return val;
	}
	
	public bool GetMopIsLookingRight()
	{
		return isLookingRight;
	}
	
	private void SetMopIsLookingRight(bool value)
	{
		isLookingRight = value;
	}
	
	// Works for Sprite Changing Direction 
	private void SetMopDirection(bool dir)
	{
		// moveRight is assigned here even though the triggers set it first.
		moveRight = dir;
		
		// A running character turns around through Landing, whose backwards clip plays because
		// facing now disagrees with the new direction.
		if(status == MopStatus.isRunning)
		{
			Landing();
		}
		else if(isInWater)
		{
			Floating();
		}
	}
	
	// Works for Force for Changing Direction 
	public bool GetMopRight()
	{
		return moveRight;
	}

	private void SetPowerUpActive(PowerUpActive pA)
	{
		powerUpActive = pA;
	}
	
	public PowerUpActive GetPowerUpActive()
	{
		return powerUpActive;
	}
	
	public bool GetIsKicked()
	{
		return isKicked;
	}
	
	private void SetAnimatedSpritePosition()
	{
		// Local offsets of the child sprite for each state. Landing uses −0.05 when facing right
		// and −0.10 when facing left.
		switch(status)
		{
			case MopStatus.isAttackingInWater	:	animatedSprite.transform.localPosition = new Vector3(-0.25f, 0.1f, 0);	
													break;
			
			case MopStatus.isClimbing 			: 	animatedSprite.transform.localPosition = new Vector3(0.68f, 0, 0); 		
													break;
			
			case MopStatus.isCrashing 			:	animatedSprite.transform.localPosition = new Vector3(0.1f, 0, 0); 		
													break;
			
			case MopStatus.isExploiting 		: 	animatedSprite.transform.localPosition = new Vector3(0.0f, 0, 0); 		
													break;
			
			case MopStatus.isFalling 			: 	animatedSprite.transform.localPosition = new Vector3(0.1f, 0, 0); 		
													break;
			
			case MopStatus.isFloating 			: 	animatedSprite.transform.localPosition = new Vector3(-0.25f, 0.1f, 0); 	
													break;
			
			case MopStatus.isFlying 			: 	animatedSprite.transform.localPosition = new Vector3(0.1f, 0, 0); 		
													break;
			
			case MopStatus.isIdle 				: 	animatedSprite.transform.localPosition = new Vector3(0.00f, 0, 0); 		
													break;
			
			case MopStatus.isJumping 			: 	animatedSprite.transform.localPosition = new Vector3(0, 0, 0); 			
													break;
			
			case MopStatus.isJumpingWall 		: 	animatedSprite.transform.localPosition = new Vector3(0.1f, 0, 0); 		
													break;
			
			case MopStatus.isLanding			: 	if(isLookingRight)
													animatedSprite.transform.localPosition = new Vector3(-0.05f, 0.0f, 0);
													else 
													animatedSprite.transform.localPosition = new Vector3(-0.10f, 0.0f, 0);
													break;
			
			case MopStatus.isRotating 			: 	animatedSprite.transform.localPosition = new Vector3(0.05f, 0.2f, 0); 	
													break;
			
			case MopStatus.isRunning 			: 	animatedSprite.transform.localPosition = new Vector3(-0.1f, 0, 0); 		
													break;
			
			case MopStatus.isSaluting 			: 	animatedSprite.transform.localPosition = new Vector3(0, 0, 0); 			
													break;
			
			case MopStatus.isSliding 			: 	animatedSprite.transform.localPosition = new Vector3(0.07f, 0, 0); 		
													break;
			
			case MopStatus.isStumbling 			: 	animatedSprite.transform.localPosition = new Vector3(-0.05f, 0, 0); 	
													break;
			
			case MopStatus.isSwimming 			: 	animatedSprite.transform.localPosition = new Vector3(-0.25f, 0.1f, 0); 	
													break;
		}
	}
	
	private void SetDoubtingPosition()
	{
		// Its own offset is used because Doubting shares the saluting status, whose case here
		// would use zero.
		animatedSprite.transform.localPosition = new Vector3(0.05f, 0.05f, 0);
	}
	
	private IEnumerator SetMopIdle()
	{
		// Waits 0.01 s before going idle.
		yield return new WaitForSeconds(0.01f);
		Idle();
	}
}
