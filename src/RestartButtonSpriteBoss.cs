/*
 * Click handler for a restart button beside the boss menus: it plays the continue sound, then
 * sends RestartGame to the pause or final menu by state.
 */
using UnityEngine;

public class RestartButtonSpriteBoss : MonoBehaviour
{
    //--------------------------------------------------------
    //    Start() : initializes script, called before any Update
    //--------------------------------------------------------
    private void Start()
    {

    }

    //--------------------------------------------------------
    //    OnMouseDown() : going back to restart game
    //--------------------------------------------------------
    private void OnMouseDown()
    {
        GameAudio.SFXPlay(GameAudio.SfxContinue);

        // Paused targets the object tagged PauseMenu and finished targets FinalMenu; other states
        // only play the sound.
        if (MissionManagerScript.missionStatus == MissionStatus.isPaused)
        {
            GameObject.FindGameObjectWithTag("PauseMenu").SendMessage("RestartGame");
        }
        else if (MissionManagerScript.missionStatus == MissionStatus.isFinished)
        {
            GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("RestartGame");
        }
    }
}
