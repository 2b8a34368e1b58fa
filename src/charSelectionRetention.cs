/*
 * Shows a day counter on a character card until the player's day count reaches the days that card
 * requires, then hides it and records the unlock under uniqueName in PlayerPrefs. SelectBtn sets
 * two flags once, hands the chosen id to the data and game managers, and swaps the character panel
 * for the play screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class charSelectionRetention : MonoBehaviour {

    public int daysId;
    public string uniqueName;
    public Text currentDayTxt, fixedDayTxt;
    public int fixedDays;
    public GameObject retentionBar;
    void OnEnable () {

        if (GameManager.instance == null)
            return;

        assignFixedDays();
        int currentDay = GameManager.instance.getDays();
        fixedDayTxt.text = "/"+fixedDays.ToString();

        // E.g. needing 3 days while the player is on day 1 shows 1 and /3; from day 3 on, the bar
        // is hidden.
        if (currentDay >= fixedDays)
        {
            if (PlayerPrefs.GetInt(uniqueName) != 1)
            {
                PlayerPrefs.SetInt(uniqueName, 1);
                retentionBar.SetActive(false);
            }
            else
                retentionBar.SetActive(false);
            
        }
        else
        {
            retentionBar.SetActive(true);
            currentDayTxt.text = currentDay.ToString();
        }

    }

    void assignFixedDays()
    {
        fixedDays = GameManager.instance.fixedDaysRetention[daysId];
    }

    public void SelectBtn(int id)
    { 

        if (PlayerPrefs.GetInt("5") == 1&& PlayerPrefs.GetInt("R1") == 0)
        {
            PlayerPrefs.SetInt("R1", 1);
        }
        if (PlayerPrefs.GetInt("8") == 1 && PlayerPrefs.GetInt("R2") == 0)
        {
            PlayerPrefs.SetInt("R2", 1);
        }

        DataManager.instance.playerId = id;
        GameManager.instance.characterSelected(id);
        GamePlayUi.instance.charSelectionPanel.SetActive(false); 
        GamePlayUi.instance.mainPlayScreen.SetActive(true);
    }
}
