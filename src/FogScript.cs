//====================================================================================
//
// Purpose: Control sound of the fog
//          
// Procedure Level 5-2
//
//====================================================================================
using UnityEngine;

/// <summary>
/// Class to control the fog sound
/// </summary>
public class FogScript : MonoBehaviour {
	//Sound that comes with the fog
	private AudioSource audioSource;

	/// <summary> 
	/// Unitys function to start a object only one time. 
	/// </summary>
	void Start()
	{
		// Start expects an AudioSource on the same GameObject; Update uses it with no null check.
		audioSource = GetComponent<AudioSource>();
	}
	
	/// <summary> 
	/// Unitys function that update the gameobject in every frames. 
	/// </summary>
	void Update() {
		
		/******* Sound *******/
		//Check if the game sound is mute and make the fog sound mute
		if(GameAudio.isSFXMute){
			// Mute is copied from the global SFX flag every frame, so a change of setting takes
			// effect at once, even while the fog is paused.
			audioSource.mute = true;
		}else {
			audioSource.mute = false;
		}
		/******* Sound *******/

		//Control the states of the game
		switch(MissionManagerScript.missionStatus) {
			//Game states is paused, so pause the fog sound
		case MissionStatus.isPaused:
			if(audioSource.isPlaying){
				// The isPlaying check means a sound that is already stopped is not asked to pause
				// again on every paused frame.
				audioSource.Pause();
			}
			break;
			//Game states is playing, so unpause the fog sound
		case MissionStatus.isPlaying:
			// UnPause is called every playing frame; for a source that is already playing this
			// changes nothing, so no extra state has to be kept.
			audioSource.UnPause();
			break;
		}
	}
}
