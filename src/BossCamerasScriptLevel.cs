/*
 * Drives a three-camera tk2d rig for the boss fight by moving this parent transform and easing the
 * cameras' zoom factors on every physics step. Start finds the child cameras, the mop and the
 * boss, and parks the rig at x 243. FixedUpdate picks a framing from the boss status: the
 * exploding and dying states get fixed shots, the destroyed state gets a close shot on the mop,
 * and any other state gets a follow shot that steps between three x bands and three y bands around
 * the mop. Each framing method moves the current position and zoom toward a target with
 * Mathf.Lerp, so the fraction it passes sets how fast it settles. Update handles a mission restart
 * and signals the "Cameras" object while the main camera is inside a region. A second dispatcher,
 * keyed on the mop's own status, selects per-state framings that share cameraTime across falls.
 */
using System.Collections;
using UnityEngine;

public class BossCamerasScriptLevel : MonoBehaviour
{
	//Objects
	private tk2dCamera mainCamera;
	/// <summary>
	/// The cameras are direct children of this object, so moving this transform moves all three
	/// together while each keeps its own zoom factor.
	/// </summary>
	private tk2dCamera backCamera;
	private tk2dCamera frontCamera;
	
	private GameObject mop;
	private MopScript mopScript;
	private BossScriptLevel bossScript;

	/// <summary>
	/// Point that EnterBaseCamera eases toward.
	/// </summary>
	private Vector2 recycleBasePos;
	/// <summary>
	/// Lerp fraction for the vertical ease in FallingCamera. -1 means the drop has not been
	/// measured yet, and the grounded and platform framings set it back to -1 so that each new fall
	/// is measured again.
	/// </summary>
	private float cameraTime;
	
	void Awake() 
	{
		
	}

	// Use this for initialization
	void Start()
	{
		// FindChild searches only direct children by name, so a renamed or nested camera makes it
		// return null, and the GetComponent call on that null then throws.
		this.mainCamera = this.transform.FindChild("MainCamera").GetComponent<tk2dCamera>();
		this.backCamera = this.transform.FindChild("BackCamera").GetComponent<tk2dCamera>();
		this.frontCamera = this.transform.FindChild("FrontCamera").GetComponent<tk2dCamera>();

        // Sets x to 243 and keeps the current y and z, which puts the rig just left of the x
        // targets FollowingCamera uses (243.5 to 244.5).
        this.transform.position = new Vector3(243f, this.transform.position.y, this.transform.position.z);

		// Every framing reads the mop's transform, which is why MoveCamera returns early while
		// this reference is null.
		this.mop = GameObject.Find("Mop");
		this.mopScript = this.mop.GetComponent<MopScript>();

		this.bossScript = GameObject.Find("Boss").GetComponent<BossScriptLevel>();

		this.cameraTime = -1f;
	}
	
	// Update is called once per frame
	void Update()
	{
		// On restart the mop is looked up again only if the reference is null, and Unity's
		// overloaded == treats a destroyed object as null too.
		switch (MissionManagerScript.missionStatus)
		{
			case MissionStatus.isRestarted:
				this.SetRestart();
				break;
		}
		
		// Both tests run every frame, so the message is sent on every Update for as long as the
		// main camera stays at x ≥ 240 and y ≤ 7. For example, FollowingCamera eases y toward 6
		// when the mop is below y 10, which meets that condition.
		if (this.mainCamera.transform.position.x >= 240f)
		{
			if (this.mainCamera.transform.position.y <= 7f)
			{
				GameObject.Find("Cameras").SendMessage("moveDarkCloud");
			}
		}
	}
	
	void FixedUpdate()
	{
		// Positioning runs at the physics rate, so each Lerp fraction is the share of the
		// remaining gap closed per fixed step, not per rendered frame.
		this.MoveCamera();
	}
	
	/// <summary>
	/// Chooses a framing from the mop's own status instead of the boss's. A restart overrides
	/// everything with IdleCamera.
	/// </summary>
	private void MoveCamera_()
	{
		if (this.mop == null)
		{
			return;
		}

		if (MissionManagerScript.missionStatus == MissionStatus.isRestarted)
		{
			this.IdleCamera();
			return;
		}
		switch (this.mopScript.GetMopStatus())
		{
			case MopStatus.isCrashing:
				this.CrashingCamera();
				break;
			case MopStatus.isAttackingInWater:
			case MopStatus.isClimbing:
			case MopStatus.isFloating:
			case MopStatus.isJumpingWall:
			case MopStatus.isWaterStumbling:
			case MopStatus.isSwimming:
				this.ClimbingCamera();
				break;
			case MopStatus.isExploiting:
				this.ExploitingCamera();
				break;
			case MopStatus.isFalling:
				this.FallingCamera();
				break;
			case MopStatus.isHanging:
				this.PlatformCamera();
				break;
			case MopStatus.isIdle:
				// An idle mop on a platform is framed level with it. On any other surface it gets
				// the terrain framing, which sits 3 units higher.
				if (this.mopScript.GetCurrentCollider() == "Platform")
				{
					this.IdlePlatformCamera();
					break;
				}
				this.IdleTerrainCamera();
				break;
			case MopStatus.isSaluting:
				this.MopSalutingCamera();
				break;
			case MopStatus.isFlying:
			case MopStatus.isSliding:
				this.SlidingCamera();
				break;
			default:
				// Order matters here: entering a base wins over the collider check. A collider
				// string that is neither "Platform" nor "Enemy", including null, falls through to
				// TerrainCamera.
				if (this.mopScript.GetEnteringBase())
				{
					this.EnterBaseCamera();
				}
				else if (this.mopScript.GetCurrentCollider() == "Platform")
				{
					this.PlatformCamera();
				}
				else if (this.mopScript.GetCurrentCollider() == "Enemy")
				{
					this.JumpingEnemyCamera();
				}
				else
				{
					this.TerrainCamera();
				}
				break;
		}
	}



	/// <summary>
	/// The dispatcher that FixedUpdate calls. It branches only on the boss status, and the mop
	/// matters only as the follow target.
	/// </summary>
	private void MoveCamera()
	{
		if (this.mop == null)
		{
			return;
		}

		switch (this.bossScript.GetStatus())
		{
			case BossStatus.isExploiting:
				this.ExploitingCamera();
				break;
			case BossStatus.isDying:
				this.DyingCamera();
				break;
			case BossStatus.isDestroyed:
				this.MopSalutingCamera();
				break;
			default:
				this.FollowingCamera();
				break;
		}
	}

    private void RoarEffect()
    {
        // Starting the coroutine by its name string lets StopCoroutine("PlayRoarEffect") cancel
        // it.
        this.StartCoroutine("PlayRoarEffect");
    }
    /// <summary>
    /// Shakes the rig with eleven small steps, 0.1 s apart. Each step reads the current position
    /// again, so its offset adds to whatever FixedUpdate moved in between instead of returning to a
    /// saved origin. The offsets sum to (-0.1, -0.2), and every step sets z to -10.
    /// </summary>
    private IEnumerator PlayRoarEffect()
    {
        float x_pos = this.transform.position.x;
        float y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos - 0.1f, y_pos - 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos + 0.1f, y_pos + 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos, y_pos - 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos - 0.1f, y_pos + 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos, y_pos - 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos + 0.1f, y_pos + 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos, y_pos - 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos - 0.1f, y_pos + 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos, y_pos - 0.2f, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos - 0.1f, y_pos, -10f);

        yield return new WaitForSeconds(.1f);

        x_pos = this.transform.position.x;
        y_pos = this.transform.position.y;
        this.transform.position = new Vector3(x_pos + 0.1f, y_pos, -10f);
    }

    private void FollowingCamera()
	{
        // The main zoom eases toward 0.5 while the back and front layers ease toward 1 on their
        // own. The mop framings instead copy the main zoom into both layers.
        this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 0.5f, 0.05f);
        this.backCamera.ZoomFactor = Mathf.Lerp(this.backCamera.ZoomFactor, 1f, 0.05f);
        this.frontCamera.ZoomFactor = Mathf.Lerp(this.frontCamera.ZoomFactor, 1f, 0.05f);

        float newX;
        // The x target steps by band: mop x < 243 gives 243.5, x > 245 gives 244.5, and anything
        // else gives 244. At 0.01 the rig closes 1% of the gap per step, so moving from 243.0
        // toward 243.5 gives 243.005 after one step.
        if (this.mop.transform.position.x < 243f)
        {
            newX = Mathf.Lerp(this.transform.position.x, 243.5f, 0.01f);
        }
        else if (this.mop.transform.position.x > 245f)
        {
            newX = Mathf.Lerp(this.transform.position.x, 244.5f, 0.01f);
        }
        else
        {
            newX = Mathf.Lerp(this.transform.position.x, 244f, 0.01f);
        }

        float newY;
		// The y bands work the same way: below 10 gives 6, above 12 gives 10, and 10 to 12
		// inclusive gives 8.
		if (this.mop.transform.position.y < 10f)
		{
			newY = Mathf.Lerp(this.transform.position.y, 6f, 0.01f);
		}
		else if (this.mop.transform.position.y > 12f)
		{
			newY = Mathf.Lerp(this.transform.position.y, 10f, 0.01f);
		} 
		else
		{
			newY = Mathf.Lerp(this.transform.position.y, 8f, 0.01f);
		}

        this.transform.position = new Vector3(newX, newY, -10f);
	}


	//Main camera script

	private void IdleCamera()
	{
		// Uses the same band tests as FollowingCamera but with x targets 3.5, 4 and 4.5 and a
		// faster fraction of 0.1.
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 0.5f, 0.1f);
		this.backCamera.ZoomFactor = Mathf.Lerp(this.backCamera.ZoomFactor, 1f, 0.05f);
		this.frontCamera.ZoomFactor = Mathf.Lerp(this.frontCamera.ZoomFactor, 1f, 0.05f);

		float newX;
		if (this.mop.transform.position.x < 243f)
		{
			newX = Mathf.Lerp(this.transform.position.x, 3.5f, 0.1f);
		}
		else if (this.mop.transform.position.x > 245f)
		{
			newX = Mathf.Lerp(this.transform.position.x, 4.5f, 0.1f);
		} 
		else
		{
			newX = Mathf.Lerp(this.transform.position.x, 4f, 0.1f);
		}

		float newY;
		if (this.mop.transform.position.y < 10f)
		{
			newY = Mathf.Lerp(this.transform.position.y, 6f, 0.1f);
		}
		else if (this.mop.transform.position.y > 12f)
		{
			newY = Mathf.Lerp(this.transform.position.y, 10f, 0.1f);
		} 
		else
		{
			newY = Mathf.Lerp(this.transform.position.y, 8f, 0.1f);
		}

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	//Cameras
	private void EnterBaseCamera()
	{
		//Zoom
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 1.15f, 0.05f);
		// Back and front copy the main zoom after it is eased, so all three share one value.
		// Easing from 1.0 toward 1.15 gives 1.0075 after one step.
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		//Move		   
		float newX = Mathf.Lerp(this.transform.position.x, this.recycleBasePos.x, 0.05f);
		float newY = Mathf.Lerp(this.transform.position.y, this.recycleBasePos.y, 0.05f);

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void MopSalutingCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 2.5f, 0.05f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		// Places the camera 1.75 units left of the mop, or 1.75 right of it when the mop is at x <
		// 3. y sits 0.5 above the mop.
		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x - 1.75f, 0.05f);
		if (this.mop.transform.position.x < 3f)
		{
			newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + 1.75f, 0.05f);
		}

		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y + 0.5f, 0.05f);

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void ClimbingCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 0.9f, 0.05f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		// The slowest mop follow, at 0.025 per step, centred on the mop with no offset.
		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x, 0.025f);
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y, 0.025f);

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void CrashingCamera()
	{
		float offsetX;

		if (this.mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}

		// Leads 4 units in the facing direction and leaves the zoom untouched. The y Lerp goes
		// from the current y to itself, so y holds.
		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + offsetX, 0.075f);
		float newY = Mathf.Lerp(this.transform.position.y, this.transform.position.y, 0.05f);

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void SlidingCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 0.8f, 0.05f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		// The target stays 2 units to the mop's right whichever way it faces.
		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + 2f, 0.05f);
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y, 0.05f);

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void ExploitingCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 0.75f, 0.1f);

		float newX = Mathf.Lerp(this.transform.position.x, 4f, 0.1f);
		float newY = Mathf.Lerp(this.transform.position.y, 2f, 0.1f);

		// Adding 24 after easing toward 4 settles where x = 0.9x + 0.4 + 24, which is x = 244, so
		// the rig converges on 244. y eases toward 2, and only the main zoom changes.
		newX += 24f;

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void DyingCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 0.5f, 0.1f);

		float newX = Mathf.Lerp(this.transform.position.x, 4f, 0.1f);
		float newY = Mathf.Lerp(this.transform.position.y, 5f, 0.1f);

		// Same fixed-point arithmetic as ExploitingCamera: x settles at 244, y eases toward 5, and
		// the main zoom eases toward 0.5.
		newX += 24f;

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void IdleTerrainCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 1f, 0.1f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + 4f, 0.1f);
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y + 3f, 0.1f);

		this.transform.position = new Vector3(newX, newY, -10f);
		// Resetting cameraTime here, while grounded, makes the next fall measure its drop height
		// again.
		this.cameraTime = -1f;
	}

	private void IdlePlatformCamera()
	{
		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 1f, 0.1f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + 4f, 0.1f);
		// Unlike IdleTerrainCamera, keeps y level with the mop instead of 3 units above.
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y, 0.1f);

		this.transform.position = new Vector3(newX, newY, -10f);
		this.cameraTime = -1f;
	}

	private void TerrainCamera()
	{
		float offsetX;

		if (this.mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}

		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 1f, 0.05f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		// Leads 4 units in the facing direction and rides 3 units above the mop, at 0.05 per step.
		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + offsetX, 0.05f);
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y + 3f, 0.05f);

		this.transform.position = new Vector3(newX, newY, -10f);
		this.cameraTime = -1f;
	}

	private void PlatformCamera()
	{
		float offsetX;

		if (this.mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}

		this.mainCamera.ZoomFactor = Mathf.Lerp(this.mainCamera.ZoomFactor, 1f, 0.05f);
		this.backCamera.ZoomFactor = this.mainCamera.ZoomFactor;
		this.frontCamera.ZoomFactor = this.backCamera.ZoomFactor;

		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + offsetX, 0.05f);
		// Same lead as TerrainCamera, but y tracks the mop with no offset.
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y, 0.05f);

		this.transform.position = new Vector3(newX, newY, -10f);
		this.cameraTime = -1f;
	}

	private void JumpingEnemyCamera()
	{
		float newX = this.transform.position.x;
		float newY = this.transform.position.y;

		// Holds the rig where it is. Only z is set to -10.
		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void FallingCamera()
	{
		// The drop is measured once, at the start of the fall. If no ground was hit, cameraTime
		// stays -1, Mathf.Lerp clamps that to 0 so y holds, and the measurement is tried again on
		// the next step.
		if (this.cameraTime == -1f)
		{
			this.GetCameraTime();
		}

		float offsetX;

		if (this.mopScript.GetMopIsLookingRight())
		{
			offsetX = 4f;
		}
		else
		{
			offsetX = -4f;
		}

		float newX = Mathf.Lerp(this.transform.position.x, this.mop.transform.position.x + offsetX, 0.05f);
		// A longer drop gives a larger fraction, so the camera closes the vertical gap faster.
		float newY = Mathf.Lerp(this.transform.position.y, this.mop.transform.position.y, this.cameraTime);

		this.transform.position = new Vector3(newX, newY, -10f);
	}

	private void GetCameraTime()
	{
		// Casts straight down from a point 0.51 below the mop. The height is then measured from
		// the mop's own position to the hit point.
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(this.mop.transform.position.x, this.mop.transform.position.y - 0.51f), -Vector2.up * 100);

		if (hit)
		{
			Debug.DrawRay(new Vector2(this.mop.transform.position.x, this.mop.transform.position.y - 0.51f), -Vector2.up * 100, Color.yellow);

			float distance = Mathf.Abs(hit.point.y - this.mop.transform.position.y);

			// Each 1-unit band adds 0.01. A distance of 3.4 lands in the < 4 band and gives 0.04,
			// and 9 or more is capped at 0.1.
			if (distance < 1f)
			{
				this.cameraTime = 0.01f;
			}
			else
                if (distance < 2f)
			{
				this.cameraTime = 0.02f;
			}
			else
                    if (distance < 3f)
			{
				this.cameraTime = 0.03f;
			}
			else
                        if (distance < 4f)
			{
				this.cameraTime = 0.04f;
			}
			else
                            if (distance < 5f)
			{
				this.cameraTime = 0.05f;
			}
			else
                                if (distance < 6f)
			{
				this.cameraTime = 0.06f;
			}
			else
                                    if (distance < 7f)
			{
				this.cameraTime = 0.07f;
			}
			else
                                        if (distance < 8f)
			{
				this.cameraTime = 0.08f;
			}
			else
                                            if (distance < 9f)
			{
				this.cameraTime = 0.09f;
			}
			else
			{
				this.cameraTime = 0.1f;
			}
		}
	}

	//Management
	private void SetRestart()
	{
		// An existing mop reference is left alone. Otherwise the mop is found again by name, and
		// if no object named "Mop" exists, Find returns null and the GetComponent call throws.
		if (this.mop != null)
		{
			return;
		}

		this.mop = GameObject.Find("Mop");
		this.mopScript = this.mop.GetComponent<MopScript>();
	}
}
