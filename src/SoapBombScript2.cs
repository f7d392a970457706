/*
 * Turns a soap bomb on when any 2D collider enters its trigger: the sprite changes to its "on"
 * frame and the first particle system under each linked tube starts. SetRestart switches the
 * sprite off and stops those particles; it runs every frame during a restart and is also called by
 * RandomSoapBombScript before a bomb is hidden.
 */
using UnityEngine;

public class SoapBombScript2 : MonoBehaviour
{
    private tk2dSprite sprite;
    /// <summary>
    /// Tubes set in the Inspector; each needs a ParticleSystem on itself or a child.
    /// </summary>
    public GameObject[] SoapTubes;

    void Start ()
    {
        sprite = transform.GetComponent<tk2dSprite>();
    }

    void Update ()
    {
        switch(MissionManagerScript.missionStatus)
        {
            case MissionStatus.isRestarted:
                SetRestart();
            break;
        }
    }

    void OnTriggerEnter2D ( Collider2D collider )
    {
        sprite.SetSprite("soapBomb_On");

        foreach (GameObject tube in SoapTubes)
        {
            tube.GetComponentInChildren<ParticleSystem>().Play();
        }
    }

    void SetRestart()
    {
        sprite.SetSprite("soapBomb_Off");

        foreach (GameObject tube in SoapTubes)
        {
            tube.GetComponentInChildren<ParticleSystem>().Stop();
        }
    }
}
