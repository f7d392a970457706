/*
 * Component holding two assignable button references; its Start and Update methods are empty.
 */
using UnityEngine;

public class HideSocialButtonsOnConsoles: MonoBehaviour {

	public GameObject fbButton;
	public GameObject twitterButton;
	
	void Start()
	{	
	
	}
	
	void Update()
	{
	}
	
}
