/*
 * Sets up a matching screen. On enable it has FB_Inic's userSelect load data when no opponent
 * names are cached yet. On start it fills the user's picture and name through FB_Inic and caches
 * each bet-coin object's Text. The static instance points to the first copy that wakes, and later
 * copies leave it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Matching : MonoBehaviour
{
    public static UI_Matching instance;

    public GameObject[] pics;
    public Sprite[] imgs;
    public Image userImg;
    public Text userName;
    public GameObject userBetCoins;
    public GameObject opponentBetCoins;
    public GameObject totalBetCoins;

    [HideInInspector]
    public Text userBetCoinsTxt;
    [HideInInspector]
    public Text opponentBetCoinsTxt;
    [HideInInspector]
    public Text totalBetCoinsTxt;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnEnable()
    {
        if (FB_Inic.instance.fbOpponetsNames.Count == 0)
        {
            FB_Inic.instance.userSelect.getData();
        }
    }

    void Start()
    {
        setUserProfile();

        // Each bet-coin object keeps its Text on its first child, and these fields stay empty
        // until Start has run.
        userBetCoinsTxt = userBetCoins.transform.GetChild(0).GetComponent<Text>();
        opponentBetCoinsTxt = opponentBetCoins.transform.GetChild(0).GetComponent<Text>();
        totalBetCoinsTxt = totalBetCoins.transform.GetChild(0).GetComponent<Text>();
    }

    void setUserProfile()
    {
        FB_Inic.instance.getUserData(userImg, userName);
    }

    void picsMoveIn()
    {
    }

    void picsMoveOut()
    {
        pics[0].transform.DOLocalMoveX(0, 0.4f, false);
        pics[1].transform.DOLocalMoveX(0, 0.4f, false);
    }
}
