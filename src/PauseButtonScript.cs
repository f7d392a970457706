using UnityEngine;

public class PauseButtonScript : MonoBehaviour {
	//--------------------------------------------------------
	//    Start () : initializes equipment -> called before any Update
	//--------------------------------------------------------
	void Start () {
	
	}
	
	//--------------------------------------------------------
	//    Update() : Update based on the real FPS
	//--------------------------------------------------------
	void Update (){
        // Shown and clickable only while playing; the collider must go too, or OnMouseDown would
        // still fire.
        if (MissionManagerScript.missionStatus == MissionStatus.isPlaying)
        {
            GetComponent<Renderer>().enabled = true;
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
        // PauseGame refuses anything but the playing state, so an extra tap is harmless.
        GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("PauseGame");
	}
}
