/*
 * Moves a rig of three tk2d cameras to follow the mop object, choosing a framing each physics step
 * from the mop's status. FixedUpdate calls MoveCamera, which sends each status to one framing
 * method. Each framing eases the rig position toward a target near the mop, or near the recycle
 * base, with Mathf.Lerp, and eases the main camera's zoom before copying it to the back and front
 * cameras. The shared field cameraTime is reset to -1 by the idle, terrain and platform framings
 * and is filled by GetCameraTime on the first falling step after that. Update finds the mop again
 * while the mission is restarting.
 */
using UnityEngine;

public class CamerasScriptBoss : MonoBehaviour {
	//Cameras
	tk2dCamera mainCamera, backCamera, frontCamera;
	//Game Objects
	GameObject mop;
	MopScript mopScript;
	GameObject recycleBase;
	//Camera Time
	float cameraTime;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		//Cameras
		mainCamera = transform.FindChild("MainCamera").GetComponent<tk2dCamera>();
		backCamera = transform.FindChild("BackCamera").GetComponent<tk2dCamera>();
		frontCamera = transform.FindChild("FrontCamera").GetComponent<tk2dCamera>();
		//Game Objects
		mop = GameObject.Find("Mop");
		mopScript = mop.GetComponent<MopScript>();
		recycleBase = GameObject.FindGameObjectWithTag("RecycleBase");
		//Camera Time
		cameraTime = -1;
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame while the status stays isRestarted, but SetRestart does nothing as
		// long as the mop reference is alive.
		if (MissionManagerScript.missionStatus == MissionStatus.isRestarted)
			SetRestart();
	}

	/// <summary>
	/// The camera follows in FixedUpdate, so each Lerp fraction below applies once per physics
	/// step, not once per rendered frame.
	/// </summary>
	void FixedUpdate(){
		MoveCamera();
	}

	//Camera Movements
	void MoveCamera(){
		// A destroyed mop compares equal to null in Unity, so the camera holds still until
		// SetRestart finds a new mop.
		if (mop == null)
			return;
		// Several statuses share one framing; any status not listed falls to default, which
		// prefers the base view while the mop is entering the base.
		switch(mopScript.GetMopStatus()){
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
				// The collider name is compared as a string, and only an exact "Platform" gets the
				// platform framing, which keeps the camera level with the mop instead of 3 units
				// above it.
				if (mopScript.GetCurrentCollider() == "Platform")
					IdlePlatformCamera();
				else
					IdleTerrainCamera();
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
					EnterBaseCamera();
				else if (mopScript.GetCurrentCollider() == "Platform")
					PlatformCamera();
				else
					TerrainCamera();
				break;
		}
	}

	void MoveCamera2(){
		if (mop == null)
			return;
	}
	
	void EnterBaseCamera(){
		//BASE IS BROKEN
		if (recycleBase.name == "BrokenRecycleBase"){
			// A broken base gets the ordinary terrain framing instead, which also resets
			// cameraTime.
			TerrainCamera();
			return;
		}
		//NO BROKEN BASE
		float xRecycleBasePosition = -3.75f;
		float yRecycleBasePosition = 2f;
		// A base mirrored on x (scale -1) flips the target offset from -3.75 to +3.75.
		if(recycleBase.transform.localScale.x == -1f)
			xRecycleBasePosition = 3.75f;

		// A fixed fraction per step eases the zoom and slows it near the target: 1.0 moving toward
		// 1.15 at 0.05 becomes 1.0075, then about 1.0146.
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.15f, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		// The target comes from the base's local position but is compared against the rig's world
		// position.
		float xpos = Mathf.Lerp(transform.position.x, recycleBase.transform.localPosition.x + xRecycleBasePosition, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, recycleBase.transform.localPosition.y + yRecycleBasePosition, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
	}

	void MopSalutingCamera(){
		float zoomFactor = 2.5f;
		float xOffset = -1.75f;
		float yOffset = 0.5f;
		if (recycleBase.name == "BrokenRecycleBase"){
			// With a broken base, the zoom depends on the screen's shape: a 16:9 screen (aspect
			// about 1.78) eases toward 1.7, and a 4:3 screen (1.33) eases toward 1.4.
			if(mainCamera.ScreenCamera.aspect >= 1.7f)
				zoomFactor = 1.7f;
			else 
				zoomFactor = 1.4f;
			xOffset = 4.5f;
			yOffset = 2f;
		}
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, zoomFactor, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		// Looking left always uses an x offset of +1.75.
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + xOffset, 0.05f);
		if(!mopScript.GetMopIsLookingRight())
			xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + 1.75f, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y + yOffset, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
	}

	//ACTIONS
	void ClimbingCamera(){
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.9f, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		// This follows at half the usual rate (0.025), so the camera trails more loosely during
		// climbing and water movement.
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x, 0.025f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.025f);
		transform.position = new Vector3(xpos, ypos, -10f);
		return;
	}

	void CrashingCamera(){
		float x;
		if (mopScript.GetMopIsLookingRight())
				x = 4f;
		else 
				x = -4f;
		// The camera leads the mop by 4 units in the direction it faces and moves faster (0.075)
		// than the other framings. Y eases toward its own current value, so height and zoom stay
		// as they are.
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.075f);
		float ypos = Mathf.Lerp(transform.position.y, transform.position.y, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
		return;
	}

	void SlidingCamera(){
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 0.8f, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		// The camera looks 2 units ahead on x whatever the mop's facing, with a wide 0.8 zoom.
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + 2f, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
		return;
	}



	//Terrain & Platform
	void ExploitingCamera(){
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 2.0f, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
		return;
	}
	
	void IdleTerrainCamera(){
		// Idle framings ease at 0.10, twice the rate of the moving ones, so the camera settles
		// quickly once the mop stops.
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1, 0.10f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + 4f, 0.10f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y + 3f, 0.10f);
		transform.position = new Vector3(xpos, ypos, -10f);
		cameraTime = -1;
		return;
	}
	
	void IdlePlatformCamera(){
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1, 0.10f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + 4f, 0.10f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.10f);
		transform.position = new Vector3(xpos, ypos, -10f);
		cameraTime = -1;
		return;
	}
	
	void TerrainCamera(){
		float x;
		if (mopScript.GetMopIsLookingRight())
			x = 4f;
		else 
			x = -4f;
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y + 3f, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
		cameraTime = -1;
		return;
	}
	
	void PlatformCamera(){
		float x;
		if (mopScript.GetMopIsLookingRight())
			x = 4f;
		else 
			x = -4f;
		mainCamera.ZoomFactor = Mathf.Lerp(mainCamera.ZoomFactor, 1.0f, 0.05f);
		backCamera.ZoomFactor = mainCamera.ZoomFactor;
		frontCamera.ZoomFactor = backCamera.ZoomFactor;
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.05f);
		transform.position = new Vector3(xpos, ypos, -10f);
		cameraTime = -1;
		return;
	}

	void JumpingEnemyCamera(){
		float xpos = transform.position.x;
		float ypos = transform.position.y;
		transform.position = new Vector3(xpos, ypos, -10f);
		return;
	}

	void FallingCamera(){
		//CAMERA DELAY
		if (cameraTime == -1)
			GetCameraTime();
		float x;
		if (mopScript.GetMopIsLookingRight())
			x = 4f;
		else 
			x = -4f;
		float xpos = Mathf.Lerp(transform.position.x, mop.transform.position.x + x, 0.05f);
		float ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, 0.10f);
		// The vertical follow rate grows with fall speed: a velocity.y of -10 gives a fraction of
		// 0.1, and -50 gives 0.5. Mathf.Lerp clamps the fraction to 0..1, so an upward velocity
		// gives 0 and leaves y unchanged, while a fall faster than 100 snaps y at once.
		if (mop.GetComponent<Rigidbody2D>().velocity.y != 0)
			ypos = Mathf.Lerp(transform.position.y, mop.transform.position.y, mop.GetComponent<Rigidbody2D>().velocity.y / -100);
		transform.position = new Vector3(xpos, ypos, -10f);
		return;
	}

	void GetCameraTime(){
		// The ray starts 0.51 units below the mop's center and points straight down. The
		// direction's length does not limit the cast, since no distance is passed.
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(mop.transform.position.x, mop.transform.position.y - 0.51f), -Vector2.up * 100f);
		if (hit){
			Debug.DrawRay(new Vector2(mop.transform.position.x, mop.transform.position.y - 0.51f), -Vector2.up * 100f, Color.yellow);
			// The distance is measured from the mop's center, not from the ray origin. Each
			// whole-unit band maps to one hundredth: a hit 3.4 units down gives 0.04, and anything
			// 9 or more units down gives 0.10.
			float distance = Mathf.Abs(hit.point.y - mop.transform.position.y);
			if (distance < 1f)
				cameraTime = 1f * 0.01f;
			else if(distance < 2f)
				cameraTime = 2f * 0.01f;
			else if(distance < 3f)
				cameraTime = 3f * 0.01f;
			else if(distance < 4f)
				cameraTime = 4f * 0.01f;
			else if(distance < 5f)
				cameraTime = 5f * 0.01f;
			else if(distance < 6f)
				cameraTime = 6f * 0.01f;
			else if(distance < 7f)
				cameraTime = 7f * 0.01f;
			else if(distance < 8f)
				cameraTime = 8f * 0.01f;
			else if(distance < 9f)
				cameraTime = 9f * 0.01f;
			else
				cameraTime = 10 * 0.01f;
		}
	}

	void GetRecycleBasePosition(){
	}

	void SetRestart(){
		// Only a destroyed mop is replaced. If no active "Mop" exists, Find returns null and the
		// next line throws.
		if (mop != null)
			return;
		mop = GameObject.Find("Mop");
		mopScript = mop.GetComponent<MopScript>();
	}
}
