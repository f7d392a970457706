using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public enum ZipLineDirection { Free, Left, Right };

/*
 * DESC: Zip lines are lines that MOP can hang from in order to basically pull himself to the next line.
 * Zip lines will take in two point GameObjects and a LineRenderer on an EdgeCollider2D. The zip line will recieve
 * MOP once he hits a predefined hanging collider
 */
public class ZipLine : MonoBehaviour
{
	//Connector GameObjects (one for each end of the Zip Lines)
	GameObject connectorL;
    /// <summary>
    /// connectorL and connectorR must be siblings of this object under the same parent, because
    /// Start looks them up by name on transform.parent and throws if either is missing.
    /// </summary>
    GameObject connectorR;

    //Edge collider and line for the Zip Line
    LineRenderer line;
    /// <summary>
    /// The edge collider points and the line positions are both taken from connector local
    /// positions, so they only line up with the connectors while this object sits at the parent's
    /// origin.
    /// </summary>
    EdgeCollider2D edgeCollider2d;
    
    //MOP Script to manage MOP's position when hanging
    MopScript mop;
    
    //Current direction of the Zip Line (free direction by default, for Zip Lines that do not move left or right)
    public ZipLineDirection direction = ZipLineDirection.Free;
    
    //Lets us know if MOP has hit the Zip Line
    bool isHanging;


    //List of verticies to hold the size of the Zip Line (based on the ends of the line)
    List<Vector2> newVerticies = new List<Vector2>();

    
    //Speed at which MOP will travel on the Zip Line  	
	float speed = 6;




	
	// Use this for initialization
	void Start () 
    {
        //Store MOPs GameObject
        mop = GameObject.Find("Mop").GetComponent<MopScript>();

        //Connectors for both ends of the zip line
        connectorL = transform.parent.FindChild("ConnectorL").gameObject;
        // FindChild returns null when the name is not found, and the chained .gameObject then
        // throws, so the child names must match exactly.
        connectorR = transform.parent.FindChild("ConnectorR").gameObject;

		//Set the LineRenderer, EdgeCollider2D, and line color
		line = GetComponent<LineRenderer>();
		// Reading line.material gives this renderer its own material instance, so tinting it white
		// leaves other zip lines sharing the asset untouched.
		line.material.color = Color.white;
		edgeCollider2d = GetComponent<EdgeCollider2D>();

		//Add all of the new verticies to the Zip Line 
		//(getting the position of each connector and moving it's position by 0.25 on both sides)
        newVerticies.Add(new Vector2(connectorL.transform.localPosition.x + 0.25f, connectorL.transform.localPosition.y));           
        // The collider is inset by 0.25 at each end while the drawn line is not, so a connector at
        // x 2 gives a collider end at 2.25 on the left and 1.75 on the right, and MOP cannot catch
        // the line right at a connector.
        newVerticies.Add(new Vector2(connectorR.transform.localPosition.x - 0.25f, connectorR.transform.localPosition.y));  

		//Set the Zip Line's position based on the connector position and set the points of the EdgeCollider
        line.SetPosition(0, new Vector3(connectorL.transform.localPosition.x, connectorL.transform.localPosition.y, 0));
        line.SetPosition(1, new Vector3(connectorR.transform.localPosition.x, connectorR.transform.localPosition.y, 0));
        // EdgeCollider2D.points takes a fresh array, which is why the list is copied with ToArray
        // instead of being edited in place.
        edgeCollider2d.points = newVerticies.ToArray();
	}
	
    /*
     * DESC: This runs for each physics update (must evenly time physics in order for interaction on the stage)       
     */
    void FixedUpdate()
    {
        //Checking if MOP has hit the Zip Line
        if (isHanging)
        {
            //Still hanging onto the Zip Line, make transition from point A to point B
            Hanging();
        }
    }


	// Update is called once per frame
	void Update () 
    {
        //Checking the mission status
        switch (MissionManagerScript.missionStatus)
        {
            //Mission is restarted
            case MissionStatus.isRestarted:

                //Restarting the Hanging Script
                SetRestart();
                // Only isRestarted is handled here; every other mission status leaves the zip line
                // as it is.
                break;
        }
	}

    /*
     * DESC: When MOP hits a Zip Line's hanging  trigger collider, this will notify MOP that he can hang from the zip line
     * and he will follow the points associated with the ZipLine GameObject
     * PARAMS: Collider of the line that was hit
     */
    void OnTriggerEnter2D(Collider2D collider)
    {
        //Is this collider the 'HangingCollider'?
        if (collider.name == "HangingCollider")
        {
            //Is MOP able to hook onto the zip line
            if (mop.GetMopStatus() != MopStatus.isHanging)
            {
                //Notify MOP that he is hanging on the zip line
                mop.SendMessage("Hanging");

                //Setting is hanging to true, in order for Hanging to work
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
        //Is this collider the 'HangingCollider'?
        if (collider.name == "HangingCollider")
        {
            // The exit only clears isHanging when MOP has already stopped hanging, so while he
            // still hangs FixedUpdate keeps pulling him even outside the trigger.
            if (mop.GetMopStatus() != MopStatus.isHanging)
            {
                // With isHanging false, FixedUpdate stops calling Hanging until the next trigger
                // entry.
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
		//Check MOPs state and if the game is not paused
        if (mop.GetMopStatus() == MopStatus.isHanging && MissionManagerScript.missionStatus == MissionStatus.isPlaying)
        {
			//Check for which Zip line direction was set
			switch (direction)
			{
				//Set zip line to Left
				case ZipLineDirection.Left:

					//Move MOPs position towards the left connector of the Zip Line
					mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorL.transform.position.x, connectorL.transform.position.y - 0.5f), speed * Time.deltaTime);

			    	// MoveTowards never overshoots, so at speed 6 and a 0.02 s fixed step MOP
			    	// moves at most 0.12 units per step and stops exactly 0.5 below the connector.
			    	break;

				//Set zip line to Right
				case ZipLineDirection.Right:

					//Move MOPs position towards the right connector of the Zip Line
					mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorR.transform.position.x, connectorR.transform.position.y - 0.5f), speed * Time.deltaTime);


					// The target is taken from world positions here, unlike the local positions
					// used for the line in Start.
					break;

				//Default behaviour when direction is set to Free (moves MOP right or Left based on what direction MOP rolls in)
				default:

					//Mop is moving right (so we move MOP towards the Right end)
					if (mop.GetMopRight())
					{
						//Move MOPs position towards the right connector of the Zip Line
						mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorR.transform.position.x, connectorR.transform.position.y - 0.5f), speed * Time.deltaTime);
					}
					//MOP is moving Left (so we move MOP towards the Left end)
					else
					{
						//Move MOPs position towards the left connector of the Zip Line
						mop.transform.position = Vector2.MoveTowards(new Vector2(mop.transform.position.x, mop.transform.position.y), new Vector2(connectorL.transform.position.x, connectorL.transform.position.y - 0.5f), speed * Time.deltaTime);
					}

			    	// Free is checked every physics step, so turning MOP around mid-line reverses
			    	// his travel at once.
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
        //Checking whether or not MOP has been found
        if (mop)
        {
            // A live MOP reference is kept; Unity's overloaded bool check is false for a destroyed
            // object, so only a destroyed or missing MOP is looked up again.
            return;
        }

        //Re-Finding our MOP
        mop = GameObject.Find("Mop").GetComponent<MopScript>();
    }
}
