/*
 * Drives the main-menu intro. An enemy walks while enemyCrushed.canMove is set, and when
 * enemyCrushed.callCamera is raised the camera animation plays. After that the logo appears, the
 * mop sprite emerges, the GUI buttons animate in and the play button pulses. A tap or Submit
 * press, accepted after a one-second delay, stops the camera, snaps it to its end position and
 * jumps straight to the logo. Both paths set skipIntro, so the logo sequence starts once. The rest
 * is chained through Invoke timers: mopEmerging, then ScaleMOP and showButtons, then startScale.
 */
using UnityEngine;

public class LogoAnimation : MonoBehaviour {

	private int scaleCounter = 8;
	private float scaleFactor =0.004f;
	private bool scaled = true;
	private GameObject logoMOP;
	private Transform guiButtons;
	public static Camera animationCamera;
	public static bool showLogo; 
	private SpriteRenderer cloud;
	public static bool isIntro = true; 
	private bool logoPlayed = false;
	public static bool cloudPlayed = false;
	public static bool skipIntro = false;

	private tk2dSpriteAnimator enemySprite;
	private tk2dSpriteAnimator mopSprite;
	private bool startPlayCamera = false;
	private Transform btnPlay;
	private bool buttonsEnabled = false;
	
	void Start () {

		logoMOP = GameObject.Find("MopLogo");
		guiButtons = GameObject.Find("Cameras").transform.Find("Anchor (LowerRight)").transform.Find("MainScreen_GUI_Buttons");
		btnPlay = GameObject.Find("Cameras").transform.Find("Anchor (LowerRight)").transform.Find("MainScreen_GUI_Buttons").transform.Find("playBtn");
		animationCamera = GameObject.Find("Cameras").GetComponent<Camera>();
		cloud = GameObject.Find("DarkFogs").transform.Find("darkFog1").GetComponent<SpriteRenderer>();
		mopSprite = GameObject.Find("mopSprite").GetComponent<tk2dSpriteAnimator>();
		cloud.GetComponent<Animation>().Play();
		callEnemy();
		logoMOP.SetActive(false);
		Invoke("EnableButtons", 1f);						// Enable buttons afeter a certain delay (prevents accidental clicks)
	}

	void callEnemy()
	{
		enemySprite = GameObject.Find("enemySprite").GetComponent<tk2dSpriteAnimator>();
		enemySprite.Play("enemyWalking");
	}

	void moveEnemy()
	{
		enemySprite.transform.Translate(Vector2.right * 0.5f * Time.deltaTime);
	}

	void Update () {

		if (buttonsEnabled)
		{
			if(Input.GetMouseButtonUp(0)  || GameControl.isButtonDown("Submit" ) )
			{
				// skipIntro is also set when the intro ends on its own, so a tap after the logo
				// has started does nothing.
				if (!skipIntro)
				{
					GameAudio.SFXPlay(GameAudio.SfxBack);

					skipIntro = true;
					animationCamera.GetComponent<Animation>().Stop();
					// Sets the camera's local x to 32.2 in place of the stopped animation and
					// keeps y and z.
					animationCamera.transform.localPosition = new Vector3(32.2f, animationCamera.transform.localPosition.y, animationCamera.transform.localPosition.z );
					
					logoMOP.SetActive(true);
					logoMOP.GetComponent<Animation>().Play();
					logoPlayed = true;
					
					Invoke("mopEmerging",0.2f);
				}
			}
		}

		if(!skipIntro)
		{
			if(enemyCrushed.canMove)
			{
				moveEnemy();
			}

			if(enemyCrushed.callCamera)
			{
				// Cleared at once so each raise starts the camera only one time.
				enemyCrushed.callCamera = false;
				Invoke("playCamera",0.01f);
			}

			// startPlayCamera keeps this from firing before playCamera runs, and logoPlayed keeps
			// it from firing twice.
			if(!animationCamera.transform.GetComponent<Animation>().isPlaying && startPlayCamera && !logoPlayed)
			{
					logoMOP.SetActive(true);
					logoMOP.GetComponent<Animation>().Play();
					logoPlayed = true;
					skipIntro = true;
					
					Invoke("mopEmerging",0.01f);
			
			}

		}
		
	}
	void showButtons()
	{
		guiButtons.GetComponent<Animation>().Play();
		Invoke("startScale",0.5f);
	}	
	
	void mopEmerging()
	{
		isIntro = false;
		GameAudio.SFXPlay("MainScene_trash1");
		// Removing the Rigidbody2D takes the sprite out of physics control, so the fixed position
		// at (32, 6) holds.
		Destroy(mopSprite.GetComponent<Rigidbody2D>());
		mopSprite.transform.position=new Vector2(32,6);
		mopSprite.GetComponent<tk2dSprite>().SortingOrder = 7;
		mopSprite.Play("mopEmerging");
		Invoke("ScaleMOP", 0.1f);
		Invoke("showButtons",1.5f);
	}

	void playCamera()
	{
		animationCamera.transform.GetComponent<Animation>().Play();
		startPlayCamera = true;
		cloudPlayed = true;
	}

	void ScaleMOP()
	{
		mopSprite.transform.localScale = new Vector3(2f, 2f, 0);
	}

	void startScale()
	{
		btnPlay.localScale =new Vector3(0.24f,0.24f,0);
		// Pulses every 0.08 s starting 0.1 s later, and nothing in this class cancels it.
		InvokeRepeating("scalePlayButon",0.1f,0.08f);
	}

	/// <summary>
	/// scaleCounter starts at 8 with scaled true, so the first eight ticks shrink the button by
	/// 0.004 each, from 0.24 to 0.208. It then grows for five ticks to 0.228 and shrinks for five
	/// back to 0.208, repeating.
	/// </summary>
	void scalePlayButon()
	{
		if(!scaled)
		{
			btnPlay.localScale += new Vector3(scaleFactor,scaleFactor,0);
			scaleCounter += 1;
			if(scaleCounter == 5)
			{
				scaled = true;
			}
		}
		else
		{
			btnPlay.localScale -= new Vector3(scaleFactor,scaleFactor,0);
			scaleCounter -= 1;
			if(scaleCounter == 0)
			{
				scaled = false;
			}
		}
	}

	void EnableButtons()
	{
		buttonsEnabled = true;
	}

}
