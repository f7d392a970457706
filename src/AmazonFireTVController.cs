/*
 * Lets a directional pad and a Submit button drive the end-of-mission menu and the loading screen.
 * Update reads the Horizontal and Vertical axes and Submit through GameControl. It acts when an
 * input is released and moves a selection index, which ChangeButtonMaterials shows by tinting one
 * tk2dSprite cyan and the rest white. ExecuteButtonSelected maps that index to an action: back to
 * levels, restart, continue, or let a preloaded scene activate. Input is read only while
 * buttonsEnabled is set, which happens once the end menu animation plays and is cleared by
 * restartMission; the shared MissionManagerScript.missionStatus decides which branches run.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class AmazonFireTVController : MonoBehaviour
{
	public GameObject pausePlay;
	public GameObject pauseRestart;
	public GameObject pauseMissions;
	public GameObject pauseMusic;
	public GameObject pauseSound;

	public GameObject finalMissions;
	public GameObject finalNext;
	public GameObject finalRestart;
	public GameObject nextMission;

	public GameObject pauseButton;

	/// <summary>
	/// Each direction flag records that its axis was past the 0.01 dead zone, so a move fires once
	/// on release rather than every frame it is held; bFromRestart keeps the end menu from
	/// re-enabling buttons until the mission reports isRestarted.
	/// </summary>
	private bool bLeftOn, bRightOn, bUpOn, bDownOn, bSelectOn, bFromRestart;
	
	//MissionManager Script
	private MissionManagerScript missionManagerScript;
	
	/// <summary>
	/// Gates all pad and Submit input in Update and the finished-state actions in
	/// ExecuteButtonSelected.
	/// </summary>
	private bool buttonsEnabled;

	/// <summary>
	/// Selection index: 1 finalMissions, 2 finalRestart, 3 finalNext (the three end-menu entries
	/// the pad cycles through), 4 nextMission on the loading screen.
	/// </summary>
	private int lastButtonSelected = 3; 

	public GameObject EndMenu;

	/// <summary>
	/// Stays false until a dominant-axis move in the finished state or an executed selection, so
	/// releases before that only clear the direction flags without moving the selection.
	/// </summary>
	private bool isMovingPad = false;
	
	
	// Use this for initialization
	void Start ()
	{
		missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();
		lastButtonSelected = 3;
		buttonsEnabled = false;
		ChangeButtonMaterials();
	}    

	// Update is called once per frame
	void Update ()
	{
		// Pad input is read only in the finished and loading states, and only once buttonsEnabled
		// is set.
		if (MissionManagerScript.missionStatus == MissionStatus.isFinished || MissionManagerScript.missionStatus == MissionStatus.isLoading) {
			if (buttonsEnabled) {
				float h;
				float v;

				h = GameControl.GetAxisRaw ("Horizontal");
				v = GameControl.GetAxisRaw ("Vertical");
				
				// In the finished state the weaker axis is zeroed, so a diagonal such as h = 0.7,
				// v = 0.3 counts only as a horizontal move.
				if ((MissionManagerScript.missionStatus == MissionStatus.isFinished) && Mathf.Abs (h) > Mathf.Abs (v)) {
					v = 0;
					isMovingPad = true;
				} else if ((MissionManagerScript.missionStatus == MissionStatus.isFinished) && Mathf.Abs (v) > Mathf.Abs (h)) {
					h = 0;
					isMovingPad = true;
				}
				
				
				// Example: holding left gives h = -1 and sets bLeftOn; on the first frame h is
				// back within ±0.01 the flag clears and the selection steps back once.
				if (h < -0.01f) {
					bLeftOn = true;
				} else if (bLeftOn) {
					bLeftOn = false;
					if (isMovingPad) {
						ChangeButtonSelected (false);
					}
				}
				if (h > 0.01f) {
					bRightOn = true;
				} else if (bRightOn) {
					bRightOn = false;
					if (isMovingPad) {
						ChangeButtonSelected (true);
					}
				}
				// Positive vertical counts as down and steps forward through the entries, the same
				// as right.
				if (v > 0.01f) {
					bDownOn = true;
				} else if (bDownOn) {
					bDownOn = false;
					if (isMovingPad) {
						ChangeButtonSelected (true);
					}
				}
				if (v < -0.01f) {
					bUpOn = true;
				} else if (bUpOn) {
					bUpOn = false;
					if (isMovingPad) {
						ChangeButtonSelected (false);
					}
				}
				// Submit also acts on release: the press only arms bSelectOn, and the next frame
				// without the press runs the selected action.
				if (GameControl.isButtonDown ("Submit")) {
					if ((MissionManagerScript.missionStatus == MissionStatus.isFinished) || (MissionManagerScript.missionStatus == MissionStatus.isLoading)) {
						bSelectOn = true;
					}
				} else if (bSelectOn) {
					bSelectOn = false;
					ExecuteButtonSelected ();
				}
			}
		}
		
		if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
			// Tab advances the selection like down, but only while the mission is finished.
			if (MissionManagerScript.missionStatus == MissionStatus.isFinished && Input.GetKeyUp (KeyCode.Tab)) {
				ChangeButtonSelected (true);
			}
			
			// Buttons turn on once the end menu's Animation is playing, unless a restart from this
			// menu is pending.
			if (!buttonsEnabled && (EndMenu.transform.GetComponent<Animation> ().isPlaying) && !bFromRestart) {
				enableButtons ();
			}
			
			// If both restart and next end up cyan, the selection falls back to next and restart
			// is turned white so only one entry looks selected.
			if (finalRestart.transform.GetComponent<Renderer>().GetComponent<tk2dSprite> ().color == Color.cyan && finalNext.transform.GetComponent<Renderer>().GetComponent<tk2dSprite> ().color == Color.cyan) {
				lastButtonSelected = 3;
				finalRestart.transform.GetComponent<Renderer>().GetComponent<tk2dSprite> ().color = Color.white;
			}			
		} 
		// While loading, the selection is forced to the loading-screen entry and redrawn every
		// frame.
		if (MissionManagerScript.missionStatus == MissionStatus.isLoading) {
			lastButtonSelected = 4;
			ChangeButtonMaterials();
		}
		if (MissionManagerScript.missionStatus == MissionStatus.isRestarted)
		{
			bFromRestart = false;
		}
	}
	
	/// <summary>
	/// goDown false steps 3 to 2 to 1 and then wraps to 3; goDown true steps 1 to 2 to 3 and then
	/// wraps to 1. Index 4 is set directly rather than stepped. The sound and redraw run even when
	/// the index does not change.
	/// </summary>
	private void ChangeButtonSelected(bool goDown) {
		
		if (goDown == false) {
			if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
				if (buttonsEnabled) {
					if (lastButtonSelected == 1) {
						lastButtonSelected = 3;
					} else {
						lastButtonSelected--;
					}
				}
			}else if(MissionManagerScript.missionStatus == MissionStatus.isLoading){
				lastButtonSelected = 4;
			}
		} else {
			//goDown = true
			if (MissionManagerScript.missionStatus == MissionStatus.isFinished) {
				if (buttonsEnabled) {
					if (lastButtonSelected == 3) {
						lastButtonSelected = 1;
					} else {
						lastButtonSelected++;
					}
				}else if(MissionManagerScript.missionStatus == MissionStatus.isLoading){
					lastButtonSelected = 4;
				}
			}
		}
		
		GameAudio.SFXPlay(GameAudio.SfxBack);
		ChangeButtonMaterials();
	}

	private void ExecuteButtonSelected()
	{
		// After any executed selection, later pad releases move the selection.
		isMovingPad = true;

		switch (lastButtonSelected) {
		case 1:
			if (buttonsEnabled) {
				continueLevels();	
			}
			break;
		case 2:
			if (buttonsEnabled) {
				restartMission();
			}
			break;
		case 3:
			if (buttonsEnabled) {
				continueButton();
				// After continuing from the end menu the index moves to 4, so the next Submit
				// during loading activates the scene.
				lastButtonSelected = 4;
			}
			break;
		case 4:
			if(MissionManagerScript.missionStatus == MissionStatus.isLoading){
				continueButton();
			}
			break;
		}
	}

	/// <summary>
	/// Resets every assigned sprite to white, then dims finalNext to half alpha when its Collider2D
	/// is disabled, then tints the selected entry cyan; because the tint comes last, a dimmed
	/// finalNext that is selected shows as opaque cyan.
	/// </summary>
	private void ChangeButtonMaterials() 
	{
		//Null Checks
		if (pausePlay != null) {
			pausePlay.transform.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		if (pauseRestart != null) {
			pauseRestart.transform.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		if (pauseMissions != null) {
			pauseMissions.transform.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		if (pauseMusic != null) {
			pauseMusic.transform.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		if (pauseSound != null) {
			pauseSound.transform.GetComponent<tk2dSprite>().color = Color.white;
		}

		if (finalMissions != null) {
			finalMissions.transform.GetComponent<tk2dSprite>().color = Color.white;
		}
		if (finalNext != null) {
			finalNext.transform.GetComponent<Renderer>().GetComponent<tk2dSprite>().color = Color.white;
		}
		if (finalRestart != null) {
			finalRestart.transform.GetComponent<tk2dSprite>().color = Color.white;
		}
		
		if (finalNext != null && !finalNext.transform.gameObject.GetComponent<Collider2D>().enabled) {
			finalNext.transform.GetComponent<tk2dSprite>().color = new Color (1.0f,1.0f,1.0f,0.5f);
		}
		
		switch (lastButtonSelected) {
				case 1:
					if (finalMissions != null) {
						finalMissions.transform.GetComponent<tk2dSprite>().color = Color.cyan;
					}
					break;
				case 2:
					if (finalRestart != null) {
						finalRestart.transform.GetComponent<tk2dSprite>().color = Color.cyan;
					}
					break;
				case 3:
					if (finalNext != null) {
						finalNext.transform.GetComponent<Renderer>().GetComponent<tk2dSprite>().color = Color.cyan;
					}
					break;
				case 4:
					if (nextMission != null) {
						nextMission.transform.GetComponent<Renderer>().GetComponent<tk2dSprite>().color = Color.cyan;
					}
					break;
		}
	}    

	/// <summary>
	/// Counts objectives of the current zone and mission whose PlayerPrefs flag equals 1, keyed by
	/// version, Z zone, M mission, O objective number and S; objectives are numbered from 1 up to
	/// and including the total.
	/// </summary>
	private void NextMissionButton()
	{
		int currentZone = missionManagerScript.GetZone();
		int currentMission = missionManagerScript.GetMission();
		float totalObjectives = missionManagerScript.GetObjectives();
		float currentObjectives = 0;
		for (int currentObjective = 1; 
		     currentObjective <= totalObjectives; 
		     currentObjective++)
		{
			int iSelected = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + currentZone + "M" + currentMission + "O" + currentObjective + "S");	
			if (iSelected==1)
			{
				currentObjectives++;
			}
		}

	}
    
	/// <summary>
	/// In the finished state it tells the FinalMenu object to continue and stores a per-zone,
	/// per-mission K flag. While loading it lets the LoadingScript's async load activate its scene
	/// and marks the mission as playing. The continue sound plays in any state.
	/// </summary>
	private void continueButton()
	{      
		if (MissionManagerScript.missionStatus == MissionStatus.isFinished)
		{
			GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("ContinueGame");
				PlayerPrefs.SetInt(GlobalVariables.Version + "Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "K" ,1); //Got Luna Kritters
			PlayerPrefs.Save();
		}
		else if (MissionManagerScript.missionStatus == MissionStatus.isLoading)
		{
			LoadingScript loadScript = GameObject.Find("Cameras").transform.FindChild("CameraInterface").FindChild("Loading").GetComponent<LoadingScript>();
			loadScript.GetAsync().allowSceneActivation = true;
			MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		}
		
		GameAudio.SFXPlay(GameAudio.SfxContinue);	
   }

   /// <summary>
   /// Acts only when the mission is finished; otherwise it does nothing, not even play a sound.
   /// </summary>
   private void continueLevels()
	{        
		if (MissionManagerScript.missionStatus == MissionStatus.isFinished)
		{
			GameAudio.SFXPlay(GameAudio.SfxBack);
			GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("BackToLevels");
        } 
	}

   	private void restartMission()
    {
		// bFromRestart and the redraw happen before the state check, so the animation-based
		// re-enable in Update stays blocked until isRestarted even if no restart is sent.
		bFromRestart = true;
		ChangeButtonMaterials();
        if (MissionManagerScript.missionStatus == MissionStatus.isFinished && buttonsEnabled)
      	{
			GameAudio.SFXPlay(GameAudio.SfxContinue);	
			// Clearing buttonsEnabled here stops further pad input from issuing a second command
			// while the restart is sent.
			buttonsEnabled = false;
            GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("RestartGame");
        }
    }
    
	private void enableButtons()
	{
		// Selection resets to next (3) and is drawn before input is allowed.
		lastButtonSelected = 3;
		ChangeButtonMaterials();
		buttonsEnabled = true;

	}    

	private void disableButtons()
	{
		buttonsEnabled = false;

	}
}
