/*
 * Handles a completed level once, in Start. It shows the level number and scores, reports the
 * level, marks it complete and saves progress with higher speeds. It then resets the failure
 * counters, hides the level slider and requests an ad after a short delay. nextLevel hides the
 * main play screen and reloads the GamePlay scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{
    Text levelCompleteText, ScoreTxt, bestScoreTxt;
    int currentLevel;
    void Start()
    {
       //This is Current level
        currentLevel = DataManager.instance.getLevelNo;
        levelCompleteText = GameObject.FindGameObjectWithTag("LevelCompleteText").GetComponent<Text>();
        ScoreTxt = GameObject.FindGameObjectWithTag("ScoreText").GetComponent<Text>();
        bestScoreTxt = GameObject.FindGameObjectWithTag("HighScoreText").GetComponent<Text>();
        getScore();
        ZalrefenSdk.Instance.LogLevelUp(currentLevel);
        if (GameManager.instance != null)
        {
            //Here we are marking the current level as complete
            GameManager.instance.isLevelComplete = true;
        }
        saveVal();
        // Zeroing both fail counters restarts the two-failure threshold that GameOver waits for
        // before it lowers speeds.
        DataManager.instance.getFailCounter = 0;
        DataManager.instance.getFailCounterSpeed = 0;
        GamePlayUi.instance.lvlSliderObj.SetActive(false);
        StartCoroutine(showAd());
    }

    IEnumerator showAd()
    {
        // Waits 0.3 seconds of scaled game time before requesting the ad.
        yield return new WaitForSeconds(0.3f);
        ZalrefenSdk.Instance.ShowSequence(0);
    }
    void getScore()
    {
        levelCompleteText.text = "LEVEL " +  DataManager.instance.getLevelNo.ToString() + " \n COMPLETE";

        if (GameManager.instance == null)
            return;
        ScoreTxt.text = GameManager.instance.GetScore().ToString();
        //If your score is greater than current highscore its gonna update your highscore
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

    //  Function for next level when the next button is pressed
    public void nextLevel()
    {
        GamePlayUi.instance.mainPlayScreen.SetActive(false);
        SceneManager.LoadScene("GamePlay");
    }

    void saveVal()
    {
        if (DataManager.instance == null)
            return;
        //  Level No Incremented
        DataManager.instance.getLevelNo++;

        //  Speed of the Player Increased
        if (DataManager.instance.getPlayerSpeed < 120)
        {
            DataManager.instance.getPlayerSpeed += 2;
        }
        if (DataManager.instance.getNpcSpeed < 70)
        {
            DataManager.instance.getNpcSpeed += 2;
        }

        //  Score Saved
        DataManager.instance.getPrevScore = GameManager.instance.GetScore();

        //  Level Complete = TRUE
        DataManager.instance.getIsLevelCompLoad = 1;
        DataManager.instance.getMaxEnenmies = lvlMnager.instance.MaxEnenmies;
    }
}
