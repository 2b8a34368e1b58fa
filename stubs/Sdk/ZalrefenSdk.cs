// Stand-in for the publisher's ad and analytics SDK (Zalrefen): events are printed, a rewarded
// video is always ready, and interstitials only say they would show.
using System.Linq;
using UnityEngine;

public class ZalrefenSdk
{
    static ZalrefenSdk instance;

    public static ZalrefenSdk Instance
    {
        get
        {
            if (instance == null) instance = new ZalrefenSdk();
            return instance;
        }
    }

    public RewardButton[] rewardButtons = new RewardButton[0];

    public void LogMulUserSignInPressed() { Debug.Log("[ZalrefenSdk] event MulUserSignInPressed"); }

    public void LogMulSuccesfullSignIn() { Debug.Log("[ZalrefenSdk] event MulSuccesfullSignIn"); }

    public void LogLevelUp(int level) { Debug.Log("[ZalrefenSdk] event LevelUp " + level); }

    public void LogLevelFail(int level) { Debug.Log("[ZalrefenSdk] event LevelFail " + level); }

    public bool isRewAvailable() { return true; }

    /// <summary>Collects the active, enabled reward buttons in the scene.</summary>
    public void FindRewardedButtons()
    {
        rewardButtons = EngineHost.FindActive<RewardButton>().Where(b => b.enabled).ToArray();
    }

    public void ShowSequence(int n) { Debug.Log("[ZalrefenSdk] interstitial " + n + " would show now"); }

    public string RateUsURL() { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
}
