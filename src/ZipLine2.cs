using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum ZipLineDirection2 { Free, Left, Right };

/*
 * DESC: Zip Line 2 Script for some zip lines (to maintain consistency and make the game easier)
 */
public class ZipLine2 : MonoBehaviour 
{
    //Connectors for both ends of the zip lines
    GameObject connectorL;
    /// <summary>
    /// ZipLine2 repeats ZipLine with a ZipLineDirection2 setting, no 0.25 collider inset, and an
    /// extra kinematic check before moving MOP.
    /// </summary>
    GameObject connectorR;

    //Line Renderer and Edge Collider for the Zip Line
    LineRenderer line;
    /// <summary>
    /// Both components are fetched from this object in Start, so it must carry a LineRenderer and
    /// an EdgeCollider2D.
    /// </summary>
    EdgeCollider2D edgeCollider2d;

    //MOP Script to manage MOP's movement
    MopScript mop;

    //Direction of the zip line (Free unless set in the Inspector)
    public ZipLineDirection2 direction = ZipLineDirection2.Free;
    
    //If MOP is hanging on the zip line
    bool isHanging;


    //List of verticies for the Zip Lines
    List<Vector2> newVerticies = new List<Vector2>();


    //Speed at which MOP will travel on the Zip Line
    float speed = 6;

	
	// Use this for initialization
	void Start () 
    {
        //Storing our MOP script
        mop = GameObject.Find("Mop").GetComponent<MopScript>();

		//Connectors for both ends of the zip line
		connectorL = transform.parent.FindChild("ConnectorL").gameObject;
		// As in ZipLine, a missing ConnectorL or ConnectorR child makes Start throw on
		// .gameObject.
		connectorR = transform.parent.FindChild("ConnectorR").gameObject;

		line = GetComponent<LineRenderer>();
		line.material.color = Color.white;

		// The collider points are the exact connector positions, so MOP can catch this line right
		// up to either end.
		edgeCollider2d = GetComponent<EdgeCollider2D>();

		newVerticies.Add(new Vector2 (connectorL.transform.localPosition.x, connectorL.transform.localPosition.y));
		newVerticies.Add(new Vector2 (connectorR.transform.localPosition.x, connectorR.transform.localPosition.y));

		// SetPosition takes a Vector3, so the connector's local z is kept, while the collider
		// points drop z.
		line.SetPosition(0, connectorL.transform.localPosition);
		line.SetPosition(1, connectorR.transform.localPosition);

		edgeCollider2d.points = newVerticies.ToArray();
	}
	
	// Update is called once per frame
	void Update () 
    {
        //Checking the mission status
        switch (MissionManagerScript.missionStatus)
        {
            case MissionStatus.isRestarted:

                SetRestart();

                break;
        }
	}

    /*
     * DESC: Called on every physics update, use when MOP is hanging on a zip line to move MOP's position regardless of update
     */
    void FixedUpdate()
    {
        //Checking whether or not MOP has hit the zip line
        if (isHanging)
        {
                //Still hanging onto the Zip Line, make transition from point A to point B
                Hanging();
        }
    }


    /*
     * DESC: When MOP hits a Zip Line's hanging  trigger collider, this will notify MOP that he can hang from the zip line
     * and he will follow the points associated with the ZipLine GameObject
     * PARAMS: Collider of the line that was hit
     */
    void OnTriggerEnter2D(Collider2D collider)
    {
        //Checking whether or not MOP hit the Zip Line
        if (collider.name == "HangingCollider")
        {
            //Checking to make sure MOP is able to hang onto the zip line
            if (mop.GetMopStatus() != MopStatus.isHanging)
            {
                //MOP is now hanging
                mop.SendMessage("Hanging");

                //Zip Line is hanging
                isHanging = true;
            }
        }
    }

    /*
     * DESC: When MOP leaves the Zip Line's hanging trigger collider, the Zip Line should be disabled and craeted again 
     * PARAMS: Collider of the line that was hit
     */
    void OnTriggerExit2D(Collider2D collider)
    {
        //Checking whether or not MOP hit the Zip Line
        if (collider.name == "HangingCollider")
        {
            //Checking whether or not MOP is hanging
            if (mop.GetMopStatus() != MopStatus.isHanging)
            {
                //Zip Line is no longer hanging
                isHanging = false;
            }
        }
    }


    /*
     * DESC: While MOP is hanging on the Zip Line, move MOP towards the end points on the Zip Line.
     * Check for whether or not MOP is moving towards a right zip line or a left zip line based on the direction set in the Inspector
     * When the direction set to 'Free' in the inspector, MOP's movement will always be defined by mop's roller direction
     */
    void Hanging()
    {
        //Checking MOPs state
        if (mop.GetMopStatus() == MopStatus.isHanging && mop.GetComponent<Rigidbody2D>().isKinematic == true && MissionManagerScript.missionStatus == MissionStatus.isPlaying)
        {
			//Checking which zip line direction we set in the Inspector
			switch (direction)
			{
				//ZipLine going Left
				case ZipLineDirection2.Left:

					//Moving MOPs position towards the left connector of the Zip Line
					mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorL.transform.position.x, connectorL.transform.position.y - 0.5f), speed * Time.deltaTime);

			    	// Movement needs MOP's Rigidbody2D to be kinematic as well, so while physics
			    	// still drives him the zip line leaves him where he is.
			    	break;

				//Zip line going right
				case ZipLineDirection2.Right:

					//Moving MOPs position towards the right connector of the Zip Line
					mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorR.transform.position.x, connectorR.transform.position.y - 0.5f), speed * Time.deltaTime);

					break;

				//Default behaviour when direction is set to Free (moves MOP right or Left based on what direction MOP rolls in)
				default:

					//Mop is moving right (so we move Mop towards the Right end)
					if (mop.GetMopRight())
					{
						//Moving MOPs position towards the right connector of the Zip Line
						mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorR.transform.position.x, connectorR.transform.position.y - 0.5f), speed * Time.deltaTime);
					}
					//MOP is moving Left (so we move Mop towards the Left end)
					else
					{
						//Moving MOPs position towards the left connector of the Zip Line
						mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorL.transform.position.x, connectorL.transform.position.y - 0.5f), speed * Time.deltaTime);
					}

			    	// With Free, MOP's roller direction picks the connector each step.
			    	break;
			}
		}
		//MOP has let go of the Zip Line, even outside its trigger: stop pulling him until the next trigger entry
		else if (mop.GetMopStatus() != MopStatus.isHanging)
		{
			isHanging = false;
		}
    }


    /*
     * DESC: Disable the zip line's edge collider and begin the timer to enable it again
     */
    void DisableZipLine()
    {
        //Disable the zip line
        edgeCollider2d.enabled = false;

        //Start the coroutine to Enable it again
        StartCoroutine("EnableZipLine");
    }

    /*
     * DESC: Wait 0.01f seconds then enable the zip line's edge collider
     */
    IEnumerator EnableZipLine()
    {
        //Wait for 0.01f seconds
        yield return new WaitForSeconds(0.01f);

        //Enable the zip line
        edgeCollider2d.enabled = true;
    }

    /*
     * DESC: Restarting the game and resetting MOPS hanging variables and restarting the pulley script
     */
    void SetRestart()
    {
        //Reseting our MOP on the Stage
        if (mop)
        {
            // Only a destroyed or missing MOP triggers a new lookup by the name "Mop".
            return;
        }

        //Re-Finding our MOP
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
    }
}
