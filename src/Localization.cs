/*
 * Loads a language text asset of "key = value" lines into a static dictionary with lowercased
 * keys, then swaps the text of tagged tk2d text meshes for their translations. GetText fills the
 * dictionary on first use through CheckLanguage, which loads the English resource when
 * SplashScene.language is unset. On Start, LocalizableText visits each object tagged
 * LocalizableText and uses its current text as the key. It replaces that text only when a
 * translation was found.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Localization : MonoBehaviour {

    //Dictionary of all the localized strings
    public Localization() {}

    /// <summary>
    /// Shared by every instance; keys are lowercased on insert and lookup, so matching ignores
    /// case.
    /// </summary>
    private static Dictionary<string, string> dictionary = new Dictionary<string, string>();

    void Start() {
        LocalizableText();
    }

    public static string GetText(string key) {
        CheckLanguage();

        string lowerKey = key.ToLower();
        // A missing key yields an empty string, which LocalizableText reads as "leave the text
        // alone".
        string result = string.Empty;
        if (dictionary.ContainsKey(lowerKey) == true) {
            result = dictionary[lowerKey];
        }
        else {
            Debug.LogWarning(string.Format("Couldn't find key '{0}' in dictionary.", key));
        }
        return result;
    }

    private static void CheckLanguage() {
        //Ensure the language file has been read
		if (SplashScene.language == null) 
        {
	        //If no languge is specified set the language to English
            SplashScene.language = (TextAsset)Resources.Load("Localizations/English");
            LoadLanguage();
        }
        //Ensure the dictionary is populated
   		else if (dictionary.Count == 0) 
        {
            // A language is set but nothing is loaded yet, so parse it now. If the file produces
            // no entries, every later call parses it again.
            LoadLanguage();
        }
    }

    private static void LoadLanguage() {
        // Clearing first makes a reload replace, not merge with, earlier entries.
        dictionary.Clear();

        int lineCounter = 1;

        using (StringReader stringReader = new StringReader(SplashScene.language.text)) {
            string line;
            while ((line = stringReader.ReadLine()) != null) {
                // Splits on the exact text " = " after trimming, so "Play = Jugar" gives two
                // parts. "a = b = c" keeps only "b". A line written "key=value" or a blank line
                // gives one part and is reported as a format error.
                string[] keyVal = line.Trim().Split(new string[] {" = "}, System.StringSplitOptions.None);

                if (keyVal.Length > 1) {
                    string key = keyVal[0];
                    string val = keyVal[1];
                    if (key != null && val != null) {
                        string keyToLower = key.ToLower();
                        if (dictionary.ContainsKey(keyToLower) == true) {
                            Debug.LogWarning(string.Format("Duplicate key '{1}' in language file '{0}' detected.", SplashScene.language.name, key));
                        }
                        // A later duplicate overwrites the earlier value.
                        dictionary[keyToLower] = val;
                    }
                }
                else {
                    Debug.LogWarning(string.Format("Format error in language file '{0}' on line {1}. Each line must be of format: key value", SplashScene.language.name, lineCounter));
                }
                lineCounter++;
            }
        }
    }
	
	public static void LocalizableText()
	{
		GameObject[] localizableTextObjects = GameObject.FindGameObjectsWithTag("LocalizableText");
		foreach(GameObject localizableTextObject in localizableTextObjects)
		{
			// Each tagged object must carry a tk2dTextMesh, and its current text serves as the
			// key.
			string localizedText = GetText(localizableTextObject.GetComponent<tk2dTextMesh>().text);
			if(localizedText != string.Empty)
			{
				localizableTextObject.GetComponent<tk2dTextMesh>().text = localizedText;
			}
		} 
	
	}
}
