/*
 * Tracks player actions during a mission and turns them into store achievements. Update compares
 * the mop's and the mission's status with last frame's values, so each counter moves only when a
 * state is entered, not on every frame it lasts. Counters that must outlive a session are kept in
 * PlayerPrefs: some are per zone and mission, some are global. The static methods are called from
 * other scripts and depend on the static references that Start sets. Every unlock goes through
 * awardAchievement to SetAndroidTrophy, while the Progress helpers send partial percentages to the
 * Amazon service alone.
 */
using UnityEngine;
using System.Xml;
using System;

/// <summary>
/// Must be in the scene next to objects named "MissionManager" and "Mop" and one tagged
/// "HealthBar", because Start looks them up by name and tag and uses them at once.
/// </summary>
public class TrophySystem : MonoBehaviour
{
    private MopScript mop;
    /// <summary>
    /// Last frame's mop status, used to spot the frame on which a crash starts.
    /// </summary>
    private MopStatus lastMopStatus;
    private int lastMission;
    /// <summary>
    /// Last frame's mission status, so the fail, restart and finish handlers each run once per
    /// transition.
    /// </summary>
    private MissionStatus lastMissionStatus;
    /// <summary>
    /// Static so that the static EnergyTrophy can read lives; it stays null until a Start has run.
    /// </summary>
    private static HealthBarScript healthBarScript;
    /// <summary>
    /// Crash count for this component, cleared by SetRestart when the mop is found again.
    /// </summary>
    private int crashNum;
    /// <summary>
    /// Static because CleanMissionTrophy reads it; Start clears it, so it counts only fails since
    /// this component started.
    /// </summary>
    private static int failNum;
    private int bombNum;
    /// <summary>
    /// Loaded from the global "T007P" key, so it adds up over every mission.
    /// </summary>
    private int poolNum;
    private int repeatNum;
    private static int restartNum;
    private static ObjectiveScript[] objectives = null;

    /// <summary>
    /// Has to run before any static method of this class is called, because those read objectives
    /// and healthBarScript.
    /// </summary>
    private void Start()
    {
        // Collects every ObjectiveScript on the mission manager; EnemyTrophy scans this array.
        objectives = GameObject.Find("MissionManager").GetComponents<ObjectiveScript>();

        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        lastMopStatus = mop.GetMopStatus();
        healthBarScript = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthBarScript>();
        lastMissionStatus = MissionManagerScript.missionStatus;
        failNum = 0;
        restartNum = 0;
        // Keys are built as prefix + "Z" + zone + "M" + mission + suffix. PlayerPrefs.GetInt
        // returns 0 when the key is missing, so a new mission starts its count at zero.
        repeatNum = PlayerPrefs.GetInt("T006Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "R");
        poolNum = PlayerPrefs.GetInt("T007P");
        bombNum = PlayerPrefs.GetInt("T010Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "B");
    }

    /// <summary>
    /// Runs two separate edge detectors each frame, one on mop movement and one on mission state.
    /// </summary>
    private void Update()
    {
        switch (mop.GetMopStatus())
        {
            case MopStatus.isClimbing:
            case MopStatus.isJumpingWall:
                {
                    // Scheduling only when nothing is pending keeps the 10-second timer from
                    // starting again every frame, so the trophy needs 10 seconds in a row of
                    // climbing or wall jumping. Moving between those two statuses keeps the timer
                    // running.
                    if (IsInvoking("ClimbingTrophy"))
                    {

                    }
                    else
                    {
                        Invoke("ClimbingTrophy", 10);
                    }
                }
                break;

            // Only the frame that enters the crash state counts. A crash that lasts 30 frames adds
            // one to crashNum, not 30.
            case MopStatus.isCrashing:
                {
                    if (lastMopStatus != MopStatus.isCrashing)
                    {
                        CrashingTrophy();
                    }
                }
                break;

            default:
                {
                    // Any other status stops a pending climb timer, so a short break starts the 10
                    // seconds over.
                    CancelInvoke("ClimbingTrophy");
                }
                break;
        }
        // Read again instead of reusing the switch value, so it holds whatever status the mop has
        // after this frame's handlers.
        lastMopStatus = mop.GetMopStatus();

        switch (MissionManagerScript.missionStatus)
        {
            // Exit mission
            case MissionStatus.isFailed:
                {
                    // The failure is handled only on the frame it starts; on later frames the
                    // break leaves the switch.
                    if (lastMissionStatus == MissionStatus.isFailed)
                    {
                        break;
                    }
                    else
                    {
                        // The collider that ended the mission picks the cause trophy. "DieFloor"
                        // feeds the pool count and "Mine" feeds the bomb count, and every failure
                        // also feeds the fail count.
                        if (mop.GetCurrentCollider() == "DieFloor")
                        {
                            PoolTrophy();
                        }
                        else if (mop.GetCurrentCollider() == "Mine")
                        {
                            BombTrophy();
                        }
                        FailTrophy();
                        break;
                    }
                }
            // Restart mission
            case MissionStatus.isRestarted:
                {
                    // Counts the restart once per transition, but SetRestart runs on every
                    // restarted frame so it can catch a new mop whenever it shows up.
                    if (lastMissionStatus != MissionStatus.isRestarted)
                    {
                        restartNum++;
                    }
                    SetRestart();
                }
                break;
            // Repetitive trophy
            case MissionStatus.isFinished:
                // Entering the finished state once counts as one repeat and one possible
                // full-battery finish.
                if (lastMissionStatus != MissionStatus.isFinished)
                {
                    RepeatTrophy();
                    FullBatteryTrophy();
                }
                break;
            case MissionStatus.isNotPlaying:
                break;
        }
        // Stored after both switches, so next frame compares against this frame's mission state.
        lastMissionStatus = MissionManagerScript.missionStatus;

    }

    /// <summary>
    /// Ids 0 to 15 line up with the cases of SetAndroidTrophy, which reports them to the store.
    /// </summary>
    public static void awardAchievement(int achievement)
    {
        Debug.Log("Unlock Achievement: " + achievement);
        SetAndroidTrophy(achievement);
    }

    /// <summary>
    /// Awards id 0 only when this component has seen no restart and no failure since its Start.
    /// </summary>
    public static void CleanMissionTrophy()
    {
        if (restartNum == 0 && failNum == 0)
        {
            awardAchievement(0);
            Debug.Log("¡Trabajando duro!");
        }
    }

    /// <summary>
    /// Raises both the session fail count and a saved per-mission total.
    /// </summary>
    private void FailTrophy()
    {
        failNum++;

        // The saved key ends in "F" and is separate for each zone and mission, so failures in one
        // mission never count toward another.
        int Total = PlayerPrefs.GetInt("T001Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "F");

        Total++;


        // True from the tenth failure on, so id 1 is reported again on every later failure too;
        // for example a total of 12 still reports it.
        if (Total > 9)
        {
            awardAchievement(1);
            Debug.Log("¡Necesitas una actualización!");
        }
        else
        {

        }
        // Progress is total times 10: a total of 4 sends 40. The value is not capped, so 12 sends
        // 120.
        FailTrophyProgress(Total);

        PlayerPrefs.SetInt("T001Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "F", Total);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// The fifth crash, and each one after it, reports id 2 until SetRestart clears crashNum.
    /// </summary>
    private void CrashingTrophy()
    {
        crashNum++;

        if (crashNum > 4)
        {
            awardAchievement(2);
            Debug.Log("¡Perdiste un tornillo!");
        }
        else
        {

        }
    }

    /// <summary>
    /// Called only by the delayed Invoke from Update, which means 10 seconds of climbing or wall
    /// jumping without a break.
    /// </summary>
    private void ClimbingTrophy()
    {
        awardAchievement(3);
        Debug.Log("¡Listo para el Everest!");
    }

    /// <summary>
    /// Awards id 4 only when exactly 3 lives remain, as read from the health bar found in Start.
    /// </summary>
    public static void EnergyTrophy()
    {
        if (healthBarScript.GetMopLifes() == 3)
        {
            awardAchievement(4);
            Debug.Log("¡Tienes una adicción!");
        }
    }

    /// <summary>
    /// Checks each Eliminate objective that targets the killed type or Any. Each matching objective
    /// whose count is over its goal reports id 5, so one kill can report it more than once.
    /// </summary>
    public static void EnemyTrophy(EnemyType enemyType, int[] enemyTypeCounter)
    {
        int total = -1;

        // Throws if no Start has run, because objectives is null until then.
        for (int i = 0; i < objectives.Length; i++)
        {
            ObjectiveScript currentObjective = objectives[i];
            if (currentObjective.objectiveType == ObjectiveType.Eliminate)
            {
                if (enemyType == currentObjective.enemyType || currentObjective.enemyType == EnemyType.Any)
                {
                    {
                        // The counter is indexed by the objective's enemy type, not the killed
                        // type. For an Any objective, that is the Any slot. The
                        // count must exceed the goal: with a goal of 10, it takes 11.
                        total = enemyTypeCounter[(int)currentObjective.enemyType];
                        if (total > currentObjective.goal)
                        {
                            awardAchievement(5);
                            Debug.Log("Psicópata");
                        }
                        else
                        {

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// repeatNum was loaded in Start from this mission's "R" key, so the count covers every
    /// session.
    /// </summary>
    private void RepeatTrophy()
    {
        repeatNum++;

        // Reached on the tenth finish of the same mission and on every finish after it.
        if (repeatNum > 9)
        {
            awardAchievement(6);
            Debug.Log("Persistente");
        }
        // Sends repeatNum times 10 as progress, so the seventh finish sends 70.
        PersistentProgressTrophy(repeatNum);

        PlayerPrefs.SetInt("T006Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "R", repeatNum);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Uses the global pool count, then saves it straight away so a crash or quit after the failure
    /// does not lose it.
    /// </summary>
    private void PoolTrophy()
    {
        poolNum++;

        if (poolNum > 9)
        {
            awardAchievement(7);
            Debug.Log("¡Eso no es agua!");
        }
        PoolTrophyProgress(poolNum);

        PlayerPrefs.SetInt("T007P", poolNum);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reached only from GetProgressZone, when every mission of a zone has its key but the zone is
    /// below 50%.
    /// </summary>
    private static void LazyTrophy()
    {
        awardAchievement(8);
        Debug.Log("Eres un perezoso");
    }

    /// <summary>
    /// The global "T009" count goes up only for finishes with exactly 3 lives; other finishes read
    /// it and leave it as it is.
    /// </summary>
    private void FullBatteryTrophy()
    {
        int total = PlayerPrefs.GetInt("T009");

        if (healthBarScript.GetMopLifes() == 3)
        {
            total++;

            PlayerPrefs.SetInt("T009", total);

            PlayerPrefs.Save();
        }

        // Uses an exact match, not a minimum. Finishing with full battery at 21 does not report id
        // 9, but a later finish without full battery, with the count still at 20, reports it
        // again.
        if (total == 20)
        {
            awardAchievement(9);
            Debug.Log("Amor propio");
        }
        // Sends the count times 5 as progress: 7 full-battery finishes send 35.
        SelfLoveProgress(total);
    }

    /// <summary>
    /// Same pattern as PoolTrophy, but the count is kept per zone and mission under the "B" key and
    /// reports id 10 from the tenth mine death on.
    /// </summary>
    private void BombTrophy()
    {
        bombNum++;

        if (bombNum > 9)
        {
            awardAchievement(10);
            Debug.Log("¡Fiebre por los explosivos!");
        }
        BombTrophyProgress(bombNum);

        PlayerPrefs.SetInt("T010Z" + GlobalVariables.Zone + "M" + GlobalVariables.Mission + "B", bombNum);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Zones 1 to 5 map to ids 11 to 15. Any other zone number reports nothing but still writes the
    /// log line.
    /// </summary>
    private static void ZoneTrophy(int zone)
    {
        switch (zone)
        {
            case 1:
                awardAchievement(11);
                break;
            case 2:
                awardAchievement(12);
                break;
            case 3:
                awardAchievement(13);
                break;
            case 4:
                awardAchievement(14);
                break;
            case 5:
                awardAchievement(15);
                break;
        }

        Debug.Log("Zona " + zone + " 100% completada");
    }

    /// <summary>
    /// For each of the five zones, walks the zone's XML for missions and objectives, adds up the
    /// stored objective points and mission keys, and passes the zone totals to GetProgressZone.
    /// </summary>
    public static void CheckZones()
    {
        int missionNum = 1;
        int objPoints = 0;
        int totalObjPoints = 0;
        int objNum = 1;

        int missionsComp = 0;

        int zoneObjPoints = 0;
        int zoneObjectives = 0;

        int zoneObjTotal = 0;
        int totalKeys = 0;


        for (int zoneNum = 1; zoneNum <= 5; zoneNum++)
        {
            // Loads the English XML as a TextAsset from Resources. A missing file gives null, and
            // the next line that reads its text then throws.
            TextAsset textAsset = (TextAsset)Resources.Load("XMLData/Zone" + zoneNum + "_English");

            zoneObjTotal = 0;
            zoneObjPoints = 0;

            XmlDocument xmlDocument = new XmlDocument();

            xmlDocument.LoadXml(textAsset.text);

            // Looks at the children of every "zone" element. Those children are matched by name
            // against "mission" + missionNum.
            XmlNodeList zoneNodeList = xmlDocument.GetElementsByTagName("zone");

            foreach (XmlNode zoneNode in zoneNodeList)
            {
                XmlNodeList mainZoneNode = zoneNode.ChildNodes;

                foreach (XmlNode zNode in mainZoneNode)
                {
                    // missionNum goes up only when its element is found. Missions have to appear
                    // as siblings in ascending order, and a mission3 placed before mission2 is
                    // never matched. Missions past missionsPerZone are ignored.
                    if (zNode.Name == "mission" + missionNum && missionNum <= GlobalVariables.missionsPerZone)
                    {
                        XmlNodeList currentMissionNode = zNode.ChildNodes;

                        foreach (XmlNode cmnode in currentMissionNode)
                        {
                            // Objectives are matched the same way, in order, as "objective1Desc",
                            // "objective2Desc" and so on.
                            if (cmnode.Name == "objective" + objNum + "Desc")
                            {
                                // The switch handles objectives 1 to 6 only. At objNum 7 no case
                                // runs, objNum stays 7, and the mission's later objectives are not
                                // counted.
                                switch (objNum)
                                {
                                    case 1:
                                        objPoints = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "O" + objNum + "S");
                                        totalObjPoints = totalObjPoints + objPoints;
                                        zoneObjectives++;
                                        objNum++;
                                        break;

                                    case 2:
                                        objPoints = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "O" + objNum + "S");
                                        totalObjPoints = totalObjPoints + objPoints;
                                        zoneObjectives++;
                                        objNum++;
                                        break;

                                    case 3:
                                        objPoints = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "O" + objNum + "S");
                                        totalObjPoints = totalObjPoints + objPoints;
                                        zoneObjectives++;
                                        objNum++;
                                        break;

                                    case 4:
                                        objPoints = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "O" + objNum + "S");
                                        totalObjPoints = totalObjPoints + objPoints;
                                        zoneObjectives++;
                                        objNum++;
                                        break;

                                    case 5:
                                        objPoints = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "O" + objNum + "S");
                                        totalObjPoints = totalObjPoints + objPoints;
                                        zoneObjectives++;
                                        objNum++;
                                        break;

                                    case 6:
                                        objPoints = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "O" + objNum + "S");
                                        totalObjPoints = totalObjPoints + objPoints;
                                        zoneObjectives++;
                                        objNum++;
                                        break;
                                }
                            }
                        }

                        // A mission counts toward totalKeys only when its stored "K" value is
                        // exactly 1.
                        int unlock = PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + zoneNum + "M" + missionNum + "K");
                        if (unlock == 1)
                        {
                            totalKeys++;
                        }

                        // A mission counts as completed at 50% or more of its objective points; 2
                        // points over 3 objectives gives 66.
                        if (GetPercentage(totalObjPoints, zoneObjectives) >= 50)
                        {
                            missionsComp++;
                        }

                        // Adds this mission's points and objective count to the zone totals, then
                        // clears the per-mission counters for the next mission.
                        missionNum++;
                        objNum = 1;
                        zoneObjPoints = zoneObjPoints + totalObjPoints;
                        totalObjPoints = 0;
                        zoneObjTotal = zoneObjTotal + zoneObjectives;
                        zoneObjectives = 0;
                    }
                }
            }
            GetProgressZone(zoneNum, missionsComp, zoneObjPoints, zoneObjTotal, totalKeys);
            // Resets the per-zone counters that the top of the loop does not clear, so the next
            // zone starts again from mission 1.
            missionNum = 1;
            missionsComp = 0;
            totalKeys = 0;
        }
    }

    /// <summary>
    /// Turns zone points into a whole-number percentage, sends it as progress, and decides between
    /// the zone trophy and the lazy trophy.
    /// </summary>
    private static void GetProgressZone(int zone, int nMissionsComp, int completedObjectives, int totalObjectives, int totalKeys)
    {
        int percentage = (completedObjectives * 100) / totalObjectives;
        ProgressZones(zone, percentage);

        // The 100% trophy is granted only for the zone being played, even though all five zones
        // are checked; other full zones only send progress.
        if (percentage >= 100 && zone == GlobalVariables.Zone)
        {
            ZoneTrophy(zone);
        }
        // All missions have keys (count equals missionsPerZone) but the zone is under half done.
        // For example, 9 points out of 20 gives 45, which leads to LazyTrophy.
        if (totalKeys == GlobalVariables.missionsPerZone)
        {
            if (percentage < 50)
            {
                LazyTrophy();
            }
        }
    }

    /// <summary>
    /// Integer division rounds down, so 1 of 3 gives 33. Zero objectives gives 0 instead of
    /// dividing by zero.
    /// </summary>
    private static int GetPercentage(int totalCompleted, int totalObjectives)
    {
        if (totalObjectives == 0)
        {
            return 0;
        }

        int percentage = (totalCompleted * 100) / totalObjectives;

        return percentage;
    }

    /// <summary>
    /// Runs every frame while the mission is restarted, but does its work only once the old mop
    /// reference no longer holds an object.
    /// </summary>
    private void SetRestart()
    {
        // Unity's implicit bool on a destroyed object is false. The method goes past this line
        // only after the old mop is gone, and then binds to the new one and clears crashNum.
        if (mop)
            return;

        mop = GameObject.Find("Mop").GetComponent<MopScript>();
        lastMopStatus = mop.GetMopStatus();
        crashNum = 0;
    }

    /// <summary>
    /// Unlocks one id in full on the store chosen by GamePlay.androidversion. Google Play handles
    /// every id from 0 to 15. Amazon unlocks only ids 0, 2, 3, 4, 5 and 8 here, and gets the
    /// counted trophies through the Progress helpers instead. Ids outside 0 to 15 only log.
    /// </summary>
    private static void SetAndroidTrophy(int idAchievement)
    {
        Debug.Log("Android Achievements");
        switch (idAchievement)
        {
            case 0:
                Debug.Log("Crazy Good");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    // A progress of 100 unlocks the Google Play achievement. The callback ignores
                    // the success flag, so a failed report is not retried.
                    Social.ReportProgress("ACHIEVEMENT_ID_CRAZY_GOOD", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
                {
                    // On Amazon, a full 100 unlocks it.
                    AGSAchievementsClient.UpdateAchievementProgress("crazygood", 100.0f);
                }
                break;

            case 1:
                Debug.Log("You Need An Upgrade");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_YOU_NEED_AN_UPGRADE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 2:
                Debug.Log("A Screw Loose");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_A_SCREW_LOOSE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
                {
                    	AGSAchievementsClient.UpdateAchievementProgress("ascrewloose", 100.0f);
                }
                break;

            case 3:
                Debug.Log("Ready for Everest");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_READY_FOR_EVEREST", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
                {
                    AGSAchievementsClient.UpdateAchievementProgress("readyforeverest", 100.0f);
                }
                break;

            case 4:
                Debug.Log("You Have an Addiction");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_YOU_HAVE_AN_ADDICTION", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
                {
                    AGSAchievementsClient.UpdateAchievementProgress("youhaveanaddiction", 100.0f);
                }
                break;

            case 5:
                Debug.Log("Psychopath");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_PSYCHOPATH", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
                {
                    AGSAchievementsClient.UpdateAchievementProgress("psychopath", 100.0f);
                }
                break;

            case 6:
                Debug.Log("Persistent");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_PERSISTENT", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 7:
                Debug.Log("That is not water");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_THAT_IS_NOT_WATER", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 8:
                Debug.Log("Lazy Machine");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_LAZY_MACHINE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                else if (GamePlay.androidversion == AndroidVersion.AmazonAppStore)
                {
                    AGSAchievementsClient.UpdateAchievementProgress("lazymachine", 100.0f);
                }
                break;

            case 9:
                Debug.Log("Self Love");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_SELF_LOVE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 10:
                Debug.Log("Explosion Fever");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_EXPLOSION_FEVER", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 11:
                Debug.Log("More Than Clean");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_MORE_THAN_CLEAN", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 12:
                Debug.Log("Recycling Machine");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_RECYCLING_MACHINE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 13:
                Debug.Log("Super Marine");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_SUPER_MARINE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 14:
                Debug.Log("Trash Vaccine");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_TRASH_VACCINE", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;

            case 15:
                Debug.Log("Made It All Green");
                if (GamePlay.androidversion == AndroidVersion.GooglePlay)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_MADE_IT_ALL_GREEN", 100.0f, (bool success) =>
                    {
                        return;
                    });
                }
                break;
        }
    }

    // http://docs.aws.amazon.com/mobile/sdk/unity/mobile-analytics/examples/incrementing-achievement-progress.html
    // https://developer.amazon.com/public/apis/engage/in-app-achievements/child_guides/achievements-ref-back-end
    private static void ProgressZones(int zone, float percentage)
    {
        // The Amazon names match the Google Play ids 11 to 15 used in SetAndroidTrophy for zones 1
        // to 5.
        string achivemetName = string.Empty;
        switch (zone)
        {
            case 1:
                Debug.Log("More Than Clean");
                achivemetName = "morethanclean";
                break;

            case 2:
                Debug.Log("Recycling Machine");
                achivemetName = "recyclingmachine";
                break;

            case 3:
                Debug.Log("Super Marine");
                achivemetName = "supermarine";
                break;

            case 4:
                Debug.Log("Trash Vaccine");
                achivemetName = "trashvaccine";
                break;

            case 5:
                Debug.Log("Made It All Green");
                achivemetName = "madeitallgreen";
                break;

            default:
                break;
        }
        // Like every Progress helper, this checks only whether the Amazon service is ready, not
        // GamePlay.androidversion, and skips the update silently when it is not.
        if (AGSClient.IsServiceReady())
        {
            AGSAchievementsClient.UpdateAchievementProgress(achivemetName, percentage);
        }
    }

    private void PersistentProgressTrophy(int countRepeatMission)
    {
        // Ten repeats make 100%: the fourth repeat sends 40.
        int percentage = (countRepeatMission * 100) / 10;

        if (AGSClient.IsServiceReady())
        {
            AGSAchievementsClient.UpdateAchievementProgress("persistent", percentage);
        }
    }

    private void SelfLoveProgress(int fullBatMissions)
    {
        // Twenty full-battery finishes make 100%, so each one adds 5.
        int percentage = (fullBatMissions * 100) / 20;

        if (AGSClient.IsServiceReady())
        {
            AGSAchievementsClient.UpdateAchievementProgress("selflove", percentage);
        }
    }

    private void BombTrophyProgress(int bombs)
    {

        // Ten mine deaths make 100%, so each one adds 10.
        int percentage = (bombs * 100) / 10;

        if (AGSClient.IsServiceReady())
        {
            AGSAchievementsClient.UpdateAchievementProgress("explosionfever", percentage);
        }
    }

    private void FailTrophyProgress(int countFailNum)
    {

        // Takes the saved per-mission fail total, not the session failNum, so the third failure
        // over all sessions sends 30.
        int percentage = (countFailNum * 100) / 10;

        if (AGSClient.IsServiceReady())
        {
            AGSAchievementsClient.UpdateAchievementProgress("youneedanupgrade", percentage);
        }
    }

    private void PoolTrophyProgress(int countPool)
    {


        // Takes the global pool count: the sixth fall sends 60.
        int percentage = (countPool * 100) / 10;

        if (AGSClient.IsServiceReady())
        {
            AGSAchievementsClient.UpdateAchievementProgress("thatisnotwater", percentage);
        }
    }

    private void TimerAds()
    {
        // SendMessage calls any method named ShowAds on the components of the object tagged
        // "FinalMenu". It throws if no object has that tag, because FindGameObjectWithTag then
        // returns null.
        GameObject.FindGameObjectWithTag("FinalMenu").SendMessage("ShowAds");
    }
}
