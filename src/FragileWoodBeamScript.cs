//====================================================================================
//
// Purpose: Interaction of a fragile wood beam with mop
//          
// Procedure Level 5-2
//
//====================================================================================
using UnityEngine;
using System.Collections;

/// <summary>
/// Class to control the fragile wood beam that when mop touch
/// it is going to shake and broke.
/// </summary>
public class FragileWoodBeamScript : MonoBehaviour {
	//Sprite que mostra a barra de madeira quebrada e inteira
	private tk2dSprite sprite;
	//Variable to control start shake the wood beam
	private bool isOn;

	/// <summary> 
	/// Unitys function to start a object only one time. 
	/// </summary>
	void Start () {
		// The shaking child is moved and reskinned on its own, so the parent's collider stays
		// where it is while the beam shakes.
		sprite = transform.FindChild("FragileWoodBeam").GetComponent<tk2dSprite>();
		isOn = false;
	}
	
	/// <summary> 
	/// Unitys function that update the gameobject in every frames. 
	/// </summary>
	void Update () {
		//Variável para controlar os estados do jogo
		switch(MissionManagerScript.missionStatus) {
		    //Caso o estado do jogo for restart reseta o estado da barra de madeira
		    case MissionStatus.isRestarted:
			    // Restart is only acted on when the beam has broken; see SetRestart.
			    SetRestart();
			    break;
		}
	}

	/// <summary>
	/// Function called when the object collided with another object.
	/// </summary> 
	void OnCollisionEnter2D(Collision2D collision) {
		//Play sound that we touch in the fragile beam
		GameAudio.SFXPlay(GameAudio.SfxFragileWoodBeam, false, 0.6f);
		//Set that the beam is going to shake and break
		isOn = true;
		//Start the coroutine to shake and broke the fragile wood beam
		StartCoroutine("FragileAnimation");
	}

	/// <summary>
	/// Function called when the object stop to collide of another
	/// object.
	/// </summary> 
	void OnCollisionExit2D(Collision2D collision) {
		//Stop the wood beam when mop stop to touch it
		isOn = false;
	}

	/// <summary>
	/// Function used to dealy to broke the wood beam
	/// </summary> 	
	void DelayToBroke() {
	}

	/// <summary>
	/// Coroutine to shake the wood beam
	/// </summary> 
	private IEnumerator FragileAnimation () {
		//For to shake teh wood beam
		for(int i = 0; i < 4; i++) {
			//When i can be divided to 2 move to right in X
			if(i % 2 == 0) {
				// Even steps push the sprite 0.03 right and odd steps 0.03 left: four steps at
				// 0.05 s each give roughly 0.2 s of shaking.
				sprite.transform.localPosition = new Vector2(0.03f, 0.0f);
			} 
			//When i is odd move to left in X
			else {
				sprite.transform.localPosition = new Vector2(-0.03f, 0.0f);
			}
			//Wait 50 milliseconds
			yield return new WaitForSeconds (0.05f);
		}
		//Colocate in the original position
		sprite.transform.localPosition = new Vector2(0.0f, 0.0f);
		//Wait 25 milliseconds
		yield return new WaitForSeconds (0.025f);
		//Test to broke
		if(isOn) {
			// isOn is read only after the shake and a further 0.025 s, so the beam breaks only if
			// the contact has not ended by then; an exit in between cancels the break.
			GameAudio.SFXPlay(GameAudio.SfxBrokenWoodBeam, false, 0.6f);
			// Turning the collider off lets the Mop fall through, and SetRestart uses it as the
			// broken flag.
			GetComponent<Collider2D>().enabled = false; 
			// The sprite name has to match a sprite in the collection the beam uses.
			sprite.SetSprite("broken_woodBeam1");
		}
	}

	/// <summary>
	/// Method for reset value used when this obstacle need restart.
	/// </summary> 
	private void SetRestart() {
		//Test if the object is broken
		if(GetComponent<Collider2D>().enabled) {
			//When it's not broken don't restart it
			return;
		}
		//Colocate isOn to false
		isOn = false;
		//Colocate the beam inteiro
		sprite.SetSprite("fragile_woodBeam");
		//Colocate the collider to be active again
		GetComponent<Collider2D>().enabled = true;
	}
}
