/*
 * Fills an info panel with the coin balance and both players' photos and names each time it is
 * enabled, and exposes itself through instance while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class infoPanel : MonoBehaviour
{

    public static infoPanel instance;
    public Text coinsTxt;
    public Image userPhoto;
    public Text User_FName;
    public Image opponentPhoto;
    public Text opponent_FName;


    void OnEnable()
    {
        if (instance == null) {
            instance = this;
        }
        if (coinsTxt != null)
        {
            coinsTxt.text = DataManager.instance.Coins.ToString();
        }
        getUserData();
        getOppoData();
    }


    void getUserData()
    {
        FB_Inic.instance.getUserData(userPhoto, User_FName);
    }

    void getOppoData()
    {
        // A guest opponent gets only the stored name; a friend's photo and name come from FB_Inic.
        // Both paths need opponentPhoto set, so a panel without it leaves the opponent fields
        // alone.
        if (DataManager.instance.isGuest == 1 && opponentPhoto!=null)
        {
            opponent_FName.text = DataManager.instance.getOppoName;
        }
        else if(opponentPhoto != null){
            FB_Inic.instance.getOppoData(opponentPhoto, opponent_FName);
        }
    }

    /// <summary>
    /// Clears instance whatever object it holds, so it stays null after any panel is disabled until
    /// one is enabled again.
    /// </summary>
    void OnDisable() 
    {
        if (instance != null) {
            instance = null;

        }
    }

}
