/*
 * Static fields shared as game-wide state: the current zone and mission, mission counts, unlocked
 * levels, scene flags and a pending scene name.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour
{
	public static int Zone = 0;
	public static int Mission = 0;
	public static int objectivesPerMission = 1;
	public static int missionsPerZone = 10;
	/// <summary>
	/// A fixed five-slot array whose entries all start at zero.
	/// </summary>
	public static int[] currentValueSwipe = new int[5];
	public static int AmazonValueSwipe = 0;
	public static bool isBossScene = false;
	public static int levelsUnlocked = 10;
	public static string Version = "N"  ;
	public static int currentInfoScreen = -1 ;
	
	public static string loadLevelAsync = string.Empty;

	public static MissionManagerScript missionManagerScript510;
}
