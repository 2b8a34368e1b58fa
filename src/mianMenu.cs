/*
 * When the menu is enabled, it shows the coin count and sets the indication mark. The mark is on
 * if the coins cover a price whose PlayerPrefs key is still 0, or a days-retention threshold is
 * reached with its key still 0. It also calls FindRewardedButtons on the SDK singleton. After 0.05
 * s it may open the rate-us panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mianMenu : MonoBehaviour
{
    public GameObject indicationMark;
    public Text coinsTxt;
    private void OnEnable() {
        // checkIndication reads GameManager's price and retention arrays; without GameManager the
        // mark keeps its current state.
        if (GameManager.instance != null)
        {
            checkIndication();   
        }

        coinsTxt.text = DataManager.instance.Coins.ToString();
        ZalrefenSdk.Instance.FindRewardedButtons();

        StartCoroutine(rateUsCheck(0.05f));
    }
    /// <summary>
    /// The panel opens only while getRateUsId is 0, on levels divisible by 4, and once per level:
    /// getLastRateShow records the level, so reopening the menu on level 8 after it showed there
    /// does nothing.
    /// </summary>
    IEnumerator rateUsCheck(float time){
        yield return new WaitForSeconds(time);
        if(DataManager.instance.getRateUsId == 0){
            int levelNumberLocal = DataManager.instance.getLevelNo;
            if(levelNumberLocal % 4 == 0){
                if(DataManager.instance.getLastRateShow != levelNumberLocal){
                    DataManager.instance.getLastRateShow = levelNumberLocal;
                    GamePlayUi.instance.rateUsPanel.SetActive(true);
                }
            }
        }
    }
    void checkIndication()
    {
        // The first matching branch turns the mark on, so any single condition is enough. GetInt
        // returns 0 for a key never written, so such a key counts as unclaimed. charPrices needs
        // at least five entries and fixedDaysRetention at least two.
        if (DataManager.instance.Coins >= GameManager.instance.charPrices[0] && PlayerPrefs.GetInt("2") == 0)
        {
            indicationMark.SetActive(true);
        }
        else if (DataManager.instance.Coins >= GameManager.instance.charPrices[1] && PlayerPrefs.GetInt("3") == 0)
        {
            indicationMark.SetActive(true);
        }
        else if (DataManager.instance.Coins >= GameManager.instance.charPrices[2] && PlayerPrefs.GetInt("4") == 0)
        {
            indicationMark.SetActive(true);
        }
        else if(DataManager.instance.Coins >= GameManager.instance.charPrices[3] && PlayerPrefs.GetInt("6") == 0)
        {
            indicationMark.SetActive(true);
        }
        else if(DataManager.instance.Coins >= GameManager.instance.charPrices[4] && PlayerPrefs.GetInt("7") == 0)
        {
            indicationMark.SetActive(true);
        }
        else if(GameManager.instance.getDays() >= GameManager.instance.fixedDaysRetention[0] && PlayerPrefs.GetInt("R1") == 0)
        {
            indicationMark.SetActive(true);  
        }
        else if(GameManager.instance.getDays() >= GameManager.instance.fixedDaysRetention[1] && PlayerPrefs.GetInt("R2") == 0)
        {
            indicationMark.SetActive(true);  
        }
        else
        {
            indicationMark.SetActive(false);
        }
    }

}
