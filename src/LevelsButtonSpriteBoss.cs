/*
 * Click handler for a levels button: on mouse down it plays the continue sound, then asks the menu
 * that fits the current mission state to go back to the level list.
 */
using UnityEngine;

public class LevelsButtonSpriteBoss: MonoBehaviour
{
	//--------------------------------------------------------
	//    Start() : initializes script, called before any Update
	//--------------------------------------------------------
	private void Start ()
	{
		
	}
	
	//--------------------------------------------------------
	//    OnMouseDown() : going back to levels
	//--------------------------------------------------------
	private void OnMouseDown ()
	{
        GameAudio.SFXPlay(GameAudio.SfxContinue);

        // The status picks the target. Paused sends BackToLevels to the object tagged PauseMenu,
        // finished sends it to the one tagged FinalMenu, and any other status only plays the
        // sound.
        if (MissionManagerScript.missionStatus == MissionStatus.isPaused)
        {
            GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("BackToLevels");
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isFinished)
        {
            GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("BackToLevels");
        }
	}
}
