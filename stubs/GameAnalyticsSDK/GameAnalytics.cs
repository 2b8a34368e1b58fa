// Stand-in for the GameAnalytics SDK: events are printed instead of sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize() { Debug.Log("[GameAnalytics] initialized"); }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Debug.Log("[GameAnalytics] progression " + progressionStatus + ": " + progression01);
        }
    }
}
