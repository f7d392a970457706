using UnityEngine;

/// <summary>
/// Inspector data for one objective; which of trashClass, enemyType and powerUpType matter depends
/// on objectType.
/// </summary>
public class ObjectiveScript : MonoBehaviour {
    public ObjectiveType objectiveType;
    public ObjectType objectType;
    public TrashClass trashClass;
    public TrashType trashType;
    public EnemyType enemyType;
    public PowerUpType powerUpType;
    public int goal;
    public string description;
    public ObjectiveStatus objectiveStatus;
    public int addObjective;

    void Start () {
	
	}

	void Update () {
	
	}

    public void DelComponent()
    {
        DestroyImmediate(this);
    }
}
