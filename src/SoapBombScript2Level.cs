/*
 * Acts as a one-shot switch: the first trigger entry shows the on sprite, plays the soap bomb
 * sound and starts every linked tube's particles. A restart status turns it off again and stops
 * and clears those particles, with the current sprite name as its only state.
 */
using UnityEngine;

public class SoapBombScript2Level : MonoBehaviour {
	private tk2dSprite sprite;
	public GameObject[] SoapTubes;

	// Use this for initialization
	void Awake () {
		sprite = transform.GetComponent<tk2dSprite>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted:
				SetRestart();
				break;
			default:
				break;
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		// Any collider sets it off, not just the mop.
		if(sprite.CurrentSprite.name == "soapBomb_On"){
			return;
		}

		sprite.SetSprite("soapBomb_On");


		GameAudio.SFXPlay(GameAudio.SfxSoapBomb, false, 0.8f);

		foreach (GameObject obj in SoapTubes) {
			obj.GetComponentInChildren<ParticleSystem>().Play();
		}

	}

	void Enabled(bool value){
		GetComponent<Collider2D>().enabled = value;
		sprite.GetComponent<Renderer>().enabled = value;
		foreach(GameObject obj in SoapTubes){
			obj.GetComponent<Renderer>().enabled = value;
		}
	}
	
	void SetRestart(){
		// The off check makes the restart, which repeats on every frame of that status, act only
		// once.
		if(sprite.CurrentSprite.name == "soapBomb_Off"){
			return;
		}
		
		sprite.SetSprite("soapBomb_Off");
		GameAudio.SFXStop(GameAudio.SfxSoapBomb);
		
		foreach(GameObject obj in SoapTubes){
			obj.GetComponentInChildren<ParticleSystem>().Stop();
			obj.GetComponentInChildren<ParticleSystem>().Clear();
		}
		
	}
}
