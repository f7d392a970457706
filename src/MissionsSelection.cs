/*
 * Holds an option value that MissionsSceneManager reads to decide what a click does.
 */
using UnityEngine;

public class MissionsSelection : MonoBehaviour {

	public enum idOption{
		zones,
		exitZones,
		exitMissions,
		goToMission,
		missions
	}
	public idOption option;
}
