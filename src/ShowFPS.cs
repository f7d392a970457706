/*
 * Shows frame time and frame rate, measured over each real-time second, in a hidden, unsaved
 * GUIText that is created on the first report and destroyed when the component is disabled.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
    GUIText gui = null;
    float lastInterval;
    float frames;
    float updateInterval = 1.0f;

    void Start() {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnDisable() {
        if (gui) DestroyImmediate(gui.gameObject);
    }

    void Update() {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval) {
            if (!gui) {
                GameObject textGO = new GameObject("FPS Display", typeof(GUIText));
                textGO.hideFlags = HideFlags.HideAndDontSave;
                textGO.transform.position = Vector3.zero;
                gui = textGO.GetComponent<GUIText>();
                gui.pixelOffset = new Vector2(5, 55);
            }
            // E.g. 58 frames over 1.02 s gives 56.86 FPS and 17.6 ms; the Max guards the division
            // when fps is 0.
            float fps = frames / (timeNow - lastInterval);
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
            gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
