using System;
using UnityEngine;


/// <summary>
/// This manager is used to unlock missions in the demo.
/// </summary>
public class DemoManager: MonoBehaviour {
	private int nFirstTime;
	void Start ()
	{
		// The first-session flag defaults to 0 when it has never been saved.
		nFirstTime = PlayerPrefs.GetInt ("isFirstSession", 0);
		// The unlock step runs only in demo builds.
		if(GamePlay.version == Version.DEMO)
			UnlockDemoMissions();
	}
	
	private void UnlockDemoMissions () 
	{
	}
}
