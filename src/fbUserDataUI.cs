/*
 * Drives the main menu around a bet: the signed-in user's data, a one-time login bonus, and the
 * not-enough-coins and no-internet panels. A bet button stores the stake and try count in
 * DataManager and opens the match panel. Once matching ends, afterMatchingDone animates both
 * stakes into the pot and takes the stake from the balance. After 3.5 s it loads BetScene with
 * DataManager.isBetScene set to 1, and that flag makes OnEnable skip its setup until it is set
 * back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class fbUserDataUI : MonoBehaviour
{

    public static fbUserDataUI instance;
    public Text coinsTxt;
    public GameObject userData;
    public Image userPic;
    public Text userName;
    public Text userId;
    public GameObject internetShowPanel;
    public GameObject notEnoughCoins;
    public GameObject matchPanel;
    public GameObject backBtnMatchPanel;

    public GameObject coinsMove;
    public GameObject loginBonus;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        } 
    }

    void OnEnable() {

        if (DataManager.instance.isBetScene == 1) {

            return;
        }

        // isDataEntered 0 marks the first enable: sign-in is requested and the bonus and user data
        // appear on a delay. The flag is then set, so later enables load the user data at once.
        if (DataManager.instance.isDataEntered == 0)
        {
            FB_Inic.instance.GetMailIDButton();
            StartCoroutine(setUserData(3f));
            DataManager.instance.isDataEntered = 1;
            ZalrefenSdk.Instance.LogMulSuccesfullSignIn();
        }
        else{

            userData.SetActive(true);
            FB_Inic.instance.getUserData(userPic, userName); 
            userId.text = DataManager.instance.getUserFbID;

            // Friend data is requested through userSelect only while no opponent names are loaded.
            if (FB_Inic.instance.fbOpponetsNames.Count == 0)
            {

                FB_Inic.instance.userSelect.getData();
                print("fbuserData");
            }
        }


        ZalrefenSdk.Instance.FindRewardedButtons();
    }

    /// <summary>
    /// Waits a fixed 1.5 s before popping in the login bonus, then time more seconds (3 from
    /// OnEnable) before showing the user panel.
    /// </summary>
    IEnumerator setUserData(float time){
        
        yield return new WaitForSeconds(1.5f);

        loginBonus.SetActive(true);
        loginBonus.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(time);

        userData.SetActive(true);
        FB_Inic.instance.getUserData(userPic, userName);
        userId.text = DataManager.instance.getUserFbID;
    }

    public void Accept() {
        
        // The bonus is a flat 500 coins, shown at once on the menu coin text.
        DataManager.instance.Coins += 500;
        GamePlayUi.instance.mainCoins.text = DataManager.instance.Coins.ToString();
        loginBonus.SetActive(false);
    }

    public void internetNotAvlble() {

        internetShowPanel.SetActive(true);
    }

    public void coinsNotAvailble() {

        notEnoughCoins.SetActive(true);
    }

    /// <summary>
    /// Counts a text from strtValue to strtValue - value over 2 s, then shows coinsMove.
    /// afterMatchingDone uses it both ways: strtValue 100 with value 100 counts a stake down to 0,
    /// while strtValue 0 with value -200 counts the pot up to 200.
    /// </summary>
    public void setScoreDumy(int value, Text txt, int strtValue ) {

        int coins = strtValue;
		DOTween.To(()=> coins, st => coins = st, coins - value, 2f)
            .SetEase(Ease.Linear)
            .OnUpdate(()=>{
                txt.text = coins.ToString();
            })
            .OnComplete(()=>{

                coinsMove.SetActive(true);
            })
            .SetUpdate(true);
    }

    /// <summary>
    /// Tweens the real balance from its current value to that value plus value over 2 s, refreshing
    /// the menu coin text each step; a negative value subtracts.
    /// </summary>
    public void setScore(int value) {

        DOTween.To(()=> DataManager.instance.Coins, st => DataManager.instance.Coins = st, DataManager.instance.Coins + value, 2f)
            .SetEase(Ease.Linear)
            .OnUpdate(()=>{
                GamePlayUi.instance.mainCoins.text = DataManager.instance.Coins.ToString();
            })
            .OnComplete(()=>{
            })
            .SetUpdate(true);
    }

    public void afterMatchingDone() {
        
        if (instance.coinsTxt != null)
        {
            GamePlayUi.instance.mainCoins.text = DataManager.instance.Coins.ToString();
        }
        backBtnMatchPanel.SetActive(false);
        UI_Matching.instance.userBetCoins.SetActive(true);
        UI_Matching.instance.opponentBetCoins.SetActive(true);
        UI_Matching.instance.totalBetCoins.SetActive(true);

        // The pot target is twice the stake, passed negated so setScoreDumy counts up from 0.
        int value = -(DataManager.instance.currentBetCoins *2);
        setScoreDumy(DataManager.instance.currentBetCoins, UI_Matching.instance.userBetCoinsTxt, DataManager.instance.currentBetCoins);
        setScoreDumy(DataManager.instance.currentBetCoins, UI_Matching.instance.opponentBetCoinsTxt, DataManager.instance.currentBetCoins);
        setScoreDumy(value, UI_Matching.instance.totalBetCoinsTxt, 0);

        int val = -DataManager.instance.currentBetCoins;
        // The user's stake leaves the real balance here, when the match is found; GameComplete
        // only adds winnings.
        setScore(val);

        // Waits 3.5 s, longer than the 2 s count tweens, before switching scenes.
        StartCoroutine(betPlayScene(3.5f));

    }

    IEnumerator betPlayScene(float time){

        yield return new WaitForSeconds(time);
        // Set before loading so this class's OnEnable returns early while it is 1.
        DataManager.instance.isBetScene = 1;
        SceneManager.LoadScene("BetScene");
    }
    public void betButtonPressed(GameObject obj) {

		// Offline, the internet panel is shown and nothing is stored.
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
            internetNotAvlble();
			return;
		}
        setBet objValue = obj.GetComponent<setBet>();
        int coin = objValue.betCoins;
        // totalPlayers becomes betTries, which LifeBar turns into a share per life for 3, 5 or 7.
        int tries = objValue.totalPlayers;
		// The stake is only recorded here; the coins are taken later in afterMatchingDone.
		if(DataManager.instance.Coins >= coin){ 

			DataManager.instance.currentBetCoins = coin;
            DataManager.instance.betTries = tries;
			// The match panel opens only after the press animation: 0.25 s down and a 0.5 s bounce
			// back.
			obj.transform.DOScale(0.7f,0.25f).SetEase(Ease.Linear).OnComplete(()=>{
				obj.transform.DOScale(1f,0.5f).SetEase(Ease.OutBounce).OnComplete(()=>{
					/// anims and matchmaking
					matchPanel.SetActive(true);
				});
			});}
		else 
			coinsNotAvailble ();
    }

    public void goToBetPanel() {

        matchPanel.SetActive(false);

    }
    /// <summary>
    /// Returns current/max rating such as 12/50, or a fallback text while no DataManager exists.
    /// </summary>
    public string getPlayerRatingInSt()
    {
        if (DataManager.instance != null)
        {
            return DataManager.instance.currentRating + "/" + DataManager.instance.maxCurrentRating;
        }
        else {
            return "can't load";
        }

    }
}
