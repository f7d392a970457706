/*
 * At scene start, swaps the text of each tk2dTextMesh tagged LocalizableText for the string
 * Localization.GetText returns when given that text as its key.
 */
using UnityEngine;

public class TutorialLocalizationScript : MonoBehaviour {

    // Use this for initialization
    void Start () {

        SetLanguage();
	}
	
	
	void Update () {
	
	}

	private void SetLanguage() {
        GameObject[] allLocalizationText = GameObject.FindGameObjectsWithTag("LocalizableText");

        foreach (GameObject UI_text in allLocalizationText)
        {
            tk2dTextMesh txt = UI_text.GetComponent<tk2dTextMesh>();
            string localText = Localization.GetText(txt.text);
            // An empty result leaves the mesh's original text in place.
            if (localText != string.Empty)
            {
                txt.text = localText;
            }
        }
    }
}
