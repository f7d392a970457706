/*
 * Tracks one mission's objectives. Gameplay scripts report events through TrashCount,
 * EnemiesCount, DamageCount, DiscoverPlace and PowerUpCount. Each of these records the event as
 * the current context and bumps per-type counters; all but DamageCount then call
 * LookTheObjectives. LookTheObjectives compares each ObjectiveScript on this object that is still
 * pending in this run against its goal, and posts progress or completion notices. Avoid and
 * Maintain objectives are judged only when the shared static missionStatus reads isFinished, and
 * completions are then saved to PlayerPrefs once. Awake sizes every counter and status array and
 * loads descriptions from XML before any event arrives; a restart status rebuilds the per-run
 * state.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Linq;

/// <summary>
/// Of these values, this class's Update acts only on isRestarted and isFinished.
/// </summary>
public enum MissionStatus { isNotPlaying = 0, isPlaying, isPaused, isFinished, isFailed, isRestarted, isLoading };

public class MissionManagerScript : MonoBehaviour {

    /// <summary>
    /// Zone and Mission choose the XML asset and element that are read, and form part of every
    /// PlayerPrefs status key; Awake also copies them into GlobalVariables.
    /// </summary>
    public int Zone;
    public int Mission;

    /// <summary>
    /// Static, so every script reads the same value; TrashItemScript and WiredTaxiScript poll it
    /// each frame, and this class's Update reacts only on frames where it holds isRestarted or
    /// isFinished.
    /// </summary>
    public static MissionStatus missionStatus = MissionStatus.isPlaying;

    // Objetivos
    private ObjectiveScript[] objectives;
    /// <summary>
    /// Per-run result for each objective, parallel to objectives. It starts all Pending (the
    /// default 0) and is what LookTheObjectives tests and sets, while each
    /// ObjectiveScript.objectiveStatus holds the saved value.
    /// </summary>
    private ObjectiveStatus[] objectivesStatus;
    /// <summary>
    /// Parallel to objectives; entries stay null when the XML does not match the expected layout.
    /// </summary>
    public string[] localizedDescription;

    // Contadores
    private int[] trashTypeCounter;
    /// <summary>
    /// Counters are indexed by enum value. Slot 0 of trashTypeCounter and of enemyTypeCounter (the
    /// AllTrash and Any members) is bumped on every item or kill, so it holds the total.
    /// </summary>
    private int[] trashClassCounter;
    private int trashCounter;
    private int[] enemyTypeCounter;
    private int enemyCounter;
    private int[] enemyTypeDamageCounter;
    private int enemyDamageCounter;
    private int[] powerUpTypeCounter;
    /// <summary>
    /// The current* fields describe the latest event and act as implicit arguments to
    /// LookTheObjectives, so each caller sets the ones its case reads before calling it; they keep
    /// stale values between events.
    /// </summary>
    private ObjectiveType currentObjectiveType;
    private ObjectType currentObjectType;
    private TrashType currentTrashType;
    private TrashClass currentTrashClass;
    private EnemyType currentEnemyType;
    private HealthBarScript healthBarScript;
    private PowerUpType currentPowerUpType;
    /// <summary>
    /// Scratch index shared by the cases of LookTheObjectives.
    /// </summary>
    private int idx;

    // Varios
    private NotificationScript notificationScript;
    /// <summary>
    /// These once-flags stop the finish-time checks and the save from repeating on every frame that
    /// missionStatus stays isFinished; SetRestart clears them.
    /// </summary>
    private bool savedStatus;
    /// <summary>
    /// Awake overwrites this with the device's SystemLanguage name, which becomes part of the XML
    /// asset name.
    /// </summary>
    private string strLanguage = "English";
    private bool showedHealthObj;
    private bool showedAvoidObj;
    /// <summary>
    /// Set by DiscoverPlace; Place objectives complete only while it is true.
    /// </summary>
    private bool discoveredPlace;

    void Awake()
    {
        GlobalVariables.Zone = Zone;
        GlobalVariables.Mission = Mission;

        strLanguage = Application.systemLanguage.ToString();
        objectives = GetComponents<ObjectiveScript>();
        // This only writes saved values into each ObjectiveScript. The per-run array built next
        // starts all Pending regardless, so objectives finished in an earlier play are tracked
        // again.
        LoadObjectiveStatus();

        // Creamos el array de status
        objectivesStatus = new ObjectiveStatus[objectives.Length];
        // Must exist before LoadXmlLocalizationData, which derives the expected XML child count
        // from its length.
        localizedDescription = new string[objectives.Length];

        // Iniciamos el contador de basuras
        int size = Enum.GetValues(typeof(TrashType)).Length;
        // Arrays are sized by member count, so an enum's integer values must run from 0 to n-1 for
        // the counter indexing to stay in range.
        trashTypeCounter = new int[size];
        size = Enum.GetValues(typeof(TrashClass)).Length;
        trashClassCounter = new int[size];

        // Iniciamos contador de enemigos
        size = Enum.GetValues(typeof(EnemyType)).Length;
        enemyTypeCounter = new int[size];
        size = Enum.GetValues(typeof(EnemyType)).Length;
        enemyTypeDamageCounter = new int[size];

        // Iniciamos contador de power ups
        size = Enum.GetValues(typeof(PowerUpType)).Length;
        powerUpTypeCounter = new int[size];

        // Both lookups need objects tagged Notification and HealthBar to be present at Awake; the
        // notification script receives every progress and completion notice.
        notificationScript = GameObject.FindGameObjectWithTag("Notification").GetComponent<NotificationScript>();
        healthBarScript = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthBarScript>();
        savedStatus = false;
        showedHealthObj = false;
        showedAvoidObj = false;
        discoveredPlace = false;

        // Cargamos los datos en el idioma seleccionado
        LoadXmlLocalizationData();
    }

    /// <summary>
    /// Uses each LocalizableText mesh's current text as the Localization key; an empty result
    /// leaves the text as it was.
    /// </summary>
    private void SetLanguage()
    {
        GameObject[] localizableTextObjects = GameObject.FindGameObjectsWithTag("LocalizableText");
        foreach (GameObject localizableTextObject in localizableTextObjects)
        {
            tk2dTextMesh itemText = localizableTextObject.GetComponent<tk2dTextMesh>();
            string localizedString = Localization.GetText(itemText.text);
            if (localizedString != string.Empty)
                itemText.text = localizedString;
        }
    }

    void Update()
    {
        switch (missionStatus)
        {
            case MissionStatus.isRestarted:
                // SetRestart runs on every frame the status stays isRestarted; it only rebuilds
                // arrays and clears flags, so repeating it leaves the same state.
                SetRestart();
                break;
            case MissionStatus.isFinished:
                // Health and Avoid checks run before SaveStatus so that completions they add in
                // the same frame are persisted; each of the three is guarded by its own flag and
                // runs once per finish.
                HealthObjectives();
                AvoidObjectives();
                SaveStatus();
                break;
        }
    }

    public int GetZone()
    {
        return Zone;
    }

    public int GetMission()
    {
        return Mission;
    }

    /// <summary>
    /// Returns the number of ObjectiveScript components found in Awake.
    /// </summary>
    public int GetObjectives()
    {
        return objectives.Length;
    }

    /// <summary>
    /// Objective ids are 1-based in keys. For example, zone 2, mission 3, second objective reads
    /// the key ending Z2M3O2S. A missing key reads as 0, which is ObjectiveStatus.Pending.
    /// </summary>
    private void LoadObjectiveStatus()
    {
        // Cargamos el status
        for (int idObjective = 1; idObjective <= objectives.Length; idObjective++)
        {
            objectives[idObjective - 1].objectiveStatus = (ObjectiveStatus)PlayerPrefs.GetInt(GlobalVariables.Version + "Z" + Zone + "M" + Mission + "O" + idObjective + "S");
        }
    }

    // Agrega un script de objetivo
    public void AddComponent()
    {
        // The added ObjectiveScript is picked up by GetComponents in Awake, SaveData or
        // DeleteData.
        gameObject.AddComponent<ObjectiveScript>();
    }

    // Guardamos los logros en playerprefs
    private void SaveStatus()
    {
        // PlayerPrefs.Save flushes once, after all keys are set.
        if (savedStatus) return;

        for (int i = 1; i <= objectives.Length; i++)
        {
            // Only Complete entries are written, so a status saved as Complete by an earlier play
            // is never overwritten with Pending; the in-memory ObjectiveScript copy is updated
            // too.
            if (objectivesStatus[i - 1] == ObjectiveStatus.Complete)
            {
                objectives[i - 1].objectiveStatus = ObjectiveStatus.Complete;
                PlayerPrefs.SetInt(GlobalVariables.Version + "Z" + Zone + "M" + Mission + "O" + i + "S", (int)objectives[i - 1].objectiveStatus);
            }
        }

        PlayerPrefs.Save();
        savedStatus = true;
    }

    // Cargamos los datos del XML
    private void LoadXmlLocalizationData()
    {
        // Carga el texto dependiendo del lenguaje seleccionado
        TextAsset textAsset = (TextAsset)Resources.Load("XMLData/Zone" + Zone + "_" + strLanguage);
        // Asset names are Zone<Zone>_<language>, e.g. Zone1_Spanish; when none exists for the
        // device language, the English asset is used.
        if (textAsset == null)
            textAsset = (TextAsset)Resources.Load("XMLData/Zone" + Zone + "_English");

        // Cargamos el texto.

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities referenced by the
        // text.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("mission" + Mission);
        // The mission element must have exactly two children per objective, a Desc element and an
        // ObjectType element, as SaveData writes them. For example, 3 objectives need 6 children;
        // otherwise every description stays null.
        int objectivesChilds = localizedDescription.Length * 2;// descripción + tipo
        int idObjective = 1;

        if (xmlNodeList != null && xmlNodeList[0] != null && xmlNodeList[0].ChildNodes != null && xmlNodeList[0].ChildNodes.Count == objectivesChilds)
        {
            for (int ii = 1; ii <= objectivesChilds; ii++)
            {
                // Children are matched in order. Only an element named objective<n>Desc for the
                // next expected n fills slot n-1, so Desc elements out of sequence are skipped and
                // their slots stay null.
                if (xmlNodeList[0].ChildNodes[ii - 1].Name == "objective" + idObjective + "Desc")
                {
                    localizedDescription[idObjective - 1] = xmlNodeList[0].ChildNodes[ii - 1].InnerText;
                    idObjective++;
                }
            }
        }
    }

    /// <summary>
    /// Index is 0-based, matching objectives and GetObjectiveStatus.
    /// </summary>
    public string GetLocalizedDescription(int idx)
    {
        return localizedDescription[idx];
    }

    // Si estamos en el editor... Guardamos los datos en el XML
    public void SaveData()
    {
        // Re-reads the components so that objectives added or removed since Awake are included.
        if (Application.isEditor)
        {
            objectives = GetComponents<ObjectiveScript>();
        }

        // Only the English asset under the project's Assets folder is rewritten; other language
        // files are untouched.
        string file = Application.dataPath + "/MopGame/Resources/XMLData/Zone" + Zone + "_English.xml";

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(file);

        XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("mission" + Mission);

        // The first mission element receives the rebuilt children; RemoveAll empties every
        // matching element, attributes included.
        XmlNode elemRoot = xmlNodeList[0];
        foreach (XmlNode node in xmlNodeList)
        {
            node.RemoveAll();
        }

        for (int i = 1; i <= objectives.Length; i++)
        {
            // Each objective becomes a Desc element and an ObjectType element holding the enum's
            // integer, which is the pair layout LoadXmlLocalizationData checks.
            XmlElement objectiveDescXml = xmlDoc.CreateElement("objective" + i + "Desc");
            objectiveDescXml.InnerText = objectives[i - 1].description;

            XmlElement objectiveObjectTypeXml = xmlDoc.CreateElement("objective" + i + "ObjectType");
            objectiveObjectTypeXml.InnerText = ((int)objectives[i - 1].objectType).ToString();

            elemRoot.AppendChild(objectiveDescXml);
            elemRoot.AppendChild(objectiveObjectTypeXml);

            // Guardamos el estatus del objetivo.
            PlayerPrefs.SetInt(GlobalVariables.Version + "Z" + Zone + "M" + Mission + "O" + i + "S", (int)objectives[i - 1].objectiveStatus);
        }

        // The file is saved and PlayerPrefs flushed only after all objectives are written.
        xmlDoc.Save(file);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Empties the mission's XML element and removes every objective status key for this zone and
    /// mission, leaving the element itself and other missions' keys in place.
    /// </summary>
    public void DeleteData()
    {
        if (Application.isEditor)
        {
            objectives = GetComponents<ObjectiveScript>();
        }

        // Delete Prefs
        string file = Application.dataPath + "/MopGame/Resources/XMLData/Zone" + Zone + "_English.xml";

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(file);

        XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("mission" + Mission);

        foreach (XmlNode node in xmlNodeList)
        {
            node.RemoveAll();
        }

        for (int i = 1; i <= objectives.Length; i++)
        {
            // Borramos el estatus del objetivo.
            PlayerPrefs.DeleteKey(GlobalVariables.Version + "Z" + Zone + "M" + Mission + "O" + i + "S");
        }

        xmlDoc.Save(file);
        PlayerPrefs.Save();
    }

    // Cuenta las objetos tiene el mop
    public void TrashCount(TrashType trashType, TrashClass trashClass)
    {
        // Trash always counts as a Collect event on a TrashItem.
        currentObjectiveType = ObjectiveType.Collect;
        currentObjectType = ObjectType.TrashItem;
        currentTrashClass = trashClass;
        currentTrashType = trashType;

        // Example: collecting a Can of class Metal bumps trashTypeCounter[Can],
        // trashClassCounter[Metal] and the total in trashTypeCounter[0], then checks objectives.
        trashTypeCounter[(int)trashType]++;
        trashClassCounter[(int)trashClass]++;
        trashCounter++;

        // Si es All Trash, incrementamos la cuenta del All Trash
        trashTypeCounter[0]++;

        LookTheObjectives();
    }

    // Cuenta los enemigos que no se han salvado
    public void EnemiesCount(EnemyType enemyType)
    {
        // Kills count as Eliminate events against enemies.
        currentObjectiveType = ObjectiveType.Eliminate;
        currentObjectType = ObjectType.Enemy;
        currentEnemyType = enemyType;

        enemyTypeCounter[(int)enemyType]++;
        enemyCounter++;

        // Si es All Enemy, incrementamos la cuenta del All Enemy
        enemyTypeCounter[0]++;

        LookTheObjectives();
        // Trophies are evaluated after objectives and receive the full per-type kill array.
        TrophySystem.EnemyTrophy(enemyType, enemyTypeCounter);
    }

    // Cuenta de daños
    public void DamageCount(EnemyType enemyType)
    {
        // Only counts hits. It does not call LookTheObjectives, so Avoid objectives are judged
        // only by AvoidObjectives when the mission finishes, and no notice appears during play.
        currentObjectiveType = ObjectiveType.Avoid;
        currentObjectType = ObjectType.Enemy;
        currentEnemyType = enemyType;

        enemyTypeDamageCounter[(int)enemyType]++;
        enemyDamageCounter++;
        // Si es All Enemy, incrementamos la cuenta del All Enemy
        enemyTypeDamageCounter[0]++;
    }

    public void DiscoverPlace()
    {
        currentObjectiveType = ObjectiveType.Discover;
        currentObjectType = ObjectType.Place;
        // The flag is set before the check so that Place objectives pending in this run complete
        // now.
        discoveredPlace = true;

        LookTheObjectives();
    }

    // Revisamos los powerups que han sido recolectados y verificamos si corresponden con algún objetivo.
    public void PowerUpCount(PowerUpType powerUpType)
    {
        currentObjectiveType = ObjectiveType.Collect;
        currentObjectType = ObjectType.PowerUp;
        currentPowerUpType = powerUpType;
        // PowerUpType has no catch-all member, so each objective compares against its own type's
        // count.
        powerUpTypeCounter[(int)powerUpType]++;

        LookTheObjectives();
    }

    // Inicia solo al final de la misión.
    private void HealthObjectives()
    {
        if (showedHealthObj) return;

        // Maintain/Health objectives compare the mop's remaining lives to the goal: with goal 2, 3
        // lives completes; with fewer lives the objective stays Pending and nothing is shown.
        currentObjectiveType = ObjectiveType.Maintain;
        currentObjectType = ObjectType.Health;
        LookTheObjectives();
        showedHealthObj = true;
    }

    // Inicia solo al final de la misión.
    private void AvoidObjectives()
    {
        if (showedAvoidObj) return;

        currentObjectiveType = ObjectiveType.Avoid;
        currentObjectType = ObjectType.Enemy;
        // Any here does not narrow the check: the Enemy case lets every Avoid objective through
        // and reads the damage count of the objective's own enemy type.
        currentEnemyType = EnemyType.Any;
        // Avoid goals of every enemy type complete when the damage count is at or under the goal
        // at finish.
        LookTheObjectives();
        // The second pass does the same for Avoid power-up objectives, whatever type was
        // collected last.
        currentObjectType = ObjectType.PowerUp;
        LookTheObjectives();
        showedAvoidObj = true;
    }

    /// <summary>
    /// Checks every objective still Pending in this run against the current* context. The object
    /// type must match; each case then picks the counter named by the objective's own settings and
    /// compares it to goal, marking Complete and notifying on a hit, or showing progress while
    /// below.
    /// </summary>
    private void LookTheObjectives()
    {
        int lookCounter = -1;

        for (int i = 0; i < objectives.Length; i++)
        {
            ObjectiveScript objectiveScript = objectives[i];
            string localizedDescription = this.localizedDescription[i];

            if (objectivesStatus[i] == ObjectiveStatus.Pending)
            {
                if (currentObjectType == objectiveScript.objectType)
                {
                    switch (currentObjectType)
                    {
                        #region Enemigos

                        case ObjectType.Enemy:
                            // An objective with enemyType Any matches kills of every type and
                            // reads slot 0, the total; e.g. Eliminate Any with goal 5 completes on
                            // the fifth kill of any mix.
                            if (currentEnemyType == objectiveScript.enemyType || objectiveScript.enemyType == EnemyType.Any || currentObjectiveType == ObjectiveType.Avoid)
                            {
                                if (currentObjectiveType == objectiveScript.objectiveType)
                                {
                                    // Example: Eliminate Drante with goal 3 shows progress 1/3 and
                                    // 2/3, then completes on the third Drante kill. At finish,
                                    // Avoid Socker with goal 2 and one Socker hit reads 1, under
                                    // the limit, and completes; three hits leave it Pending with
                                    // no notice.
                                    idx = (int)objectiveScript.enemyType;
                                    switch (currentObjectiveType)
                                    {
                                        case ObjectiveType.Avoid:
                                            lookCounter = enemyTypeDamageCounter[idx];
                                            break;
                                        case ObjectiveType.Eliminate:
                                            lookCounter = enemyTypeCounter[idx];
                                            break;
                                    }

                                    // Equality, not >=: a counter that skips past the goal never
                                    // completes, so counts must rise by one per event. An Avoid
                                    // limit also holds under it.
                                    if (lookCounter == objectiveScript.goal || (currentObjectiveType == ObjectiveType.Avoid && lookCounter < objectiveScript.goal))
                                    {
                                        objectivesStatus[i] = ObjectiveStatus.Complete;
                                        notificationScript.ShowCompletedObjective(currentObjectType, localizedDescription);
                                    }
                                    else if (lookCounter < objectiveScript.goal && currentObjectiveType != ObjectiveType.Avoid)
                                    {
                                        notificationScript.ShowProgressObjective(currentObjectType, lookCounter, objectiveScript.goal, localizedDescription);
                                    }
                                }
                            }
                            break;

                        #endregion

                        #region PowerUp

                        case ObjectType.PowerUp:
                            // Collect objectives need the same power-up type as the event, while
                            // the Avoid pass at finish admits every Avoid power-up objective.
                            // Example: Collect Magnet with goal 2 completes on the second Magnet.
                            if (currentObjectiveType == objectiveScript.objectiveType && (currentPowerUpType == objectiveScript.powerUpType || currentObjectiveType == ObjectiveType.Avoid))
                            {
                                idx = (int)objectiveScript.powerUpType;
                                if (powerUpTypeCounter[idx] == objectiveScript.goal || (currentObjectiveType == ObjectiveType.Avoid && powerUpTypeCounter[idx] < objectiveScript.goal))
                                {
                                    objectivesStatus[i] = ObjectiveStatus.Complete;
                                    notificationScript.ShowCompletedObjective(currentObjectType, localizedDescription);
                                }
                                else if (powerUpTypeCounter[idx] < objectiveScript.goal)
                                {
                                    notificationScript.ShowProgressObjective(currentObjectType, powerUpTypeCounter[idx], objectiveScript.goal, localizedDescription);
                                }
                            }
                            break;

                        #endregion

                        #region TrashItem

                        case ObjectType.TrashItem:

                            // Both class and type must either match the event or be AllTrash on
                            // the objective.
                            if (currentTrashClass == objectiveScript.trashClass || objectiveScript.trashClass == TrashClass.AllTrash)
                            {
                                if (currentTrashType == objectiveScript.trashType || objectiveScript.trashType == TrashType.AllTrash)
                                {
                                    // A specific type reads its type count; type and class both
                                    // AllTrash read the total in trashTypeCounter[0]; type
                                    // AllTrash with a class reads that class's count. E.g.
                                    // AllTrash type with class Metal and goal 5 completes on the
                                    // fifth metal item of any type.
                                    switch (objectiveScript.trashType)
                                    {
                                        case TrashType.AllTrash:
                                            if (objectiveScript.trashClass == TrashClass.AllTrash)
                                            {
                                                idx = (int)objectiveScript.trashType;
                                                lookCounter = trashTypeCounter[idx];
                                            }
                                            else
                                            {
                                                idx = (int)objectiveScript.trashClass;
                                                lookCounter = trashClassCounter[idx];
                                            }
                                            break;
                                        default:
                                            idx = (int)objectiveScript.trashType;
                                            lookCounter = trashTypeCounter[idx];
                                            break;
                                    }

                                    if (lookCounter == objectiveScript.goal)
                                    {
                                        objectivesStatus[i] = ObjectiveStatus.Complete;
                                        notificationScript.ShowCompletedObjective(currentObjectType, localizedDescription);
                                    }
                                    else if (lookCounter < objectiveScript.goal)
                                    {
                                        notificationScript.ShowProgressObjective(currentObjectType, lookCounter, objectiveScript.goal, localizedDescription);
                                    }
                                }
                            }

                            break;

                        #endregion

                        #region Health

                        case ObjectType.Health:
                            // Only objectType is matched here, not objectiveType; lives are read
                            // from the health bar at the moment of the check.
                            int currentLifes = healthBarScript.GetMopLifes();
                            if (currentLifes >= objectiveScript.goal)
                            {
                                objectivesStatus[i] = ObjectiveStatus.Complete;
                                notificationScript.ShowCompletedObjective(currentObjectType, localizedDescription);
                            }
                            break;

                        #endregion

                        #region Place

                        case ObjectType.Place:
                            // Any pending Place objective completes once discoveredPlace is set.
                            if (discoveredPlace)
                            {
                                objectivesStatus[i] = ObjectiveStatus.Complete;
                                notificationScript.ShowCompletedObjective(currentObjectType, localizedDescription);
                            }
                            break;

                        #endregion
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears per-run state only: the descriptions, the saved statuses on each ObjectiveScript and
    /// PlayerPrefs keep their values, and missionStatus is left unchanged.
    /// </summary>
    private void SetRestart()
    {
        discoveredPlace = false;
        showedAvoidObj = false;
        showedHealthObj = false;
        savedStatus = false;

        // A fresh array resets every objective to Pending for the new attempt.
        objectivesStatus = new ObjectiveStatus[objectives.Length];

        // Reiniciamos el contador de basuras
        int size = Enum.GetValues(typeof(TrashType)).Length;
        trashTypeCounter = new int[size];
        size = Enum.GetValues(typeof(TrashClass)).Length;
        trashClassCounter = new int[size];
        trashCounter = 0;

        // Reiniciamos el contador de enemigos
        size = Enum.GetValues(typeof(EnemyType)).Length;
        enemyTypeCounter = new int[size];
        size = Enum.GetValues(typeof(EnemyType)).Length;
        enemyTypeDamageCounter = new int[size];
        enemyCounter = 0;
        enemyDamageCounter = 0;

        // Reiniciamos el contador de power ups
        size = Enum.GetValues(typeof(PowerUpType)).Length;
        powerUpTypeCounter = new int[size];
    }

    /// <summary>
    /// Returns the live array, not a copy; SetRestart replaces it, so a reference held from before
    /// a restart no longer tracks the new run.
    /// </summary>
    public ObjectiveStatus[] GetObjectiveStatus()
    {
        return objectivesStatus;
    }
}
