/*
 * Zip line. A trigger catches Mop's HangingCollider, tells Mop to hang, and then pulls Mop each
 * physics step toward one of two sibling anchors, CLeft or CRight. The flag isHanging links the
 * trigger callbacks to FixedUpdate. It is cleared when that collider leaves or when DisableZipLine
 * is called.
 */
using UnityEngine;

public class SlideRope : MonoBehaviour {
	private bool	isHanging;
	private MopScript	mop;
	/// <summary>
	/// The pull speed is in units per second. MoveTowards never passes its target, so Mop stops at
	/// the anchor.
	/// </summary>
	public float	speed	= 6;
	private GameObject	cRight;
	private GameObject	cLeft;

	/// <summary>
	/// Free lets Mop's facing pick the anchor, while Left and Right fix it.
	/// </summary>
	public ZipLineDirection direction = ZipLineDirection.Free;

	// Use this for initialization
	void Start () {
		mop		= GameObject.Find("Mop").GetComponent<MopScript>();
		cLeft	= transform.parent.FindChild("CLeft").gameObject;
		cRight	= transform.parent.FindChild("CRight").gameObject;
	}
	
	// Update is called once per frame
	void Update(){
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted :
				SetRestart();
			break;
		}
	}
	void FixedUpdate(){
		if(isHanging)
			Hanging();
	}

	void OnTriggerEnter2D(Collider2D collider){
		// Mop is checked for isHanging already, so a Mop that is already hanging does not get the
		// Hanging message again.
		if(collider.name == "HangingCollider" && mop.GetMopStatus() != MopStatus.isHanging){
			mop.SendMessage("Hanging");
			isHanging = true;
		}
	}

	void OnTriggerExit2D(Collider2D collider){
		// Only the hanging collider leaving clears the flag.
		if(collider.name == "HangingCollider")
			isHanging = false;
	}

	void DisableZipLine(){
		isHanging = false;
	}

	//매달리는 동작
	void Hanging(){
		switch(direction){
			case ZipLineDirection.Left :
				// The target is half a unit below the anchor. In FixedUpdate, Time.deltaTime is
				// the fixed step, so a speed of 6 with a 0.02 step moves 0.12 units per step.
				mop.transform.position	= Vector2.MoveTowards(new Vector2(mop.transform.position.x,mop.transform.position.y), new Vector2(cLeft.transform.position.x, cLeft.transform.position.y - 0.5f),speed * Time.deltaTime);
			break;
			
			case ZipLineDirection.Right :
				mop.transform.position	= Vector2.MoveTowards(new Vector2(mop.transform.position.x,mop.transform.position.y), new Vector2(cRight.transform.position.x, cRight.transform.position.y - 0.5f),speed * Time.deltaTime);	
			break;

			default :
				// In Free mode, a Mop facing right slides to CRight and otherwise to CLeft,
				// checked again on every step.
				if(mop.GetMopRight())
					mop.transform.position	= Vector2.MoveTowards(new Vector2(mop.transform.position.x,mop.transform.position.y), new Vector2(cRight.transform.position.x, cRight.transform.position.y - 0.5f),speed * Time.deltaTime);
				else
					mop.transform.position	= Vector2.MoveTowards(new Vector2(mop.transform.position.x,mop.transform.position.y), new Vector2(cLeft.transform.position.x, cLeft.transform.position.y - 0.5f),speed * Time.deltaTime);
			break;
		}
	}

	void SetRestart(){
		// Mop is looked up again every frame while the status is restarting, so the reference
		// follows whichever object is named Mop.
		mop		= GameObject.Find("Mop").GetComponent<MopScript>();
	}
}
