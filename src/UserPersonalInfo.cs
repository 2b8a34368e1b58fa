/*
 * Refills a profile panel each time it is enabled. The picture and name come through FB_Inic, the
 * rating label from fbUserDataUI, and the slider, winnings, games-won, win-rate and streak texts
 * from DataManager's counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserPersonalInfo : MonoBehaviour
{
    public Image pprofile;
    public Text nameTxt;
    public Slider rankSlider;
    public Text totalWinningsTxt;
    public Text gamesWonTxt;
    public Text winRateTxt;
    public Text currentStreakTxt;
    public Text bestStreakTxt;

    private Text sliderRatingTxt;

    void OnEnable()
    {
        sliderRatingTxt = rankSlider.transform.GetChild(0).GetComponent<Text>();
        FB_Inic.instance.getUserData(pprofile, nameTxt);
        sliderRatingTxt.text = fbUserDataUI.instance.getPlayerRatingInSt();
        setRankSlider();
        totalWinCoins();
        gamesWon();
        winRate();

        currentStreakTxt.text = DataManager.instance.currentWinStreak.ToString();
        bestStreakTxt.text = DataManager.instance.bestWinStreak.ToString();
    }
    void setRankSlider()
    {
        // Setting maxValue before value means the slider clamps the rating against the new
        // maximum, not the old one.
        rankSlider.maxValue = DataManager.instance.maxCurrentRating;
        rankSlider.value = DataManager.instance.currentRating;
    }

    void totalWinCoins()
    {
        totalWinningsTxt.text = "Total Winnings: " + DataManager.instance.totalWinCoins.ToString();
    }

    void gamesWon()
    {
        gamesWonTxt.text = DataManager.instance.gamesWon + " out of " + DataManager.instance.totalGames;
    }

    void winRate()
    {
        // Checking gamesWon first keeps totalGames out of the division when nothing is won; for
        // example, 3 wins out of 7 games gives 42.857, shown as "43%".
        if (DataManager.instance.gamesWon > 0)
        {
            float wins = ((float)DataManager.instance.gamesWon / DataManager.instance.totalGames) * 100;
            winRateTxt.text = wins.ToString("0") + "%";
        }
        else
        {
            winRateTxt.text = "0%";
        }



    }
}
