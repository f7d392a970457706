/*
 * Holds the level's scene objects and switches them on or off by index, deactivating scene 0 in
 * Awake so that it is off before Start runs. It also finds a dark cloud sprite under the Cameras
 * object.
 */
using UnityEngine;
using System.Collections;

public class ScenesManagerScriptLevel : MonoBehaviour {
//Cloud BG variables
	private SpriteRenderer darkCloud;
//Scenes
	public GameObject[] scenes = new GameObject[2];
	public bool enableBoss;

	void Awake(){

		enableScene(0, false);
	}


	void Start () {

		darkCloud = GameObject.Find("Cameras").transform.FindChild("darkCloud").GetComponent<SpriteRenderer>();

	}

	IEnumerator enableDarkCloud(){

		yield return new WaitForSeconds(3);

		darkCloud.enabled = true;

	}

	IEnumerator moveDarkCloud(){

		yield return new WaitForSeconds(0.5f);

		darkCloud.transform.localPosition = Vector3.MoveTowards (darkCloud.transform.localPosition, new Vector3(120.0f, darkCloud.transform.localPosition.y, darkCloud.transform.localPosition.z), 30.0f * Time.deltaTime);

	}

	/// <summary>
	/// index must lie within scenes, or the array access throws.
	/// </summary>
	public void enableScene(int index, bool enable){
		scenes [index].SetActive (enable);
	}


}
