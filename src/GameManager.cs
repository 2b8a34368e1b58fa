/*
 * Runs one scene of a lance-charging runner in either a normal mode or a bet mode, chosen from
 * DataManager.instance.isBetScene. Awake and Start wire up the player, camera and attack graph,
 * and FixedUpdate then drives the fever timer, the distance meter and when the attack graph is
 * shown. In bet mode, rounds run as a loop: a countdown leads to OnGameStart, the round is scored
 * through setUserScore or setOpponentScore, onNextRound either ends the match or waits for
 * nextTurn, and waitStartChangesInBet resets the player according to isNpcWon. Pause, revive and
 * resume all go through OnResume, a countdown that holds Time.timeScale at 0 until "GO". Match
 * results feed rating, rank and streak counters in DataManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference that other scripts read; Awake sets it only when it is still null, so a
    /// second GameManager never replaces the first.
    /// </summary>
    public static GameManager instance;
    public userInsert addUser;
    public GameObject hitParticle;
    public GameObject Player;
    [HideInInspector]
    public GameObject playerCharacter,attackGraph;
    [HideInInspector]
    public bool isPlayerDead;
    int distance;
    [HideInInspector]
    public int enemiesCount, deadNpcCount;
    [HideInInspector]
    public bool isLevelComplete;
    [HideInInspector]
    public bool isGameStarted;
    [HideInInspector]
    public Vector3 playerStartPos;

    [HideInInspector]
    public ParticleSystem weaponEmitRight;

    [HideInInspector]
    public float distanceGraph,distToAttackGraph;

    [HideInInspector]
    public int graphShowCounter;
    [HideInInspector]
    public EnemyMotor currentEnemy;
    [HideInInspector]
    public Image graphFillImg;
    [HideInInspector]
    public bool isPerfect;
    [HideInInspector]
    public bool isFever;
    [HideInInspector]
    public float playerPosZ;
    [HideInInspector]
    public bool weaponAttackFlag;
    public int feveredEnemyCounter;
    public GameObject destterctedBox,pigHitParticle;
    public float timeInSeconds;

    [HideInInspector]
    public bool isGamePaused;

    public bool isGameResume;

    /// <summary>
    /// Z positions of the spawner's enemies, saved by getNpcsPositions and written back by
    /// setPostionsAfterReward; each index matches the same index in
    /// oneSideHurdleSpawner.instance.enemies.
    /// </summary>
    public float[] enemiesZPos;
    private Vector3 graphPos;
    /// <summary>
    /// Seconds of fever left. fever sets it to 3 and FixedUpdate counts it down outside bet mode.
    /// </summary>
    private float feverTimer;
    /// <summary>
    /// Progress from 0 to 1 of the speed blend from feverSpeed back to the player's initialSpeed.
    /// </summary>
    private float feverSpeedTransition;
    private bool feverSpeedFlag;
    [HideInInspector]
    public float feverSpeed;


    /// <summary>
    /// Player position saved by getNpcsPositions, which setPostionsAfterReward uses as the base for
    /// the revive position.
    /// </summary>
    [HideInInspector]
    public Vector3 playerPosRew;
    GameObject mainCam;


    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        Application.targetFrameRate = 60;


        // Random.Range with int arguments excludes the maximum, so envNo falls in 0..5 and npcNo
        // in 0..14.
        if (DataManager.instance.isBetScene ==1)
        {
            envNo = UnityEngine.Random.Range(0, 6);
            npcNo = UnityEngine.Random.Range(0, 15);
        }

          
    }

    [HideInInspector]
    public int getReviveCounter;
    public int[] charPrices;
    public int[] fixedDaysRetention;

    [HideInInspector]
    public bool isOnResume,shakeFlag;

    [HideInInspector]
    public int userScore, opponentScore;
    [HideInInspector]
    public bool isBetScene;
    [HideInInspector]
    public GameObject betCurrentNpc;
    [HideInInspector]
    public bool isNpcWon;
    [HideInInspector]
    public int totalBetTries;
    [HideInInspector]
    public int triesCount;
    [HideInInspector]
    public bool isUserWon;
    /// <summary>
    /// Rating points earned this match. incRank adds 5 per call, checkRating applies the total once
    /// the match ends, and Start and Rematch reset it to 0.
    /// </summary>
    int rankInc;


    [HideInInspector]
    public float rematchTimer;

    [HideInInspector]
    public int envNo;
    [HideInInspector]
    public int npcNo;
    [HideInInspector]
    public bool isNpcSPawn;
    [HideInInspector]
    public int RoundNo;
    [HideInInspector]
    public bool isInternetAvailble;
    private void Start()
    {

       

        if (DataManager.instance.isBetScene == 1)
        {
            isBetScene = true;
        }
        else
        {
            isBetScene = false;
        }
        mainCam = Camera.main.gameObject;
        // playerCharacter must be assigned before characterSelected runs, because that method
        // reads the characterModelSelection component on it.
        playerCharacter = Player.GetComponent<playerMotor>().playerCharacter;
        characterSelected(DataManager.instance.playerId);




        attackGraph = Player.GetComponent<playerMotor>().attackGraph;
        graphPos = attackGraph.transform.localPosition;
        // The fill Image is taken from the first child of the attack graph, so the graph prefab
        // must keep that child at index 0.
        graphFillImg = attackGraph.transform.GetChild(0).GetComponent<Image>();
        attackGraph.SetActive(false);

        // This is the spawn point that every bet round and every player reset returns to.
        playerStartPos = Player.transform.position;



        if (!isBetScene)
        {
        ScoreCheck();
        }
        else
        {
            // In bet mode totalBetTries is the number of round wins that ends the match. The first
            // round's countdown starts here, and triesCount counts it as the first try.
            totalBetTries = DataManager.instance.betTries;
            RoundNo = 1;
            UI_BetPanel.instance.turnsLeftTxt.text = RoundNo.ToString();
            triesCount++;
            OnBetResume();
            rankInc = 0;
            UI_BetPanel.instance.betPanel.SetActive(true);
            trackUserEnterence();
        }
      

    }

    public void getCoinsOnVid(int no)
    {
        setScore(no, GamePlayUi.instance.mainCoins);
    }
    void trackUserEnterence()
    {
        // Only 3, 5 and 7 tries have an entry event. Any other value logs nothing, and
        // trackUserWin and trackUserLost behave the same way.
        int no = DataManager.instance.betTries;

        if(no == 3)
        {
            SabloSdk.Instance.Log3VS3_Enter();
        }
        else if (no == 5)
        {
            SabloSdk.Instance.Log5VS5_Enter();
        }
        else if (no == 7)
        {
            SabloSdk.Instance.Log7VS7_Enter();
        }
    }
    public void trackUserWin()
    {
        int no = DataManager.instance.betTries;

        if (no == 3)
        {
            SabloSdk.Instance.Log3VS3_Won();
        }
        else if (no == 5)
        {
            SabloSdk.Instance.Log5VS5_Won();
        }
        else if (no == 7)
        {
            SabloSdk.Instance.Log7VS7_Won();
        }
    }
    public void trackUserLost()
    {
        int no = DataManager.instance.betTries;

        if (no == 3)
        {
            SabloSdk.Instance.Log3VS3_Lost();
        }
        else if (no == 5)
        {
            SabloSdk.Instance.Log5VS5_Lost();
        }
        else if (no == 7)
        {
            SabloSdk.Instance.Log7VS7_Lost();
        }
    }
    /// <summary>
    /// Starts a new bet match against the same opponent. It refills both life bars, clears scores,
    /// tries, rating gain and round number, and stops the player at speed 10. After a 3-second
    /// preparation panel, the rematch coroutine resets the player through waitStartChangesInBet.
    /// </summary>
    public void Rematch()
    {
        UI_BetPanel.instance.userLifeBar.gameObject.GetComponent<Image>().fillAmount = 1;
        UI_BetPanel.instance.oppoLifeBar.gameObject.GetComponent<Image>().fillAmount = 1;


        triesCount = 0;
        userScore = 0;
        opponentScore = 0;

        rankInc = 0;

        RoundNo = 1;
        UI_BetPanel.instance.turnsLeftTxt.text = RoundNo.ToString();

        Player.GetComponent<Animator>().SetBool("IsRun", false);
        Player.GetComponent<playerMotor>().Speed = 10;


        UI_BetPanel.instance.gameEndScreen.SetActive(false);



        trackUserEnterence();

        StartCoroutine(rematch(3f));
       

    }

    IEnumerator rematch(float time)
    {
        UI_BetPanel.instance.prepRematchPanel.SetActive(true);

        yield return new WaitForSeconds(time);

        UI_BetPanel.instance.prepRematchPanel.SetActive(false);
        UI_BetPanel.instance.betPanel.SetActive(true);

        // A zero wait still defers the reset by one frame, because WaitForSeconds(0) yields before
        // returning.
        StartCoroutine(waitStartChangesInBet(0f));
    }
    /// <summary>
    /// The match is first to totalBetTries round wins. For example, with totalBetTries 3 and the
    /// scores at 3 to 1, the end screen is shown and no further round is prepared.
    /// </summary>
    public void onNextRound()
    {
        if(totalBetTries == userScore || totalBetTries == opponentScore)
        {
            UI_BetPanel.instance.showEndScreen();
            return;
        }


        shakeFlag = false;
        triesCount++;
        StartCoroutine(slowPlayer(1.5f));
       
    }

    /// <summary>
    /// Lets the player keep moving for 1.5 seconds after a round ends. It then advances the round
    /// label, shows the next-turn screen and stops the run animation. The player stays idle until
    /// nextTurn is called.
    /// </summary>
    IEnumerator slowPlayer(float time)
    {
        yield return new WaitForSeconds(time);

        roundsLeft();
        UI_BetPanel.instance.nextTurnScreen.SetActive(true);

        Player.GetComponent<Animator>().SetBool("IsRun", false);
        Player.GetComponent<playerMotor>().Speed = 10;
    }

    public void nextTurn()
    {
       
        StartCoroutine(waitStartChangesInBet(0f));
        
    }
    public void roundsLeft()
    {
        RoundNo++;
        UI_BetPanel.instance.turnsLeftTxt.text = RoundNo.ToString();
    }


    /// <summary>
    /// Chooses the reset path from the last round's result. If the NPC won, the player's ragdoll
    /// and lance must be reattached; otherwise only the player's position is reset.
    /// </summary>
    IEnumerator waitStartChangesInBet(float time)
    {

        yield return new WaitForSeconds(time);

        if(isNpcWon)
        {
            setPlayerAfterPlayerDeadInBet();
        }
        else
        {
           //  start the game
           setPlayerAfterNpcDeadInBet();
        }
        
    }

    void setPlayerAfterNpcDeadInBet()
    {
        Player.transform.position = playerStartPos;
        OnBetResumeNextTurn();
    }
    public void setUserScore(int i)
    {
        userScore += i;
        UI_BetPanel.instance.userScoreText.text = userScore.ToString();
    }


    public void setOpponentScore(int i)
    {
        opponentScore +=i;
        UI_BetPanel.instance.opponentScoreText.text = opponentScore.ToString();
    }

    /// <summary>
    /// Starts movement only when the device reports some internet reachability. With no connection
    /// it shows the no-internet message and returns, leaving the player standing, and nothing
    /// retries later.
    /// </summary>
    public void OnGameStart()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            fbUserDataUI.instance.internetNotAvlble();
            return;
        }

      
      
        oneSideHurdleSpawner.instance.spawnObjectsBet();
        Player.GetComponent<playerMotor>().playerSpeed();
        Player.GetComponent<Animator>().SetBool("IsRun", true);
    }

    IEnumerator noNetGoMenu(float time)
    {
        yield return new WaitForSeconds(time);

        UI_BetPanel.instance.goToBetScene();
    }
    /// <summary>
    /// Undoes the death state by reparenting the character model and the right lance to their
    /// original parents with their original local poses. The lance Rigidbody is made kinematic
    /// without gravity so it follows its parent again. It also clears the camera shake offset
    /// before the "GO" countdown.
    /// </summary>
    public void setPlayerAfterPlayerDeadInBet()
    {
      
        Player.GetComponent<Animator>().SetBool("IsRun", false);
        playerMotor playerMotor = Player.GetComponent<playerMotor>();
        playerCharacter.transform.SetParent(playerMotor.parrent);
        playerCharacter.transform.localPosition = playerMotor.InintialPos;
        playerCharacter.transform.localRotation = playerMotor.InintialRot;
        playerMotor.lanceInsPoint_Right.GetComponent<Rigidbody>().isKinematic = true;
        playerMotor.lanceInsPoint_Right.GetComponent<Rigidbody>().useGravity = false;
        playerMotor.lanceInsPoint_Right.transform.SetParent(playerMotor.lanceParrent);
        playerMotor.lanceInsPoint_Right.transform.localPosition = playerMotor.lanceIniPos;
        playerMotor.lanceInsPoint_Right.transform.localRotation = playerMotor.lanceIniRot;

        Player.transform.position = playerStartPos;
        Player.GetComponent<playerMotor>().Speed = 10;

        characterSelected(DataManager.instance.playerId);
       
        isPlayerDead = false;

        mainCam.GetComponent<EZCameraShake.CameraShaker>().posAddShake = Vector3.zero;
        mainCam.transform.localPosition = Vector3.zero;
        shakeFlag = false;
        OnBetResumeNextTurn();
    }
    /// <summary>
    /// Short countdown used between bet rounds: "GO" is shown for one second, then the round
    /// starts.
    /// </summary>
    public void OnBetResumeNextTurn()
    {
        isGameStarted = true;
        isOnResume = true;
        UI_BetPanel.instance.resumeText.gameObject.SetActive(true);
        UI_BetPanel.instance.resumeText.text = "GO";
        // Tweening this object's scale to 1 over one second is used here for its OnComplete
        // callback. SetUpdate(true) runs the tween on unscaled time, so it advances even when
        // Time.timeScale is 0.
        transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
        {
            UI_BetPanel.instance.resumeText.gameObject.SetActive(false);
            isOnResume = false;
            OnGameStart();
        }).SetUpdate(true);
    }

    /// <summary>
    /// First-round countdown for bet mode: "2", "1" and "GO" each last about one second, so
    /// movement starts after roughly three seconds. The number variable is captured by the nested
    /// callbacks and decremented between steps.
    /// </summary>
    public void OnBetResume()
    {
        isGameStarted = true;
        isOnResume = true;
        int number = 2;
        UI_BetPanel.instance.resumeText.gameObject.SetActive(true);
        UI_BetPanel.instance.resumeText.text = number.ToString();
        transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
        {
            number--;
            UI_BetPanel.instance.resumeText.text = number.ToString();
            transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
            {
                UI_BetPanel.instance.resumeText.text = "GO";
                transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
                {
                    UI_BetPanel.instance.resumeText.gameObject.SetActive(false);
                    isOnResume = false;
                    print("afterGooo");
                    OnGameStart();
                }).SetUpdate(true);
            }).SetUpdate(true);
        }).SetUpdate(true);
    }
   
    public void gameobjectActive(GameObject obj)
    {
        obj.SetActive(true);
    }
    public void gameobjectDeactive(GameObject obj)
    {
        obj.SetActive(false);
    }


    public void userGameWon()
    {
        trackUserWin();
        DataManager.instance.gamesWon++;
        DataManager.instance.totalGames++;

        // The current bet stake is added to lifetime winnings only on a win; userGameLost leaves
        // totalWinCoins unchanged.
        DataManager.instance.totalWinCoins += DataManager.instance.currentBetCoins;
        checkRating();
        // The win streak grows on every win: after a win it goes on, and after a loss (which set it
        // to 0) the first win starts it at 1. isLastGameWon is then set to 1.
        if (DataManager.instance.isLastGameWon == 1 || DataManager.instance.currentWinStreak == 0)
        {
            DataManager.instance.currentWinStreak++;
            if (DataManager.instance.currentWinStreak > DataManager.instance.bestWinStreak)
            {
                DataManager.instance.bestWinStreak = DataManager.instance.currentWinStreak;
            }
        }
        // Setting this after the streak check means the next win sees 1 here and extends the
        // streak.
        DataManager.instance.isLastGameWon = 1;
    }

    public void userGameLost()
    {
        trackUserLost();
        checkRating();
        DataManager.instance.totalGames += 1;
        DataManager.instance.isLastGameWon = 0;
        DataManager.instance.currentWinStreak = 0;
    }

    /// <summary>
    /// Adds this match's rating gain and levels up once when the threshold is reached. Example:
    /// rating 90 plus rankInc 15 with a max of 100 gives 105, so rankNo goes up by 1, rating
    /// becomes 5 and the max grows by 125 + 100/4 = 150 to 250. Only one level is gained per call,
    /// even if the leftover is still above the new max.
    /// </summary>
    private void checkRating()
    {
        DataManager.instance.currentRating += rankInc;
        int currentRating = DataManager.instance.currentRating;
        int ratingMax = DataManager.instance.maxCurrentRating;

        if (currentRating >= ratingMax)
        {
            DataManager.instance.rankNo += 1;
            currentRating -= ratingMax;
            DataManager.instance.currentRating = currentRating;
            DataManager.instance.maxCurrentRating += 125 + ratingMax / 4;
        }
    }
    public void incRank()
    {
        rankInc += 5;
    }


    /// <summary>
    /// Snapshot taken before a revive offer. The array is sized to the spawner's current enemy
    /// count, and slots for destroyed enemies keep the default 0.
    /// </summary>
    public void getNpcsPositions()
    {
        enemiesZPos = new float[oneSideHurdleSpawner.instance.enemies.Length];

        playerPosRew = Player.transform.position;

        for (int i = 0; i < enemiesZPos.Length; i++)
        {
            if (oneSideHurdleSpawner.instance.enemies[i] != null)
            {
                enemiesZPos[i] = oneSideHurdleSpawner.instance.enemies[i].transform.position.z;
            }
        }
    }

    /// <summary>
    /// Revives the player in normal mode: enemies still alive get back their saved Z, and the
    /// player is reset like in setPlayerAfterPlayerDeadInBet. getNpcsPositions must have run first,
    /// since both the saved Z values and playerPosRew come from it.
    /// </summary>
    public void setPostionsAfterReward()
    {
        getReviveCounter = 1;
        for (int i = 0; i < enemiesZPos.Length; i++)
        {
            if (oneSideHurdleSpawner.instance.enemies[i] != null)
            {
                Vector3 pos = oneSideHurdleSpawner.instance.enemies[i].transform.position;
                oneSideHurdleSpawner.instance.enemies[i].transform.position = new Vector3(pos.x, pos.y, enemiesZPos[i]);
            }
        }

        playerMotor playerMotor = Player.GetComponent<playerMotor>();
        playerCharacter.transform.SetParent(playerMotor.parrent);
        playerCharacter.transform.localPosition = playerMotor.InintialPos;
        playerCharacter.transform.localRotation = playerMotor.InintialRot;
        playerMotor.lanceInsPoint_Right.GetComponent<Rigidbody>().isKinematic = true;
        playerMotor.lanceInsPoint_Right.GetComponent<Rigidbody>().useGravity = false;
        playerMotor.lanceInsPoint_Right.transform.SetParent(playerMotor.lanceParrent);
        playerMotor.lanceInsPoint_Right.transform.localPosition = playerMotor.lanceIniPos;
        playerMotor.lanceInsPoint_Right.transform.localRotation = playerMotor.lanceIniRot;
        Player.transform.position = playerPosRew;

        Vector3 playerPos = Player.transform.position;

        // The player is placed 120 units behind the saved spot on Z, which gives some run-up
        // before the next enemy.
        Player.transform.position = new Vector3(playerPos.x, playerPos.y, playerPos.z - 120);
        mainCam.GetComponent<EZCameraShake.CameraShaker>().posAddShake = Vector3.zero;
        mainCam.transform.localPosition = Vector3.zero;
        GamePlayUi.instance.gameOverScreen.SetActive(false);
        characterSelected(DataManager.instance.playerId);
        isPlayerDead = false;
        isGameStarted = true;
        shakeFlag = false;
        if (GamePlayUi.instance.lvlSliderObj.activeInHierarchy)
        {
            GamePlayUi.instance.earningScoreText.gameObject.SetActive(true);
            GamePlayUi.instance.meterText.gameObject.SetActive(true);

        }
        // The game is frozen before the countdown; OnResume sets Time.timeScale back to 1 only
        // after "GO".
        Time.timeScale = 0;
        OnResume();
    }
    /// <summary>
    /// Hides every character model and shows only the one at index id. An id outside the characters
    /// array throws IndexOutOfRangeException after all models are already hidden.
    /// </summary>
    public void characterSelected(int id)
    {

        int count = playerCharacter.GetComponent<characterModelSelection>().characters.Length;
        for (int i = 0; i < count; i++)
        {
            playerCharacter.GetComponent<characterModelSelection>().characters[i].SetActive(false);
        }

        playerCharacter.GetComponent<characterModelSelection>().characters[id].SetActive(true); 
    }

    public int getDays()
    {

        // Whole days in timeInSeconds, rounded down; for example 200000 seconds / 86400 = 2.31
        // gives 2.
        return Mathf.FloorToInt(timeInSeconds / 86400);
    }

    /// <summary>
    /// Enters fever: speed 200, a 3-second timer, the lance collider and its second child turned
    /// on, and fever UI shown. FixedUpdate starts blending the speed back at 1 second left and ends
    /// fever when the timer runs out, but only outside bet mode.
    /// </summary>
    public void fever()
    {
        playerCharacter.GetComponent<Animator>().SetBool("IsFever", true);
        Player.GetComponent<playerMotor>().Speed = 200;
        feverSpeed = 200;
        isFever = true;
        feverTimer = 3;
        Player.GetComponent<playerMotor>().lanceInsPoint_Right.GetComponent<BoxCollider>().enabled = true;
        Player.GetComponent<playerMotor>().lanceInsPoint_Right.transform.GetChild(1).gameObject.SetActive(true);
        GamePlayUi.instance.feverText.gameObject.SetActive(true);
        GamePlayUi.instance.feverBlink.SetActive(true);
        Player.GetComponent<playerMotor>().horseAnimSpeed();

        // Once every enemy of the level is dead and the finish is spawned, the finish object's
        // speed is set from the NPC speed value.
        if (instance.deadNpcCount == lvlMnager.instance.MaxEnenmies && oneSideHurdleSpawner.instance.finishFlag)
        {
            oneSideHurdleSpawner.instance.tempFinish.GetComponent<endPointMove>().Speed = DataManager.instance.getNpcSpeed;
        }
    }
    /// <summary>
    /// Blends the player's speed from feverSpeed back to initialSpeed. The transition grows by
    /// deltaTime per FixedUpdate, so the blend takes about one second, which matches the last
    /// second of the 3-second fever. When it completes, it clears the flag and refreshes the horse
    /// animation speed.
    /// </summary>
    void speedAfterFever()
    {
        if (feverSpeedTransition < 1)
        {
            feverSpeedTransition += Time.deltaTime * 1 / 1;
            Player.GetComponent<playerMotor>().Speed = Mathf.Lerp(feverSpeed, Player.GetComponent<playerMotor>().initialSpeed, feverSpeedTransition);

        }
        else
        {
            feverSpeedFlag = false;
            feverSpeedTransition = 0;
            Player.GetComponent<playerMotor>().horseAnimSpeed();
        }
    }

    private void FixedUpdate()
    {
        if (isFever)
        {
            // The lance collider is switched on again on every physics step while fever lasts, so
            // other code that turns it off cannot end fever hits early.
            Player.GetComponent<playerMotor>().lanceInsPoint_Right.GetComponent<BoxCollider>().enabled = true;
        }
        if (feverSpeedFlag && !isBetScene)
        {
            speedAfterFever();
        }
        // In FixedUpdate, Time.deltaTime returns the fixed timestep, so feverTimer counts real
        // physics time.
        if (feverTimer > 0 && isFever && !isBetScene)
        {
            feverTimer -= Time.deltaTime;

            if (feverTimer <= 1)
            {
                feverSpeedFlag = true;
            }
        }
        else if (isFever && !isBetScene)
        {
            isFever = false;
            Player.GetComponent<playerMotor>().lanceInsPoint_Right.transform.GetChild(1).gameObject.SetActive(false);
            GamePlayUi.instance.feverText.gameObject.SetActive(false);
            GamePlayUi.instance.feverBlink.SetActive(false);
            playerCharacter.GetComponent<Animator>().SetBool("IsFever", false);
            instance.Player.GetComponent<playerMotor>().lanceInsPoint_Right.GetComponent<BoxCollider>().enabled = false;
        }


        if (isGameStarted && !isPlayerDead && !isBetScene)
        {
            addDistance();
        }
        


        if (!isBetScene)
        {
        // Normal mode shows the attack graph only while the level still has living enemies and
        // fever is off.
        if (isGameStarted && deadNpcCount != lvlMnager.instance.MaxEnenmies && !isFever)
        {
        
            // The graph is visible only while the current enemy's camDistance is strictly between
            // 40 and 90. Detaching it from the player leaves it in world space while it is shown.
            if (currentEnemy.camDistance < 90 && currentEnemy.camDistance > 40 && !isPlayerDead)
            {
                if (!attackGraph.activeSelf)
                {
                    attackGraph.SetActive(true);
                    attackGraph.transform.SetParent(null);
                }

                distanceGraph = currentEnemy.camDistance;
            }
            else
            {
                // When hidden, the graph is put back under the player at local Z 20, keeping its X
                // and Y, so the next showing starts from the same offset.
                if (attackGraph.activeSelf || isPlayerDead)
                {
                    attackGraph.SetActive(false);
                    attackGraph.transform.SetParent(Player.transform);
                    attackGraph.transform.localPosition = new Vector3(attackGraph.transform.localPosition.x, attackGraph.transform.localPosition.y, 20);
                }
            }
        }
        else
        {
            if (attackGraph.activeSelf)
            {
                attackGraph.SetActive(false);
                attackGraph.transform.SetParent(Player.transform);
                attackGraph.transform.localPosition = new Vector3(attackGraph.transform.localPosition.x, attackGraph.transform.localPosition.y, 20);
            }
        }
        }
        else
        {
            // In bet mode, the graph depends on isNpcSPawn instead of the level's enemy count, so
            // currentEnemy must be set whenever that flag is true.
            if (isNpcSPawn && !isFever)
            {
                if (currentEnemy.camDistance < 90 && currentEnemy.camDistance > 40 && !isPlayerDead)
                {
                    if (!attackGraph.activeSelf)
                    {
                        attackGraph.SetActive(true);
                        attackGraph.transform.SetParent(null);
                    }
                    distanceGraph = currentEnemy.camDistance;
                }
                else
                {
                    if (attackGraph.activeSelf || isPlayerDead)
                    {
                        attackGraph.SetActive(false);
                        attackGraph.transform.SetParent(Player.transform);
                        attackGraph.transform.localPosition = new Vector3(attackGraph.transform.localPosition.x, attackGraph.transform.localPosition.y, 20);
                    }
                }
            }
            else
            {
                if (attackGraph.activeSelf)
                {
                    attackGraph.SetActive(false);
                    attackGraph.transform.SetParent(Player.transform);
                    attackGraph.transform.localPosition = new Vector3(attackGraph.transform.localPosition.x, attackGraph.transform.localPosition.y, 20);
                }
            }
        }


    }
    /// <summary>
    /// Tweens DataManager.instance.Coins up by value over one second with a linear ease, writing
    /// the running total into txt on each update. Because of SetUpdate(true), it also counts while
    /// the game is paused.
    /// </summary>
    public void setScore(int value, Text txt)
    {
        DOTween.To(() => DataManager.instance.Coins, st => DataManager.instance.Coins = st, DataManager.instance.Coins + value, 1).
            SetEase(Ease.Linear).OnUpdate(() => {

                txt.text = DataManager.instance.Coins.ToString();

            }).OnComplete(() => {

            }).SetUpdate(true);
    }



    public int score;

    /// <summary>
    /// Continues from the previous score when a completed level is loaded; otherwise the score
    /// starts at 0.
    /// </summary>
    void ScoreCheck()
    {
        if (DataManager.instance.getIsLevelCompLoad == 1)
        {
            score = DataManager.instance.getPrevScore;
        }
        else
        {
            score = 0;
        }
        GamePlayUi.instance.setScoreText(score);
    }
    public void addScore(bool isfevered)
    {
        score++;
        GamePlayUi.instance.setScoreText(score);
    }

    public int GetScore()
    {
        return score;
    }

    /// <summary>
    /// Distance is measured on Z from playerPosZ. The level slider gets the raw change, while the
    /// meter text shows tenths of a unit as metres, and only after the change is above 10. For
    /// example, a change of 57 shows "5 m". Nothing updates once the level is complete.
    /// </summary>
    public void addDistance()
    {
        float distanceChange = playerCharacter.transform.position.z - playerPosZ;
        if (!isLevelComplete)
        {
            GamePlayUi.instance.lvlSlider.value = distanceChange;
            if (distanceChange > 10f)
            {
                distance = Mathf.FloorToInt(distanceChange / 10);
                GamePlayUi.instance.meterText.text = distance + " m";
            }
        }
    }


    /// <summary>
    /// Bet mode ignores app pause and resume. In normal mode, going to the background freezes time
    /// only during live play, and returning starts the countdown only if that freeze happened.
    /// </summary>
    private void OnApplicationPause(bool status)
    {
        if(isBetScene)
        {
            return;
        }
        if(status)
        {
            getGamePauseStatus();
        }
        else
        {
            if(isGamePaused)
            {
           
            OnResume();
            }
        }
    }

    /// <summary>
    /// Pauses only while the player is alive, the game has started and the level is not complete.
    /// In any other state it leaves timeScale alone and records that no pause was made.
    /// </summary>
    private bool getGamePauseStatus()
    {
        if(!isPlayerDead && isGameStarted && !isLevelComplete)
        {
            isGamePaused = true;
            Time.timeScale = 0;
            return isGamePaused;
        }
        else
        {
            isGamePaused = false;
            return isGamePaused;
        }
    }

    /// <summary>
    /// Normal-mode resume countdown of "3", "2", "1" and "GO", each about one second of unscaled
    /// time, after which Time.timeScale goes back to 1. isOnResume stays true for the whole
    /// countdown.
    /// </summary>
    public void OnResume()
    {
        isOnResume = true;
        int number = 3;
        GamePlayUi.instance.resumeText.gameObject.SetActive(true);
        GamePlayUi.instance.resumeText.text = number.ToString();
        transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
        {
            number--;
            GamePlayUi.instance.resumeText.text = number.ToString();
            transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
            {
                number--;
                GamePlayUi.instance.resumeText.text = number.ToString();
                transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
                {
                    GamePlayUi.instance.resumeText.text = "GO";
                    transform.DOScale(1, 1f).SetUpdate(true).OnComplete(() =>
                    {
                        GamePlayUi.instance.resumeText.gameObject.SetActive(false);
                        isOnResume = false;
                        Time.timeScale = 1;
                    }).SetUpdate(true);
                }).SetUpdate(true);
            }).SetUpdate(true);
        }).SetUpdate(true);
    }

}
