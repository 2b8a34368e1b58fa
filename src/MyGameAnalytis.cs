/*
 * Reports game start, level completion with best score, and level failure as GameAnalytics
 * progression events through a static instance. Awake keeps only the first instance seen, and
 * later copies leave it unchanged.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class MyGameAnalytis : MonoBehaviour
{

    public static MyGameAnalytis instance;

    void Start()
    {

    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void executeNow()
    {
        GameAnalytics.Initialize();
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Game Start");
    }

    public void EndLevel()
    {
        int bestScore = DataManager.instance.getHighScore;
        int level = DataManager.instance.getLevelNo;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Level Completed " + level);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Best Score " + bestScore);
    }

    public void failLevel()
    {
        int level = DataManager.instance.getLevelNo;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Level Failed " + level);
    }

}
