/*
 * Runs the game-over screen each time it is enabled. It shows the score and best score, counts the
 * failure, may slow the player and NPC, and reports the failed level. It offers a rewarded-video
 * button only while GameManager's revive counter is 0, and shows how far the level got. retry
 * clears the completion flag and reloads the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public Text progText;
    Text ScoreTxt, bestScoreTxt;
    int currentLevel;

    private void OnEnable()
    {
        //Current Level
        currentLevel = DataManager.instance.getLevelNo;

        ScoreTxt = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<Text>();
        bestScoreTxt = GameObject.FindGameObjectWithTag("HighScoreText").GetComponent<Text>();
        getScore();
        if (GamePlayUi.instance != null)
            if (GamePlayUi.instance.lvlSliderObj.activeInHierarchy)
            {
                GamePlayUi.instance.earningScoreText.gameObject.SetActive(false);
                GamePlayUi.instance.meterText.gameObject.SetActive(false);
            }

        DataManager.instance.getFailCounter++;
        failureSpeed();
        ZalrefenSdk.Instance.LogLevelFail(currentLevel);
        //this is used for checking the status of the level and revive purposes
        if (GameManager.instance != null)
        {
            // When the counter is 0, the button is shown only if a rewarded ad is ready and is
            // otherwise left as it was; any other counter value hides it.
            if (GameManager.instance.getReviveCounter == 0)
                RewardedVideoActions();
            else
                GamePlayUi.instance.rewardedVideoBtn.SetActive(false);

        }
        CheckProg();
    }
    void CheckProg()
    {
        float value;
        // Progress is the slider fill as a percentage, capped at 98. For example, 45 of 50 gives
        // 90 and prints "90 % COMPLETED", while 50 of 50 prints 98.
        value = GamePlayUi.instance.lvlSlider.value / GamePlayUi.instance.lvlSlider.maxValue * 100;
        if (value > 98)
        {
            value = 98;
        }
        progText.text = value.ToString("0") + " % COMPLETED";

    }

    void failureSpeed()
    {
        if (DataManager.instance == null)
            return;
        DataManager.instance.getFailCounterSpeed++;
        // From the second failure since the last completed level, each further game over lowers
        // player and NPC speed by 1 while it stays above 36. For example, speed 40 becomes 39 on
        // the second failure and 38 on the third.
        if (DataManager.instance.getFailCounterSpeed >= 2)
        {
            if (DataManager.instance.getPlayerSpeed > 36)
            {
                DataManager.instance.getPlayerSpeed--;
            }

            if (DataManager.instance.getNpcSpeed > 36)
            {
                DataManager.instance.getNpcSpeed--;
            }

        }


    }
    void RewardedVideoActions()
    {
        //If rewarded video is available we will turn on the rewarded video button
        if (ZalrefenSdk.Instance.isRewAvailable())
        {
            GamePlayUi.instance.rewardedVideoBtn.SetActive(true);
            ZalrefenSdk.Instance.FindRewardedButtons();
        }


    }
    public void showVideoPressed()
    {

    }
    void getScore()
    {
        ScoreTxt.text = GameManager.instance.GetScore().ToString();
        // A score above the stored high score is saved at once, and in either case the best-score
        // text shows the stored value.
        if (GameManager.instance.GetScore() > DataManager.instance.getHighScore)
        {
            DataManager.instance.getHighScore = GameManager.instance.GetScore();
            bestScoreTxt.text = DataManager.instance.getHighScore.ToString();
        }
        else
        {
            bestScoreTxt.text = DataManager.instance.getHighScore.ToString();
        }
    }
    public void retry()
    {
        if (GamePlayUi.instance != null)
        {
            GamePlayUi.instance.gameOverScreen.SetActive(false);
        }
        // Clears the completion flag that LevelComplete sets, before the scene reloads.
        DataManager.instance.getIsLevelCompLoad = 0;
        SceneManager.LoadScene("GamePlay");
    }




}
