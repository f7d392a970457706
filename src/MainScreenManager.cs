/*
 * Runs a title menu of three entries, indexed 0 play, 1 credits and 2 achievements, which can be
 * picked with pad axes, Submit, Tab or a mouse click raycast. Start caches objects found by name
 * under "Cameras", hides the credits panel and the Android achievements sprites, highlights the
 * current entry, sets store-specific button visibility and resets static flags on other classes.
 * Each Update syncs the achievements button with sign-in state and handles Cancel and Quit. Once
 * bAnimBtnsEnd is set, it turns axis releases into selection steps and a Submit release into
 * running the selected entry. lastButtonSelected is shared by ChangeButtonSelected,
 * ChangeButtonMaterials and ExecuteButtonSelected, and the showingCredits and showingAchievements
 * flags freeze navigation while a panel is open.
 */
using UnityEngine;

public class MainScreenManager : MonoBehaviour {
    private Camera mainCamera;
    private RaycastHit hit;
    private ButtonsSelection buttonSelected;
    private Transform bgCredits;
    private bool showingCredits = false;
    private Transform arrowCredits;
    private SpriteRenderer spCredits;
    public Sprite[] spButtonsCredits;
    public GameObject play;
    public GameObject credits;
    private bool isMovingPad = false;
    private bool bLeftOn = false;
    private bool bRightOn = false;
    private bool bUpOn = false;
    private bool bDownOn = false;
    private bool bSelectOn = false;
    private bool bAnimBtnsEnd = false;
    private int lastButtonSelected = 0;
    private bool exitGame = false;
    private bool goMissionsMenu = false;
    public GameObject achievementsButton;
    public GameObject achievementsAndroidBtn;
    private Component[] AndroidSpRenderer;
    private GameObject achievementsPanel;
    private bool showAchievementsButton = false;
    private bool showingAchievements = false;
    /// <summary>
    /// Makes the first Tab press reset the selection to 0 before stepping.
    /// </summary>
    private bool firstTime=true;
    
	// Use this for initialization
	void Start () {
        mainCamera = GameObject.Find("Cameras").GetComponent<Camera>();
        // These lookups rely on exact hierarchy names; if a child is missing, Find returns null
        // and the following SetActive call throws.
        bgCredits = GameObject.Find("Cameras").transform.Find("Anchor (LowerRight)").transform.Find("Credits");
        bgCredits.gameObject.SetActive(false);
        arrowCredits = GameObject.Find("Cameras").transform.Find("Anchor (LowerRight)").transform.Find("MainScreen_GUI_Buttons").transform.Find("arrow");
        arrowCredits.gameObject.SetActive(false);
        spCredits = GameObject.Find("Cameras").transform.Find("Anchor (LowerRight)").transform.Find("MainScreen_GUI_Buttons").transform.Find("creditsBtn").GetComponent<SpriteRenderer>();
        achievementsPanel = (GameObject.Find("Cameras").transform.FindChild("AchievementsPanel")).gameObject;
        AndroidSpRenderer = achievementsAndroidBtn.GetComponentsInChildren<SpriteRenderer>();
		SetVisibilityAndroidBtn (false);
        ChangeButtonMaterials();
        defineSocialButtons();
        resetValues();
        // Quit input is ignored until this invoke sets exitGame one second after Start.
        Invoke("enableExitGame", 1);
    }
	
	// Update is called once per frame
	void Update () {
       
        // The button is shown only when the user is signed in, achievement descriptions have
        // loaded and showAchievementsButton is set. Checking activeSelf first avoids calling
        // SetActive every frame.
        if (Social.Active.localUser.authenticated && GameCenter.achievementDescriptions != null &&
             GameCenter.achievementDescriptions.Length > 0 && showAchievementsButton &&
                !achievementsButton.activeSelf)
        {
            achievementsButton.SetActive(true);
        }
        else if(!Social.Active.localUser.authenticated || GameCenter.achievementDescriptions == null ||
             GameCenter.achievementDescriptions.Length == 0 || !showAchievementsButton) {
            if (achievementsButton.activeSelf)
            {
                achievementsButton.SetActive(false);
            }
        }
        // Cancel closes the achievements panel before credits. Quit is checked only when neither
        // Cancel branch ran.
        if (GameControl.isButtonDown("Cancel") && showingAchievements)
        {
            buttonGameCenter();
        }
        else if (GameControl.isButtonDown("Cancel") && showingCredits)
        {
            // Resetting to 0 and then stepping forward leaves the highlight on index 1, the
            // credits entry. Because showingCredits is already false, the step is not frozen, so 0
            // becomes 1.
            buttonCredits(0, false);
            lastButtonSelected = 0;
            ChangeButtonSelected(true);
            
        }
        else if (GameControl.isButtonDown("Quit") && exitGame)
        {
            Application.Quit();
        }
        if (bAnimBtnsEnd)
        {
            float moveHorizontal = GameControl.GetAxisRaw("Horizontal");
            float moveVertical = GameControl.GetAxisRaw("Vertical");
            //Check the moveVector to see what the priority of the axis.
            if (Mathf.Abs(moveHorizontal) > Mathf.Abs(moveVertical))
            {
                //Then the x axis have priority.
                moveVertical = 0.0f;
                isMovingPad = true;
            }
            else if (Mathf.Abs(moveVertical) > Mathf.Abs(moveHorizontal))
            {
                //Then the y axis have priority.
                moveHorizontal = 0.0f;
                isMovingPad = true;
            }

            // Steps happen on release: the flag is set while the axis is past 0.5, and the step
            // runs on the first frame it falls back. Left and up step backward; right and down
            // step forward.
            if (moveHorizontal < -0.5)
            {
                bLeftOn = true;
            }
            else if (bLeftOn)
            {
                bLeftOn = false;
                // ChangeButtonSelected clears isMovingPad, so a release only steps if a dominant
                // axis was seen after the last step.
                if (isMovingPad)
                {
                    ChangeButtonSelected(false);
                }
                
            }
            if (moveHorizontal > 0.5)
            {
                bRightOn = true;
            }
            else if (bRightOn)
            {
                bRightOn = false;
                if (isMovingPad)
                {
                    ChangeButtonSelected(true);
                }
                
            }
            if (moveVertical > 0.5)
            {
                bDownOn = true;
            }
            else if (bDownOn)
            {
                bDownOn = false;
                if (isMovingPad)
                {
                    ChangeButtonSelected(true);
                }
            }
            if (moveVertical < -0.5)
            {
                bUpOn = true;
            }
            else if (bUpOn)
            {
                bUpOn = false;
                if (isMovingPad)
                {
                    ChangeButtonSelected(false);
                }
                
            }
            // bSelectOn is set while Submit reads as down, and the selected entry runs on the
            // first frame it no longer does.
            if (GameControl.isButtonDown("Submit"))
            {
                bSelectOn = true;
            }
            else if (bSelectOn)
            {
                bSelectOn = false;
                ExecuteButtonSelected();
            }
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                bLeftOn = true;
                if (firstTime)
                {
                    firstTime = false;
                    lastButtonSelected = 0;
                }
                // bLeftOn is true here, so Tab always steps forward.
                ChangeButtonSelected(bLeftOn);
            }

            // ChangeButtonMaterials repaints the highlight from lastButtonSelected. Only colliders
            // carrying ButtonsSelection react to the raycast.
            if (Input.GetMouseButtonUp(0))
            {
                ChangeButtonMaterials();
                Ray ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.GetComponent<ButtonsSelection>())
                    {
                        buttonSelected = hit.collider.gameObject.GetComponent<ButtonsSelection>();
                        // Play is ignored once goMissionsMenu is set, which prevents a second
                        // scene load.
                        if (buttonSelected.option == ButtonsSelection.idOption.play && !goMissionsMenu)
                        {
                            buttonPlay();
                        }
                        else if (buttonSelected.option == ButtonsSelection.idOption.credits)
                        {
                            // With either panel open, clicking credits closes credits instead of
                            // opening them.
                            if (!showingCredits && !showingAchievements)
                            {
                                buttonCredits(1, true);
                            }
                            else
                            {
                                buttonCredits(0, false);
                            }

                        }
                        else if (buttonSelected.option == ButtonsSelection.idOption.achievements)
                        {
                            buttonGameCenter();
                        }
                    }
                }
            }

        }
        // The name is looked up every frame. The flag becomes true the first frame the animation
        // is playing and is never cleared here.
        if (GameObject.Find("MainScreen_GUI_Buttons").GetComponent<Animation>().isPlaying)
        {
            bAnimBtnsEnd = true;
        }
	}
    void buttonPlay()
    {
        goMissionsMenu = true;
        GameAudio.SFXPlay(GameAudio.SfxContinue, false, 1f);
        // The static flags are restored before the scene change so the intro state starts fresh.
        resetValues();
        SceneChangeManager.LoadLevelsScene();
    }
    void buttonCredits(int sprite, bool isShowingCredits)
    {
        // The sound depends on the state before the toggle: the credits sound when opening, the
        // back sound when closing.
        if (!showingCredits)
        {
            GameAudio.SFXPlay("credits");
        }
        else
        {
            GameAudio.SFXPlay(GameAudio.SfxBack);
        }
        showingCredits = isShowingCredits;
        // Index 0 is the closed-state sprite and 1 the open one, so spButtonsCredits needs at
        // least two entries.
        spCredits.sprite = spButtonsCredits[sprite];
        // The camera collider, the panel and the arrow are all toggled together with the credits
        // state.
        mainCamera.GetComponent<Collider>().enabled = showingCredits;
        bgCredits.gameObject.SetActive(showingCredits);
        arrowCredits.gameObject.SetActive(showingCredits);
    }
    void buttonGameCenter()
    {
        if (showingAchievements)
        {
            GameAudio.SFXPlay(GameAudio.SfxBack, false, 1f);
            achievementsPanel.SetActive(false);
            showingAchievements = false;
        }
        else
        {
            GameAudio.SFXPlay(GameAudio.SfxContinue, false, 1f);
            achievementsPanel.SetActive(true);
            showingAchievements = true;
            // SetInfo is sent after activation, when the panel is already active.
            achievementsPanel.SendMessage("SetInfo");
        }
    }
    #region PAD
    /// <summary>
    /// Moves lastButtonSelected through the visible entries, wrapping around. Navigation stops
    /// while credits or achievements are shown, but the highlight is still repainted and the sound
    /// still plays.
    /// </summary>
    void ChangeButtonSelected(bool goRight)
    {
        isMovingPad = false;
        // Any out-of-range value is forced back to play before stepping.
        if (lastButtonSelected < 0 || lastButtonSelected > 2)
        {
            lastButtonSelected = 0;
        }
        if (goRight == false)
        {
            if (!showingCredits && !showingAchievements)
            {
                // Wrapping back from play lands on 2 if the achievements button is active,
                // otherwise on 1.
                if (lastButtonSelected == 0)
                {
                    if (achievementsButton.activeSelf)
                    {
                        lastButtonSelected = 2;
                    }
                    else
                    {
                        lastButtonSelected = 1;
                    }

                }
                else
                {
                    lastButtonSelected--;
                }
            }


        }
        else
        {
            if (!showingCredits && !showingAchievements)
            {
                // The last visible entry wraps forward to 0. For example, with achievements
                // hidden, 1 steps forward to 0.
                if ((lastButtonSelected == 2 && achievementsButton.activeSelf) || (lastButtonSelected == 1 && !achievementsButton.activeSelf))
                {
                    lastButtonSelected = 0;
                }
                else
                {
                    lastButtonSelected++;
                }
            }
        }
        ChangeButtonMaterials();
        GameAudio.SFXPlay(GameAudio.SfxBack);
    }
    void ExecuteButtonSelected()
    {
        // Nothing runs during the intro, before the buttons animation has been seen playing, or
        // after play was chosen.
        if (!LogoAnimation.isIntro && bAnimBtnsEnd && !goMissionsMenu)
        {

            
            switch (lastButtonSelected)
            {
                case 0:
                    buttonPlay();
                    break;
                case 1:
                    if (!LogoAnimation.isIntro)
                    {
                        if (!showingCredits)
                        {
                            buttonCredits(1,true);
                        }
                        else
                        {
                            buttonCredits(0, false);
                        }
                        
                    }
                    break;
                case 2:
                    buttonGameCenter();
                    break;
            }
        }
    }
    /// <summary>
    /// Every button is first reset to white, so only the entry at lastButtonSelected ends up cyan.
    /// Unassigned buttons are skipped.
    /// </summary>
    void ChangeButtonMaterials()
    {
        // Unity's Renderer.material gives each renderer its own material instance, so tinting one
        // button does not recolor others that share a material.
        if (play != null)
        {
            play.transform.GetComponent<Renderer>().material.color = Color.white;
        }
        if (credits != null)
        {
            credits.transform.GetComponent<Renderer>().material.color = Color.white;
        }
        if (achievementsButton != null)
        {
            achievementsButton.transform.GetComponent<Renderer>().material.color = Color.white;
        }
        switch (lastButtonSelected)
        {
            case 0:
                if (play != null)
                {
                    play.transform.GetComponent<Renderer>().material.color = Color.cyan;
                }
                
                break;
            case 1:
                if (credits != null)
                {
                    credits.transform.GetComponent<Renderer>().material.color = Color.cyan;
                }  
                
                break;
            case 2:
                if (achievementsButton != null)
                {
                    achievementsButton.transform.GetComponent<Renderer>().material.color = Color.cyan;
                }  
                
                break;

        }
    }
    #endregion
    /// <summary>
    /// Sets shared static flags on other classes. While isIntro stays true, ExecuteButtonSelected
    /// does nothing.
    /// </summary>
    void resetValues()
    {
        enemyCrushed.canMove = true;
        enemyCrushed.callCamera = false;
        LogoAnimation.cloudPlayed = false;
        LogoAnimation.showLogo = false;
        LogoAnimation.skipIntro = false;
        LogoAnimation.isIntro = true;
    }
    void getMoreGames()
    {
    }
    void enableExitGame()
    {
        exitGame = true;
    }
    void defineSocialButtons()
    {
        // Update hides the achievements button unless this flag is true.
        showAchievementsButton = true;
        getVisibilityButton();
    }

    void getVisibilityButton()
    {
		// On Google Play the button follows sign-in. On the Amazon store this initialises the
		// client, and visibility is then set by SetVisibilityGCButton.
		if (GamePlay.androidversion == AndroidVersion.GooglePlay)
		{
			if (Social.localUser.authenticated)
            {
                SetVisibilityAndroidBtn(true);
			}
            else
            {
                SetVisibilityAndroidBtn(false);
			}
		}
		else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
		{
            AGSClient.Init(false, true, false);
            SetVisibilityGCButton();
        }
    }
    /// <summary>
    /// Service readiness is read only at the time of the call, right after AGSClient.Init.
    /// </summary>
    void SetVisibilityGCButton()
    {
        if (AGSClient.IsServiceReady())
        {
            SetVisibilityAndroidBtn(true);
        }
        else
        {
            SetVisibilityAndroidBtn(false);
        }
    }

    /// <summary>
    /// Only the SpriteRenderers collected in Start are toggled; the achievementsAndroidBtn
    /// GameObject itself stays active.
    /// </summary>
    void SetVisibilityAndroidBtn(bool isEnabled)
    {
        foreach (SpriteRenderer rend in AndroidSpRenderer)
        {
            rend.enabled = isEnabled;
        }
    }
    /// <summary>
    /// Opens the platform achievements UI. On the Amazon store nothing happens until the service is
    /// ready.
    /// </summary>
    void showAchieventsAndroid()
    {
		if (GamePlay.androidversion == AndroidVersion.GooglePlay)
		{
			Social.ShowAchievementsUI();
		}
		else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore && AGSClient.IsServiceReady())
		{
			AGSClient.ShowGameCircleOverlay();
		}
    }
}
