using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Daily reward timer that keeps the last reward moment in PlayerPrefs as round-trip text.
/// </summary>
public class TimeManager : MonoBehaviour {
    public DateTime now;
    public DateTime lastRewardTime;
    public TimeSpan debugTime;

    const string LAST_REWARD_TIME = "LastRewardTime"; // Store time of last reward check
    const string LAST_REWARD = "LastReward"; // Stores the index of the day last rewarded
    const string DEBUG_TIME = "DebugTime";
    /// <summary>
    /// Round-trip format: saving and parsing must both use it, or ParseExact throws
    /// FormatException.
    /// </summary>
    const string FMT = "O";
    // Start is called before the first frame update
    void Start() {
        InitializeDate();

        TimeSpan timeForTesting = GetTimeDifference();
        print(GetFormattedTime(timeForTesting));
    }
    // Update is called once per frame
    void Update() {
    }

    public void InitializeDate() {
        now = DateTime.Now;

        CheckRewards();
    }
    public void RefreshTime() {
        now = DateTime.Now;
    }
    public string GetFormattedTime(TimeSpan span) {
        // Days are dropped, so a 26 h span prints 02:00:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
    }
    /// <summary>
    /// Time left is the last reward plus 24 h, minus now plus debugTime. For example, a 10:00
    /// reward checked at 20:00 leaves 14 h. The result goes negative once a full day has passed.
    /// </summary>
    public TimeSpan GetTimeDifference() {
        TimeSpan timeDiff = lastRewardTime - now;
        timeDiff = timeDiff.Subtract(debugTime);
        return timeDiff.Add(new TimeSpan(24, 0, 0));
    }
    public void CheckRewards() {

        // GetString returns empty when the key is missing, so a first run skips parsing and
        // lastRewardTime keeps its default.
        string lastRewardTimeStr = PlayerPrefs.GetString(GetLastRewardTimeKey());

        if (!string.IsNullOrEmpty(lastRewardTimeStr)) {
            lastRewardTime = DateTime.ParseExact(lastRewardTimeStr, FMT, CultureInfo.InvariantCulture);

            // Add debug hours variable so player can play with time
            DateTime tmpDebug = now.AddHours(debugTime.TotalHours);
            // Hours since the last reward, shifted forward by debugTime. For example, 50 h gives 2
            // missed days below, since the division ignores the sign.
            TimeSpan timeDiff = tmpDebug - lastRewardTime;

            Debug.Log(" Last claim was " + (long)timeDiff.TotalHours + " hours ago."); // Print time diff in hours

            // Calculate how many days we missed
            int dayMissed = (int)(Math.Abs(timeDiff.TotalHours) / 24);
        }

    }
    /// <summary>
    /// Loads debug hours from PlayerPrefs, defaulting to 0.
    /// </summary>
    void LoadDebugTime() {
        int debugTimeHour = PlayerPrefs.GetInt(GetDebugTimeKey(), 0);
        debugTime = new TimeSpan(debugTimeHour, 0, 0);

    }

    string GetLastRewardTimeKey() {
        return LAST_REWARD_TIME;
    }
    string GetDebugTimeKey() {
        return DEBUG_TIME;
    }
}
