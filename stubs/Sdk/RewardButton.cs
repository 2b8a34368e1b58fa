// Stand-in for the publisher SDK's rewarded-video button: pressing it plays the video (there is
// none here, so it ends at once) and then grants the reward wired to onReward.
using UnityEngine;
using UnityEngine.Events;

public class RewardButton : MonoBehaviour
{
    public UnityEvent onReward = new UnityEvent();

    public void ShowRewardedVideo()
    {
        Debug.Log("[ZalrefenSdk] rewarded video on " + gameObject.name + ": none here, it ends at once");
        onReward.Invoke();
    }
}
