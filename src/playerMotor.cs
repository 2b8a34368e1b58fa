/*
 * Moves the player forward along z every physics step at Speed, keeping x and y fixed. playerSpeed
 * chooses the speed from saved data or from the bet tries, and horseAnimSpeed turns that speed
 * into animation multipliers and the spawner's hurdle gap. Attacks enable and trigger the lance.
 * Death either shows game over or counts a lost bet round, then throws the character and lance
 * clear with DOTween jumps.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerMotor : MonoBehaviour
{
    public float Speed = 10;
    public GameObject playerCharacter;
    public GameObject attackGraph;
    private string attack_Right = "RightAttack";
    internal GameObject lanceInsPoint_Right;

    internal float initialSpeed;

    internal Animator pAnimator;
    private Vector3 positionVector;

    Transform temp;
    GameObject mainCam;
    Animator horseAnim;
    float horseAnimMul;
    float attackMul;

    float addRate;
    internal Transform parrent;
    internal Vector3 InintialPos;
    internal Quaternion InintialRot;
    internal Transform lanceParrent;
    internal Vector3 lanceIniPos;
    internal Quaternion lanceIniRot;

    void Start()
    {
        inic();
    }

    /// <summary>
    /// Caches the parents and the local position and rotation of the character and the lance, and
    /// gives the lance's first child particle system to GameManager. lanceInsPoint_Right is
    /// internal and so has no Inspector slot; other code must assign it before this runs.
    /// </summary>
    public void inic()
    {
        parrent = playerCharacter.transform.parent;
        InintialPos = playerCharacter.transform.localPosition;
        InintialRot = playerCharacter.transform.localRotation;
        lanceParrent = lanceInsPoint_Right.transform.parent;
        lanceIniPos = lanceInsPoint_Right.transform.localPosition;
        lanceIniRot = lanceInsPoint_Right.transform.localRotation;
        GameManager.instance.weaponEmitRight = lanceInsPoint_Right.transform.GetChild(0).GetComponent<ParticleSystem>();
        mainCam = Camera.main.gameObject;
        mainCam.transform.localPosition = Vector3.zero;
        horseAnim = GetComponent<Animator>();
        pAnimator = playerCharacter.GetComponent<Animator>();
        positionVector = transform.position;
        Speed = 10;
    }
    /// <summary>
    /// In bet scenes, tries of 3, 5 and 7 map to speeds 40, 45 and 50; any other count keeps the
    /// current Speed. initialSpeed records the result before the animation bands are applied.
    /// </summary>
    public void playerSpeed()
    {
        if (!GameManager.instance.isBetScene)
        {
            Speed = DataManager.instance.getPlayerSpeed;
        }
        else
        {
            if (DataManager.instance.betTries == 3)
            {
                Speed = 40;
            }
            else if (DataManager.instance.betTries == 5)
            {
                Speed = 45;
            }
            else if (DataManager.instance.betTries == 7)
            {
                Speed = 50;
            }
        }
        initialSpeed = Speed;
        horseAnimSpeed();
    }

    /// <summary>
    /// Maps Speed into bands for the horse run multiplier and the attack multiplier. From 30 upward
    /// it also sets the spawner's HurdleDistance, so faster runs space enemies further apart. For
    /// example, Speed 45 gives a gap of 210, horse 1.8 and attack 1.5. Speed 20 falls in the second
    /// band, because each band includes its lower bound.
    /// </summary>
    public void horseAnimSpeed()
    {
        if (Speed < 20)
        {
            horseAnimMul = 1.1f;
            attackMul = 1.5f;
        }
        else if (Speed >= 20 && Speed < 30)
        {

            horseAnimMul = 1.6f;
            attackMul = 1.3f;
        }
        else if (Speed >= 30 && Speed < 40)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 200;
            horseAnimMul = 1.7f;
            attackMul = 1.4f;
        }
        else if (Speed >= 40 && Speed < 50)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 210;
            horseAnimMul = 1.8f;
            attackMul = 1.5f;
        }
        else if (Speed >= 50 && Speed < 60)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 220;
            horseAnimMul = 1.95f;
            attackMul = 1.6f;
        }
        else if (Speed >= 60 && Speed < 70)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 230;
            horseAnimMul = 2.1f;
            attackMul = 1.7f;
        }
        else if (Speed >= 70 && Speed < 80)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 240;
            horseAnimMul = 2.2f;
            attackMul = 1.8f;
        }
        else if (Speed >= 80 && Speed < 90)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 250;
            horseAnimMul = 2.4f;
            attackMul = 1.9f;
        }
        else if (Speed >= 90 && Speed < 100)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 260;
            horseAnimMul = 2.5f;
            attackMul = 2.0f;
        }
        else if (Speed >= 100 && Speed < 120)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 280;
            horseAnimMul = 2.6f;
            attackMul = 2.1f;
        }
        else if (Speed >= 120 && Speed < 150)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 310;
            horseAnimMul = 2.8f;
            attackMul = 2.2f;
        }
        else if (Speed >= 150 && Speed < 175)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 335;
            horseAnimMul = 3f;
            attackMul = 2.3f;
        }
        else if (Speed >= 175 && Speed < 200)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 360;
            horseAnimMul = 3.3f;
            attackMul = 2.4f;
        }
        else if (Speed >= 200)
        {
            oneSideHurdleSpawner.instance.HurdleDistance = 390;
            horseAnimMul = 3.6f;
            attackMul = 2.5f;
        }
        // The multipliers reach the animators only through these Animator parameters.
        horseAnim.SetFloat("HorseRun", horseAnimMul);
        pAnimator.SetFloat("AttackMul", attackMul);
    }

    void FixedUpdate()
    {
        playerMove();
    }

    private void Update()
    {

    }

    /// <summary>
    /// Translate moves along local forward by Speed times the step time, which is the fixed step
    /// inside FixedUpdate. Only the new z is then kept, and x and y stay as captured in inic. Speed
    /// 40 with a 0.02 step moves 0.8 units per step.
    /// </summary>
    private void playerMove()
    {
        transform.Translate(0f, 0, 1f * Speed * Time.deltaTime);
        positionVector.z = transform.position.z;
        transform.position = positionVector;
    }

    public void OneSideAttack()
    {
        if (GameManager.instance.isGameStarted)
        {
            attack_RightPlay();
        }
    }

    void speedInc()
    {
    }

    /// <summary>
    /// Steps the graph tutorial from 1 to 2 or from 3 to 4, and restores normal time while hiding
    /// the tap prompt. Reaching 4 is what lets pausePressed work.
    /// </summary>
    void tutCheck()
    {
        if (DataManager.instance.getGraphTut == 1)
        {
            Time.timeScale = 1;
            StartCoroutine(setGraphTutVal(2));
            GamePlayUi.instance.tapToHit.gameObject.SetActive(false);
        }
        else if (DataManager.instance.getGraphTut == 3)
        {
            Time.timeScale = 1;
            StartCoroutine(setGraphTutVal(4));
            GamePlayUi.instance.tapToHit.gameObject.SetActive(false);
        }
    }
   IEnumerator setGraphTutVal(int val)
    {
        // The wait uses scaled time, so the saved tutorial step only changes after 0.4 seconds of
        // play.
        yield return new WaitForSeconds(0.4f);
        DataManager.instance.getGraphTut = val;
    }

    void attack_RightPlay()
    {
        // Tutorial steps are checked only on levels 1 and 2.
        if (DataManager.instance.getLevelNo == 1 || DataManager.instance.getLevelNo == 2)
        {
            tutCheck();
        }
        lanceInsPoint_Right.GetComponent<BoxCollider>().enabled = true;
        pAnimator.SetTrigger(attack_Right);
        lanceInsPoint_Right.SetActive(true);

    }

    public void Death()
    {
        // The isPlayerDead guard makes repeated hits do nothing; the flag is set further down,
        // after the branch.
        if (!GameManager.instance.isPlayerDead)
        {
            if (DataManager.instance.getVibrationStatus == 1)
            {
                Vibration.Vibrate(20);
            }
            if (!GameManager.instance.isBetScene)
            {
                // Outside bet scenes, NPC positions are recorded and the game-over screen follows
                // one second later.
                GameManager.instance.getNpcsPositions();
                StartCoroutine(onDeath(1));
            }
            else
            {
                // In bet scenes, a death costs a life, gives the opponent a point and marks the
                // NPC as the winner before the next round starts.
                UI_BetPanel.instance.userLifeBar.lostLife();
                GameManager.instance.setOpponentScore(1);
                GameManager.instance.isNpcWon = true;
                GameManager.instance.onNextRound();
            }
            temp = GameManager.instance.playerCharacter.transform;
            // Detaching the character lets it jump to its first child's position without following
            // the moving player.
            temp.parent = null;
            temp.DOJump(temp.GetChild(0).position, 1, 1, 1.5f);
            pAnimator.SetBool("IsDead", true);
            GameManager.instance.isPlayerDead = true;
            StartCoroutine(setAnimation());
            lanceUnParrenting();
        }
    }
    void lanceUnParrenting()
    {
        // Only a lance that is showing is thrown; it jumps toward the detached character's second
        // child and, on landing, comes under physics with gravity.
        if (lanceInsPoint_Right.activeSelf)
        {
            lanceInsPoint_Right.transform.parent = null;
            lanceInsPoint_Right.transform.DOJump(temp.GetChild(1).position, 3, 1, 0.5f).OnComplete(() => lanceDestroy());
        }
    }

    void lanceDestroy()
    {
        lanceInsPoint_Right.GetComponent<Rigidbody>().isKinematic = false;
        lanceInsPoint_Right.GetComponent<Rigidbody>().useGravity = true;
    }

    IEnumerator onDeath(float time)
    {
        yield return new WaitForSeconds(time);
        GamePlayUi.instance.gameOver();
    }

    IEnumerator setAnimation()
    {
        yield return new WaitForSeconds(2);
        pAnimator.SetBool("IsDead", false);
        // In bet scenes, the current NPC is moved 1000 back along z two seconds after the death.
        // spawnObjectsBet then reuses that NPC, because isNpcWon is true.
        if (GameManager.instance.isBetScene)
        {
            Vector3 currPos = GameManager.instance.betCurrentNpc.transform.position;
            GameManager.instance.betCurrentNpc.transform.position = new Vector3(currPos.x, currPos.y, currPos.z - 1000);
        }
    }

}
