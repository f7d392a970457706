/*
 * Keeps one randomly chosen child power-up enabled and the others disabled, using the Enabled
 * message. It picks again when the parent falls below y = -37 while playing, and when a restart
 * begins. Two flags let each pick happen only once: isUpdate lasts until the parent is back above
 * -37, and isReset lasts until play resumes. Start and SetRestart enable the chosen power-up only
 * when the grandparent is named "Level", while SelectObject enables it in any case.
 */
using UnityEngine;

public class RandomPowerUpEnergyScript : MonoBehaviour {

    private PowerUpEnergyScript[] randomObjects;
    private bool isReset;
    private bool isUpdate;

    void Start () {
        randomObjects = transform.GetComponentsInChildren<PowerUpEnergyScript>();
        foreach(PowerUpEnergyScript powerUp in randomObjects)
        {
            powerUp.SendMessage( "Enabled" , false );
        }
 
        // Random.Range with ints excludes the upper bound, so n runs from 0 to Length - 1.
        int n = Random.Range( 0 , randomObjects.Length );           
 
        if(transform.parent.transform.parent.name == "Level"){
            randomObjects[n].SendMessage( "Enabled" , true );
        }
    }

    void Update () {
        switch(MissionManagerScript.missionStatus)
        {
            case MissionStatus.isPlaying:
                if(isReset)
                {
                    // Clears the restart flag so the next restart picks again.
                    isReset = false;
                }

                // Holds isUpdate while the parent stays below -37, so only one pick happens per
                // pass.
                if (transform.parent.position.y < -37f)
                {
                    SelectObject();
                }
                else if(isUpdate)
                {
                    isUpdate = false;
                }
            break;
            
            case MissionStatus.isRestarted:
            SetRestart();
            break;
        }
    }

    void SelectObject()
    {
        if (isUpdate)
        {
            return;
        }

        foreach(PowerUpEnergyScript powerUp in randomObjects)
        {
            // Every power-up is reset before the new pick.
            powerUp.SendMessage( "SetRestart" );
            powerUp.SendMessage( "Enabled" , false );
        }

        int n = Random.Range( 0 , randomObjects.Length );           
        randomObjects[n].SendMessage( "Enabled" , true );   
        isUpdate = true;
    }
 
    void SetRestart()
    {
        // SetRestart is called every frame during a restart; this flag limits it to one pick.
        if (isReset)
        {
            return;
        }
         
        foreach(PowerUpEnergyScript powerUp in randomObjects)
        {
            powerUp.SendMessage( "Enabled" , false );
        }

        int n = Random.Range( 0 , randomObjects.Length );          
     
        if(transform.parent.transform.parent.name == "Level"){
            randomObjects[n].SendMessage( "Enabled" , true );
        }         
        isReset = true;
    }
}
