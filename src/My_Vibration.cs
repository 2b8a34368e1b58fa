/*
 * Wraps one fixed-argument Vibration.Vibrate call for game code.
 */
using UnityEngine;

public static class My_Vibration
{
    public static void VibrateIt()
    {
        Vibration.Vibrate(7);
    }
}
