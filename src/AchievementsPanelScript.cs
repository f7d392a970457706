using UnityEngine;
using UnityEngine.SocialPlatforms;

/*
 * DESCRIPTION: ACHIEVEMETNS PANEL SCRIPT FOR THE MAIN MENU SCREEN
 */
public class AchievementsPanelScript : MonoBehaviour {

    //GameObject Array for the Achievements Panel
    GameObject[] achievements = new GameObject[16];

	// Use this for initialization
	void Start () 
    {
        //Setting up the title and description for each of the achievements
	    for (int i = 0; i < 16; i++)
        {
            // Exactly 16 children named "Achievement (0)" to "Achievement (15)" must exist under
            // Cameras/AchievementsPanel, or the lookup throws.
            achievements[i] = GameObject.Find("Cameras").transform.FindChild("AchievementsPanel").FindChild("Achievement (" + i + ")").gameObject;
        }

        // The slots are filled before the panel hides itself, while the children can still be
        // reached through the active hierarchy.
        SetInfo();

        this.gameObject.SetActive(false);
	}

	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /*
     * SETINFO - Description
     * PARAMS - none
     * Getting the Achievements from the player's game center account and
     * Sets all achievements to gray if player has not attained them yet
     * Sets all the description of the achievements if the player is logged on
     */
    void SetInfo()
    {
        //If no achievements are found exit the method
        if (GameCenter.achievementDescriptions == null || GameCenter.achievementDescriptions.Length == 0)
        {
            // If the descriptions have not loaded yet, the slots keep their scene defaults, since
            // SetInfo only runs once in Start.
            return;
        }

        //Getting the achievements from the player
        IAchievementDescription[] descriptions = GameCenter.achievementDescriptions;


        //Setting all of the titles and description of the achievements
        for(int i = 0 ; i < descriptions.Length; i++)
        {
            //If player hasn't attained the achievements make them darker
            achievements[i].GetComponentInChildren<SpriteRenderer>().color = Color.gray;

            //Title goes here
            achievements[i].transform.FindChild("Title").GetComponent<tk2dTextMesh>().text = descriptions[i].title;

            //Description goes here
            achievements[i].transform.FindChild("Description").GetComponent<tk2dTextMesh>().text = descriptions[i].achievedDescription;
        }

        //Check which achievements the player has attained
        CheckAchieved(descriptions);
    }



    /*
     * CheckAchieved - Descrition
     * PARAMS - IAchievementDescription[] descriptions
     * Check the achievements the player has attained and lightens them on the Achievements Panel
     * PARAMS: array of descriptions of all achievement   
     */
    void CheckAchieved(IAchievementDescription[] descriptions)
    {
        //If player has no achievements exit the method
        if (GameCenter.loadedAchievements == null || GameCenter.achievementDescriptions.Length == 0)
        {
            // The guard checks loadedAchievements for null but the descriptions for length, so an
            // empty achievement list passes and simply matches nothing.
            return;
        }

        //Getting the achievements from the player
        IAchievement[] achievements = GameCenter.loadedAchievements;


        //for each achievement check if the player has attained
        for (int i = 0; i < descriptions.Length; i++)
        {
            // Description i is paired with slot i by position, so more than 16 descriptions would
            // index past the array.
            foreach (IAchievement achieved in achievements)
            {
                //If the id of the achievement is found in the player's achievements
                if (achieved.id == descriptions[i].id)
                {
                    //Lighten up the perm of the achievement
                    this.achievements[i].GetComponentInChildren<SpriteRenderer>().color = Color.white;
                }
            }
        }
    }
}
