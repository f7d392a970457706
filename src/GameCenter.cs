/*
 * Signs the local player in to the platform's social service when the object starts. On success it
 * requests both achievement progress and achievement descriptions, and caches each result array in
 * a static field. Because the object survives scene loads, those cached arrays stay reachable from
 * any caller. GetAchievementInfo maps a game-side integer to a service id through
 * GetGameCenterAchievementID, then searches the cached descriptions. It returns null until they
 * have loaded or when no id matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCenter : MonoBehaviour
{
	static GameObject Banner;
	public static UnityEngine.SocialPlatforms.IAchievement[] loadedAchievements;
	public static UnityEngine.SocialPlatforms.IAchievementDescription[] achievementDescriptions;



	void Start ()
	{
		Social.localUser.Authenticate (ProcessAuthentication);
	}


	void Update ()
	{
	}


	
	// Initial Setup (called when Unity Script is loaded...)
	void Awake () 
	{
		DontDestroyOnLoad(transform.gameObject);
	}




	void OnGUI ()
	{
	}


	void ProcessAuthentication (bool success)
	{
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			// Both loads start only after authentication succeeds, so the static arrays stay null
			// if sign-in fails.
			Social.LoadAchievements (ProcessLoadedAchievements);
			Social.LoadAchievementDescriptions (ProcessLoadedAchievementDescriptions);
		} else
			Debug.Log ("Failed to authenticate");
	}




	void ProcessLoadedAchievements (UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
		// Stored even when empty, so after a load callers see an empty array rather than null.
		loadedAchievements = achievements;

		if (achievements.Length == 0) {
			Debug.Log ("Error: no achievements found");
		} else
			Debug.Log ("Got " + achievements.Length + " achievements");
	}



	void ProcessLoadedAchievementDescriptions (UnityEngine.SocialPlatforms.IAchievementDescription[] achievements)
	{
		// show achievement descriptions
		achievementDescriptions = achievements;
		if (achievements.Length > 0) {
			Debug.Log ("Got " + achievements.Length + " achievement descriptions");
			string desc = "Achievement Descriptions:\n";
			foreach (UnityEngine.SocialPlatforms.IAchievementDescription achievement in achievements) {
				desc += "\t" + achievement.id + " " + achievement.title + " " + achievement.unachievedDescription + "\n";
				// This runs inside the loop, so each pass logs the whole accumulated string; three
				// descriptions produce logs of one, two and three lines.
				Debug.Log(desc);
			}
		} else
			Debug.Log ("Failed to load achievement descriptions");
	}



	static public UnityEngine.SocialPlatforms.IAchievementDescription GetAchievementInfo (int achievementID)
	{
		string gameCenterAchievementID = GetGameCenterAchievementID (achievementID);
	
		// Covers lookups made before descriptions arrive, when the field is still null.
		if (achievementDescriptions != null && achievementDescriptions.Length > 0) {
			foreach (UnityEngine.SocialPlatforms.IAchievementDescription ach in achievementDescriptions) {
				if (ach.id == gameCenterAchievementID)
					return ach;
			}
		}
		
		return null;
	}

	static public string GetGameCenterAchievementID (int val)
	{
		switch (val) {
		case 1:
			return "grp.YOU_NEED_AN_UPGRADE";

		case 2:
			return "grp.A_SCREW_LOOSE";

		case 3:
			return "grp.READY_FOR_EVEREST";

		case 4:
			return "grp.YOU_HAVE_AN_ADDICTION";

		case 5:
			return "grp.PSYCHOPATH";

		case 6:
			return "grp.PERSISTENT";

		case 7:
			return "grp.THAT_IS_NOT_WATER";
		
		case 8:
			return "grp.LAZY_MACHINE";

		case 9:
			return "grp.SELF_LOVE";

		case 10:
			return "grp.EXPLOSION_FEVER";

		case 11:
			return "grp.MORE_THAN_CLEAN";

		case 12:
			return "grp.RECYCLING_MACHINE";

		case 13:
			return "grp.SUPER_MARINE";

		case 14:
			return "grp.TRASH_VACCINE";

		case 15:
			return "grp.MADE_IT_ALL_GREEN";

		// Any value outside 1 to 15, such as 0, 16 or -1, falls through to this id.
		default:
			return "grp.CRAZY_GOOD";
		}
	}
}
