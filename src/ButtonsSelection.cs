/*
 * Unity component that stores one option value, editable per object in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonsSelection : MonoBehaviour
{
    public enum idOption
    {
        play,
        credits,
        skip,
        achievements
    }

	public idOption option;
}
