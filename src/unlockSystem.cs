using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows one character's lock state and handles buying and selecting it; the unlock flag is stored
/// in PlayerPrefs under uniqueName, so that value must be unique per character.
/// </summary>
public class unlockSystem : MonoBehaviour
{
    public int priceId;
    public string uniqueName;

    int price;
    public GameObject selectBtn;
    public GameObject lockedBtn;
    public Text priceText;

    //Assigning Money in it
    void OnEnable()
    {
        assignPrcies();
        checkLock();
        GamePlayUi.instance.coinsText.text = DataManager.instance.Coins.ToString();
    }

    /// <summary>
    ///  Assigning Unlock money from the Game manager
    /// </summary>
    void assignPrcies()
    {
        // priceId indexes GameManager.charPrices, so it must lie inside that array's range or
        // OnEnable throws before the lock state is shown.
        price = GameManager.instance.charPrices[priceId];
    }

    //  This method is used for checking if the player got unlocked or not. If not then we will display the Price and unlock button
    public void checkLock()
    {
        // A missing key reads as 0, so every character starts locked until it is bought once.
        if (PlayerPrefs.GetInt(uniqueName) == 1)
        {
            lockedBtn.SetActive(false);
        }
        else
        {
            lockedBtn.SetActive(true);
            priceText.text = price.ToString();
        }
    }

    //    This method is used for unlocking buying. It will check how much money you have and it will deduct from your total if you have enough balance.
    public void lockedPressed()
    {
        if (DataManager.instance.Coins >= price)
        {
            // Coins and the unlock flag are written as two separate PlayerPrefs entries; the
            // balance is deducted first.
            DataManager.instance.Coins -= price;
            PlayerPrefs.SetInt(uniqueName, 1);
            lockedBtn.SetActive(false);
            GamePlayUi.instance.coinsText.text = DataManager.instance.Coins.ToString();
        }
        else
        {
            print("price not enough");
        }
    }
    
    /// <summary>
    /// The id passed in comes from the button, not from priceId, so the two must be kept in step.
    /// </summary>
    public void SelectBtn(int id)
    {
        //Player Id is been assigned 
        DataManager.instance.playerId = id;
        GameManager.instance.characterSelected(id);
        GamePlayUi.instance.charSelectionPanel.SetActive(false);
        GamePlayUi.instance.mainPlayScreen.SetActive(true);
    }
}
