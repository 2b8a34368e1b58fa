/*
 * Runs the gameplay HUD as a single shared instance. It switches panels on and off, sets
 * Time.timeScale, and passes taps on to GameManager and the player's playerMotor. It also animates
 * the coin total with DOTween and counts perfect hits to start fever mode. The multiplayer flow is
 * gated by a stored permission flag, a Facebook login and a reachability check. State moves
 * through the static instance fields of GameManager, DataManager, lvlMnager and
 * oneSideHurdleSpawner, so these objects must exist before the buttons are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;


public class GamePlayUi : MonoBehaviour
{
    #region variables

    /// <summary>
    /// Awake sets this only when it is still null. The first GamePlayUi to wake keeps the slot, and
    /// any later copy is never reachable through it.
    /// </summary>
    public static GamePlayUi instance;
    public GameObject perfectImg,mainPlayScreen, gameOverScreen, lvlCompleteScreen, settingsScreen, pauseScreen;

    public GameObject fbMultiPlayerPanel,betPanel,permissionPanel,rewardBonusPanel;
    public Text earningScoreText,meterText;
    public Text currentLvlNo, nextLvlNo;
    public GameObject lvlSliderObj;
    GameObject projector;
    public Text perfectTxt;
    internal int perfectCount;
    public Slider lvlSlider;
    public Text tapToHit;
    public Text feverText;
    public GameObject charSelectionPanel;
    public Text coinsText;
    public GameObject coinsMove;
    public Text coinsCollect;
    public GameObject boarCoins;
    public GameObject feverBlink;
    public Text pigCoinsTxt;
    public Text resumeText;
    public GameObject rewardedVideoBtn;
    public GameObject rateUsPanel;
    public GameObject internetShowPanel;
    public RewardButton[] rewardBtns;
    public Text mainCoins;

    #endregion
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        lvlNoAssign();
        // showPlayScreen puts Time.timeScale back to 1. Time scale is global and survives scene
        // loads, and it can be left at 0 after a pause or at 0.3 after a level end.
        showPlayScreen();
        lvlNoAssign();
    }

    public void rewardCoins()
    {
        rewardBonusPanel.SetActive(true);
    }
    void assignRewardBtns()
    {
        // Copies by index. rewardBtns must have at least as many entries as ZalrefenSdk's
        // rewardButtons.
        for (int i = 0; i < ZalrefenSdk.Instance.rewardButtons.Length; i++)
        {
            ZalrefenSdk.Instance.rewardButtons[i] = rewardBtns[i];
        }
    }

    /// <summary>
    /// Shows coinsMove for normal coins, or boarCoins with a "+value" label when flag is true. It
    /// then tweens DataManager.Coins up by value over one second, writing each step through the
    /// setter. For example, Coins 100 and value 20 reads about 110 halfway through. SetUpdate(true)
    /// makes the tween ignore Time.timeScale, so the count still finishes while paused or slowed.
    /// </summary>
    public void setScore(int value,bool flag=false)
    {
        if (!flag)
        {
            coinsMove.SetActive(true);
        }
        else
        {
            boarCoins.SetActive(true);
            pigCoinsTxt.text = "+" + value.ToString();
        }
        DOTween.To(() => DataManager.instance.Coins, (st) => DataManager.instance.Coins = st, DataManager.instance.Coins + value, 1f).SetEase(Ease.Linear).OnUpdate(() => {
            coinsCollect.text = DataManager.instance.Coins.ToString();
        }).OnComplete(() => {
        }).SetUpdate(true);

    }

    public void setScoreText(int s)
    {
        earningScoreText.text = s.ToString();
    }

    /// <summary>
    /// Counts perfect hits only while some enemies are still alive. Every third one starts
    /// GameManager's fever and asks the spawner to add fever enemies ahead of obj, then the count
    /// restarts at 0.
    /// </summary>
    public void Perfect(GameObject obj)
    {
        if (GameManager.instance.deadNpcCount != lvlMnager.instance.MaxEnenmies)
        {
            perfectCount += 1;
            if (perfectCount == 3)
            {
                GameManager.instance.fever();
                oneSideHurdleSpawner.instance.feverIns(obj);
                perfectCount = 0;
            }
        }
    }
    public void lvlNoAssign()
    {
        currentLvlNo.text = DataManager.instance.getLevelNo.ToString();
        nextLvlNo.text = (DataManager.instance.getLevelNo + 1).ToString();
    }
    void showPlayScreen()
    {
        lvlSliderObj.SetActive(false);
        Time.timeScale = 1;
        mainPlayScreen.SetActive(true);
        // Holds the player at speed 5 behind the start screen until tapToPlay picks the real
        // speed.
        GameManager.instance.Player.GetComponent<playerMotor>().Speed = 5;
    }

    /// <summary>
    /// Saves the player's starting z, marks the game as started and starts the run animation. The
    /// first playerSpeed call must come before spawnObjectsAtStart: for speeds of 30 and up it sets
    /// the spawner's HurdleDistance, which spaces the first batch of enemies.
    /// </summary>
    public void tapToPlay()
    {
        mainPlayScreen.SetActive(false);
        GameManager.instance.playerPosZ = GameManager.instance.Player.transform.position.z;
        GameManager.instance.isGameStarted = true;
        GameManager.instance.Player.GetComponent<playerMotor>().playerSpeed();
        GameManager.instance.Player.GetComponent<Animator>().SetBool("IsRun", true);
        if (oneSideHurdleSpawner.instance != null)
        {
            oneSideHurdleSpawner.instance.spawnObjectsAtStart();
        }
        lvlSliderObj.SetActive(true);
        coinsCollect.text = DataManager.instance.Coins.ToString();
        GameManager.instance.Player.GetComponent<playerMotor>().playerSpeed();
    }
   
    public void gameOver()
    {
        gameOverScreen.SetActive(true);
    }

    public void levelComplete()
    {
        StartCoroutine(levelComp(1));
    }

    IEnumerator levelComp(float time)
    {
        // WaitForSeconds uses scaled time, so a game slowed or paused at this moment delays the
        // screen as well.
        yield return new WaitForSeconds(time);
        lvlCompleteScreen.SetActive(true);
        // The level-complete screen stays up in slow motion rather than freezing the game.
        Time.timeScale = 0.3f;
       
    }

    public void CharSelectionPressed()
    {
        charSelectionPanel.SetActive(true);
        mainPlayScreen.SetActive(false);
    }
    public void charSlectionBackBtn()
    {
        charSelectionPanel.SetActive(false);
        mainPlayScreen.SetActive(true);

    }

    public void SettingsPressed()
    {        
        instance.settingsScreen.SetActive(true);
        instance.mainPlayScreen.SetActive(false);
    }
    public void SettingsBackPressed()
    {
        instance.settingsScreen.SetActive(false);
        instance.mainPlayScreen.SetActive(true);
    }

    public void pausePressed()
    {
        // Pausing is allowed only while a run is in progress, the player is alive, the level is
        // not complete, the graph tutorial has reached step 4 and no resume is under way.
        if (GameManager.instance != null && GameManager.instance.isGameStarted &&
            !GameManager.instance.isPlayerDead && !GameManager.instance.isLevelComplete &&
            DataManager.instance.getGraphTut >= 4 && !GameManager.instance.isOnResume)
        {
            pauseScreen.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void pauseTapToPlay()
    {
        pauseScreen.SetActive(false);
        // Time.timeScale is not set here; bringing play back is left to GameManager.OnResume.
        GameManager.instance.OnResume();
    }

    public void moreGames()
    {
    }
    public void rateUs()
    {
        rateUsPanel.SetActive(true);
    }

    public void rewardedVidPressed()
    {
    }

    /// <summary>
    /// With no stored permission (0), it asks first. With permission, a logged-in Facebook user
    /// goes to the bet panel, or to the no-internet panel when offline. Otherwise a login is
    /// started and this call opens nothing further.
    /// </summary>
    public void multiPlayer()
    {
        if (DataManager.instance.getPermission == 0)
        {
            permissionPanel.SetActive(true);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                if (isInternetAvailble())
                {
                    betPanel.SetActive(true);
                }
                else
                {
                    internetShowPanel.SetActive(true);
                }
            }
            else
            {
                FB_Inic.instance.FacebookLogin();
            }
        }
    }

    /// <summary>
    /// Application.internetReachability only reports which kind of connection exists, so a true
    /// result does not prove that a server answers.
    /// </summary>
    bool isInternetAvailble()
    {
        var networkReachabilityStatus = Application.internetReachability;
        if (networkReachabilityStatus == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
  

    /// <summary>
    /// Stores permission as 1 and calls multiPlayer again, which now skips the permission branch
    /// and moves on to the login and internet checks.
    /// </summary>
    public void agreePermission()
    {
        permissionPanel.SetActive(false);
        DataManager.instance.getPermission = 1;
        multiPlayer();
    }
    public void declinePermission()
    {
        permissionPanel.SetActive(false);
    }
    /// <summary>
    /// Hides only the Facebook user-data object and the bet panel; mainPlayScreen is not shown
    /// again here.
    /// </summary>
    public void goToMainMenu()
    {
        fbUserDataUI.instance.userData.SetActive(false);
        betPanel.SetActive(false);
    }
}
