/*
 * Works out scene names from the current zone and mission and hands them, together with zone
 * music, to the loading screen. Every public path ends in ShowLoadingSprite, which passes the
 * scene name to the object tagged Loading through SendMessage; this class calls no scene-loading
 * API itself. Level lookups try a plain name first, then names with an R suffix and then an F
 * suffix. LoadNextLevel falls back to the missions menu when no such scene exists or, in the demo,
 * when the next mission is not unlocked.
 */
using UnityEngine;

public class SceneChangeManager : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private static void ShowLoadingSprite(string scene)
    {	    
        // Stops the recycle-base effect, if it is playing, before the screen changes.
        if (GameAudio.SFXIsPlaying(GameAudio.SfxRecycleBase)){ 
            GameAudio.SFXStop(GameAudio.SfxRecycleBase);
        }

        GameObject loading = GameObject.FindGameObjectWithTag("Loading").gameObject;
        // The receiver on the Loading object must have a SetInfoScreen method taking the scene
        // name.
        loading.SendMessage("SetInfoScreen", scene);
	}

    public static void LoadLevelsScene()
    {
        ShowLoadingSprite("MissionsMenu");
        GameAudio.MusicPlay(GameAudio.MainMenuMusicName);
        // Clears the mission manager reference held in GlobalVariables when returning to the
        // missions menu.
        GlobalVariables.missionManagerScript510 = null;
    }
    public static void LoadMainMenuScene()
    {        
        ShowLoadingSprite("MainScene");
    }

	/// <summary>
	/// Load the level based on the global vatiables Zone anda Mission
	/// </summary>
	public static void LoadGameScene()
	{
        // For zone 2, mission 3 the names tried are "Level_2_3", "Level_2_3 R" and "Level_2_3 F".
        // CanStreamedLevelBeLoaded checks whether a scene of that name is available.
        string scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission;

        if (!Application.CanStreamedLevelBeLoaded(scene)) //Is an independent mission?
        {
            scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission + " R";

            if (!Application.CanStreamedLevelBeLoaded(scene)) //Is an independent mission?
            {
                scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission + " F";
                if (!Application.CanStreamedLevelBeLoaded(scene))
                {
                    // If none of the three exists, nothing is shown and the music is left
                    // unchanged.
                    return; //Error
                }
            }
        }

        ShowLoadingSprite(scene);
        SetMusic();
	}
	
	/// <summary>
	/// Loads the next level.
	/// </summary>
	public static void LoadNextLevel()
	{
        // Mission is advanced before any check, so it stays incremented even when the missions
        // menu is loaded instead.
        GlobalVariables.Mission++;

		string scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission;
        
        if (GamePlay.version != Version.DEMO)
        {
			if( !Application.CanStreamedLevelBeLoaded(scene) ){ //Is an independent mission?
				scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission + " R";

                if (!Application.CanStreamedLevelBeLoaded(scene))
                { //Is an independent mission?
					scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission + " F";
					if( !Application.CanStreamedLevelBeLoaded(scene) ) {
        				LoadLevelsScene();
        				return; //Load Missions
					}
				}
			}

            ShowLoadingSprite(scene);            
            SetMusic();
        }else if( GlobalVariables.Mission <= GlobalVariables.levelsUnlocked) {
			
			if( !Application.CanStreamedLevelBeLoaded(scene) ){
				scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission + " R";
                if (!Application.CanStreamedLevelBeLoaded(scene))
                {
					scene = "Level_" + GlobalVariables.Zone + "_" + GlobalVariables.Mission + " F";
                    if (!Application.CanStreamedLevelBeLoaded(scene))
                    {
        				LoadLevelsScene();
        				return; //Load Missions
					}
				}
			}
                    
            ShowLoadingSprite(scene);       
            SetMusic();
        }else{
			
			LoadLevelsScene();
		}
    }

    public static void SetMusic()
    {
        // Zones 1 to 5 each have their own track; any other zone leaves the current music playing.
        switch (GlobalVariables.Zone)
        {
            case 1:
                GameAudio.MusicPlay(GameAudio.Zone1MusicName);
                break;
            case 2:
                GameAudio.MusicPlay(GameAudio.Zone2MusicName);
                break;
            case 3:
                GameAudio.MusicPlay(GameAudio.Zone3MusicName);
                break;
            case 4:
                GameAudio.MusicPlay(GameAudio.Zone4MusicName);
                break;
            case 5:
                GameAudio.MusicPlay(GameAudio.Zone5MusicName);
                break;
        }
        
    }
}
