/*
 * Tests GameAudio's music and effect sources through mission states and the mute toggles. There is
 * a single music source that changes track by name or by zone. Effects draw on a pool of ten
 * sources whose index SFXPlay returns. Each Engine.Frame lets the audio follow
 * MissionManagerScript.missionStatus. The mute flags are kept in PlayerPrefs, so they survive
 * Engine.Reset.
 */
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
	[Fact]
	public void MusicStartsOnceAndFollowsTheZoneWhileAMutedOrMissingTrackChangesNothing()
	{
		GameAudio.MusicPlay(GameAudio.MainMenuMusicName);
		AudioSource music = GameAudio.Instance.music;
		Assert.Equal(GameAudio.MainMenuMusicName, music.clip.name);
		Engine.Run(0.5f);
		// Asking again for the track already playing must not restart it, so its time is
		// unchanged.
		float playedFor = music.time;
		GameAudio.MusicPlay(GameAudio.MainMenuMusicName);
		Assert.Equal(playedFor, music.time);

		GlobalVariables.Zone = 3;
		SceneChangeManager.SetMusic();
		Assert.Equal(GameAudio.Zone3MusicName, music.clip.name);
		Assert.True(music.isPlaying);

		// An unknown name, a mute and a zone change are each expected to leave the zone 3 track
		// loaded and playing.
		GameAudio.MusicPlay("no such track");
		GameAudio.MusicMute(true);
		GlobalVariables.Zone = 5;
		SceneChangeManager.SetMusic();
		Assert.Equal(GameAudio.Zone3MusicName, music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void EffectsTakeTheFirstFreeSourceAndPauseResumeAndStopWithTheMission()
	{
		// There are ten looping effects, one per source, and the expected indices are 0 to 9. An
		// eleventh effect finds no free source and gets -1.
		string[] names = { GameAudio.SfxJump, GameAudio.SfxRun, GameAudio.SfxKilled, GameAudio.SfxBack, GameAudio.SfxTent,
			GameAudio.SfxBomb, GameAudio.SfxKicked, GameAudio.SfxSoapBomb, GameAudio.SfxZipLine, GameAudio.SfxMopHa };
		for (int i = 0; i < names.Length; i++)
			Assert.Equal(i, GameAudio.SFXPlay(names[i], true, 1f));
		Assert.Equal(-1, GameAudio.SFXPlay(GameAudio.SfxContinue));

		// Stopping the effect in source 2 frees it, and the next play takes that first free index.
		GameAudio.SFXStop(GameAudio.SfxKilled);
		Assert.False(GameAudio.SFXIsPlaying(GameAudio.SfxKilled));
		Assert.Equal(2, GameAudio.SFXPlay(GameAudio.SfxKilled, true, 1f));

		// Pausing stops the looping gameplay effects, such as SfxJump, while SfxBack keeps
		// playing.
		MissionManagerScript.missionStatus = MissionStatus.isPaused;
		Engine.Frame();
		Assert.False(GameAudio.SFXIsPlaying(GameAudio.SfxJump));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxBack));

		MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		Engine.Frame();
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxJump));

		// A restart that passes through a pause leaves the stopped effects stopped: returning to
		// isPlaying does not bring SfxJump back.
		MissionManagerScript.missionStatus = MissionStatus.isPaused;
		Engine.Frame();
		MissionManagerScript.missionStatus = MissionStatus.isRestarted;
		Engine.Frame();
		MissionManagerScript.missionStatus = MissionStatus.isPlaying;
		Engine.Frame();
		Assert.False(GameAudio.SFXIsPlaying(GameAudio.SfxJump));
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxBack));
		// A one-shot effect in a source that looped before the restart plays once.
		Assert.Equal(0, GameAudio.SFXPlay(GameAudio.SfxKicked));
		Assert.False(GameAudio.Instance.SFXs[0].loop);
	}

	[Fact]
	public void TogglesFlipTheMuteSwapTheirSpriteAndTheMuteOutlivesARestart()
	{
		GlobalVariables.Zone = 2;
		GameAudio.MusicPlay(GameAudio.Zone2MusicName);
		tk2dSprite musicButton = null, soundButton = null;
		Engine.Build(() =>
		{
			musicButton = Make<tk2dSprite>("Music");
			musicButton.gameObject.AddComponent<MusicButtonScript>();
			soundButton = Make<tk2dSprite>("Sound");
			soundButton.gameObject.AddComponent<SoundButtonScriptBoss>();
		});
		Engine.Frame();
		Assert.Equal("musicOnBtn", musicButton.CurrentSprite.name);

		// Clicking the music button swaps its sprite, stops the music and plays SfxContinue as the
		// click sound.
		Engine.Mouse(musicButton.gameObject);
		Assert.Equal("musicOffBtn", musicButton.CurrentSprite.name);
		Assert.False(GameAudio.Instance.music.isPlaying);
		Assert.True(GameAudio.SFXIsPlaying(GameAudio.SfxContinue));
		Engine.Mouse(soundButton.gameObject);
		Assert.Equal("soundOffBtn", soundButton.CurrentSprite.name);
		Assert.True(GameAudio.isSFXMute);

		// A new start: the objects and the flags are gone, PlayerPrefs are read back from the file.
		Engine.Reset();
		// The static flags are cleared by hand, so they can only be true again if reading
		// GameAudio.Instance loads them back from PlayerPrefs.
		GameAudio.isMusicMute = GameAudio.isSFXMute = false;
		Assert.NotNull(GameAudio.Instance);
		Assert.True(GameAudio.isMusicMute);
		Assert.True(GameAudio.isSFXMute);
		Engine.Build(() =>
		{
			musicButton = Make<tk2dSprite>("Music");
			musicButton.gameObject.AddComponent<MusicButtonScript>();
		});
		Engine.Frame();
		Assert.Equal("musicOffBtn", musicButton.CurrentSprite.name);

		// Unmuting starts the track of the current zone, which is still zone 2.
		Engine.Mouse(musicButton.gameObject);
		Assert.Equal("musicOnBtn", musicButton.CurrentSprite.name);
		Assert.Equal(GameAudio.Zone2MusicName, GameAudio.Instance.music.clip.name);
		Assert.True(GameAudio.Instance.music.isPlaying);
	}
}
