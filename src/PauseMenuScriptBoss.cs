/*
 * Pause menu for the boss scene. It opens from gameplay, stops time once the objectives are shown,
 * and closes by continuing, restarting or leaving for the level list. Keyboard, pad and click
 * input lead to the same private methods, reached by name through SendMessage from this class and
 * the button scripts. The shared MissionManagerScript.missionStatus gates each input, and
 * isButtonPress keeps open and close actions from overlapping. Unlike a check for playing only,
 * the pause guard here rejects a set of states, and leaving also clears
 * GlobalVariables.isBossScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseMenuScriptBoss : MonoBehaviour {
	//--------------------------------------------------------
	//    Variables
	//--------------------------------------------------------
    private GameObject backgroundGameMenu;
    /// <summary>
    /// Objectives panel under the interface camera, shown when the menu opens and hidden when it
    /// closes.
    /// </summary>
    private GameObject missionObjectives;
    /// <summary>
    /// The five child buttons are numbered 1 to 5 in this order: continue, restart, levels, music,
    /// sound. Highlighting and execution both rely on this numbering.
    /// </summary>
    private GameObject continueButton;
    private GameObject restartButton;
    private GameObject levelsButton;
    private GameObject musicButton;
    private GameObject soundButton;

    /// <summary>
    /// Held flag for each pad direction. The step fires on the frame the flag drops back to false,
    /// so a long hold still gives one step.
    /// </summary>
    private bool bLeftOn;
    private bool bRightOn;
    private bool bUpOn;
    private bool bDownOn;
    /// <summary>
    /// Set while Submit is held during pause; the selection runs on release.
    /// </summary>
    private bool bSelectOn;

    /// <summary>
    /// Set when a pad axis dominates while paused. A direction release moves the selection only if
    /// this is set, and ChangeButtonSelected clears it.
    /// </summary>
    private bool isMovingPad;
    /// <summary>
    /// Marks an open or close action in progress. PauseGame sets it and ShowObjectives clears it.
    /// RestartGame and ContinueGame clear it at their end, while BackToLevels leaves it set.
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
        // Both panels are looked up under Cameras/CameraInterface and must exist when Start runs.
        backgroundGameMenu = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("BackgroundGameMenu").gameObject;
        missionObjectives = GameObject.Find("Cameras").transform.FindChild("CameraInterface").transform.FindChild("MissionObjectives").gameObject;

        // Heading text is the localized mission label, a line break, then zone-dash-mission. For
        // example, zone 3 and mission 1 end in "3-1".
        transform.FindChild("MissionText").GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionKey") + "\n" + GlobalVariables.Zone + "-" + GlobalVariables.Mission;

        continueButton = transform.FindChild("ContinueButton").gameObject;
        restartButton = transform.FindChild("RestartButton").gameObject;
        levelsButton = transform.FindChild("LevelsButton").gameObject;
        musicButton = transform.FindChild("MusicButton").gameObject;
        soundButton = transform.FindChild("SoundButton").gameObject;

        // Highlights button 1 at start.
        ChangeButtonMaterials();
    }
	
	//--------------------------------------------------------
	//    Update() : Update based on the real FPS
	//--------------------------------------------------------
	void Update (){
        // see if a menu shortcut is pressed
        if (MissionManagerScript.missionStatus == MissionStatus.isPlaying && GameControl.isButtonDown("Pause"))
        {
            // While playing, Pause opens the menu. The later shortcuts need the paused state, and
            // the else chain lets at most one act per frame.
            this.PauseGame();
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isPaused && (GameControl.isButtonDown("Pause") || GameControl.isButtonDown("Cancel")))
        {
            // Pause or Cancel continues, R restarts and L leaves, all through the same coroutines
            // the buttons use.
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
            // Tab steps forward by one. With no axis input, this bLeftOn is cleared later in the
            // same frame without a second step, because isMovingPad was just reset.
            bLeftOn = true;
            this.ChangeButtonSelected(bLeftOn);
        }

        float horAxis = GameControl.GetAxisRaw("Horizontal");
        float verAxis = GameControl.GetAxisRaw("Vertical");

        // While paused, only the stronger axis is kept. For example, horizontal 0.2 with vertical
        // -0.9 zeroes the horizontal value. Equal magnitudes keep both values and leave
        // isMovingPad as it was.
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

        // Each direction is edge-triggered. Passing ±0.01 sets its flag, and the step happens on
        // the frame the value falls back, if isMovingPad is set.
        if (horAxis < -0.01f)
        {
            bLeftOn = true;
        }
        else if (bLeftOn)
        {
            bLeftOn = false;

            if(isMovingPad)
            {
                // A left release steps back, for example from 2 to 1.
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
                // A right release steps forward, for example from 5 around to 1.
                this.ChangeButtonSelected(true);
            }
        }

        // A positive vertical release steps back and a negative one steps forward.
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

        // Submit arms bSelectOn only while paused; the highlighted button runs on the first frame
        // Submit is not down.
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

        // While paused, the menu moves right 0.5 per frame until x is at least 7.5. This still
        // runs at timeScale 0, because Update does not depend on time scale.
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
        // This rejects paused, finished, the enum's zero value and any running action. Every other
        // status may open the menu.
        if (MissionManagerScript.missionStatus == MissionStatus.isPaused ||
            MissionManagerScript.missionStatus == default(MissionStatus) ||
            MissionManagerScript.missionStatus == MissionStatus.isFinished ||
            isButtonPress)
        {
            return;
        }

        // Stays set until ShowObjectives ends, so repeated Pause presses during the 0.168 s delay
        // are refused.
        isButtonPress = true;

        GameAudio.SFXPlay(GameAudio.SfxBack);
        backgroundGameMenu.SetActive(true);

        // Status and time scale are changed later, in ShowObjectives.
        StartCoroutine("ShowObjectives");
    }

    //--------------------------------------------------------
    //    BackToLevels() : leaves the mission for the levels scene
    //---------------------------------------------------
    private IEnumerator BackToLevels()
    {
        // Returns at once if another action is running, so a double press runs only one action.
        if (isButtonPress)
        {
            yield break;
        }
        isButtonPress = true;

        // Time is restored before waiting, because WaitForSeconds counts scaled time and would
        // never end at timeScale 0.
        Time.timeScale = 1f;

        missionObjectives.SendMessage("HideObjectives");

        GetComponent<Animation>().Play("PauseExitAnimation");

        // The exit animation gets 0.168 s before the level list load is requested.
        yield return new WaitForSeconds(0.168f);

        SceneChangeManager.LoadLevelsScene();
        MissionsSceneManager.isFromGame = true;

        // The status is reset after the load call, so the paused-only inputs stop matching.
        MissionManagerScript.missionStatus = MissionStatus.isNotPlaying;
        // Leaving also clears the boss-scene flag.
        GlobalVariables.isBossScene = false;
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

        // The selection resets to continue for the next pause.
        lastButtonSelected = 1;
        ChangeButtonMaterials();

        backgroundGameMenu.SetActive(false);
        // The restart is passed to the MopScript on the object named Mop; the status is not
        // changed here.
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
        // pass their state check but are blocked by isButtonPress.
        MissionManagerScript.missionStatus = MissionStatus.isPlaying;
        isButtonPress = false;
    }

    //--------------------------------------------------------
    //    ShowObjectives() : shows the objectives and stops time
    //---------------------------------------------------
    private IEnumerator ShowObjectives()
    {
        // Waits with time running, then shows the objectives, frees input and marks the mission
        // paused. timeScale is set to 0 last so that this wait can finish.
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
        // Consumes the pad flag so that each release gives exactly one step.
        isMovingPad = false;

        // Wraps over 1 to 5. Forward from 5 gives 1, back from 1 gives 5, and any other value
        // moves by one.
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
        // Runs the highlighted item; an index outside 1 to 5 does nothing.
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
                // Music and sound reuse the OnMouseDown handler on each button object, so a pad
                // select behaves as a click. No sound is played here.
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
        // Every found button is reset to white first. The null checks skip buttons that are
        // missing or not yet assigned, including the call made before Start assigns them.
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

        // Only the selected button is tinted cyan; any other index leaves every button white.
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
        // scaled time apart, with y 0 and z -10.
        var x = 3f;

        // The bound is 7.6 rather than 7.5 so that the step landing on exactly 7.5 still runs.
        while (x < 7.6f)
        {
            yield return new WaitForSeconds(0.017f);
            transform.localPosition = new Vector3(x, 0, -10);
            x += 0.5f;
        }
    }
}
