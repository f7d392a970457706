using UnityEngine;

public class PauseButtonScriptBoss : MonoBehaviour {
	//--------------------------------------------------------
	//    Start () : initializes equipment -> called before any Update
	//--------------------------------------------------------
	void Start () {
	
	}
	
	//--------------------------------------------------------
	//    Update() : Update based on the real FPS
	//--------------------------------------------------------
	void Update (){
        // The button is shown and clickable only while playing, so it cannot be tapped during the
        // pause, the finish or a scene load.
        if (MissionManagerScript.missionStatus == MissionStatus.isPlaying)
        {
            GetComponent<Renderer>().enabled = true;
            // Turning off the collider matters as much as hiding it, because OnMouseDown fires
            // through any enabled collider.
            GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            GetComponent<Renderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
        }
	}
	
	//--------------------------------------------------------
	//    OnMouseDown() : called when pausing the game
	//--------------------------------------------------------
	void OnMouseDown(){
        // PauseGame checks the state again itself, so a second tap or the keyboard shortcut in the
        // same frame does nothing.
        GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("PauseGame");
	}
}
