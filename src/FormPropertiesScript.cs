using UnityEngine;

public class FormPropertiesScript : MonoBehaviour
{
    /// <summary>
    /// 1-based indices of the child forms allowed to follow this form in the next segment.
    /// </summary>
    public int[] compatibleForms;

    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }
}
