using UnityEngine;

public class HideBackButtonOnConsoles: MonoBehaviour {
	
	void Start()
	{	

	}
	
	void Update()
	{
		#if UNITY_XBOX || UNITY_PS3 || UNITY_XBOX || UNITY_X360
		gameObject.SetActive(false);
		#endif
	}
	
}
