/*
 * Shows a mission's key reward: Start hides every part and scales the object to zero, and
 * ShowKeyPass stores the earned key in PlayerPrefs, then starts ZoomEffect. ZoomEffect grows the
 * object and hands off to one of three reveals: a complete key shown at once, a piece-by-piece
 * build-up, or a single-piece fade-in. The looping coroutines are started by string name so that
 * SetRestart can stop them by name when the mission status turns to restarted. Clicking the object
 * shows an info panel that fades out after ten seconds.
 */
using UnityEngine;
using System.Collections;

public class KeyPassScript : MonoBehaviour {

	private GameObject shine;
	private GameObject keyPieces;
	private tk2dSprite[] keyPiece;
	private GameObject keyComplete;
	private GameObject textMesh;
	/// <summary>
	/// Number of pieces to show; it indexes keyPiece as key - 1, so it must stay between 1 and 5
	/// whenever a piece effect runs.
	/// </summary>
	private int key;
	private int previousKeyStatus;
	private tk2dSprite nextButton;
	private tk2dSprite info;
	private tk2dTextMesh infoText;
	void Start () {
		shine = transform.FindChild("Shine").gameObject;
		keyComplete = transform.FindChild("KeyComplete").gameObject;
		textMesh = transform.FindChild("TextMesh").gameObject;
		textMesh.GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionUnlockedKey");
		keyPieces = transform.FindChild("KeyPieces").gameObject;
		nextButton =transform.parent.FindChild("NextButton").GetComponent<tk2dSprite>();
		info = transform.FindChild("Info").GetComponent<tk2dSprite>();
		infoText = info.GetComponentInChildren<tk2dTextMesh>();
		keyPiece = new tk2dSprite[5];
		for( int i =0; i < 5; i++){
			keyPiece[i] = keyPieces.transform.FindChild("KeyPiece"+(i+1)).GetComponent<tk2dSprite>();
			keyPiece[i].GetComponent<Renderer>().enabled = false;
		}
		shine.GetComponent<Renderer>().enabled = false;
		keyComplete.GetComponent<Renderer>().enabled = false;
		textMesh.GetComponent<Renderer>().enabled = false;
		info.GetComponent<Renderer>().enabled = false;
		infoText.GetComponent<Renderer>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		// A zero scale keeps the object invisible until ZoomEffect grows it.
		transform.localScale = new Vector3(0, 0, 1);
		key = 0;
	}
	void Update () {
	
		// The static status is polled every frame, so SetRestart runs again on each frame while
		// the status stays restarted.
		switch(MissionManagerScript.missionStatus){
		case MissionStatus.isRestarted: SetRestart(); break;
		}
	}

	void OnMouseDown(){
		ShowKeyInfo();
	}
	void ShowKeyInfo(){
		info.GetComponent<Renderer>().enabled = true;
		infoText.GetComponent<Renderer> ().enabled = true;
		info.color = new Color (1, 1, 1, 1);
		infoText.color = new Color (1, 1, 1, 1);
		// Stopping by name resets the ten-second timer if the panel is clicked again while it is
		// still fading.
		StopCoroutine ("InfoEffect");
		StartCoroutine ("InfoEffect");

	}
	IEnumerator InfoEffect(){

		
		yield return new WaitForSeconds (10f);
		
		// Alpha drops by 5 from 255, giving 52 steps that end at exactly 0; the renderers stay
		// enabled while fully transparent.
		float alpha = 255f;
		while (alpha >= 0f) { 
			yield return new WaitForSeconds (0.01f);
			info.color = new Color (1, 1, 1, alpha /255f);
			infoText.color = new Color (1, 1, 1, alpha /255f);
			alpha -= 5f;
		}
		
	}
	void ShowKeyPass(){
		key = 5;
		switch (key){
		case 5: 
			// Marks this mission's key as earned; previousKeyStatus keeps the flag as it was
			// before, so ZoomEffect plays the full effect for a key earned now.
			previousKeyStatus = PlayerPrefs.GetInt(GlobalVariables.Version+"Z"+GlobalVariables.Zone+"M"+GlobalVariables.Mission+"K");
			PlayerPrefs.SetInt(GlobalVariables.Version+"Z"+GlobalVariables.Zone+"M"+GlobalVariables.Mission+"K",1);
			PlayerPrefs.Save();
			// While the next button's collider is off, the last piece gets the "found" sprite. All
			// pieces are hidden so the reveal effects can fade them in.
			if(!nextButton.GetComponent<Collider2D>().enabled){
				for(int i= key -1; i > -1 ; i--){
					if(i== key -1){keyPiece[i].SetSprite("foundkeyPiece_0"+(i+1)); }else{keyPiece[i].SetSprite("keyPiece_0"+(i+1));} keyPiece[i].GetComponent<Renderer>().enabled = false;
				}
			}else{
				for(int i= key -1; i > -1 ; i--){
					keyPiece[i].SetSprite("keyPiece_0"+(i+1)); keyPiece[i].GetComponent<Renderer>().enabled = false;
				}
			}
			break;
		default:
			for(int i= key -1; i > -1 ; i--){
				
				if(i== key -1){keyPiece[i].SetSprite("foundkeyPiece_0"+(i+1));
				} else {
					keyPiece[i].SetSprite("keyPiece_0"+(i+1));
					keyPiece[i].GetComponent<Renderer>().enabled = true;
				}
			}
			break;
		}
		GetComponent<Renderer>().enabled = true;
		GameAudio.SFXPlay(GameAudio.SfxKeyComplete,false,0.8f);
		StartCoroutine ("ZoomEffect");
		// Trophy checks run right after the PlayerPrefs save above, so they see the newly earned
		// key.
		TrophySystem.CheckZones();
	}
	IEnumerator ZoomEffect(){
		float rate = 0f;
		while(rate < 1f){
			yield return new WaitForSeconds(0.01f);
			transform.localScale = new Vector3(rate, rate, 1);
			rate+=0.1f;
		}
		// Ten float steps of 0.1 pass 1 before reaching it, so the full size is set here.
		transform.localScale = new Vector3(1, 1, 1);
		yield return new WaitForSeconds(0.05f);

		// A key already earned before skips the piece animation and the shine, and enables the
		// next button at once.
		if(key == 5 || previousKeyStatus == 1){
			if(previousKeyStatus ==1){
				keyComplete.GetComponent<Renderer>().enabled = true;
				textMesh.GetComponent<Renderer>().enabled = true;
				ShowNextButton();
			}else{
				StartCoroutine("AllKeyPartsEffect");
			}
		}else{
			StartCoroutine ("KeyPartEffect");
		}
	}
	IEnumerator KeyPartEffect(){

		float alpha = 000f;
		// Each step shrinks the piece 0.1 from double size while alpha rises 0, 25.5, 51 and so
		// on, reaching 255 on the tenth step after 0.
		for(float rate = 2f; rate >= 1f; rate-=0.1f){
			yield return new WaitForSeconds(0.025f);
			keyPiece[key -1].transform.localScale = new Vector3(rate, rate, 1);
			keyPiece[key -1].color = new Color(1,1,1,alpha/255f);
			keyPiece[key -1].GetComponent<Renderer>().enabled = true;
			alpha += 25.5f;
		}
		// The info panel appears on its own only for a first piece in zone 1, missions below 4.
		if (key == 1)
		{
			if (GlobalVariables.Zone == 1 && GlobalVariables.Mission < 4) {
				ShowKeyInfo ();
			}
		}
	}
	IEnumerator ShineEffect(){
		float rotation = 0;
		// 36 steps of 10 degrees, 0.05 s apart, take about 1.8 s per turn. The coroutine then
		// restarts itself by name, so a single StopCoroutine("ShineEffect") ends the loop.
		while(rotation < 360){
			yield return new WaitForSeconds(0.05f);
			shine.transform.localEulerAngles  = new Vector3(0,0,rotation);
			rotation+=10;
		}
		yield return new WaitForSeconds(0.01f);
		StartCoroutine ("ShineEffect");
	}
	IEnumerator KeyCompleteEffect(){
		// The scale pulses up to about 1.1 and back toward 1 in 0.01 steps, then repeats the same
		// way as ShineEffect.
		for(float rate = 1.01f; rate <1.1f; rate+=0.01f){
			yield return new WaitForSeconds(0.025f);
			keyComplete.transform.localScale = new Vector3(rate, rate, 1);

		}
		for(float rate = 1.1f; rate >1f; rate-=0.01f){
			yield return new WaitForSeconds(0.025f);
			keyComplete.transform.localScale = new Vector3(rate, rate, 1);
			
		}
		yield return new WaitForSeconds(0.01f);
		StartCoroutine ("KeyCompleteEffect");
	}
	IEnumerator AllKeyPartsEffect(){

		// Pieces fade in one after another, with a 0.1 s pause before each one.
		for(int i = 0; i < 5 ; i++){
		yield return new WaitForSeconds(0.1f);
		float alpha = 000f;
			for(float rate = 2f; rate >= 1f; rate-=0.1f){
				yield return new WaitForSeconds(0.025f);
				keyPiece[i].transform.localScale = new Vector3(rate, rate, 1);
				keyPiece[i].color = new Color(1,1,1,alpha/255f);
				keyPiece[i].GetComponent<Renderer>().enabled = true;
				alpha += 25.5f;
			}
			
		}
		yield return new WaitForSeconds(0.5f);
		keyComplete.GetComponent<Renderer>().enabled = true;
		// The piece container is deactivated once the complete key replaces it; SetRestart
		// reactivates it.
		keyPieces.SetActive(false);
		textMesh.GetComponent<Renderer>().enabled = true;
		shine.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.01f);
		StartCoroutine ("KeyCompleteEffect");
		StartCoroutine ("ShineEffect");
		ShowNextButton();

	}
	void ShowNextButton(){
		// The next button can only be clicked once its collider is enabled.
		nextButton.gameObject.GetComponent<Collider2D>().enabled = true;
		nextButton.color = Color.cyan;
	}
	void SetRestart(){
		StopCoroutine ("KeyCompleteEffect");
		StopCoroutine ("ShineEffect");
		for( int i =0; i < 5; i++){
			keyPiece[i].GetComponent<Renderer>().enabled = false;
		}
		keyPieces.SetActive (true);
		shine.GetComponent<Renderer>().enabled = false;
		keyComplete.GetComponent<Renderer>().enabled = false;
		textMesh.GetComponent<Renderer>().enabled = false;
		info.GetComponent<Renderer>().enabled = false;
		infoText.GetComponent<Renderer>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		transform.localScale = new Vector3(0, 0, 1);
		// The pulse can be stopped halfway, so the complete key's scale is reset to 1 here.
		keyComplete.transform.localScale = new Vector3(1, 1, 1);
		shine.transform.localEulerAngles  = new Vector3(0,0,0);
	}
}
