/*
 * Swaps the tk2d sprite between the idOn and idOff ids as the mouse enters and leaves the object's
 * collider.
 */
using UnityEngine;

public class MouseOverButtons : MonoBehaviour {
	
	public tk2dSprite spButton;
	
	public int idOff;
	public int idOn;

	void OnMouseEnter () {
		spButton.SetSprite (idOn);
	}
	
	void OnMouseExit () {
		spButton.SetSprite (idOff);
	}
}
