/*
 * Music toggle button used alongside the boss pause menu. The sprite shows GameAudio.isMusicMute
 * at start, and each click flips the flag, plays or stops music, swaps the sprite and plays a
 * click.
 */
using UnityEngine;

public class MusicButtonScriptBoss: MonoBehaviour
{
    private tk2dSprite sprite;
	
	//--------------------------------------------------------
	//    Start() : initializes script, called before any Update
	//--------------------------------------------------------
	private void Start ()
	{
        // The sprite is cached once for OnMouseDown, so the tk2dSprite must be on this object.
        sprite = transform.GetComponent<tk2dSprite>();

        if (GameAudio.isMusicMute)
        {
            sprite.SetSprite("musicOffBtn");
        }
        else
        {
            sprite.SetSprite("musicOnBtn");
        }
	}

    //--------------------------------------------------------
    //    Update() : Update based on the real FPS
    //--------------------------------------------------------
    private void Update()
    {

    }
	
	//--------------------------------------------------------
	//    OnMouseDown() : toggles the music on or off
	//--------------------------------------------------------
	private void OnMouseDown ()
	{
        if (GameAudio.isMusicMute)
        {
            sprite.SetSprite("musicOnBtn");
            GameAudio.MusicMute(false);
            // Unmuting here plays GameAudio.GameMusicName directly instead of asking
            // SceneChangeManager for the track.
            GameAudio.MusicPlay(GameAudio.GameMusicName);
        }
        else
        {
            sprite.SetSprite("musicOffBtn");
            GameAudio.MusicMute(true);
            // Muting sets the flag first, then stops whatever music is playing.
            GameAudio.MusicStop();
        }

        // The click sound plays after the toggle on both branches.
        GameAudio.SFXPlay(GameAudio.SfxContinue);
	}
}
