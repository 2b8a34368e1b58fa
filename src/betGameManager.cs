/*
 * Starts a bet round with a 3, 2, 1, GO countdown on the bet panel, then restores normal time,
 * sets the player speed to 30 and spawns the first hurdles. Two score counters add to their totals
 * and show them on the panel.
 */
using DG.Tweening;
using UnityEngine;

public class betGameManager : MonoBehaviour
{
    public static betGameManager instance;
    public GameObject player;

    /// <summary>
    /// True while the countdown runs, from the start of OnBetResume until the last tween completes.
    /// </summary>
    [HideInInspector] public bool isOnResume;
    [HideInInspector]
    public int userScore, opponentScore;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        OnBetResume();
    }

    void setUserScore(int i)
    {
       // Adds to the running total and mirrors it on the panel; a negative i lowers it.
       userScore += i;
       UI_BetPanel.instance.userScoreText.text = userScore.ToString();
    }

    void setOpponentScore(int i)
    {
        opponentScore += i;
        UI_BetPanel.instance.opponentScoreText.text = opponentScore.ToString();
    }

    void OnGameStart()
    {
        player.GetComponent<playerMotor>().Speed = 30;
        oneSideHurdleSpawner.instance.spawnObjectsAtStart();
    }

    public void OnBetResume()
    {
        isOnResume = true;
        int number = 3;
        UI_BetPanel.instance.resumeText.gameObject.SetActive(true);
        UI_BetPanel.instance.resumeText.text = number.ToString();
        // Each DOScale to the current scale of 1 over one second only serves as a timer;
        // SetUpdate(true) runs it on unscaled time, so it advances even while timeScale is 0. The
        // chained callbacks step the text 3, 2, 1, GO and hide it after a fourth second.
        gameObject.transform.DOScale(1, 1).SetUpdate(true).OnComplete(() =>
        {
            number--;
            UI_BetPanel.instance.resumeText.text = number.ToString();
            gameObject.transform.DOScale(1, 1).SetUpdate(true).OnComplete(() =>
            {
                number--;
                UI_BetPanel.instance.resumeText.text = number.ToString();
                gameObject.transform.DOScale(1, 1).SetUpdate(true).OnComplete(() =>
                {
                    UI_BetPanel.instance.resumeText.text = "GO";
                    gameObject.transform.DOScale(1, 1).SetUpdate(true).OnComplete(() =>
                    {
                        UI_BetPanel.instance.resumeText.gameObject.SetActive(false);
                        isOnResume = false;
                        Time.timeScale = 1;
                        OnGameStart();
                    });
                });
            });
        });
    }
}
