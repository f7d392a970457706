using UnityEngine;

/// <summary>
/// Exposes an emission rate and a particle cap, both 30 by default, in the inspector.
/// </summary>
public class ReduceParticlesOnLowPowerCPU : MonoBehaviour {

	public  float emissionRate	= 30;
	public int maxParticles	= 30;
	
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
