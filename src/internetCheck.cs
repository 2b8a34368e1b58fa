/*
 * Waits for a connection before a match starts. While offline it counts up to 10 s, then sends the
 * player back through UI_BetPanel.goToBetScene. Once the device reports a connection, it hides
 * itself and calls GameManager.OnGameStart. isStop makes either outcome happen once per enable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class internetCheck : MonoBehaviour
{

    float timer;
    bool isStop;
    public Image fillImg;
    void OnEnable()
    {
        // The fill runs from 0 to 1 over 9 s for display only; the timer logic never reads it.
        fillImg.fillAmount = 0;
        fillImg.DOFillAmount(1f,9f);
        timer = 0f;
        isStop = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (isStop)
            return;

        // Time counts only while offline. Past 10 s the second branch leaves, and a connection
        // found first takes the third branch.
        if (timer < 10 && !isInternetAvailble())
        {

            timer += Time.deltaTime;
        }
        else if (timer > 10 && !isInternetAvailble() && isStop == false)
        {

            UI_BetPanel.instance.goToBetScene();
            isStop = true;
        }
        else if (isInternetAvailble() && isStop == false)
        {
            isStop = true;
            this.gameObject.SetActive(false);
            GameManager.instance.OnGameStart();
        
        }
    }

    /// <summary>
    /// Application.internetReachability reports whether a network route exists, not whether a
    /// server answers.
    /// </summary>
    bool isInternetAvailble()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        return true;
    }

}
