/*
 * Soap bomb switch. Any trigger entry sets it to its on sprite and stops the particle system
 * inside each object in BlobTubes. The mission restart sets it back and restarts them. The sprite
 * name doubles as the state, so each change happens once.
 */
using UnityEngine;

public class SoapBombScript : MonoBehaviour {
	private tk2dSprite		sprite;
	public GameObject[]		BlobTubes;

	// Use this for initialization
	void Start () {
		sprite				= transform.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		switch(MissionManagerScript.missionStatus){
			case MissionStatus.isRestarted :
				SetRestart();
			break;
		}
	}

	//비눗방울 터질시 반응
	void OnTriggerEnter2D(Collider2D collider){
		// Any collider sets it off, not only Mop. The name check makes later entries do nothing.
		if(sprite.CurrentSprite.name == "soapBomb_On") return;
		sprite.SetSprite("soapBomb_On");
		GameAudio.SFXPlay(GameAudio.SfxBomb,false,0.8f);
		foreach(GameObject obj in BlobTubes)
			obj.GetComponentInChildren<ParticleSystem>().Stop();
	}

	//미션 초기화
	void SetRestart(){
		// Restart is polled every frame, and this check keeps the particles from being replayed
		// each frame.
		if(sprite.CurrentSprite.name == "soapBomb_Off") return;
		sprite.SetSprite("soapBomb_Off");
		foreach(GameObject obj in BlobTubes)
			obj.GetComponentInChildren<ParticleSystem>().Play();
	}
}
