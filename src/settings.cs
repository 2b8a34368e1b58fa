/*
 * Shows the coin count and toggles sound and vibration, which DataManager stores as 1 for on and 0
 * for off. Each setting has two overlay objects that are hidden together when it is on and shown
 * together when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class settings : MonoBehaviour
{
    public Text coinsTxt;
    public GameObject soundOnGrey;
    public GameObject soundOfWhite;
    public GameObject vibOnGrey;
    public GameObject vibOfWhite;

    
    /// <summary>
    /// Refreshes on every enable, so the panel reflects changes made since it was last shown.
    /// </summary>
    void OnEnable()
    {
        checkSound();
        coinsTxt.text = DataManager.instance.Coins.ToString();
    }

    void checkSound()
    {
        // Any value other than 1 counts as off.
        if (DataManager.instance.getSoundStatus == 1)
        {
            soundOnGrey.SetActive(false);
            soundOfWhite.SetActive(false);
        }
        else
        {
            soundOnGrey.SetActive(true);
            soundOfWhite.SetActive(true);
        }

        if (DataManager.instance.getVibrationStatus == 1)
        {
            vibOnGrey.SetActive(false);
            vibOfWhite.SetActive(false);
        }
        else
        {
            vibOnGrey.SetActive(true);
            vibOfWhite.SetActive(true);
        }
    }

    public void VibrationActivePressed()
    {
        // Each button updates the overlays and the stored value together, so checkSound shows the
        // same state the next time the panel opens.
        vibOnGrey.SetActive(false);
        vibOfWhite.SetActive(false);
        DataManager.instance.getVibrationStatus = 1;
    }

    public void VibrationDeactivePressed()
    {
        vibOnGrey.SetActive(true);
        vibOfWhite.SetActive(true);
        DataManager.instance.getVibrationStatus = 0;
    }

    public void SoundActivePressed()
    {
        soundOnGrey.SetActive(false);
        soundOfWhite.SetActive(false);
        DataManager.instance.getSoundStatus = 1;
    }
    public void SoundDeactivePressed()
    {
        soundOnGrey.SetActive(true);
        soundOfWhite.SetActive(true);
        DataManager.instance.getSoundStatus = 0;
    }
}
