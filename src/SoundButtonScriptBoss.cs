/*
 * Sound effects toggle used alongside the boss menus. At start the sprite shows
 * GameAudio.isSFXMute, and each click flips the flag and the sprite, then plays a click.
 */
using UnityEngine;

public class SoundButtonScriptBoss: MonoBehaviour
{
    private tk2dSprite sprite;
	
	//--------------------------------------------------------
	//    Start() : initializes script, called before any Update
	//--------------------------------------------------------
	private void Start ()
	{
        // The sprite is cached once and reused by OnMouseDown, so the tk2dSprite must be on this
        // object.
        sprite = transform.GetComponent<tk2dSprite>();

        if (GameAudio.isSFXMute)
        {
            sprite.SetSprite("soundOffBtn");
        }
        else
        {
            sprite.SetSprite("soundOnBtn");
        }
	}

    //--------------------------------------------------------
    //    Update() : Update based on the real FPS
    //--------------------------------------------------------
    private void Update()
    {

    }
	
	//--------------------------------------------------------
	//    OnMouseDown() : toggles the sound effects on or off
	//--------------------------------------------------------
	private void OnMouseDown ()
	{
        // The icon and the mute flag are switched together, so they stay in step after every
        // click.
        if (GameAudio.isSFXMute)
        {
            sprite.SetSprite("soundOnBtn");
            GameAudio.SFXMute(false);
        }
        else
        {
            sprite.SetSprite("soundOffBtn");
            GameAudio.SFXMute(true);
        }

        // The click sound is played after the toggle on both branches.
        GameAudio.SFXPlay(GameAudio.SfxContinue);
	}
}
