/*
 * Plays game music and sound effects through one persistent object that holds a music AudioSource
 * and a fixed pool of effect sources, with every static method reaching it through the Instance
 * getter. The first access builds that object from a prefab, preloads every effect clip named by
 * the static fields into a name-keyed cache, and applies default settings. Effects take the first
 * idle pool source, while music swaps the clip on its single source unless the same track is
 * already playing. Mute flags persist in PlayerPrefs and are applied to the sources each frame in
 * Update. Update also watches the mission status to pause, resume or stop effects whose clip names
 * contain "sfx", and isPaused makes each of those transitions act only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAudio : MonoBehaviour {
	
	/// <summary>
	/// Music clip names, loaded from MUSIC_RESOURCE_PATH by MusicPlay on each call and never put in
	/// the clip cache. GameMusicName, Zone2MusicName and Zone4MusicName hold the same string, so
	/// switching among them counts as the same track and does not restart it.
	/// </summary>
	public static string MainMenuMusicName = "mus_lanmeza_projectmop_menu_cue";
	public static string GameMusicName = "mus_lanmeza_projectmop_gameplay_bgm";
	public static string Zone1MusicName = "Stealth Mission Loop [NoiseWorld]";
	public static string Zone2MusicName = "mus_lanmeza_projectmop_gameplay_bgm";
	public static string Zone3MusicName = "Dark Distortion";
	public static string Zone4MusicName = "mus_lanmeza_projectmop_gameplay_bgm";
	public static string Zone5MusicName = "Industry";
	
	/// <summary>
	/// Effect and voice clip names, loaded from SFX_RESOURCE_PATH and cached by preLoadAudioClips.
	/// Pause handling tests clip names for the lowercase substring "sfx", so names such as "back",
	/// "continue" and the MOP_roboticVoice clips lack it and keep playing through a pause.
	/// </summary>
	public static string SfxBack = "back";
	public static string SfxContinue = "continue";
	public static string SfxKeyComplete = "sfx_ui_gardener_key_complete";
	public static string SfxKeyPiece = "sfx_ui_gardener_key_piece";
	public static string SfxObjectiveComplete = "sfx_ui_objectives_complete";
	public static string SfxObjectiveIncomplete = "sfx_ui_objectives_incomplete";
	public static string SfxObjectivesList = "sfx_ui_objectives_list";
	public static string SfxObjectivesResults = "sfx_ui_objectives_results";
	public static string SfxTrashGlass = "sfx_mop_pickup_trash_glass";
	public static string SfxTrashMetal = "sfx_mop_pickup_trash_metal";
	public static string SfxTrashOrganic = "sfx_mop_pickup_trash_organic";
	public static string SfxTrashPaper = "sfx_mop_pickup_trash_paper";
	public static string SfxTrashPlastic = "sfx_mop_pickup_trash_plastic";
	public static string SfxPowerupEnergy = "sfx_mop_powerup_battery";
	public static string SfxPowerupMagnet = "sfx_mop_powerup_magnet";
	public static string SfxPowerupShield = "sfx_mop_powerup_shield";
	public static string SfxRun = "sfx_mop_run_lp";
	public static string SfxJump = "sfx_mop_run_jump";
	public static string SfxCrashing = "sfx_mop_collide";
	public static string SfxKicked= "sfx_mop_damage";
	public static string SfxExploiting= "sfx_mop_explode";
	public static string SfxWaterExploiting= "sfx_mop_explode_water";
	public static string SfxMineWaterExploiting= "sfx_mop_explode_water_mine";
	public static string SfxSliding = "sfx_mop_slide_ramp_lp";
	public static string SfxClimbing = "sfx_mop_slide_vertical_lp";
	public static string SfxAttackingInWater = "sfx_mop_water_attack";
	public static string SfxJumpingFromWater = "sfx_mop_water_splash_out";
	public static string SfxJumpingToWater = "sfx_mop_water_splash_in";
	public static string SfxSwimming= "sfx_mop_water_swim";
	public static string SfxEnemyAttack = "sfx_enemy_attack_hit";
	public static string SfxKilled = "sfx_enemy_smashed";

	public static string SfxDranteEnemyAttack = "sfx_enemy_attack_drante";
	public static string SfxSockerEnemyShot = "sfx_enemy_attack_socker_shot";
	public static string SfxBarrelEnemyJump = "sfx_enemy_attack_barrel_jump";
	public static string SfxZookabotEnemyAttack = "sfx_enemy_attack_zookabot";
	public static string SfxBubbaTubbaAttack = "sfx_enemy_attack_bubba_tubba";
	
	public static string SfxBossRoar = "sfx_enemy_attack_boss_monster_roar";
	public static string SfxBossShortRoar = "sxf_boss_short_roar";
	public static string SfxBossWakeRoar = "sfx_boss_wake_roar";
	public static string SfxBossAttack = "sfx_enemy_attack_boss_monster_lp";
	public static string SfxBomb = "sfx_circuit_breaker_switch_large_with_power_down";
	public static string SfxSoapBomb = "sfx_StartBomb_mezcla";
	public static string SfxBossExplotion = "sfx_BossExplotion";
	public static string SfxRecycleBase = "sfx_amb_recycle_base_lp";
	public static string SfxTent ="sfx_amb_tent_bouncing";
	public static string SfxBrokenWoodBeam = "sfx_amb_wood_trunk_broken_lp";
	public static string SfxFragileWoodBeam = "sfx_amb_wood_trunk_lp";
	public static string SfxZipLine = "sfx_amb_zip_line_lp";
	public static string SfxWiredTaxi = "sfx_amb_wired_taxi_lp";
	public static string SfxMopAy = "MOP_roboticVoice_ay1";
	public static string SfxMopAy2 = "MOP_roboticVoice_ay2";
	public static string SfxMopBye = "MOP_roboticVoice_ByeBye";
	public static string SfxMopDada = "MOP_roboticVoice_dada";
	public static string SfxMopDeadShort = "MOP_roboticVoice_Damaged";
	public static string SfxMopHa = "MOP_roboticVoice_ha";
	public static string SfxMopHaha = "MOP_roboticVoice_haha";
	public static string SfxMopLetsGo = "MOP_roboticVoice_letsGo";
	public static string SfxMopOhoh = "MOP_roboticVoice_ohoh";
	public static string SfxMopTatata = "MOP_roboticVoice_tatata";
	public static string SfxMopWahoo = "MOP_roboticVoice_Wahoo";
	public static string SfxMopYaaah = "MOP_roboticVoice_yaaaah";
	public static string SfxMopYahoo = "MOP_roboticVoice_yahooo";
	
	public static float InterfaceVolume = 0;
	
	/// <summary>
	/// Folder prefixes passed to Resources.Load; the clip name is appended directly, so each prefix
	/// must end with a slash.
	/// </summary>
	[SerializeField] private static string MUSIC_RESOURCE_PATH = "Audio/Music/";
	[SerializeField] private static string SFX_RESOURCE_PATH = "Audio/SFX/";
	
	/// <summary>
	/// Mute flags, where true means muted. They persist as PlayerPrefs ints in which 1 means muted
	/// and a missing key reads as 0, unmuted.
	/// </summary>
	public static bool isMusicMute = false;
	public static bool isSFXMute = false;
	
	/// <summary>
	/// Cache of effect clips keyed by the name passed to loadAudioClip. A failed load is stored as
	/// null, so later lookups of that name return null without trying to load again.
	/// </summary>
	private static Dictionary<string, AudioClip> dictClips =  new Dictionary<string, AudioClip>();
	
    /// <summary>
    /// Built by the Instance getter at run time rather than serialized: one music source plus
    /// numberOfSfx effect sources, all on the same GameObject.
    /// </summary>
    [System.NonSerialized]
	public AudioSource[] SFXs;
    [System.NonSerialized]
    public AudioSource music;

    /// <summary>
    /// Pool size, which caps how many effects can sound at once, since SFXPlay returns -1 when
    /// every source is busy.
    /// </summary>
    [SerializeField]
    private int numberOfSfx = 10;
	
	private static GameAudio instance;
	
	/// <summary>
	/// Set by Update on the first frame it sees the paused mission status and cleared when that
	/// status ends, so each pause, resume or stop acts only once. SFXPlay also reads it to start
	/// effects already paused.
	/// </summary>
	public static bool isPaused = false;
	
	/// <summary>
	/// Looks the object up by name on every access. When none exists it builds one from the
	/// Prefabs/GameAudio resource; when one already exists, the stored instance is returned as is.
	/// </summary>
	public static GameAudio Instance 
	{
        get
        {
			GameObject gameObject = GameObject.Find("GameAudio");

			if(gameObject == null)
			{
				isMusicMute = PlayerPrefs.GetInt("MusicOn", 0) == 1;
				isSFXMute = PlayerPrefs.GetInt("SFXOn", 0) == 1;

                // The name must be set and instance assigned before SetDefaultProperties runs,
                // because that call goes back through Instance; the Find then succeeds and returns
                // this object instead of building a second one.
                gameObject = (GameObject)Instantiate(Resources.Load("Prefabs/GameAudio"));
                gameObject.name = "GameAudio";
				gameObject.transform.localPosition = new Vector3(0,0,0);

                instance = gameObject.GetComponent<GameAudio>();

				AudioSource music = gameObject.AddComponent<AudioSource>();
				instance.music = music;

                // Each effect source gets its clip later, from SFXPlay.
                instance.SFXs = new AudioSource[instance.numberOfSfx];
                for(int i=0; i<instance.numberOfSfx; i++)
                {
                    AudioSource sfx = gameObject.AddComponent<AudioSource>();
                    instance.SFXs[i] = sfx;
                }

                //Setting the audio clips for SFX and Music
                preLoadAudioClips();
                SetDefaultProperties();

                // Keeps the pool and the current music alive across scene loads.
                DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}

    /// <summary>
    /// Reads the saved mute flags for an object that starts without going through the Instance
    /// getter.
    /// </summary>
    void Awake()
    {
        isMusicMute = PlayerPrefs.GetInt("MusicOn", 0) == 1;
        isSFXMute = PlayerPrefs.GetInt("SFXOn", 0) == 1;
    }

    /// <summary>
    /// Fills the cache with every effect and voice clip named above; music clips are left out.
    /// </summary>
    public static void preLoadAudioClips()
    {
        loadAudioClip(SfxBack);
        loadAudioClip(SfxContinue);
        loadAudioClip(SfxKeyComplete);
        loadAudioClip(SfxKeyPiece);
        loadAudioClip(SfxObjectiveComplete);
        loadAudioClip(SfxObjectiveIncomplete);
        loadAudioClip(SfxObjectivesList);
        loadAudioClip(SfxObjectivesResults);
        loadAudioClip(SfxTrashGlass);
        loadAudioClip(SfxTrashMetal);
        loadAudioClip(SfxTrashOrganic);
        loadAudioClip(SfxTrashPaper);
        loadAudioClip(SfxTrashPlastic);
        loadAudioClip(SfxPowerupEnergy);
        loadAudioClip(SfxPowerupMagnet);
        loadAudioClip(SfxPowerupShield);
        loadAudioClip(SfxRun);
        loadAudioClip(SfxJump);
        loadAudioClip(SfxCrashing);
        loadAudioClip(SfxKicked);
        loadAudioClip(SfxExploiting);
        loadAudioClip(SfxWaterExploiting);
        loadAudioClip(SfxMineWaterExploiting);
        loadAudioClip(SfxSliding);
        loadAudioClip(SfxClimbing);
        loadAudioClip(SfxAttackingInWater);
        loadAudioClip(SfxJumpingFromWater);
        loadAudioClip(SfxJumpingToWater);
        loadAudioClip(SfxSwimming);
        loadAudioClip(SfxEnemyAttack);
        loadAudioClip(SfxKilled);
        loadAudioClip(SfxDranteEnemyAttack);
        loadAudioClip(SfxSockerEnemyShot);
        loadAudioClip(SfxBarrelEnemyJump);
        loadAudioClip(SfxZookabotEnemyAttack);
        loadAudioClip(SfxBubbaTubbaAttack);
        loadAudioClip(SfxBossRoar);
        loadAudioClip(SfxBossShortRoar);
        loadAudioClip(SfxBossWakeRoar);
        loadAudioClip(SfxBossAttack);
        loadAudioClip(SfxBomb);
        loadAudioClip(SfxSoapBomb);
        loadAudioClip(SfxBossExplotion);
        loadAudioClip(SfxRecycleBase);
        loadAudioClip(SfxTent);
        loadAudioClip(SfxBrokenWoodBeam);
        loadAudioClip(SfxFragileWoodBeam);
        loadAudioClip(SfxZipLine);
        loadAudioClip(SfxWiredTaxi);
        loadAudioClip(SfxMopAy);
        loadAudioClip(SfxMopAy2);
        loadAudioClip(SfxMopBye);
        loadAudioClip(SfxMopDada);
        loadAudioClip(SfxMopDeadShort);
        loadAudioClip(SfxMopHa);
        loadAudioClip(SfxMopHaha);
        loadAudioClip(SfxMopLetsGo);
        loadAudioClip(SfxMopOhoh);
        loadAudioClip(SfxMopTatata);
        loadAudioClip(SfxMopWahoo);
        loadAudioClip(SfxMopYaaah);
        loadAudioClip(SfxMopYahoo);
    }
	
	/// <summary>
	/// Returns the cached clip when the name was seen before; otherwise loads it from the effects
	/// folder, caches it even when null, and returns it. Dictionary.Add cannot throw here because
	/// TryGetValue has just shown the key is absent.
	/// </summary>
	public static AudioClip loadAudioClip(string audiClipName)
	{		
		AudioClip audioClip;	
		if(dictClips.TryGetValue(audiClipName, out audioClip))
			return audioClip;
		
		audioClip = (AudioClip)Resources.Load (SFX_RESOURCE_PATH + audiClipName);
		
		dictClips.Add(audiClipName, audioClip);
		
		return audioClip;
	}
	
	/// <summary>
	/// Defaults: every effect source is one-shot at full volume, and the music source loops at 0.4.
	/// </summary>
	public static void SetDefaultProperties()
	{
		ChangeSFXProperties(false, 1, -1);
		
		ChangeMusicProperties(true, 0.4f);
	}
	
	/// <summary>
	/// Besides loop and volume, this makes the source 2D with no Doppler shift and has it ignore
	/// the listener's volume, so neither scene position nor AudioListener.volume changes what is
	/// heard.
	/// </summary>
	void SetAudioProperties(AudioSource source, bool loop, float volume)
	{
		source.loop = loop;
		source.volume = volume;
		source.bypassEffects = false;
		source.ignoreListenerVolume = true;
		source.dopplerLevel = 0;
		source.spatialBlend = 0;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
	}
	
	/// <summary>
	/// Changes the sound properties of a sfx.
	/// </summary>
	/// <param name='loop'>
	/// If set to <c>true</c> loop the sfx.
	/// </param>
	/// <param name='volume'>
	/// Set the volume of the sfx.
	/// </param>
	/// <param name='index'>
	/// Index to modify. -1 modify all SFX.
	/// </param>
	public static void ChangeSFXProperties(bool loop, float volume, int index = -1)
	{	
		// -1 applies to the whole pool; any other index must lie from 0 to numberOfSfx - 1, or the
		// array access throws.
		if(index == -1)
		{
			for (int i=0; i<Instance.numberOfSfx; i++)
				Instance.SetAudioProperties(Instance.SFXs[i], loop, volume);
		}
		else
		{
			Instance.SetAudioProperties(Instance.SFXs[index], loop, volume);
		}
	}
	
	
	public static void ChangeMusicProperties(bool loop, float volume)
	{
		Instance.SetAudioProperties(Instance.music, loop, volume);
	}	
	
	/// <summary>
	/// Play the specified sfxName, loop and volume.
	/// </summary>
	/// <param name='sfxName'>
	/// Sfx name.
	/// </param>
	/// <param name='loop'>
	/// If set to <c>true</c> loop.
	/// </param>
	/// <param name='volume'>
	/// Volume.
	/// </param>
	public static int SFXPlay(string sfxName, bool loop, float volume)
	{
		// Loop and volume are applied after the clip starts, and only when a source was found; on
		// -1 nothing changes. The chosen source keeps these settings for its next use until they
		// are changed again.
		int index = SFXPlay(sfxName);
		
		if(index >= 0)
			ChangeSFXProperties(loop, volume, index);
		
		return index;
	}
	
	/// <summary>
	/// Returns the pool index used, or -1 when no source is idle or no GameAudio exists.
	/// </summary>
	public static int SFXPlay(string sfxName)
	{
        if(Instance != null)
        {
            int i = 0;
            // Stops at the first idle source; when all are busy, i ends equal to numberOfSfx.
            // Example: with 10 sources where 0 to 2 are playing, i ends as 3.
            for (; i <= Instance.numberOfSfx; i++)
    		{           
    			if(i == Instance.numberOfSfx)
    				break;
                
    			if (!Instance.SFXs[i].isPlaying)
    			    break;
            }
            
    		if(i != Instance.numberOfSfx)
    		{
    			// The clip is assigned even when effects are muted or the clip is missing; the
    			// index is still returned though nothing plays.
    			Instance.SFXs[i].clip = loadAudioClip(sfxName);
    			
    			if(!isSFXMute)
    			{
    				if(Instance.SFXs[i].clip != null)
    				{
    					// During a pause, an effect whose name contains "sfx" is started and
    					// paused at once so it resumes with the others; any other clip plays
    					// straight away.
    					if(isPaused && sfxName.Contains("sfx"))
    					{
    						Instance.SFXs[i].Play();
    						Instance.SFXs[i].Pause();
    					}
    					else
    					{
    						Instance.SFXs[i].Play();
    					}
    				}
                }
            }
    		else
    			i = -1;
            
            return i;
        }
        
        return -1;
	}
	
	/// <summary>
	/// Settings go to the music source before the track check, so a call naming the track already
	/// playing still changes its loop and volume.
	/// </summary>
	public static void MusicPlay(string musicName, bool loop, float volume)
	{
		ChangeMusicProperties(loop, volume);
		MusicPlay(musicName);
	}
	
	public static void MusicPlay(string musicName)
	{
		if(Instance != null)
		{
			// Loaded from the music folder on every call and not cached.
			AudioClip musicClip = (AudioClip)Resources.Load (MUSIC_RESOURCE_PATH + musicName);
			
			if(Instance.music.clip != null)
			{
				// Compares the asset name of the current clip with the requested name; if that
				// track is already playing, it keeps running rather than restarting.
				if(Instance.music.clip.name == musicName && Instance.music.isPlaying)
					return;
			}
			
			// While muted, or when the clip cannot be loaded, the music already playing is not
			// stopped.
			if(!isMusicMute && musicClip != null)
			{
				Instance.music.Stop ();
				Instance.music.clip = musicClip;
				Instance.music.Play();
			}
		}
	}
	
	/// <summary>
	/// The flag is saved; music already playing keeps on, and the flag is checked the next time
	/// MusicPlay runs.
	/// </summary>
	public static void MusicMute(bool mute)
	{
		isMusicMute = mute;
		// Stores 1 for muted, matching how the Instance getter and Awake read it back.
		PlayerPrefs.SetInt("MusicOn", mute ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	public static void SFXMute(bool mute)
	{
		// Takes effect on the sources at the next Update; playing effects keep running silenced
		// and are heard again once unmuted.
		isSFXMute = mute;
		PlayerPrefs.SetInt("SFXOn", mute ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Only clears looping, so a looping source finishes its current pass instead of stopping at
	/// once.
	/// </summary>
	public static void SFXClean()
	{
		for (int i=0; i<Instance.numberOfSfx; i++)
			Instance.SFXs[i].loop = false;
	}
	
	public static void MusicStop()
	{
		Instance.music.Stop ();
	}
	
	/// <summary>
	/// Matches by clip asset name, stops every source holding that clip, and clears loop so the
	/// source's next use is one-shot.
	/// </summary>
	public static void SFXStop(string sfxName)
	{		
		for (int i=0; i<Instance.numberOfSfx; i++)
		{
			if(Instance.SFXs[i].clip != null)
			{
				if(Instance.SFXs[i].clip.name == sfxName)
				{
					Instance.SFXs[i].Stop ();
					Instance.SFXs[i].loop = false;
				}
			}
		}
	}
	
	/// <summary>
	/// True if any source holding a clip of that name is playing.
	/// </summary>
	public static bool SFXIsPlaying(string sfxName)
	{	
		bool isSfxPlaying = false;
				
		for (int i=0; i<Instance.numberOfSfx; i++)
		{
			if(Instance.SFXs[i].clip != null)
			{
				if(Instance.SFXs[i].clip.name == sfxName)
				{
					if(Instance.SFXs[i].isPlaying == true)
						isSfxPlaying = true;
				}
			}
		}	
			
		return isSfxPlaying;
	}
	
	/// <summary>
	/// Pauses only playing sources whose clip name contains "sfx", the same test Update uses when
	/// the mission pauses.
	/// </summary>
	public static void SFXPause()
	{
		for (int i=0; i<Instance.numberOfSfx; i++)
		{
			if(Instance.SFXs[i].clip != null && Instance.SFXs[i].isPlaying && Instance.SFXs[i].clip.name.Contains("sfx"))
				Instance.SFXs[i].Pause();
        }
	}
	
	/// <summary>
	/// Unpauses every source that has a clip, without the "sfx" name test used when pausing.
	/// </summary>
	public static void SFXUnPause()
	{
		for (int i=0; i<Instance.numberOfSfx; i++)
		{
			if(Instance.SFXs[i].clip != null)
				Instance.SFXs[i].UnPause();
        }
	}
	
	/// <summary>
	/// Applies the mute flag every frame to each source that has a clip, then reacts to mission
	/// status changes. Sources without a clip are skipped, since they have never played.
	/// </summary>
	void Update()
	{		
		if(isSFXMute)
		{
			for (int i=0; i<Instance.numberOfSfx; i++)
			{
				if(Instance.SFXs[i].clip != null)
					Instance.SFXs[i].mute = true;
			}
		}
		else
		{
			for (int i=0; i<Instance.numberOfSfx; i++)
			{
				if(Instance.SFXs[i].clip != null)
					Instance.SFXs[i].mute = false;
			}
		}	

		//Checking the mission status
		switch (MissionManagerScript.missionStatus)
        {
            //Mission is paused
            case MissionStatus.isPaused:

                //Checking whether or not the game has already been paused
                if (isPaused)
                {   
                    //If so, disregard, we don't need to pause the game
                    break;
                }

                //Pausing all of the SFXs if any SFXs are playing
                for (int i=0; i<Instance.numberOfSfx; i++)
        		{
			         if(Instance.SFXs[i].clip != null && Instance.SFXs[i].isPlaying && Instance.SFXs[i].clip.name.Contains("sfx"))
				        Instance.SFXs[i].Pause();
                }

                //Game has been paused
                isPaused = true;

                break;

            //Mission is resumed
            case MissionStatus.isPlaying:

                //Check whether or not the game has already been resumed
                if (!isPaused)
                {
                    //If so, disregard, we don't need to resume the game here
                    break;
                }


                //Unpause the game
                for (int i=0; i<Instance.numberOfSfx; i++)
		        {
			        if(Instance.SFXs[i].clip != null)
				        Instance.SFXs[i].UnPause();
                }
                                
                //Set is paused to false
                isPaused = false;

                break;

            //Mission is restarted (or we're not playing)
            case MissionStatus.isRestarted:
            // Effects are stopped only when this status follows a pause; a restart or stop reached
            // straight from play leaves effects running.
            case MissionStatus.isNotPlaying:

                //Checking whether or not SFXPause worked correctly
                if (!isPaused)
                {
                    //If not, disregard
                    break;
                }


                //Stop all SFXs since the game has been reset
                for (int i=0; i<Instance.numberOfSfx; i++)
                {
                    // Only clips whose names contain "sfx" are stopped, so voice clips finish on
                    // their own. A stopped source gets the pool's default loop and volume back, so
                    // a one-shot effect that reuses it does not loop.
                    if (Instance.SFXs[i].clip != null && Instance.SFXs[i].clip.name.Contains("sfx"))
                    {
                        Instance.SFXs[i].Stop();
                        ChangeSFXProperties(false, 1, i);
                    }
                }


                //Set is Paused to false again
                isPaused = false;

                break;
        }
	}
}
