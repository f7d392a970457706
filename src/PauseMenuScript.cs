/*
 * Pause menu for a mission. It opens when Pause is pressed, or PauseGame is sent by name, while
 * the mission is playing, and it stops time once the objectives are shown. It closes by
 * continuing, restarting or leaving for the level list. Keyboard, pad and click input all lead to
 * the same private methods, which this class and the button scripts reach by name through
 * SendMessage. The shared MissionManagerScript.missionStatus decides which inputs count.
 * isButtonPress blocks a second open or close action while one is running, and lastButtonSelected
 * (1 to 5) tracks the highlighted button for pad and Submit use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseMenuScript : MonoBehaviour {
	//--------------------------------------------------------
	//    Variables
	//--------------------------------------------------------
    private GameObject backgroundGameMenu;
    /// <summary>
    /// Objectives panel under the interface camera. It is told to show when the menu opens and to
    /// hide when it closes.
    /// </summary>
    private GameObject missionObjectives;
    /// <summary>
    /// The five child buttons are numbered 1 to 5 in this order: continue, restart, levels, music,
    /// sound. ChangeButtonMaterials and ExecuteButtonSelected both rely on this numbering.
    /// </summary>
    private GameObject continueButton;
    private GameObject restartButton;
    private GameObject levelsButton;
    private GameObject musicButton;
    private GameObject soundButton;

    /// <summary>
    /// Held flag for each pad direction. A step fires on the frame the flag drops back to false, so
    /// one push gives one step however long it is held.
    /// </summary>
    private bool bLeftOn;
    private bool bRightOn;
    private bool bUpOn;
    private bool bDownOn;
    /// <summary>
    /// Set while Submit is held during pause; the selected button runs when Submit is released.
    /// </summary>
    private bool bSelectOn;

    /// <summary>
    /// Set once a pad axis dominates while paused. A direction release moves the selection only if
    /// this is set, and ChangeButtonSelected clears it.
    /// </summary>
    private bool isMovingPad;
    /// <summary>
    /// Marks an open or close action in progress. PauseGame sets it and ShowObjectives clears it.
    /// RestartGame and ContinueGame set it and clear it at their end, while BackToLevels leaves it
    /// set.
    /// </summary>
    private bool isButtonPress;

    /// <summary>
    /// Highlighted button, 1 to 5 with wraparound, starting on continue.
    /// </summary>
    private int lastButtonSelected = 1;

    //--------------------------------------------------------
	//    Start () : initializes equipment -> called before any Update
	//--------------------------------------------------------
    void Start()
    {
        // Both panels sit under Cameras/CameraInterface and must exist when Start runs.
        backgroundGameMenu = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("BackgroundGameMenu").gameObject;
        missionObjectives = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("MissionObjectives").gameObject;

        // Heading text is the localized mission label, a line break, then zone and mission joined
        // by a dash. For example, zone 2 and mission 5 end in "2-5".
        transform.FindChild("MissionText").GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionKey") + "\n" + GlobalVariables.Zone + "-" + GlobalVariables.Mission;

        continueButton = transform.FindChild("ContinueButton").gameObject;
        restartButton = transform.FindChild("RestartButton").gameObject;
        levelsButton = transform.FindChild("LevelsButton").gameObject;
        musicButton = transform.FindChild("MusicButton").gameObject;
        soundButton = transform.FindChild("SoundButton").gameObject;

        // Paints the initial highlight on button 1.
        ChangeButtonMaterials();
    }
	
	//--------------------------------------------------------
	//    Update() : Update based on the real FPS
	//--------------------------------------------------------
	void Update (){
        // see if a menu shortcut is pressed
        if (MissionManagerScript.missionStatus == MissionStatus.isPlaying && GameControl.isButtonDown("Pause"))
        {
            // While playing, Pause opens the menu. The later shortcuts act only while paused, and
            // the else chain lets at most one of them fire per frame.
            this.PauseGame();
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isPaused && (GameControl.isButtonDown("Pause") || GameControl.isButtonDown("Cancel")))
        {
            // Pause or Cancel closes the menu, R restarts and L leaves, each through the same
            // coroutines the buttons use.
            this.SendMessage("ContinueGame");
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isPaused && Input.GetKeyUp(KeyCode.R))
        {
            this.SendMessage("RestartGame");
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isPaused && Input.GetKeyUp(KeyCode.L))
        {
            this.SendMessage("BackToLevels");
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isPaused && Input.GetKeyUp(KeyCode.Tab))
        {
            // Tab steps the selection forward by one. With no axis input, this bLeftOn is cleared
            // later in the same frame without a second step, because ChangeButtonSelected has just
            // reset isMovingPad.
            bLeftOn = true;
            this.ChangeButtonSelected(bLeftOn);
        }

        float horAxis = GameControl.GetAxisRaw("Horizontal");
        float verAxis = GameControl.GetAxisRaw("Vertical");

        // While paused, only the stronger axis counts. For example, horizontal -0.8 with vertical
        // 0.3 keeps -0.8 and zeroes the vertical value. Equal magnitudes keep both values and
        // leave isMovingPad unchanged.
        if (MissionManagerScript.missionStatus == MissionStatus.isPaused && Mathf.Abs(horAxis) > Mathf.Abs(verAxis))
        {
            verAxis = 0f;
            isMovingPad = true;
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isPaused && Mathf.Abs(verAxis) > Mathf.Abs(horAxis))
        {
            horAxis = 0f;
            isMovingPad = true;
        }

        // Each direction is edge-triggered. Going past ±0.01 sets its flag, and the step happens
        // on the frame the value falls back within that band, provided isMovingPad is set.
        if (horAxis < -0.01f)
        {
            bLeftOn = true;
        }
        else if (bLeftOn)
        {
            bLeftOn = false;

            if(isMovingPad)
            {
                // A left release steps back, for example from 3 to 2.
                this.ChangeButtonSelected(false);
            }
        }

        if (horAxis > 0.01f)
        {
            bRightOn = true;
        }
        else if (bRightOn)
        {
            bRightOn = false;

            if (isMovingPad)
            {
                // A right release steps forward, for example from 3 to 4.
                this.ChangeButtonSelected(true);
            }
        }

        // A positive vertical release steps back and a negative one steps forward, mirroring left
        // and right.
        if (verAxis > 0.01f)
        {
            bDownOn = true;
        }
        else if (bDownOn)
        {
            bDownOn = false;

            if (isMovingPad)
            {
                this.ChangeButtonSelected(false);
            }
        }

        if (verAxis < -0.01f)
        {
            bUpOn = true;
        }
        else if (bUpOn)
        {
            bUpOn = false;

            if(isMovingPad) 
            {
                this.ChangeButtonSelected(true);
            }
        }

        // Submit is edge-triggered as well. It arms bSelectOn only while paused, and the selected
        // button runs on the first frame Submit reports not down.
        if (GameControl.isButtonDown("Submit"))
        {
            if (MissionManagerScript.missionStatus == MissionStatus.isPaused)
            {
                bSelectOn = true;
            }
        }
        else
        {
            if(bSelectOn)
            {
                bSelectOn = false;
                this.ExecuteButtonSelected();
            }
        }

        // While paused, the menu moves right 0.5 per frame until x is at least 7.5. Update still
        // runs at timeScale 0, so starting from x = 3 takes nine frames.
        if(MissionManagerScript.missionStatus == MissionStatus.isPaused)
        {
            if(transform.localPosition.x < 7.5f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 0.5f, transform.localPosition.y, transform.localPosition.z);
            }
        }
	}
	
	//--------------------------------------------------------
	//    OnApplicationPause () : called when the app gets paused
	//--------------------------------------------------------
	void OnApplicationPause (bool pauseStatus){
        if (pauseStatus == true)
        {
        }
	}

    //--------------------------------------------------------
    //    PauseGame() : pauses the game and shows the menu
    //---------------------------------------------------
    private void PauseGame()
    {
        // The menu opens only from the playing state and only when no other action is running.
        if (MissionManagerScript.missionStatus != MissionStatus.isPlaying || isButtonPress)
        {
            return;
        }

        // The flag stays set until ShowObjectives finishes. Status is still playing during the
        // 0.168 s delay, so repeated Pause presses in that time are refused here.
        isButtonPress = true;

        GameAudio.SFXPlay(GameAudio.SfxBack);
        backgroundGameMenu.SetActive(true);

        // Status and time scale change later, in ShowObjectives, not here.
        StartCoroutine("ShowObjectives");
    }

    //--------------------------------------------------------
    //    BackToLevels() : leaves the mission for the levels scene
    //---------------------------------------------------
    private IEnumerator BackToLevels()
    {
        // Each closing action returns at once if another action is running, so a double press runs
        // only one of them.
        if (isButtonPress)
        {
            yield break;
        }
        isButtonPress = true;

        // Time must run again before the wait, because WaitForSeconds counts scaled time and would
        // never end at timeScale 0.
        Time.timeScale = 1f;

        missionObjectives.SendMessage("HideObjectives");

        GetComponent<Animation>().Play("PauseExitAnimation");

        // Gives the exit animation 0.168 s before the scene load is requested.
        yield return new WaitForSeconds(0.168f);

        SceneChangeManager.LoadLevelsScene();
        MissionsSceneManager.isFromGame = true;

        // The status is reset after the load call, so the paused-only input checks in Update stop
        // matching.
        MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
    }

    //--------------------------------------------------------
    //    RestartGame() : closes the menu and restarts the mission
    //---------------------------------------------------
    private IEnumerator RestartGame()
    {
        if (isButtonPress)
        {
            yield break;
        }
        isButtonPress = true;

        Time.timeScale = 1f;

        missionObjectives.SendMessage("HideObjectives");

        GetComponent<Animation>().Play("PauseExitAnimation");

        yield return new WaitForSeconds(0.168f);

        // The selection goes back to continue, so the next pause starts there.
        lastButtonSelected = 1;
        ChangeButtonMaterials();

        backgroundGameMenu.SetActive(false);
        // The restart itself is passed to the MopScript on the object named Mop; this coroutine
        // does not change the status.
        GameObject.Find("Mop").GetComponent<MopScript>().SendMessage("SetRestart");
        // Cleared only after the restart message has been sent.
        isButtonPress = false;
    }

    //--------------------------------------------------------
    //    ContinueGame() : closes the menu and resumes playing
    //---------------------------------------------------
    private IEnumerator ContinueGame()
    {
        if (isButtonPress)
        {
            yield break;
        }
        isButtonPress = true;

        Time.timeScale = 1f;

        missionObjectives.SendMessage("HideObjectives");

        GetComponent<Animation>().Play("PauseExitAnimation");

        yield return new WaitForSeconds(0.168f);

        lastButtonSelected = 1;
        ChangeButtonMaterials();

        backgroundGameMenu.SetActive(false);
        // Status returns to playing only after the delay. Until then, the paused-only shortcuts
        // still pass their state check but are blocked by isButtonPress.
        MissionManagerScript.missionStatus = MissionStatus.isPlaying;
        isButtonPress = false;
    }

    //--------------------------------------------------------
    //    ShowObjectives() : shows the objectives and stops time
    //---------------------------------------------------
    private IEnumerator ShowObjectives()
    {
        // The wait runs with time still going. After it, the coroutine shows the objectives, frees
        // input, marks the mission paused and sets timeScale to 0 last, so the wait is not frozen.
        yield return new WaitForSeconds(0.168f);
        missionObjectives.SendMessage("ShowObjectives");
        isButtonPress = false;
        MissionManagerScript.missionStatus = MissionStatus.isPaused;
        Time.timeScale = 0f;
    }

    //--------------------------------------------------------
    //    ChangeButtonSelected() : moves the selection up or down
    //---------------------------------------------------
    private void ChangeButtonSelected(bool goDown)
    {
        // Consumes the pad flag so that one release gives exactly one step.
        isMovingPad = false;

        // Forward and back wrap over 1 to 5. Forward from 5 gives 1, back from 1 gives 5, and any
        // other value moves by one.
        if(goDown)
        {
            if (lastButtonSelected == 5)
            {
                lastButtonSelected = 1;
            }
            else
            {
                lastButtonSelected += 1;
            }
        }
        else
        {
            if (lastButtonSelected == 1)
            {
                lastButtonSelected = 5;
            }
            else
            {
                lastButtonSelected -= 1;
            }
        }

        GameAudio.SFXPlay(GameAudio.SfxBack);
        // Repaints the highlight for the new index.
        this.ChangeButtonMaterials();
    }

    //--------------------------------------------------------
    //    ExecuteButtonSelected() : runs the selected button
    //---------------------------------------------------
    private void ExecuteButtonSelected()
    {
        // Runs the highlighted item; a value outside 1 to 5 does nothing.
        switch (lastButtonSelected)
        {
            // continue
            case 1:
                GameAudio.SFXPlay(GameAudio.SfxContinue);
                this.SendMessage("ContinueGame");
                break;

            // restart
            case 2:
                GameAudio.SFXPlay(GameAudio.SfxContinue);
                this.SendMessage("RestartGame");
                break;

            // levels
            case 3:
                GameAudio.SFXPlay(GameAudio.SfxBack);
                this.SendMessage("BackToLevels");
                break;

            // music
            case 4:
                // Music and sound reuse the OnMouseDown handler on each button object, so the pad
                // acts like a click. No sound is played here.
                musicButton.SendMessage("OnMouseDown");
                break;

            // sound
            case 5:
                soundButton.SendMessage("OnMouseDown");
                break;
        }
    }

    //--------------------------------------------------------
    //    ChangeButtonMaterials() : highlights the selected button
    //---------------------------------------------------
    private void ChangeButtonMaterials()
    {
        // Every button that was found is reset to white first. The null checks skip any button
        // that was not found or not yet looked up, including the call made before Start assigns
        // them.
        if (continueButton != null)
        {
            continueButton.transform.GetComponent<tk2dSprite>().color = Color.white;
        }

        if (restartButton != null)
        {
            restartButton.transform.GetComponent<tk2dSprite>().color = Color.white;
        }

        if (levelsButton != null)
        {
            levelsButton.transform.GetComponent<tk2dSprite>().color = Color.white;
        }

        if (musicButton != null)
        {
            musicButton.transform.GetComponent<tk2dSprite>().color = Color.white;
        }

        if (soundButton != null)
        {
            soundButton.transform.GetComponent<tk2dSprite>().color = Color.white;
        }

        // Only the selected button turns cyan; an index outside 1 to 5 leaves every button white.
        switch(lastButtonSelected)
        {
            // continue
            case 1:
                if (continueButton != null)
                {       
                    continueButton.transform.GetComponent<tk2dSprite>().color = Color.cyan;
                }
                break;

            // restart
            case 2:
                if (restartButton != null)
                {
                    restartButton.transform.GetComponent<tk2dSprite>().color = Color.cyan;
                }
                break;

            // levels
            case 3:
                if (levelsButton != null)
                {
                    levelsButton.transform.GetComponent<tk2dSprite>().color = Color.cyan;
                }
                break;

            // music
            case 4:
                if (musicButton != null)
                {
                    musicButton.transform.GetComponent<tk2dSprite>().color = Color.cyan;
                }
                break;

            // sound
            case 5:
                if (soundButton != null)
                {
                    soundButton.transform.GetComponent<tk2dSprite>().color = Color.cyan;
                }
                break;
        }
    }

    //--------------------------------------------------------
    //    EnterAnimation() : slides the menu into view
    //---------------------------------------------------
    private IEnumerator EnterAnimation()
    {
        // Moves x from 3 to 7.5 in steps of 0.5, ten positions in all. Each step comes 0.017 s of
        // scaled time apart, with y fixed at 0 and z at -10.
        var x = 3f;

        // The bound is 7.6 rather than 7.5 so that the final step at exactly 7.5 still runs.
        while (x < 7.6f)
        {
            yield return new WaitForSeconds(0.017f);
            transform.localPosition = new Vector3(x, 0, -10);
            x += 0.5f;
        }
    }
}
