using UnityEngine;

public class rotateObject : MonoBehaviour {
	public float rotationSpeedZ;

	// Update is called once per frame
	void Update () {
		// Frame-rate independent: rotationSpeedZ is degrees per second around Z.
		transform.Rotate (new Vector3 (0f, 0f, rotationSpeedZ) * Time.deltaTime);
	}
}
