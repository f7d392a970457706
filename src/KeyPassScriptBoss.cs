/*
 * Shows the key panel for the current mission: five key pieces, a finished key with a turning
 * shine, a caption and an info box that opens on tap. Start hides every part and shrinks the panel
 * to zero. ShowKeyPass stores the key flag in PlayerPrefs. ZoomEffect then grows the panel and
 * hands off either to the piece animations or straight to the finished state, which ends by
 * enabling the next button. The key and previousKeyStatus fields carry state from ShowKeyPass into
 * the coroutines, and a restart status puts every part back.
 */
using UnityEngine;
using System.Collections;

public class KeyPassScriptBoss : MonoBehaviour {
	
	private GameObject shine;
	private GameObject keyPieces;
	private tk2dSprite[] keyPiece;
	private GameObject keyComplete;
	private GameObject textMesh;
	/// <summary>
	/// Number of pieces earned. ShowKeyPass sets it to 5, and KeyPartEffect animates the piece at
	/// index key - 1.
	/// </summary>
	private int key;
	private int previousKeyStatus;
	private tk2dSprite nextButton;
	private tk2dSprite info;
	private tk2dTextMesh infoText;
	
	private void Start () {
		shine = transform.FindChild("Shine").gameObject;
		keyComplete = transform.FindChild("KeyComplete").gameObject;
		textMesh = transform.FindChild("TextMesh").gameObject;
		textMesh.GetComponent<tk2dTextMesh>().text = Localization.GetText("MissionUnlockedKey");
		keyPieces = transform.FindChild("KeyPieces").gameObject;
		nextButton = transform.parent.FindChild("NextButton").GetComponent<tk2dSprite>();
		info = transform.FindChild("Info").GetComponent<tk2dSprite>();
		infoText = info.GetComponentInChildren<tk2dTextMesh>();
		keyPiece = new tk2dSprite[5];
		// Children KeyPiece1 to KeyPiece5 are stored at indexes 0 to 4 and start hidden.
		for(int i = 0; i < 5; i++){
			keyPiece[i] = keyPieces.transform.FindChild("KeyPiece" + (i + 1)).GetComponent<tk2dSprite>();
			keyPiece[i].GetComponent<Renderer>().enabled = false;
		}
		shine.GetComponent<Renderer>().enabled = false;
		keyComplete.GetComponent<Renderer>().enabled = false;
		textMesh.GetComponent<Renderer>().enabled = false;
		info.GetComponent<Renderer>().enabled = false;
		infoText.GetComponent<Renderer>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		// A zero x and y scale keeps the panel invisible until ZoomEffect grows it.
		transform.localScale = new Vector3(0f,0f,1f);
		key = 0;
	}
	
	private void Update () {
		switch(MissionManagerScript.missionStatus){
		case MissionStatus.isRestarted:
			SetRestart();
			break;
		default:
			break;
		}
	}
	
	private void OnMouseDown(){
		ShowKeyInfo();
	}
	
	private void ShowKeyInfo(){
		info.GetComponent<Renderer>().enabled = true;
		infoText.GetComponent<Renderer>().enabled = true;
		info.color = new Color(1f,1f,1f,1f);
		infoText.color = new Color(1f,1f,1f,1f);
		// Stopping first means a second tap restarts the ten-second wait, so two fades never run
		// at once.
		StopCoroutine("InfoEffect");
		StartCoroutine("InfoEffect");
	}
	
	private IEnumerator InfoEffect(){
		yield return new WaitForSeconds(10);
		// Alpha counts down from 255 in steps of 5. That gives 52 draws at least 0.01 s apart, and
		// the last one is fully clear.
		float alpha = 255;
		while (alpha >= 0){
			yield return new WaitForSeconds(.01f);
			info.color = new Color(1f,1f,1f,alpha/255);
			infoText.color = new Color(1f,1f,1f,alpha/255);
			alpha -= 5;
		}
	}
	
	private void ShowKeyPass(){
		//Key 0.1: (Check and Start Effect)
		key = 5;
		switch(key){
		case 5:
			//Save Key Status (previousKeyStatus keeps the status from before, for ZoomEffect):
			previousKeyStatus = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "K");
			// The read above returns 0 when no flag has been saved yet for this version, zone and
			// mission. Writing 1 marks the key as earned.
			PlayerPrefs.SetInt(GlobalVariables.Version + "Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "K", 1);
			PlayerPrefs.Save();
			//Key Pieces:
			if(!nextButton.GetComponent<Collider2D>().enabled){
				for(int i = key - 1; i > -1; i--){
					if(i == key - 1){
						keyPiece[i].SetSprite("foundkeyPiece_0" + (i + 1));
					}else{
						keyPiece[i].SetSprite("keyPiece_0" + (i + 1));
					}
					keyPiece[i].GetComponent<Renderer>().enabled = false;
				}
			}else{
				for(int i = key - 1; i > -1; i--){
					keyPiece[i].SetSprite("keyPiece_0" + (i + 1));
					keyPiece[i].GetComponent<Renderer>().enabled = false;
				}
			}
			break;
		default:
			// For other counts the newest piece gets the found sprite and is left hidden for
			// KeyPartEffect. The earlier pieces are shown at once.
			for(int i = key - 1; i > -1; i--){
				if(i == key - 1){
					keyPiece[i].SetSprite("foundkeyPiece_0" + (i + 1));
				}else{
					keyPiece[i].SetSprite("keyPiece_0" + (i + 1));
					keyPiece[i].GetComponent<Renderer>().enabled = true;
				}
			}
			break;
		}
		GetComponent<Renderer>().enabled = true;
		//Sound:
		GameAudio.SFXPlay(GameAudio.SfxKeyComplete,false,.8f);
		//Pass Effect:
		StartCoroutine("ZoomEffect");
		//Checkpoint Key
		TrophySystem.CheckZones ();
	}
	
	/// <summary>
	/// The scale goes up by 0.1 every 0.01 s until it reaches 1. After that, the flag as it was
	/// before ShowKeyPass saved it decides: a key earned before shows finished at once.
	/// </summary>
	private IEnumerator ZoomEffect(){
		float zoom = 0;
		while (zoom < 1){
			yield return new WaitForSeconds(.01f);
			transform.localScale = new Vector3(zoom,zoom,1f);
			zoom += .1f;
		}
		// Ten float steps of .1 pass 1 before reaching it, so the full size is set here.
		transform.localScale = new Vector3(1f,1f,1f);
		yield return new WaitForSeconds(.05f);
		// A key earned now plays AllKeyPartsEffect.
		if(key == 5 || previousKeyStatus == 1){
			if(previousKeyStatus == 1){
				keyComplete.GetComponent<Renderer>().enabled = true;
				textMesh.GetComponent<Renderer>().enabled = true;
				ShowNextButton();
			}else{
				StartCoroutine("AllKeyPartsEffect");
			}
		}else{
			StartCoroutine("KeyPartEffect");
		}
	}
	
	private IEnumerator KeyPartEffect(){
		// keyZoom falls from 2 by 0.1 while visibility rises by 25.5, a tenth of 255. Over roughly
		// ten steps the piece shrinks toward normal size as it fades in.
		float visibility = 0;
		float keyZoom = 2;
		while (keyZoom >= 1){
			yield return new WaitForSeconds(.025f);
			keyPiece[key - 1].transform.localScale = new Vector3(keyZoom,keyZoom,1f);
			keyPiece[key - 1].color = new Color(1f,1f,1f,visibility/255);
			keyPiece[key - 1].GetComponent<Renderer>().enabled = true;
			keyZoom -= .1f;
			visibility += 25.5f;
		}
		// The info box opens by itself only for the first piece, in zone 1, for missions below 4.
		if(key == 1 &&  GlobalVariables.Zone == 1 && GlobalVariables.Mission < 4){
			ShowKeyInfo();
		}
	}
	
	private IEnumerator ShineEffect(){
		float rotation = 0;
		// One turn is 36 steps of 10 degrees at 0.05 s each, about 1.8 s. The coroutine then
		// starts itself again by name, so it keeps running until SetRestart stops it.
		while (rotation < 360){
			yield return new WaitForSeconds(.05f);
			shine.transform.localEulerAngles = new Vector3(0f,0f,rotation);
			rotation += 10;
		}
		yield return new WaitForSeconds(.01f);
		StartCoroutine("ShineEffect");
	}
	
	private IEnumerator KeyCompleteEffect(){
		// Pulses the finished key up from 1.01 to about 1.1 and back down in steps of 0.01. It
		// then starts itself again until it is stopped by name.
		float scaleUp = 1.01f;
		while (scaleUp < 1.1f){
			yield return new WaitForSeconds(.025f);
			keyComplete.transform.localScale = new Vector3(scaleUp,scaleUp,1f);
			scaleUp += .01f;
		}
		float scaleDown = 1.1f;
		while (scaleDown > 1f){
			yield return new WaitForSeconds(.025f);
			keyComplete.transform.localScale = new Vector3(scaleDown,scaleDown,1f);
			scaleDown -= .01f;
		}
		yield return new WaitForSeconds(.01f);
		StartCoroutine("KeyCompleteEffect");
	}
	
	private IEnumerator AllKeyPartsEffect(){
		// Pieces appear one after another, with a 0.1 s pause before each, using the same
		// shrink-and-fade as KeyPartEffect.
		for(int i = 0; i < 5; i++){
			yield return new WaitForSeconds(.1f);
			float visibility = 0;
			float keyZoom = 2;
			while (keyZoom >= 1){
				yield return new WaitForSeconds(.025f);
				keyPiece[i].transform.localScale = new Vector3(keyZoom,keyZoom,1f);
				keyPiece[i].color = new Color(1f,1f,1f,visibility/255);
				keyPiece[i].GetComponent<Renderer>().enabled = true;
				keyZoom -= .1f;
				visibility += 25.5f;
			}
		}
		yield return new WaitForSeconds(.5f);
		keyComplete.GetComponent<Renderer>().enabled = true;
		// Deactivating the pieces' parent leaves only the finished key visible. SetRestart
		// activates it again.
		keyPieces.SetActive(false);
		textMesh.GetComponent<Renderer>().enabled = true;
		shine.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(.01f);
		StartCoroutine("KeyCompleteEffect");
		StartCoroutine("ShineEffect");
		ShowNextButton();
	}
	
	private void ShowNextButton(){
		// Enabling the collider makes the next button respond to clicks. ShowKeyPass reads this
		// same collider to choose piece sprites.
		nextButton.gameObject.GetComponent<Collider2D>().enabled = true;
		nextButton.color = Color.cyan;
	}
	
	private void SetRestart(){
		// Both effects restart themselves, so they keep looping unless they are stopped by name
		// here.
		StopCoroutine("KeyCompleteEffect");
		StopCoroutine("ShineEffect");
		for(int i = 0; i < 5; i++){
			keyPiece[i].GetComponent<Renderer>().enabled = false;
		}
		keyPieces.SetActive(true);
		shine.GetComponent<Renderer>().enabled = false;
		keyComplete.GetComponent<Renderer>().enabled = false;
		textMesh.GetComponent<Renderer>().enabled = false;
		info.GetComponent<Renderer>().enabled = false;
		infoText.GetComponent<Renderer>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		transform.localScale = new Vector3(0f,0f,1f);
		// The pulse and the spin can stop partway through, so the key scale and the shine angle
		// are returned to their rest values.
		keyComplete.transform.localScale = new Vector3(1f,1f,1f);
		shine.transform.localEulerAngles = new Vector3(0f,0f,0f);
	}
}
