// Stand-in for the device vibration plugin: there is no device here, so it prints the request.
using UnityEngine;

public static class Vibration
{
    public static void Vibrate(long milliseconds) { Debug.Log("[Vibration] " + milliseconds + " ms"); }
}
