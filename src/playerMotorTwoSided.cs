/*
 * Moves the rider forward and plays right or left lance attacks through animator triggers, turning
 * on only the lance on the attacking side. Start picks horse and attack animation multipliers from
 * the speed band. Death detaches the rider and the active lance, switches cameras and shows game
 * over one second later. The static right_Attack flag, set through attackSet, decides which side
 * twoSidesAttack uses.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class playerMotorTwoSided : MonoBehaviour
{
    public float Speed = 10f;

    public GameObject lanceInsPoint_Right;
    public GameObject lanceInsPoint_Left;
    Animator pAnimator;
    private Vector3 positionVector;
    private int count =0;
    /// <summary>
    /// Static, so every instance shares it and it keeps its value between scenes until set again.
    /// </summary>
    public static bool right_Attack = false;
    string attack_Right = "RightAttack";
    string attack_Left = "LeftAttack";
    Transform startPos;
    Transform endPos;
    bool rightFlag;
    float transition;
    Transform temp;
    GameObject mainCam;

    float holdPlayerTransition;

    Animator horseAnim;
    float horseAnimMul;
    float attackMul;

    void Start()
    {
        // Registers the first child particle system of the right lance with GameManager, so
        // attackParticle can play it.
        GameManager.instance.weaponEmitRight = lanceInsPoint_Right.transform.GetChild(0).GetComponent<ParticleSystem>();
        mainCam = Camera.main.gameObject;
        startPos = lanceInsPoint_Right.transform;
        endPos = lanceInsPoint_Right.transform;
        horseAnim = GetComponent<Animator>();
         pAnimator = transform.GetChild(0).GetComponent<Animator>();
         positionVector = transform.position;
        // Speed is loaded from DataManager and then set to 60 on the next line, so horseAnimSpeed
        // here sees 60 and picks 1.8 and 1.7.
        playerSpeed();
        Speed = 60;
        horseAnimSpeed();
        horseAnim.SetFloat("HorseRun", horseAnimMul);
        pAnimator.SetFloat("AttackMul",attackMul);
    }

    private void playerSpeed()
    {
        Speed = DataManager.instance.getPlayerSpeed;
    }
    public void attackParticle()
    {
        if (lanceInsPoint_Right.activeSelf)
        {
            GameManager.instance.weaponEmitRight.Play();
        }
    }

    public void attackSet(bool flag)
    {
        right_Attack = flag;

    }

    private void horseAnimSpeed()
    {
        // Bands are 10 wide from 20 upward, and each band raises both multipliers by 0.1, with the
        // attack value capped at 2. For example, Speed 45 gives 1.6 and 1.5. Below 20 neither
        // value is set, so both stay at 0.
        if( Speed>=20 && Speed <30 )
        {
            horseAnimMul = 1.4f;
            attackMul = 1.3f;
        }
        else if ( Speed >= 30 && Speed < 40)
        {
            horseAnimMul = 1.5f;
            attackMul = 1.4f;
        }
        else if (Speed >= 40 && Speed < 50)
        {
            horseAnimMul = 1.6f;
            attackMul = 1.5f;
        }
        else if (Speed >= 50 && Speed < 60)
        {
            horseAnimMul = 1.7f;
            attackMul = 1.6f;
        }
        else if(Speed >=60 && Speed < 70)
        {
            horseAnimMul = 1.8f;
            attackMul = 1.7f;
        }
        else if (Speed >= 70 && Speed < 80)
        {
            horseAnimMul = 1.9f;
            attackMul = 1.8f;
        }
        else if (Speed >= 80 && Speed < 90)
        {
            horseAnimMul = 2f;
            attackMul = 1.9f;
        }
        else if ((Speed >= 90 && Speed < 100))
        {
            horseAnimMul = 2.1f;
            attackMul = 2f;
        }
        else if ((Speed >=100))
        {
            horseAnimMul = 2.2f;
            attackMul = 2f;
        }
    }

    void FixedUpdate()
    {
        playerMove();
    }
    void Update()
    {
       
    }

    public void setFlagTrue()
    {
        // Despite its name, this clears rightFlag, just like setFlagFalse.
        rightFlag = false;   
        Debug.Log("true\t"+transition);
    }

    public void setFlagFalse()
    {
        rightFlag = false;
        transition = 0;
        lanceInsPoint_Right.transform.localRotation = Quaternion.Euler(18.427f, 109.021f, -103.898f);
    }


    private void playerMove()
    {
        // Moves along local forward, then restores the starting x and y so only world z changes;
        // at Speed 60 and a 0.02 s fixed step, the rider gains 1.2 on z.
        transform.Translate(0, 0, 1 * Speed * Time.deltaTime);
        positionVector.z = transform.position.z;
        transform.position = positionVector;
    }

    public void twoSidesAttack()
    {
        // Attacks are ignored until GameManager reports that the game has started.
        if (GameManager.instance.isGameStarted)
        {
            if (right_Attack)
            {
                attack_RightPlay();
            }
            else
            {
                attack_LeftPlay();
            }
        }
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

    void attack_RightPlay()
    {
        pAnimator.SetTrigger(attack_Right);
        lanceInsPoint_Right.SetActive(true);
        lanceInsPoint_Left.SetActive(false);
    }

    void attack_LeftPlay()
    {
        pAnimator.SetTrigger(attack_Left);
        lanceInsPoint_Left.SetActive(true);
        lanceInsPoint_Right.SetActive(false);
    }

    public void Death()
    {
       
        // isPlayerDead stops the death sequence from running twice.
        if (!GameManager.instance.isPlayerDead)
        {
            temp = GameManager.instance.playerCharacter.transform;
            // Unparented so the character can jump by itself to the position of its first child,
            // over two seconds.
            temp.parent = null;
            temp.DOJump(temp.GetChild(0).position, 1f, 1, 2f);
            pAnimator.SetBool("IsDead", true);
            GameManager.instance.isPlayerDead = true;
            // The horse keeps moving at a low speed after death, since FixedUpdate still calls
            // playerMove.
            Speed = 5;
            StartCoroutine(onDeath(1.0f));
            mainCam.GetComponent<CameraController>().enabled = false;
            mainCam.GetComponent<Follow_Camera>().enabled = true;
            lanceUnParrenting();
        }
    }

    private void lanceUnParrenting()
    {
        // Only the active lance is thrown; it jumps to the second or third child of the detached
        // character.
        if (lanceInsPoint_Right.activeSelf)
        {
            lanceInsPoint_Right.transform.parent = null;
            lanceInsPoint_Right.transform.DOJump(temp.GetChild(1).position, 3f, 1, 1f);
        }
        else
        {
            lanceInsPoint_Left.transform.parent = null;
            lanceInsPoint_Left.transform.DOJump(temp.GetChild(2).position, 3f, 1, 1f);
        }
    }

    IEnumerator onDeath(float time)
    {
        // Game over is shown after the delay passed in, which Death sets to one second.
        yield return new WaitForSeconds(time);
        GamePlayUi.instance.gameOver();
    }
}
