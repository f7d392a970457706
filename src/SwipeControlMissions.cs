using UnityEngine;
public class SwipeControlMissions : MonoBehaviour {

	public SwipeControl swipeCtrl;
	public Transform[] missions = new Transform[0];
	private float swipeSmoothFactor = 0.01f;
	private int lastButtonSelected = -1;
	public float minXPos; // Left boundary ( set this to be the off-screen position )
	public float maxXPos; // Right boundary ( set this to be the off-screen position )
	private float xDist; // Distance between boundaries
	private float posX; // Variable for calculating the new position of the object
	private float posY;
	private float start;
	private float end;
	private bool bLeftOn;
	private bool bRightOn;
	private bool bUpOn;
	private bool bDownOn;
	private bool bSelectOn;
	public static bool goToLeft = false;


	//----Tooltip Zone
	private float counterFading = 1f;
	public tk2dTextMesh tootTiptext;
	public Transform tooltip;
	private float startFade = 0;
	private int counterTooltip = 0;

	public Texture2D[] dots = new Texture2D[2];

	private bool isMovingPad = false;
	private bool goToGame = false;

	// Use this for initialization
	void Start () {
		// The distance between the left and right boundaries.
		xDist = maxXPos - minXPos; 
		
		// If no SwipeControl component is referenced, add one to this object.
		if (!swipeCtrl)
		{
			swipeCtrl = gameObject.AddComponent<SwipeControl>();
		}
		
		// It is not required to check for mouse drag when the object is moved, because for this sample it 
		// it does not matter if we click on the element, only if we drag it.
		swipeCtrl.skipAutoSetup = true;
		// Click on a screen edge does not matter
		swipeCtrl.clickEdgeToSwitch = false;

		// Mouse activated on the whole screen.
		swipeCtrl.SetMouseRect( new Rect( 0,0, Screen.width,Screen.height ) );
		
		// The maximum value the sroller is able to reach ( values between 0 and maxValue )
		if(GlobalVariables.missionsPerZone == 5){
			// Both branches give maxValue = missionsPerZone - 1 and differ only in the constant.
			// Five missions give 0.316 / 4 = 0.079; ten give 0.71 / 9 ≈ 0.079.
			swipeCtrl.maxValue = GlobalVariables.missionsPerZone - 1;
			//Calculate the SwipeSmothFactor value to which the value wont be after mouse/finger stop
			swipeSmoothFactor = 0.316f / (swipeCtrl.maxValue);

		}
		else{
			swipeCtrl.maxValue = GlobalVariables.missionsPerZone - 1;
			//Calculate the SwipeSmothFactor value to which the value wont be at after mouse/finger stop
			swipeSmoothFactor = 0.71f / (swipeCtrl.maxValue);

		}

		// The value (between 0 and maxValue ) to start from
		swipeCtrl.startValue = getLastValueMissionZone(GlobalVariables.Zone);

		// The percentage of the screen that a part of the scroller occupies
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue;
		
		// Calls the SwipeControl Setup() function
		swipeCtrl.Setup();
		
		//start from the last mission saved
		swipeCtrl.smoothValue = getLastValueMissionZone(GlobalVariables.Zone);
		lastButtonSelected = 0;

	}

	/// <summary>
	/// Zones 1 to 5 map to slots 0 to 4; any other zone starts at 0.
	/// </summary>
	private int getLastValueMissionZone(int zone){

		switch(zone){
			case 1:
				return GlobalVariables.currentValueSwipe[0];
			case 2:
				return GlobalVariables.currentValueSwipe[1];
			case 3:
				return GlobalVariables.currentValueSwipe[2];
			case 4:
				return GlobalVariables.currentValueSwipe[3];
			case 5:
				return GlobalVariables.currentValueSwipe[4];
			default: return 0;
		}

	}
	// Update is called once per frame
	void Update () {
		start = missions[0].position.x;
		//this changes the position of materials for every selected item
		for(int i = 0; i < GlobalVariables.missionsPerZone; i++) {

			// Offset is (i - smoothValue) * swipeSmoothFactor * xDist from minXPos. For example,
			// with minXPos -5, maxXPos 5 and five missions (factor 0.079), mission 2 at
			// smoothValue 0 sits at -5 + 2 * 0.79 = -3.42.
			posX = minXPos + (i)  * (xDist * swipeSmoothFactor) - swipeCtrl.smoothValue * swipeSmoothFactor * xDist;


			// Only a mission within 0.0425 of smoothValue is lifted; the one exactly on it gets
			// 0.0425 * 0.0425 ≈ 0.0018, and the others stay at 0.
			posY = 0.0425f * (0.0425f - Mathf.Clamp(Mathf.Abs(i  - swipeCtrl.smoothValue), 0, 0.0425f));

			missions[i].position = new Vector3(posX, posY, missions[i].transform.position.z);
		}
		end = missions[0].position.x;

		// Compares mission 0 before and after this frame's move, so goToLeft reflects only the
		// latest frame.
		if( start > end ){ 
			goToLeft = true;
		}else{
			goToLeft = false;
		}

		swipeCtrl.currentValue = getLastValueMissionZone(GlobalVariables.Zone); 
		lastButtonSelected = swipeCtrl.currentValue;
		
		// The wheel takes priority: pad and Submit are read only on frames when the wheel is idle.
		if(Input.GetAxis("Mouse ScrollWheel") < 0 ){
			ChangeButtonSelected(false);
		}else if(Input.GetAxis("Mouse ScrollWheel") > 0 ){
			ChangeButtonSelected(true);
		}else{



		float horizontalPad = GameControl.GetAxisRaw("Horizontal");	
		float verticalPad = GameControl.GetAxisRaw("Vertical");
		// The dominant axis wins. On a tie, such as both axes at zero after release, neither is
		// cleared and isMovingPad keeps its last value.
		if(Mathf.Abs(horizontalPad) > Mathf.Abs(verticalPad)){
			verticalPad = 0f;
			isMovingPad = true;
		}
		  else if(Mathf.Abs(verticalPad) > Mathf.Abs(horizontalPad)){
			horizontalPad = 0f;
			isMovingPad = true;
		}

		// A step fires when the direction is released, not when it is pressed.
		if (horizontalPad < -0.01f ){
			bLeftOn = true;
		} else {
			if(bLeftOn) {
				bLeftOn = false;
				// ChangeButtonSelected clears isMovingPad, so only one step fires per release even
				// if two directions end in the same frame.
				if(isMovingPad)
					ChangeButtonSelected(false);				
			}
		}
		
		if (horizontalPad > 0.01f ){
			bRightOn = true;
		} else {
			if(bRightOn) {
				bRightOn = false;
				if(isMovingPad)
					ChangeButtonSelected(true);
			}
		}
				
		if (verticalPad > 0.01f ){
			bDownOn = true;
		} else {
			if(bDownOn) {
				bDownOn = false;
				if(isMovingPad)
					ChangeButtonSelected(true);
			}
		}
		
		
		if (verticalPad < -0.01f ){
			bUpOn = true;
		} else {
			if(bUpOn) {
				bUpOn = false;
				if(isMovingPad)
					ChangeButtonSelected(false);
			}
		}

		// Selection fires when Submit is released.
		if (GameControl.isButtonDown("Submit")){			
			bSelectOn = true;
		} else if (bSelectOn){
			bSelectOn = false;		
			ExecuteButtonSelected();
		}


		}
	}

	private void ChangeButtonSelected(bool goRight){

		isMovingPad = false;
		
		// The index wraps between 0 and 9 in both directions.
		if(!goRight){
			if (lastButtonSelected == 0) {
				lastButtonSelected = 9;
			}else {
				lastButtonSelected--;
			}
		}else{
			if (lastButtonSelected == 9) {
				lastButtonSelected = 0;
			}else{
				lastButtonSelected++;
			}
		}

		swipeCtrl.currentValue = lastButtonSelected;
		GlobalVariables.AmazonValueSwipe = lastButtonSelected;
	}

	private void ExecuteButtonSelected(){
		switch(swipeCtrl.currentValue){
			case  0:
			case  1:
			case  2:
			case  3:
			case  4:
			case  5:
			case  6:
			case  7:
			case  8:
			case  9:
			case  10:
			case  11:
			case  12:
			case  13:
			case  14:
			case  15:
			case  16:
			case  17:
			case  18:
			case  19:
				// A mission counts as locked while its child "locked" sprite is enabled. The
				// goToGame guard blocks repeat selections during the delay before loading.
				if( missions[lastButtonSelected].transform.Find("locked").GetComponentInChildren<SpriteRenderer>().enabled == false && goToGame == false){ 
					goToGame = true;
					// Mission numbers are 1-based.
					GlobalVariables.Mission = swipeCtrl.currentValue + 1;

					missions[lastButtonSelected].GetComponent<Animation>().Play("scaleAnim");
					GameAudio.SFXPlay(GameAudio.SfxContinue, false, 1f);
					// The 0.5 s delay lets the scale animation and sound start before the scene
					// changes.
					Invoke("loadScene",0.5f);
				}else{
					if(goToGame == false)
					{
						showTooltip(false);
						GameAudio.SFXPlay("negative");
					}
				}			
				break;
		}
	}

	private void ChangeButtonMaterials(){
		for (int i=0; i<GlobalVariables.missionsPerZone; i++) {
			if(missions[i] != null){
				missions[i].transform.GetComponent<Renderer>().material.color = Color.white;
			}
		}
		switch (lastButtonSelected) {
		case  0:
		case 	1:
		case 	2:
		case 	3:
		case 	4:
		case 	5:
		case 	6:
		case 	7:
		case 	8:
		case 	9:
		case 	10:
		case 	11:
		case 	12:
		case 	13:
		case 	14:
		case 	15:
		case 	16:
		case 	17:
		case 	18:
		case 	19:
			if(missions[lastButtonSelected] != null){
				missions[lastButtonSelected].transform.GetComponent<Renderer>().material.color = Color.cyan;
			}
			break;
		}	
	}

	void loadScene() {
		SceneChangeManager.LoadGameScene();
	}

	/*----------Tooltip----------*/

	void hideToolTip(){

		tooltip.transform.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		tooltip.transform.Find("locked").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().color = new Color(1,1,1,0);

	}

	void showTooltip(bool isZone){	
		// Cancels every pending tooltip step, so a new warning restarts the sequence from the
		// beginning.
		resetTooltip();

		// Invoke names match by exact case: fadeToolTip fades in and fadeTooltip fades out. Each
		// fade step moves alpha by 0.1, so fading in takes about ten 0.01 s steps.
		InvokeRepeating("fadeToolTip",0.01f, 0.01f);

		if(isZone){
			tootTiptext.text = Localization.GetText("WarningBlokedZoneKey");
			InvokeRepeating("scaleZone",0.08f, 0.08f);
		}
		
		else
			tootTiptext.text = Localization.GetText("WarningBlokedMissionKey");
	}

	void fadeToolTip() {

		startFade += 0.1f;

		if(startFade <= 1f){

			tooltip.transform.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1,1,1,startFade);
			tooltip.transform.Find("locked").GetComponent<SpriteRenderer>().color = new Color(1,1,1,startFade);
			tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().color = new Color(1,1,1,startFade);

		}else{
			startFade = 0;
			CancelInvoke("fadeToolTip");
			// After the fade-in, hideTooltip ticks six times and then waits 1.5 s before the
			// fade-out starts.
			InvokeRepeating("hideTooltip",0.5f,0.01f);
		}
	}

	void hideTooltip(){
		counterTooltip++;
		if(counterTooltip > 5){
			counterTooltip = 0;
			CancelInvoke("hideTooltip");
			Invoke("startFading",1.5f);
		}
	}

	void startFading() {
		InvokeRepeating("fadeTooltip", 0.04f,0.04f);
	}
	
	
	void fadeTooltip(){
		counterFading -= 0.1f;
	
		// The fade-out runs until counterFading drops below -1, about twenty 0.04 s steps.
		if(counterFading >= -1f){
			tooltip.transform.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1,1,1,counterFading);
			tooltip.transform.Find("locked").GetComponent<SpriteRenderer>().color = new Color(1,1,1,counterFading);
			tooltip.transform.Find("textTooltip").GetComponent<tk2dTextMesh>().color = new Color(1,1,1,counterFading);
		}else{
		 	counterFading = 1f;
		 	CancelInvoke("startFading");
		 	CancelInvoke("fadeTooltip");
		}
	}

	void resetTooltip() {
		startFade = 0f;
		counterTooltip = 0;
		counterFading = 1f;
		CancelInvoke("scaleZone");
		CancelInvoke("fadeToolTip");
		CancelInvoke("hideTooltip");
		CancelInvoke("startFading");
		CancelInvoke("fadeTooltip");
	}

	public bool GetGoToGame()
	{
		return goToGame;
	}
	public void setGoToGame(bool setValue)
	{
		goToGame = setValue;
	}
}
