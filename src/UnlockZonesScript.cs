/*
 * Rewrites saved progress once when the scene starts, according to the unlockZones setting, then
 * resets the field to None.
 */
using UnityEngine;

public enum UnlockZones { None = 0, Zone1, Zone2, Zone3, Zone4, Zone5, ResetGame };

public class UnlockZonesScript : MonoBehaviour
{
    public UnlockZones unlockZones;
	// Use this for initialization
	void Start ()
	{
        Unlock();
        unlockZones = UnlockZones.None;
	}

    void Unlock()
    {
        int unlockIdx = -1;

        switch (unlockZones)
        {
            case UnlockZones.Zone1:
                unlockIdx = 1;
                break;
            case UnlockZones.Zone2:
                unlockIdx = 2;
                break;
            case UnlockZones.Zone3:
                unlockIdx = 3;
                break;
            case UnlockZones.Zone4:
                unlockIdx = 4;
                break;
            case UnlockZones.Zone5:
                unlockIdx = 5;
                break;
            case UnlockZones.ResetGame:
                unlockIdx = 0;
                break;
        }

        // ResetGame deletes every PlayerPrefs key, not only unlock keys.
        if (unlockIdx == 0) // Reiniciar juego
            PlayerPrefs.DeleteAll();
        else if (unlockIdx > 0) // Desbloquear zona
        {
            // Reiniciamos para resguardar que solo se desbloqueen los que se escogieron
            PlayerPrefs.DeleteAll();
            
            // Zone N sets key Version+"Z"+zone+"M"+mission+"K" to 1 for missions 1 to 20 of zones
            // 1 to N; e.g. Zone3 writes 60 keys. None leaves data untouched.
            for (int ii = 1; ii <= unlockIdx; ii++)
            {
                for (int jj = 1; jj <= 20; jj++)
                {
                    PlayerPrefs.SetInt(GlobalVariables.Version + "Z" + ii + "M" + jj + "K", 1);
                }
            }
        }
        PlayerPrefs.Save();
    }
}
