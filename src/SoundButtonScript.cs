/*
 * Sound effects toggle. At start the sprite shows GameAudio.isSFXMute, and each click flips the
 * mute flag and the sprite, then plays the click sound.
 */
using UnityEngine;

public class SoundButtonScript: MonoBehaviour
{
    private tk2dSprite sprite;
	
	//--------------------------------------------------------
	//    Start() : initializes script, called before any Update
	//--------------------------------------------------------
	private void Start ()
	{
        // The sprite is cached for OnMouseDown, so the tk2dSprite must be on this object.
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
        // The sprite and the flag change together, so the icon matches the flag after each click.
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

        // The click sound plays after the flag has changed, on both branches.
        GameAudio.SFXPlay(GameAudio.SfxContinue);
	}
}
