/*
 * Shows a text string on screen through a hidden GUIText that Update creates once and refreshes
 * every frame.
 */
using UnityEngine;

public class DisplayOnScreen : MonoBehaviour {
	private GUIText		gui;
	string text = "NULL";
	
	// Use this for initialization
	void Start(){
	}

	void OnDisable() {
	}

	void Update() {
		// Make GUIText if we need to
		if (text.Length > 0) {
			// The object is built only when none exists, so every later frame reuses it.
			if (!gui) {
				GameObject go = new GameObject("FPS Display", typeof(GUIText));
				go.hideFlags = HideFlags.HideAndDontSave;
				go.transform.position = Vector2.zero;
				gui = go.GetComponent<GUIText>();
				gui.pixelOffset = new Vector2(5,55);
			}
			gui.text = text;
		}
	}
	
	void SetText(string val){
		text = val;
	}
}
