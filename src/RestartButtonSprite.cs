/*
 * Click handler for a restart button: it plays the continue sound and sends RestartGame to the
 * pause menu when paused, or to the final menu when finished.
 */
using UnityEngine;

public class RestartButtonSprite : MonoBehaviour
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

        // Targets are found by tag at click time. In any other state, only the sound plays.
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
