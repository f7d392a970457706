/*
 * Defines the enums for objective rules and a component whose public fields describe one mission
 * objective; MissionManagerScript reads every such component on its object and uses the fields
 * that match objectType.
 */
using UnityEngine;

public enum ObjectiveStatus { Pending = 0, Complete = 1 };
public enum ObjectiveType { Collect, Eliminate, Avoid, Discover, Maintain };
public enum ObjectType { TrashItem, Enemy, PowerUp, Place, Health };
public enum EnemyType { Any = 0, Drante, Socker, Shoot, YellowSocker, ZookaBot };
public enum TrashClass { AllTrash = 0, Glass, Metal, Organic, Paper, Plastic };
public enum TrashType { AllTrash = 0, Bottle, Can, Peel, Newspaper, Bag };
public enum PowerUpType { Energy, Magnet, Shield };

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

    /// <summary>
    /// DestroyImmediate removes this component at once rather than at the end of the frame.
    /// </summary>
    public void DelComponent()
    {
        DestroyImmediate(this);
    }
}
