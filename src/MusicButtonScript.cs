/*
 * Music toggle button. At start its sprite shows the current GameAudio.isMusicMute value. Each
 * click flips the mute flag, starts or stops music to match, swaps the sprite and plays a click
 * sound.
 */
using UnityEngine;

public class MusicButtonScript: MonoBehaviour
{
    private tk2dSprite sprite;
	
	//--------------------------------------------------------
	//    Start() : initializes script, called before any Update
	//--------------------------------------------------------
	private void Start ()
	{
        // The sprite is cached once and reused by OnMouseDown, so the tk2dSprite must be on this
        // same object.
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
        // The sprite and the flag change together, so the icon matches the flag after each click.
        if (GameAudio.isMusicMute)
        {
            sprite.SetSprite("musicOnBtn");
            GameAudio.MusicMute(false);
            // Unmuting restarts music through SceneChangeManager.SetMusic rather than naming a
            // track here.
            SceneChangeManager.SetMusic();
        }
        else
        {
            sprite.SetSprite("musicOffBtn");
            GameAudio.MusicMute(true);
            GameAudio.MusicStop();
        }

        // The click sound plays after the toggle on both branches.
        GameAudio.SFXPlay(GameAudio.SfxContinue);
	}
}
