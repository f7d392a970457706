/*
 * Moves this area down by speed/100 on each physics step, but only after SetCanMove(true) and
 * while the mission is playing. Restart stops the movement and puts the area back at the origin.
 */
using UnityEngine;

public class MovingAreaScript : MonoBehaviour
{
    public float speed = 1f;
    private bool canMove;
    private Vector3 defaultPosition = new Vector3(0, 0, 0);

    void Start ()
    {
        canMove = false;
        transform.position = defaultPosition;
    }

    void Update ()
    {
        switch(MissionManagerScript.missionStatus)
        {
            case MissionStatus.isRestarted : 
                SetRestart();
            break;
        }
    }

    void FixedUpdate ()
    {
        if (canMove && (MissionManagerScript.missionStatus == MissionStatus.isPlaying))
        {
            // With speed 1, the area moves 0.01 units down on each FixedUpdate.
            transform.position = new Vector2 (transform.position.x, transform.position.y - (speed/100));
        }
    }

    void SetCanMove (bool val){
        canMove = val;
    }

    void SetRestart()
    {
        if (!canMove && transform.position == defaultPosition)
            return;
        // Start sets canMove to false and moves the area back to the origin; the check above lets
        // this run once per restart.
        Start();
    }
}
