/*
 * On Start, reads a tick count saved under "appCloseTime" in PlayerPrefs and works out the whole
 * seconds since then. It passes that figure to GameManager.timeInSeconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OfflineTimeManager : MonoBehaviour
{
    ulong lastSavedTime;
    float timeInSeconds;
    int earning;
    string lastSavedTimeString;
    // Start is called before the first frame update
    void Start()
    {
        callInStart();
    }

    void callInStart()
    {
        lastSavedTimeString = PlayerPrefs.GetString("appCloseTime");
        lastSavedTime = ulong.Parse(lastSavedTimeString);
        ulong finalTime = (ulong)DateTime.Now.Ticks - lastSavedTime;
        // Integer division drops the fraction, so 2.5 seconds' worth of ticks gives 2.
        timeInSeconds = finalTime / (ulong)TimeSpan.TicksPerSecond;
        GameManager.instance.timeInSeconds = timeInSeconds;
        PlayerPrefs.SetInt("test",1);
    }
}
