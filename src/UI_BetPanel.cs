/*
 * Holds the shared in-match UI (score texts, end and rematch panels, the message text and both
 * life bars) behind a static instance. showEndScreen opens the end screen after 2 s and records
 * whether the user won. Rematch resets the score texts before GameManager restarts, and going back
 * to the GamePlay scene clears DataManager.isBetScene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;

public class UI_BetPanel : MonoBehaviour
{

    public static UI_BetPanel instance;
    public GameObject betPanel;
    public GameObject gameEndScreen;
    public GameObject prepRematchPanel;
    public GameObject nextTurnScreen;
    public Text userScoreText;
    public Text opponentScoreText;
    public Text resumeText;
    public Text oppRematchTxt;
    public Text perfectTxt;
    public Text turnsLeftTxt;


    public LifeBar userLifeBar;
    public LifeBar oppoLifeBar;

    void Awake()
    {

        // The first instance wins; later copies still run but are not reachable through instance.
        if (instance == null)
        {
            instance = this;
        }
        userScoreText.text = 0.ToString();
        opponentScoreText.text = 0.ToString();
    }

    // Use this for initialization
    void Start()
    {
    }

    public void showEndScreen()
    {

        StartCoroutine(endScreen(2f));
    }

    IEnumerator endScreen(float time)
    {

        yield return new WaitForSeconds(time);
        gameEndScreen.SetActive(true);
        // The user counts as the winner only with a perfect score, userScore equal to
        // totalBetTries; for example, 4 of 5 sets isUserWon false.
        if (GameManager.instance.userScore == GameManager.instance.totalBetTries)
        {
            GameManager.instance.isUserWon = true;
        }
        else
            GameManager.instance.isUserWon = false;
    }

    public void Rematch()
    {
        userScoreText.text = 0.ToString();
        opponentScoreText.text = 0.ToString();
        GameManager.instance.Rematch();
    }

    public void goToBetScene()
    {
        DataManager.instance.isBetScene = 0;
        SceneManager.LoadScene("GamePlay");
    }

    /// <summary>
    /// Also clears the flag on disable, because fbUserDataUI.OnEnable returns early while it is 1.
    /// </summary>
    void OnDisable()
    {

        DataManager.instance.isBetScene = 0;
    }
}
