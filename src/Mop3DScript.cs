/*
 * Turns particle hits on this child object into damage for its parent, which must carry a
 * MopScript component.
 */
using UnityEngine;

public class Mop3DScript : MonoBehaviour
{
	//--------------------------------------------------------
	//    Start() : initializes script, called before any Update
	//--------------------------------------------------------
	private void Start ()
	{
	}
	
	//--------------------------------------------------------
	//    Update() : Update based on the real FPS
	//--------------------------------------------------------
	private void Update ()
	{
	}
	
    private void OnParticleCollision(GameObject other)
	{
        // Damage counts only while the mission is playing, the parent is not kicked and its active
        // power-up is not Shield.
        if (MissionManagerScript.missionStatus == MissionStatus.isPlaying &&
            !transform.parent.GetComponent<MopScript>().GetIsKicked() &&
            transform.parent.GetComponent<MopScript>().GetPowerUpActive() != PowerUpActive.Shield)
        {
            // Damage is delivered to the parent by method name.
            transform.parent.SendMessage("EnemyDamage");
        }
	}
}
