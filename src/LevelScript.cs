/*
 * Places this level segment in a vertical chain: when it falls below y = -38 while playing, it
 * moves 38 units above the segment it follows and switches to a random form allowed by that
 * segment's form. Start finds the segment it follows by name, and the child FormPropertiesScript
 * objects are the forms, numbered from 1 by their order in the hierarchy. SetRestart puts back the
 * starting form and position.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour
{
    /// <summary>
    /// Segment this one is placed above, found by name in Start.
    /// </summary>
    public GameObject previousForm;
    /// <summary>
    /// Form number starting at 1; forms[currentForm - 1] is the one that is active.
    /// </summary>
    public int currentForm = 1;
    private FormPropertiesScript[] forms;
    private int defaultForm;
    private Vector3 defaultPosition;

    void Start ()
    {
        int levelNumber = 0;
        if(this.name.Contains("(")){
            // Reads one digit after "Level (": "Level (2)" gives 2, so this segment follows "Level
            // (3)", or "Level" if that is not found.
            levelNumber = int.Parse(this.name.Substring(7, 1));
 
            if(GameObject.Find("Level (" + (levelNumber + 1) + ")") != null){
                previousForm = GameObject.Find("Level (" + (levelNumber + 1) + ")").gameObject;
            }else{
                previousForm = GameObject.Find("Level").gameObject;
            }
 
             
        }else{
            // The unnumbered "Level" follows "Level (1)", which closes the chain.
            previousForm = GameObject.Find("Level (" + 1 + ")").gameObject;
        }
        forms = transform.GetComponentsInChildren<FormPropertiesScript>();
         
        foreach (FormPropertiesScript form in forms)
        {
            form.gameObject.SetActive(false);
        }
        forms[currentForm - 1].gameObject.SetActive(true);
 
        defaultForm = currentForm;
        defaultPosition = transform.position;
    }
 
    void Update ()
    {
        switch(MissionManagerScript.missionStatus)
        {
            case MissionStatus.isPlaying:
            if (transform.position.y < -38f)
            {
                ChangeForm();
            }
            break;
             
            case MissionStatus.isRestarted:
            SetRestart();
            break;
        }
    }
 
    int GetCurrentForm()
    {
        return currentForm;
    }
 
    void ChangeForm()
    {
        foreach (FormPropertiesScript form in forms)
        {
            form.gameObject.SetActive(false);
        }
 
        // The previous segment's form chooses which form this one may take: if it is at form 2,
        // the numbers come from forms[1].compatibleForms, such as {1, 3}.
        int previousFormActive = previousForm.GetComponent<LevelScript>().GetCurrentForm();
        int[] allowedForms = forms[previousFormActive - 1].compatibleForms;
 
        // The upper bound is exclusive, so formIndex is a valid index into allowedForms. An empty
        // list leaves nothing to choose.
        int formIndex = Random.Range(0, allowedForms.Length);
 
        for (int i = 0 ; i < forms.Length; i++)
        {
        }
 
        forms[allowedForms[formIndex] - 1].gameObject.SetActive(true);
         
 
        currentForm = allowedForms[formIndex];
        // After moving 38 units up, y is no longer below -38, so ChangeForm runs once per pass.
        transform.localPosition = new Vector2(previousForm.transform.localPosition.x, previousForm.transform.localPosition.y + 38);
    }
 
    void SetRestart()
    {
        // Restart runs every frame while it lasts; this check skips the work once the defaults are
        // back.
        if((currentForm == defaultForm) && (transform.position == defaultPosition))
            return;
             
        currentForm = defaultForm;
        transform.position = defaultPosition;
 
        foreach(FormPropertiesScript form in forms)
        {
            form.gameObject.SetActive(false);
        }
         
        forms[currentForm - 1].gameObject.SetActive(true);
    }
}
