/*
 * Moves a three-camera tk2d rig for a boss level. The rig's own transform carries the position,
 * with z held at -10, while the MainCamera, BackCamera and FrontCamera children get zoom factors.
 * FixedUpdate calls MoveCamera each physics step, which picks a behaviour from the boss status: a
 * fixed framing while the boss is exploiting or dying, a close-up on the Mop after it is
 * destroyed, and otherwise a loosely following view. Every behaviour moves zoom and position a
 * fixed fraction toward a target per step, so the camera eases in rather than snapping. Update
 * re-finds the Mop after a restart, and PlayRoarEffect shakes the rig.
 */
using UnityEngine;
using System.Collections;

public class BossCamerasScript : MonoBehaviour
{
	private tk2dCamera mainCamera;
	private tk2dCamera backCamera;
	private tk2dCamera frontCamera;
    
	private GameObject mop;
	private MopScript mopScript;
	private BossScriptLevel bossScript;
	/// <summary>
	/// Target for EnterBaseCamera, computed once in Start from the object tagged RecycleBase.
	/// </summary>
	private Vector2 recycleBasePos;
	/// <summary>
	/// -1 means no fall lerp factor has been measured; FallingCamera fills it through
	/// GetCameraTime, and the idle, terrain and platform cameras reset it so each new fall measures
	/// again.
	/// </summary>
	private float cameraTime;
    
	void Awake()
	{        
	}      

	// Use this for initialization
	void Start()
	{
		// Start expects the rig to have these three children and the scene to hold objects named
		// Mop and BossManager with a Boss child.
		mainCamera = transform.FindChild("MainCamera").GetComponent<tk2dCamera>();
		backCamera = transform.FindChild("BackCamera").GetComponent<tk2dCamera>();
		frontCamera = transform.FindChild("FrontCamera").GetComponent<tk2dCamera>();
		mop = GameObject.Find("Mop");
		mopScript = mop.GetComponent<MopScript>();
		bossScript = GameObject.Find("BossManager").transform.FindChild("Boss").GetComponent<BossScriptLevel>();
		GetRecycleBasePosition();
		cameraTime = -1.0f;
	}

	// Update is called once per frame
	void Update()
	{
		// Only the restarted state needs per-frame work here; camera motion runs in FixedUpdate.
		switch(MissionManagerScript.missionStatus)
		{
		case MissionStatus.isRestarted:
			SetRestart();
			break;
		}
	}
    
	void FixedUpdate()
	{
		// Because the lerps run once per fixed step, their easing speed follows the physics
		// timestep rather than the frame rate.
		MoveCamera();
	}
    
	//Deprecated
	private void MoveCamera_()
	{
		// Chooses a camera from the Mop's state instead of the boss status: water and climbing
		// states share ClimbingCamera, idle splits on whether the current collider is named
		// Platform, and any other state checks entering the base, then the Platform and Enemy
		// colliders, and finally falls back to TerrainCamera.
		if (mop == null)
		{
			return;
		}
        
		//Reset values when MISSION IS RESTARTED
		if (MissionManagerScript.missionStatus == MissionStatus.isRestarted)
		{
			// On restart it eases toward the idle framing and ignores the Mop state.
			IdleCamera();
			return;
		}
        
		switch (mopScript.GetMopStatus())
		{
		case MopStatus.isCrashing:
			CrashingCamera();
			break;
		case MopStatus.isAttackingInWater:
		case MopStatus.isClimbing:
		case MopStatus.isFloating:
		case MopStatus.isJumpingWall:
		case MopStatus.isWaterStumbling:
		case MopStatus.isSwimming:
			ClimbingCamera();
			break;
		case MopStatus.isExploiting:
			ExploitingCamera();
			break;
		case MopStatus.isFalling:
			FallingCamera();
			break;
		case MopStatus.isHanging:
			PlatformCamera();
			break;
		case MopStatus.isIdle:
			if (mopScript.GetCurrentCollider() == "Platform")
			{
				IdlePlatformCamera();
			}
			else
			{
				IdleTerrainCamera();
			}
			break;
		case MopStatus.isSaluting:
			MopSalutingCamera();
			break;
		case MopStatus.isFlying:
		case MopStatus.isSliding:
			SlidingCamera();
			break;            
		default:
			if (mopScript.GetEnteringBase())
			{
				EnterBaseCamera();
			}
			else if (mopScript.GetCurrentCollider() == "Platform")
			{
				PlatformCamera();
			}
			else if (mopScript.GetCurrentCollider() == "Enemy")
			{
				JumpingEnemyCamera();
			}
			else
			{
				TerrainCamera();
			}
			break;
		}       
	}

	private void MoveCamera()
	{
		// Without a Mop the camera holds still; the boss status, not the Mop's state, chooses the
		// behaviour.
		if (mop == null)
		{
			return;
		}
                
		switch (bossScript.GetStatus())
		{
		case BossStatus.isExploiting:
			ExploitingCamera();
			break;
		case BossStatus.isDying:
			DyingCamera();
			break;
		case BossStatus.isDestroyed:
			MopSalutingCamera();
			break;            
		default:FollowingCamera();
			break;
		}       
	}

	private void RoarEffect(){
		// Started by name, so it can also be stopped by the same string.
		StartCoroutine ("PlayRoarEffect");
	}


	/// <summary>
	/// Shakes the rig in eleven steps 0.1 seconds apart, about one second in all. Each step offsets
	/// from the current position, so motion from FixedUpdate between steps is kept; the offsets sum
	/// to x -0.1 and y -0.2, which the following lerps then ease out.
	/// </summary>
	IEnumerator PlayRoarEffect()
	{
		float xPos,yPos;

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos-0.1f ,yPos-0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);
		
		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos+0.1f ,yPos+0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos ,yPos-0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos-0.1f ,yPos+0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos,yPos-0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos+0.1f ,yPos+0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);
		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos ,yPos-0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos-0.1f ,yPos+0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);
		
		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos ,yPos-0.2f, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos-0.1f ,yPos, -10.0f);
		yield return new WaitForSeconds(0.1f);

		xPos = this.transform.position.x;
		yPos = this.transform.position.y;
		this.transform.position = new Vector3 (xPos+0.1f ,yPos, -10.0f);
	}

	private void FollowingCamera()
	{
		// The main camera eases toward 0.5 and the back and front cameras toward 1.0, each closing
		// 5% of the gap per step, so the layers end up at different zooms.
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.5f, (0.05f));
		backCamera.ZoomFactor = Mathf.Lerp(backCamera.ZoomFactor, 1.0f, (0.05f));
		frontCamera.ZoomFactor = Mathf.Lerp(frontCamera.ZoomFactor, 1.0f, (0.05f));
        
		float x;
		// The Mop's position only picks one of three targets, x 243.5, 244 or 244.5 and y 6, 8 or
		// 10, so the camera drifts within a small box rather than tracking. Example: camera x
		// 243.5 with Mop x 250 targets 244.5 and moves to 243.51 this step, 1% of the gap.
		if (mop.transform.position.x < 243.0f)
		{
			x = Mathf.Lerp(transform.position.x, 243.5f, 0.01f);
		}
		else if (mop.transform.position.x > 245.0f)
		{
			x = Mathf.Lerp(transform.position.x, 244.5f, 0.01f);
		}
		else
		{
			x = Mathf.Lerp(transform.position.x, 244.0f, 0.01f);
		}
        
		float y;
		if (mop.transform.position.y < 10.0f)
		{
			y = Mathf.Lerp(transform.position.y, 6.0f, 0.01f);
		}
		else if (mop.transform.position.y > 12.0f)
		{
			y = Mathf.Lerp(transform.position.y, 10.0f, 0.01f);
		}
		else
		{
			y = Mathf.Lerp(transform.position.y, 8.0f, 0.01f);
		}
        
		transform.position = new Vector3(x, y, -10.0f);
	}

	private void IdleCamera()
	{
		// Same three-band framing as FollowingCamera but around x 3.5 to 4.5, and ten times faster
		// at 10% per step.
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.5f, (0.1f));
		backCamera.ZoomFactor = Mathf.Lerp(backCamera.ZoomFactor, 1.0f, (0.05f));
		frontCamera.ZoomFactor = Mathf.Lerp(frontCamera.ZoomFactor, 1.0f, (0.05f));
        
		float x;
		if (mop.transform.position.x < 3.0f)
		{
			x = Mathf.Lerp(transform.position.x, 3.5f, 0.1f);
		}
		else if (mop.transform.position.x > 5.0f)
		{
			x = Mathf.Lerp(transform.position.x, 4.5f, 0.1f);
		}
		else
		{
			x = Mathf.Lerp(transform.position.x, 4.0f, 0.1f);
		}
        
		float y;
		if (mop.transform.position.y < 10.0f)
		{
			y = Mathf.Lerp(transform.position.y, 6.0f, 0.1f);
		}
		else if (mop.transform.position.y > 12.0f)
		{
			y = Mathf.Lerp(transform.position.y, 10.0f, 0.1f);
		}
		else
		{
			y = Mathf.Lerp(transform.position.y, 8.0f, 0.1f);
		}
        
		transform.position = new Vector3(x, y, -10.0f);
	}   


	private void EnterBaseCamera()
	{
		// Back and front copy the main zoom, so all three layers zoom together toward 1.15 while
		// the rig slides toward the offset base point.
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.15f, (0.05f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;       
        
		float x = Mathf.Lerp(transform.position.x, recycleBasePos.x, 0.05f);           
		float y = Mathf.Lerp(transform.position.y, recycleBasePos.y, 0.05f);
		transform.position = new Vector3(x, y, -10.0f);
	}
    
	private void MopSalutingCamera()
	{
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 2.5f, (0.05f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		// Frames the Mop 1.75 units off center with the camera to its left; when the Mop is left
		// of x 3 the side flips, overriding the first value.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x - 1.75f, 0.05f);
		if (mop.transform.position.x < 3) {
			x = Mathf.Lerp(transform.position.x, mop.transform.position.x + 1.75f, 0.05f);
		}
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y + 0.5f, 0.05f);
		transform.position = new Vector3(x, y, -10.0f);
	}
    
	private void ClimbingCamera()
	{        
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.9f, (0.05f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		// Slowest tracker, closing 2.5% of the gap to the Mop each step with no offset.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x, 0.025f);
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.025f);
		transform.position = new Vector3(x, y, -10.0f);
	}
    
    
	private void CrashingCamera()
	{
		float offsetX;
        
		// The camera leads 4 units ahead in the facing direction; zoom is left as it is.
		if (mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}
        
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + offsetX, 0.075f);        
		// y eases toward its own value, so the height stays fixed while crashing.
		float y = Mathf.Lerp(transform.position.y, transform.position.y, 0.05f);
		transform.position = new Vector3(x, y, -10.0f);
	}
    

	private void SlidingCamera()
	{
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.8f, (0.05f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		// Leads by 2 units to the right whichever way the Mop faces.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + 2f, 0.05f);
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		transform.position = new Vector3(x, y, -10.0f);
	}

	private void ExploitingCamera()
	{
		// Only the main camera zooms here; back and front keep their last zoom.
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.75f, (0.1f));
        
		float x = Mathf.Lerp(transform.position.x, 4f, 0.1f);
		float y = Mathf.Lerp(transform.position.y, 2f, 0.1f);
        
		// Adding 24 after the lerp makes x settle where x + 0.1·(4 − x) + 24 = x, that is x = 244,
		// not 4, while y settles at 2. Example: from 244 the lerp gives 220 and the offset
		// restores 244.
		x += 24;
		transform.position = new Vector3(x, y, -10.0f);
	}

	private void DyingCamera()
	{
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.5f, (0.1f));
        
		float x = Mathf.Lerp(transform.position.x, 4f, 0.1f);
		float y = Mathf.Lerp(transform.position.y, 5f, 0.1f);
        
		// Same fixed point as ExploitingCamera, x = 244, with y settling at 5 and the main zoom
		// easing toward 0.5.
		x += 24;
		transform.position = new Vector3(x, y, -10.0f);
	}
    
	private void IdleTerrainCamera()
	{
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, (0.1f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		// Places the Mop 4 units left of center and 3 below it, easing 10% per step.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + 4f, 0.1f);
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y + 3f, 0.1f);
		transform.position = new Vector3(x, y, -10.0f);
        
		cameraTime = -1.0f;
	}
    
	private void IdlePlatformCamera()
	{
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, (0.1f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		// Like IdleTerrainCamera but with no vertical offset.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + 4f, 0.1f);
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.1f);
		transform.position = new Vector3(x, y, -10.0f);
        
		cameraTime = -1.0f;
	}
    
	private void TerrainCamera()
	{
		float offsetX;
        
		if (mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}
        
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, (0.05f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		// Leads 4 units in the facing direction with the Mop 3 units below center at 5% per step;
		// PlatformCamera does the same without the height offset.
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + offsetX, 0.05f);
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y + 3f, 0.05f);
        
		transform.position = new Vector3(x, y, -10.0f);
        
		cameraTime = -1.0f;
	}   
    
	private void PlatformCamera()
	{
		float offsetX;
        
		if (mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}
        
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, (0.05f));
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
        
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + offsetX, 0.05f);
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);        
        
		transform.position = new Vector3(x, y, -10.0f);
        
		cameraTime = -1.0f;
	}
    
	private void JumpingEnemyCamera()
	{
		// Holds the current position and only reasserts z = -10.
		float x = transform.position.x;
		float y = transform.position.y;
		
		transform.position = new Vector3(x, y, -10.0f);
	}
    
	private void FallingCamera()
	{
		// The fall factor is measured once per fall; while no ground is found it stays -1,
		// Mathf.Lerp clamps that to 0 so y holds, and the raycast is retried next step.
		if (cameraTime == -1.0f)
		{
			GetCameraTime();
		}
        
		float offsetX;
        
		if (mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}
        
		float x = Mathf.Lerp(transform.position.x, mop.transform.position.x + offsetX, 0.05f);
		// Vertical easing uses the measured factor, so a fall over a long drop is followed faster
		// than a short hop.
		float y = Mathf.Lerp(transform.position.y, mop.transform.position.y, cameraTime);
        
		transform.position = new Vector3(x, y, -10.0f);
	}
    
	private void GetCameraTime()
	{
		// Casts straight down from 0.51 below the Mop, but distance is measured from the Mop's own
		// y, so the 0.51 counts toward the bucket. Example: ground 3.2 below the ray start gives
		// 3.71 and a factor of 0.04.
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(mop.transform.position.x, mop.transform.position.y - 0.51f), -Vector2.up * 100.0f);
		if (hit)
		{
            
			Debug.DrawRay(new Vector2(mop.transform.position.x, mop.transform.position.y - 0.51f), -Vector2.up * 100.0f, Color.yellow);
			float distance = Mathf.Abs(hit.point.y - mop.transform.position.y);
			// Each whole unit of drop adds 0.01 to the factor, from 0.01 under 1 unit up to 0.1 at
			// 9 units or more.
			if (distance >= 0 && distance < 1)
			{
				cameraTime = 0.01f;
			}
			else if (distance >= 1 && distance < 2)
			{
				cameraTime = 0.02f;
			}
			else if (distance >= 2 && distance < 3)
			{
				cameraTime = 0.03f;
			}
			else if (distance >= 3 && distance < 4)
			{
				cameraTime = 0.04f;
			}
			else if (distance >= 4 && distance < 5)
			{
				cameraTime = 0.05f;
			}
			else if (distance >= 5 && distance < 6)
			{
				cameraTime = 0.06f;
			}
			else if (distance >= 6 && distance < 7)
			{
				cameraTime = 0.07f;
			}
			else if (distance >= 7 && distance < 8)
			{
				cameraTime = 0.08f;
			}
			else if (distance >= 8 && distance < 9)
			{
				cameraTime = 0.09f;
			}
			else
			{
				cameraTime = 0.1f;
			}
		}
	}
    
	private void GetRecycleBasePosition()
	{
		// The target sits 3.75 left of and 2 above the base, or 3.75 right when the base is
		// mirrored with an x scale of -1. Example: a mirrored base at (100, 5) gives (103.75, 7).
		recycleBasePos = GameObject.FindGameObjectWithTag("RecycleBase").transform.position;
		float offsetX = -3.75f;
		float offsetY = 2.0f;
		if (GameObject.FindGameObjectWithTag("RecycleBase").transform.localScale.x == -1)
		{
			offsetX = 3.75f;
		}
		recycleBasePos = new Vector2(recycleBasePos.x + offsetX, recycleBasePos.y + offsetY);
	}

	private void SetRestart()
	{
		// Runs every frame while restarted; it looks up the Mop again only when the reference is
		// null, which for a Unity object includes one that was destroyed.
		if (mop != null) return;
		
		mop = GameObject.Find("Mop");
		mopScript = mop.GetComponent<MopScript>();
	}
}
