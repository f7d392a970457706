/*
 * Drives the zone-and-mission selection screen: it zooms the world map in, lets the player pick
 * one of five zones by mouse, pad or keyboard, slides in the missions panel for an unlocked zone
 * and starts the chosen mission. Clicks are routed by the MissionsSelection option on the hit
 * object, while pad and keyboard move a highlight index, lastButtonSelected. ChangeButtonMaterials
 * mirrors that index onto the zone sprites and into the "ZoneID" player preference. worldEnabled
 * records whether the map or the missions panel is showing, and it decides what Cancel and
 * navigation do. Timed steps such as zooming, pulsing the zone indicator and fading the locked
 * tooltip run as Invoke and InvokeRepeating calls named by string, so each one is cancelled by its
 * exact method name before it is restarted.
 */
using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

public class MissionsSceneManager : MonoBehaviour
{
    /// <summary>
    /// When true at Start, the missions panel for GlobalVariables.Zone opens at once and the flag
    /// is cleared, so this happens only once.
    /// </summary>
    public static bool	isFromGame = false;

	private DataManager dataManager;
	private MissionsSelection buttonSelected;
	private Camera mainCamera;
	private float valueZoom;
	private GameObject missions;
	private Transform swipeControl;
	/// <summary>
	/// Mission numbers are parsed from the button names on press and on release; a mission starts
	/// only when the two match.
	/// </summary>
	private int nMissionDown;
	private int nMissionUp;
	private RaycastHit hit;
	private float positionDownX;
	private float positionUpX;
	private float distance;
    private GameObject world;
    private int selectedZone;
    public tk2dTextMesh tootTiptext;
    public Transform tooltip;
    /// <summary>
    /// Counts the indicator pulse steps from 0 up to 5 and back; scaled says whether the next step
    /// grows or shrinks the indicator.
    /// </summary>
    private int scaleCounter;
    private float startFade = 0f;
    private int counterTooltip = 0;
    public SpriteRenderer backButton;
	
    private bool worldEnabled = true;

    //Using this before they add sprites
    public SpriteRenderer[] totalMissions = new SpriteRenderer[20];

	bool scaled = true;
	/// <summary>
	/// Scale added or removed per pulse step; five steps make the indicator 0.05 larger at its
	/// peak.
	/// </summary>
	private float scaleFactor = .01f;
	/// <summary>
	/// Zone buttons for indices 0 to 4. The SpriteRenderer found by GetComponentInChildren on each
	/// is the highlight that ChangeButtonMaterials switches on, and a null entry is skipped.
	/// </summary>
	public GameObject zoneOne;
	public GameObject zoneTwo;
	public GameObject zoneThree;
	public GameObject zoneFour;
	public GameObject zoneFive;

	/// <summary>
	/// Each flag latches while its axis or Submit is held past the threshold, so Update acts once
	/// on release rather than on every frame.
	/// </summary>
	bool bLeftOn = false;
	bool bRightOn = false;
	bool bUpOn = false;
	bool bDownOn = false;
	bool bSelectOn = false;
	/// <summary>
	/// Set when one axis clearly dominates and cleared by ChangeButtonSelected, so a release steps
	/// the highlight only if the pad moved since the last step.
	/// </summary>
	bool isMovingPad = false;

	/// <summary>
	/// Resting scale of the zone indicator, read from zone 1 in Start and used to reset whichever
	/// indicator was pulsing.
	/// </summary>
	private Vector2 startScale;

    private float counterFading = 1.0f;
    /// <summary>
    /// Highlighted zone index, 0 to 4 for zones 1 to 5; ExecuteButtonSelected also maps 5 to the
    /// main menu.
    /// </summary>
    private int lastButtonSelected = -1;

    void Start()
    {
        mainCamera = GameObject.Find("Cameras").GetComponent<Camera>();
        world = GameObject.Find("World");
        // Grows the world by 0.01 every 0.03 seconds until it reaches full scale; see zoomCamera.
        InvokeRepeating("zoomCamera", 0.001f, 0.03f);

        // Every totalMissions entry must be assigned and carry a numeric name, or int.Parse throws
        // here.
        getActiveMissions();

        swipeControl = GameObject.Find("Missions").transform.Find("SwipeControlMissions");
        hideToolTip();
        swipeControl.transform.gameObject.SetActive(false);
        missions = GameObject.Find("Missions");
        dataManager = GameObject.Find("Cameras").GetComponent<DataManager>();
        // Captured before any pulsing starts, so the indicator can always be restored to this
        // size.
        startScale = GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find("1").transform.Find("indicator").gameObject.transform.localScale;

        dataManager.loadAllDataZones();
        // goToMain starts true, so Cancel and the exit button are ignored for the first 0.8
        // seconds.
        Invoke("setFalseGoToMain", 0.8f);


        if (MissionsSceneManager.isFromGame)
        {
            MissionsSceneManager.isFromGame = false;
            showZone(GlobalVariables.Zone);
        }
        // Restores the last saved zone as the highlight and defaults to zone 1 when no ZoneID is
        // stored.
        lastButtonSelected = PlayerPrefs.GetInt("ZoneID", 1) - 1;
        ChangeButtonMaterials();
        backButton.transform.parent.parent.gameObject.SetActive(false);
    }

    private bool goToMain = true;

    private void setFalseGoToMain()
    {
        goToMain = false;
    }

    void Update()
    {
        // Cancel is ignored once a mission launch is under way. On the map it goes to the main
        // menu unless the exit has already begun or the hide animation is running. With the panel
        // open it hides the panel after 0.2 seconds, but only once the show animation has
        // finished.
        if (GameControl.isButtonDown("Cancel") && !swipeControl.GetComponent<SwipeControlMissions>().GetGoToGame())
        {
            if (worldEnabled && //Is on world
                !goToMain &&
                !missions.GetComponent<Animation>().IsPlaying("hideMissionsAnim"))
			{
                goToMain = true;
                GameAudio.SFXPlay(GameAudio.SfxBack);
                SceneChangeManager.LoadMainMenuScene();
			}
			else if(!missions.GetComponent<Animation>().IsPlaying("showMissionsAnim") //If is Missions on stage, hide it
			        && !worldEnabled)
			{
				Invoke("hideMissions",0.2f);
			}
        }

        // A press only records where it began and on which mission; the action is decided on
        // release.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.GetComponent<MissionsSelection>())
                {
                    buttonSelected = hit.collider.gameObject.GetComponent<MissionsSelection>();

                    if (buttonSelected.option == MissionsSelection.idOption.missions)
                    {
                        positionDownX = Input.mousePosition.x;
                        nMissionDown = int.Parse(buttonSelected.name);
                    }
				}
			}
        
            // Reapplies the highlight and restarts the indicator pulse on every press, whether or
            // not anything was hit.
            ChangeButtonMaterials();
        }
        else if (Input.GetMouseButtonUp(0)) {
            Ray mouseRay = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            // The 2D ray is used only when the 3D raycast hits nothing, and only the zones option
            // is handled there.
            RaycastHit2D hit2D = Physics2D.Raycast(mouseRay.origin, mouseRay.direction);

            //Pressing World items
			if (Physics.Raycast(mouseRay, out hit))
			{
                if (hit.collider.gameObject.GetComponent<MissionsSelection>())
				{
                    buttonSelected = hit.collider.gameObject.GetComponent<MissionsSelection>();

                    //Choose Zone
					if(buttonSelected.option == MissionsSelection.idOption.zones ) {
                        int zone = int.Parse(buttonSelected.name);

                        showZone(zone);
					}
                    else if (buttonSelected.option == MissionsSelection.idOption.exitZones && //Exit Zones
                        !goToMain &&
							 !missions.GetComponent<Animation>().IsPlaying("hideMissionsAnim"))
					{
                        goToMain = true;
                        GameAudio.SFXPlay(GameAudio.SfxBack);
                        SceneChangeManager.LoadMainMenuScene();
					}
                    else if (
                        buttonSelected.option == MissionsSelection.idOption.exitMissions //Hide Missions
                        && !missions.GetComponent<Animation>().IsPlaying("showMissionsAnim"))
					{
                        GameAudio.SFXPlay(GameAudio.SfxBack);
						hideMissions();
					}
                    else if (buttonSelected.option == MissionsSelection.idOption.missions) //Choose Missions
					{
                        nMissionUp = int.Parse(buttonSelected.name);
                        // The press and the release must land on the same mission button.
                        if (nMissionDown == nMissionUp)
						{
                            // The mission number is stored even when the mission turns out to be
                            // locked.
                            GlobalVariables.Mission = nMissionUp;

							positionUpX = Input.mousePosition.x;
							float distance = positionDownX - positionUpX;

							// Together the two ranges accept at most 20 pixels of horizontal
							// travel either way, so a swipe across the list is not taken as a tap.
							// Pressing at x 300 and releasing at 312 gives -12 and counts;
							// releasing at 330 gives -30 and is ignored.
							if((distance >= 0 && distance <= 20.0f) || 
							   (distance >= -20 && distance <= 0.0f))
							{
                                // An enabled sprite under the button's locked child marks the
                                // mission as locked. setGoToGame(true) blocks further launches and
                                // Cancel while the button animates, and the game scene loads half
                                // a second later.
                                if (!hit.collider.transform.Find("locked").GetComponentInChildren<SpriteRenderer>().enabled
                                    && !swipeControl.GetComponent<SwipeControlMissions>().GetGoToGame())
                                {
                                    swipeControl.GetComponent<SwipeControlMissions>().setGoToGame(true);
                                    buttonSelected.gameObject.GetComponent<Animation>().Play("scaleAnim");
                                    GameAudio.SFXPlay(GameAudio.SfxContinue);
                                    Invoke("loadScene", 0.5f);
                                }
                                else if (!swipeControl.GetComponent<SwipeControlMissions>().GetGoToGame())
                                {
                                    showTooltip(false);
                                    GameAudio.SFXPlay("negative");
                                }
							}
						}
					}
				}
            }
            else
            { //exatctly the same, but for the 2D collider for the new zones
                if (hit2D.collider != null && hit2D.collider.gameObject.GetComponent<MissionsSelection>())
                {
                    buttonSelected = hit2D.collider.gameObject.GetComponent<MissionsSelection>();

                    //Choose Zone
                    if (buttonSelected.option == MissionsSelection.idOption.zones)
                    {
                        int zone = int.Parse(buttonSelected.name);

                        showZone(zone);
                    }                    		
				}
			} //END RAY 2D
        } //END 2D SEARCH
        
        
        // Keyboard and pad navigation run only while the map is showing.
        if (worldEnabled)
        {
        // Tab steps the highlight to the next zone.
        if (Input.GetKeyUp(KeyCode.Tab))
            {
			    bLeftOn = true;
			    ChangeButtonSelected(bLeftOn);
            }
        else
        {
		//Button Selected Navigate
		float h = GameControl.GetAxisRaw("Horizontal");
		float v = GameControl.GetAxisRaw("Vertical");

		//impedir movimiento diagonal
		if ( Mathf.Abs(h) > Mathf.Abs(v))
		{
			v = 0;
			isMovingPad = true;
		}
		else if( Mathf.Abs(v) > Mathf.Abs(h) ) {
			h = 0;
			isMovingPad = true;
		}


		// Each direction latches while held and steps once when the axis falls back inside ±0.01.
		// Left and negative vertical go to the previous zone; right and positive vertical go to
		// the next.
		if (h < -0.01f)
		{
			bLeftOn = true;
		}
		else  if (bLeftOn)
		{
			bLeftOn = false;
			if( isMovingPad ) {
				ChangeButtonSelected(false);
			}
        }

		if (h > 0.01f)
		{
			bRightOn = true;
		}
		else if (bRightOn)
		{
			bRightOn = false;
			if( isMovingPad ) {
				ChangeButtonSelected(true);
			}
		}

		if (v > 0.01f)
		{
			bDownOn = true;
		}
		else  if (bDownOn)
		{
			bDownOn = false;
			if( isMovingPad ) {
				ChangeButtonSelected(true);
			}
		}

		if (v < -0.01f)
		{
			bUpOn = true;
		}
		else if (bUpOn)
		{
			bUpOn = false;
			if( isMovingPad ) {
				ChangeButtonSelected(false);
			}
		}

		// Submit also acts on release and runs the highlighted entry.
		if( GameControl.isButtonDown("Submit") ) 
		{
			bSelectOn = true;
		} 
		else if(bSelectOn) 
		{
			bSelectOn = false;
			ExecuteButtonSelected();
		}
        }
        }
    }
	
	void showZone(int zone)
    {
        // A zone counts as locked when its sprite under World/Locked is enabled. An unlocked zone
        // is stored in selectedZone and ZoneID, and its missions appear 0.4 seconds later. A
        // locked zone plays the negative sound and shows the zone tooltip.
        if (!GameObject.Find("World").transform.Find("Locked").transform.Find("Zone" + zone).GetComponent<SpriteRenderer>().enabled)
		{
            selectedZone = zone;
            PlayerPrefs.SetInt("ZoneID", zone);
            PlayerPrefs.Save();
            GameAudio.SFXPlay(GameAudio.SfxContinue);
            Invoke("showMissions", 0.4f);
		}
        else
        {
            GameAudio.SFXPlay("negative");
            showTooltip(true);
        }

        // The highlight moves to the clicked zone either way; zone 3 gives index 2.
        lastButtonSelected = zone - 1;
        ChangeButtonMaterials();
    }

    void ChangeButtonSelected(bool goDown)
    {
        isMovingPad = false;

        // Wraps around: going back from 0 gives 4 and going forward from 4 gives 0, so the index
        // stays within 0 to 4.
        if (!goDown)
        {           
            if (lastButtonSelected == 0)
            {
                 lastButtonSelected = 4;
            }
            else
            {
                lastButtonSelected--;
            }     
        }
        else
        {
            if (lastButtonSelected == 4)
            {
                lastButtonSelected = 0;
            }
            else
            {
                lastButtonSelected++;
            }
        }

        if (lastButtonSelected < 0)
            lastButtonSelected = 1;

        ChangeButtonMaterials();
        GameAudio.SFXPlay(GameAudio.SfxBack); 
    }

    void ExecuteButtonSelected()
    {
        // Indices 0 to 4 open zones 1 to 5 through showZone, 5 loads the main menu, and any other
        // value does nothing.
        switch (lastButtonSelected)
        {
            case 0: //Zona 1
            case 1: //Zona 2
            case 2: //Zona 3
            case 3: //Zona 4
            case 4: //Zona 5
                showZone(lastButtonSelected + 1);
                break;
            case 5: //Regresar
                SceneChangeManager.LoadMainMenuScene();
                break;
        }
    }

    void ChangeButtonMaterials()
    {
        // Stops the running pulse first, because the InvokeRepeating at the end would otherwise
        // add a second scaleZone schedule and the indicator would step twice as often.
        CancelInvoke("scaleZone");

        if (zoneOne != null) zoneOne.transform.GetComponentInChildren<SpriteRenderer>().enabled = false;
        if (zoneTwo != null) zoneTwo.transform.GetComponentInChildren<SpriteRenderer>().enabled = false;
        if (zoneThree != null) zoneThree.transform.GetComponentInChildren<SpriteRenderer>().enabled = false;
        if (zoneFour != null) zoneFour.transform.GetComponentInChildren<SpriteRenderer>().enabled = false;
        if (zoneFive != null) zoneFive.transform.GetComponentInChildren<SpriteRenderer>().enabled = false;

        if (selectedZone > 0)
        {
            // Returns the previously pulsing indicator to its resting size and restarts the cycle
            // in the growing phase.
            GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find(string.Empty + selectedZone).transform.Find("indicator").gameObject.transform.localScale = startScale;
            scaleCounter = 0;
            scaled = true;
        }

        if (lastButtonSelected >= 0 && lastButtonSelected < 5)
        {
            // scaleZone reads the zone to pulse from ZoneID, not from lastButtonSelected, so
            // saving it here matters.
            PlayerPrefs.SetInt("ZoneID", lastButtonSelected + 1);
            PlayerPrefs.Save();
        }

        switch (lastButtonSelected)
        {
            case 0: //Zona 1
                if (zoneOne != null) zoneOne.transform.GetComponentInChildren<SpriteRenderer>().enabled = true;
                break;
            case 1: //Zona 2
                if (zoneTwo != null) zoneTwo.transform.GetComponentInChildren<SpriteRenderer>().enabled = true;
                break;
            case 2: //Zona 3
                if (zoneThree != null) zoneThree.transform.GetComponentInChildren<SpriteRenderer>().enabled = true;
                break;
            case 3: //Zona 4
                if (zoneFour != null) zoneFour.transform.GetComponentInChildren<SpriteRenderer>().enabled = true;
                break;
            case 4: //Zona 5
                if (zoneFive != null) zoneFive.transform.GetComponentInChildren<SpriteRenderer>().enabled = true;
                break;
        }

        InvokeRepeating("scaleZone", 0.08f, 0.08f);
    }

    void zoomCamera() {
		// Starting from a scale of 0.9 this takes about ten ticks. Once the scale is 1 or more it
		// is set to exactly 1 and the repeat stops.
		valueZoom = world.transform.localScale.x + 0.01f;

		if( world.transform.localScale.x < 1.0f ) {
		    world.transform.localScale = new Vector2 (valueZoom, valueZoom);
		}
		else
        {
			world.transform.localScale = new Vector2 (1.0f , 1.0f);
			CancelInvoke ("zoomCamera");
		}
	}

	void loadScene() {
        SceneChangeManager.LoadGameScene();
	}
	void showMissions() {
        // With worldEnabled off, map navigation stops and Cancel hides the panel.
        worldEnabled = false;
        GlobalVariables.Zone = selectedZone;

		dataManager.loadXMLData(GlobalVariables.Zone);

		// Swipe control turns on 0.7 seconds after the panel starts to appear.
		Invoke("enableSwipeControl",0.7f);

        // The shared back button now closes the panel instead of leaving the scene.
        backButton.GetComponent<MissionsSelection>().option = MissionsSelection.idOption.exitMissions;
		missions.GetComponent<Animation>().Play("showMissionsAnim");
		
		//Disable World 
		dataManager.enableWorld(false);
	}
	void getDataMissions(int zone) {
		// Gives each of the first missionsPerZone buttons the sprite whose resource path ends in
		// the zone number, so missionsPerZone must not exceed the 20 slots.
		for( int i = 0; i < GlobalVariables.missionsPerZone ; i++)
		{
			totalMissions[i].sprite = Resources.Load<Sprite> ("Missions/Levels/Contaminated_Btn"+zone);
		}
	}
	void hideMissions() {
		// Does nothing while either panel animation is running, so the delayed call from Cancel is
		// dropped if an animation is still playing at that moment.
		if( !missions.GetComponent<Animation>().IsPlaying("showMissionsAnim") 
		   && !missions.GetComponent<Animation>().IsPlaying("hideMissionsAnim") ) 
        {
            GameAudio.SFXPlay(GameAudio.SfxBack);
            worldEnabled = true;
			disableSwipeControl();
			missions.GetComponent<Animation>().Play("hideMissionsAnim");
			
			// Clears the loaded mission data, re-enables the world and points the back button at
			// leaving the scene again.
			dataManager.clearDataMissions();

			//Enable World Again
			dataManager.enableWorld(true);
            backButton.GetComponent<MissionsSelection>().option = MissionsSelection.idOption.exitZones;
		}
	}

	void getActiveMissions(){
		int n	= 0;
		for( int i = 0 ; i < 20 ; i++ ) {

			// With five missions per zone, buttons named above 5 are hidden; otherwise the loop
			// changes nothing.
			if (GlobalVariables.missionsPerZone == 5) {
				n = int.Parse (totalMissions [i].name);

				if (n > 5) {
					totalMissions [i].gameObject.SetActive (false);
				} 
			}//END ZONE 1 DEMO
		}//END FOR
	}

	void disableSwipeControl() {
		swipeControl.transform.gameObject.SetActive(false);
	}

	void enableSwipeControl() {
		swipeControl.transform.gameObject.SetActive(true);
	}

    void hideToolTip()
    {
        // Makes all three tooltip parts fully transparent at once. This method differs from
        // hideTooltip only in letter case, and Invoke finds methods by exact name.
        tooltip.transform.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        tooltip.transform.Find("locked").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f, 0f);
    }

    void showTooltip(bool isZone)
    {
        // Cancelling earlier fade steps first lets a new tooltip start from transparent even when
        // the previous one is mid-fade.
        resetTooltip();
        InvokeRepeating("fadeToolTip", 0.01f, 0.01f);

        if (isZone)
        {
           tootTiptext.text = Localization.GetText("WarningBlokedZoneKey");
           // The zone variant restarts the indicator pulse that resetTooltip stopped.
           InvokeRepeating("scaleZone", 0.08f, 0.08f);
        }
        else
        {
            tootTiptext.text = Localization.GetText("WarningBlokedMissionKey");
        }
    }

    void fadeToolTip()
    {
        // Fade-in: alpha rises by 0.1 every 0.01 seconds and is full after about ten ticks. Then
        // the hold step starts 0.5 seconds later.
        startFade += 0.1f;

        if (startFade <= 1f)
        {
            tooltip.transform.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, startFade);
            tooltip.transform.Find("locked").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, startFade);
            tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f, startFade);
        }
        else
        {
            startFade = 0f;
            CancelInvoke("fadeToolTip");
            InvokeRepeating("hideTooltip", 0.5f, 0.01f);
        }
    }

    void hideTooltip()
    {
        // Acts only as a delay: after six ticks it stops and schedules the fade-out 1.5 seconds
        // later, keeping the tooltip fully visible meanwhile.
        counterTooltip += 1;

        if (counterTooltip > 5)
        {
            counterTooltip = 0;
            CancelInvoke("hideTooltip");
            Invoke("startFading", 1.5f);
        }
    }

    void startFading()
    {
        InvokeRepeating("fadeTooltip", 0.04f, 0.04f);
    }

    void fadeTooltip()
    {
        // Fade-out: counterFading falls by 0.1 every 0.04 seconds starting from 1, so alpha
        // reaches 0 after ten ticks. The repeat stops only once the counter passes -1, about
        // twenty ticks in, and the counter is then reset to 1.
        counterFading -= 0.1f;
        if (counterFading >= -1.0f)
        {
            tooltip.transform.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, counterFading);
            tooltip.transform.Find("locked").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, counterFading);
            tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f, counterFading);
        }
        else
        {
            counterFading = 1.0f;
            CancelInvoke("startFading");
            CancelInvoke("fadeTooltip");
        }
    }

    void resetTooltip()
    {
        // Clears every tooltip counter and schedule and restores the pulsing indicator, so the
        // next showTooltip starts from a known state.
        startFade = 0f;
        counterTooltip = 0;
        counterFading = 1.0f;
        CancelInvoke("scaleZone");
        if (selectedZone > 0)
        {
            GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find(string.Empty + selectedZone).transform.Find("indicator").gameObject.transform.localScale = startScale;
            scaleCounter = 0;
            scaled = true;
        }
        CancelInvoke("fadeToolTip");
        CancelInvoke("hideTooltip");
        CancelInvoke("startFading");
        CancelInvoke("fadeTooltip");
    }

    void scaleZone()
    {
        //El find world es cero
        if (!GameObject.Find("World"))
        {
            // Stops repeating once no World object exists.
            CancelInvoke("scaleZone");
            return;
        }

        // The zone comes from ZoneID and overwrites selectedZone, so the pulse follows whatever
        // ChangeButtonMaterials or showZone saved last.
        selectedZone = PlayerPrefs.GetInt("ZoneID", 1);
        if (!GameObject.Find("World").transform.Find("Locked").transform.Find("Zone" + selectedZone).GetComponent<SpriteRenderer>().enabled)
        {
            // Five steps of scaleFactor up, then five down, one every 0.08 seconds, give a full
            // cycle of about 0.8 seconds; locked zones do not pulse.
            if (scaled)
            {
                GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find(string.Empty + selectedZone).transform.Find("indicator").gameObject.transform.localScale += new Vector3(scaleFactor,scaleFactor,0);
                scaleCounter += 1;
                if (scaleCounter == 5)
                    scaled = false;
            }
            else
            {
                GameObject.Find("World").transform.Find("ZoneIndicator").transform.Find(string.Empty + selectedZone).transform.Find("indicator").gameObject.transform.localScale -= new Vector3(scaleFactor, scaleFactor, 0);
                scaleCounter -= 1;
                if (scaleCounter == 0)
                    scaled = true;
            }
        }
    }
}
