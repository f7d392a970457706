/*
 * Runs the splash screen: it sets demo or full unlock limits, loads the localization text for the
 * system language and plays a cloud, logo and sound sequence before opening the main scene.
 */
using UnityEngine;

public class SplashScene : MonoBehaviour {
    public static TextAsset language;
	string strLanguage = "English";
	Transform spClouds;
	tk2dSpriteAnimator spLogoAnim;
	bool once = true;

    void Start()
    {
        // The demo unlocks three levels and the full version ten; LoadNextLevel reads this limit
        // in the demo.
        if (GamePlay.version == Version.DEMO) {
			GlobalVariables.levelsUnlocked = 3;
			GlobalVariables.Version = "D";
		}else{

			GlobalVariables.levelsUnlocked = 10;
			GlobalVariables.Version = "N";
		}

		strLanguage = Application.systemLanguage.ToString();
        // The asset is looked up by the system language's enum name, such as
        // "Localizations/English"; Resources.Load gives null when no such asset exists.
        language = (TextAsset)Resources.Load("Localizations/" + strLanguage);
        GamePlay.lastInterstitialTime = GamePlay.GetCurrentTime();

		spClouds	= GameObject.Find ("Main Camera").transform.Find("cloud");
		spLogoAnim		= GameObject.Find ("Main Camera").transform.Find("logoAnimator").GetComponent<tk2dSpriteAnimator>();

		spClouds.GetComponent<Animation>().Play("movingCloud");
		GameAudio.MusicPlay(GameAudio.MainMenuMusicName);
    }

    // Update is called once per frame
    void Update() {

        // once makes the logo sequence start only the first time the cloud animation is seen
        // stopped.
        if (!spClouds.GetComponent<Animation>().isPlaying && once == true)
		{
			once = false; 
			soundEffect ();
            spLogoAnim.Play();
			Invoke("callCloud", 3.5f);
		}
	}

	void soundEffect () {
		GetComponent<AudioSource>().Play ();
	}

	void callCloud () {
		spClouds.GetComponent<Animation>().Play("movingCloudHide");
        // The main scene opens 4 seconds after the clouds start hiding, which is 7.5 seconds after
        // the logo begins.
        Invoke("goToMainScene", 4f);
	}

	void goToMainScene () {
	    Application.LoadLevel("MainScene");	
	}
}
