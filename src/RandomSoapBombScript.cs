/*
 * Keeps exactly one child soap bomb active by switching the parent objects of the SoapBombScript2
 * components on and off. Like the power-up version, it picks again when the parent falls below y =
 * -37 while playing, and once per restart. isUpdate and isReset limit each of these to one pick.
 */
using UnityEngine;

public class RandomSoapBombScript : MonoBehaviour {

    private SoapBombScript2[] randomObjects;
    private bool isReset;
    private bool isUpdate;
 
    void Start () {
 
        randomObjects = transform.GetComponentsInChildren<SoapBombScript2>();
 
        foreach(SoapBombScript2 bombScript in randomObjects)
        {
            // Each bomb's parent object is switched, not the bomb itself, so the whole holder
            // shows or hides.
            bombScript.transform.parent.gameObject.SetActive( false );
        }
 
        int n = Random.Range( 0 , randomObjects.Length);    
         
        randomObjects[n].transform.parent.gameObject.SetActive( true );
    }
 
    void Update () {
        switch(MissionManagerScript.missionStatus)
        {
            case MissionStatus.isPlaying:
                if(isReset)
                {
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

        foreach(SoapBombScript2 bombScript in randomObjects)
        {
            // Only active bombs are sent SetRestart, which switches their sprite off and stops
            // their tubes before they are hidden.
            if(bombScript.transform.parent.gameObject.activeSelf)
            {
                bombScript.SendMessage("SetRestart");
                bombScript.transform.parent.gameObject.SetActive(false);
            }

        }

        // n runs from 0 to Length - 1; the same bomb may be picked again.
        int n = Random.Range( 0 , randomObjects.Length );  
        randomObjects[n].transform.parent.gameObject.SetActive( true ); 
        isUpdate = true;
    }

    void SetRestart()
    {
        if (isReset)
        {
            return;
        }

        // Reuses the selection to pick a fresh bomb on restart, even right after a pick.
        isUpdate = false;
        SelectObject();
        // Stays set until play resumes, so later frames of the same restart return early.
        isReset = true;
    }
}
