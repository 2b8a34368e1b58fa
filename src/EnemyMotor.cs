/*
 * Drives one enemy rider: it runs straight down its lane, attacks once the main camera comes
 * within a range set from the player's speed, and on death scores, throws its rider and lance
 * loose, and removes itself after a delay. Start tunes speed, animation rates and attack range in
 * a fixed order, since the animation rates depend on the speed just chosen. Death branches on the
 * bet scene, which only scores and advances the round; otherwise it updates the kill count,
 * spawner slot, perfect streak, fever counter and GameManager's current enemy before both objects
 * are destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyMotor : MonoBehaviour {

    public float Speed = 10;
    public float distToAttack = 55.0f;
    public float distToDetectEnemy = 55f;
    public float xPos;

    public GameObject lanceInsPoint_Right;
    public GameObject humanCharacter;

    /// <summary>
    /// The enemy that becomes GameManager's current target when this one dies, unless it was the
    /// last enemy.
    /// </summary>
    internal EnemyMotor nextEnemy;
    internal bool isEnemyDead = false;
    internal Animator eAnimator;

    Vector3 positionVector;
    GameObject player;

    GameObject mainCam;
    string attack_Right = "RightAttack";

    Transform temp;

    Animator horseAnim;
    float horseAnimMul;
    float attackMul;

    /// <summary>
    /// Distance to the main camera, recomputed each physics step and compared with distToAttack.
    /// </summary>
    internal float camDistance = 0;
    internal bool isFevered = false;

    void Start()
    {
        mainCam = Camera.main.gameObject;
        player = GameManager.instance.Player;
        eAnimator = humanCharacter.GetComponent<Animator>();
        horseAnim = GetComponent<Animator>();

        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);

        // Fixed x (the xPos lane) and y are captured here; EnemyMove restores them every step so
        // only z changes.
        positionVector = transform.position;

        // Order matters: horseAnimSpeed reads the Speed that NpcSpeed sets.
        NpcSpeed();
        horseAnimSpeed();
        setDistAttack();

        horseAnim.SetFloat("HorseRun", horseAnimMul);
        eAnimator.SetFloat("AttackMul", attackMul);

        // Publishes this enemy's range to GameManager; with several enemies, the last one to start
        // wins.
        GameManager.instance.distToAttackGraph = distToAttack;
    }

    void NpcSpeed()
    {
            if (!GameManager.instance.isBetScene)
                Speed = DataManager.instance.getNpcSpeed;
            else
                Speed = 40f;
    }

    void setDistAttack()
    {
        // Buckets the player's speed, e.g. 45 gives 70 and 85 gives 90, while 85.5 falls to the
        // last case and gives 100.
        float playerSpeed = GameManager.instance.Player.GetComponent<playerMotor>().Speed;

        if (playerSpeed < 20)
        {

            distToAttack = 50;
        }
        else if (playerSpeed>=20 && playerSpeed<30)
        {
            distToAttack = 60;
        }
        else if (playerSpeed >= 30 && playerSpeed < 40)
        {
            distToAttack = 65;
        }
        else if (playerSpeed >= 40 && playerSpeed < 50)
        {
            distToAttack = 70;
        }
        else if (playerSpeed >= 50 && playerSpeed < 60)
        {
            distToAttack = 75;
        }
        else if (playerSpeed >= 60 && playerSpeed < 70)
        {
            distToAttack = 80;
        }
         else if (playerSpeed >= 70 && playerSpeed < 80)
        {
            distToAttack = 85;
        }
        else if (playerSpeed >= 80 && playerSpeed <= 85)
        {
            distToAttack = 90;
        }
        else if(playerSpeed > 85)
        {
            distToAttack = 100;
        }
    }

    void horseAnimSpeed()
    {
        // Speed picks both multipliers; the bet scene's fixed 40 gives 1.6 and 1.7, and anything
        // from 70 up sets both to 2.2.
        if (Speed < 20)
        {
            horseAnimMul = 1.1f;
            attackMul = 1.1f;
        }
        else if (Speed >= 20 && Speed < 30)
        {
            horseAnimMul = 1.3f;
            attackMul = 1.4f;
        }
        else if (Speed >= 30 && Speed < 35)
        {
            horseAnimMul = 1.4f;
            attackMul = 1.5f;
        }
        else if (Speed >= 35 && Speed < 40)
        {
            horseAnimMul = 1.5f;
            attackMul = 1.6f;
        }
        else if (Speed >= 40 && Speed < 45)
        {
            horseAnimMul = 1.6f;
            attackMul = 1.7f;
        }
        else if (Speed >= 45 && Speed < 50)
        {
            horseAnimMul = 1.7f;
            attackMul = 1.8f;
        }
        else if (Speed >= 50 && Speed < 55)
        {
            horseAnimMul = 1.8f;
            attackMul = 1.9f;
        }
        else if (Speed >= 55 && Speed < 60)
        {
            horseAnimMul = 1.9f;
            attackMul = 2.0f;
        }
        else if (Speed >= 60 && Speed < 65)
        {
            horseAnimMul = 2.0f;
            attackMul = 2.1f;
        }
        else if (Speed >= 65 && Speed < 70)
        {
            horseAnimMul = 2.1f;
            attackMul = 2.2f;
        }
        else if (Speed >= 70)
        {
            horseAnimMul = 2.2f;
            attackMul = 2.2f;
        }

    }

    void FixedUpdate()
    {
        EnemyMove();
        camDistance = Vector3.Distance(transform.position, mainCam.transform.position);

        // Attack runs on every physics step while in range, so the trigger is set again each step.
        if (camDistance < distToAttack)
        {
            Attack();
        }
    }

    void EnemyMove()
    {
        // Moves along the local forward axis, then restores the captured x and y so only the z
        // part of the move remains.
        transform.Translate(0, 0, 1 * Speed  * Time.deltaTime);
        positionVector.z = transform.position.z;
        transform.position = positionVector;
    }

    public void Attack()
    {
        // No attack after the player dies or during fever.
        if (!GameManager.instance.isPlayerDead && !GameManager.instance.isFever)
        {
            attack_RightPlay();
        }


    }

    void attack_RightPlay()
    {
        eAnimator.SetTrigger(attack_Right);
        lanceInsPoint_Right.SetActive(true);
    }

    public void Death()
    {
        // The isEnemyDead guard makes repeated hits score once.
        if (!isEnemyDead)
        {
            if (GameManager.instance.isBetScene)
            {
                // Detaching the rider keeps it alive when the horse is destroyed first, and temp
                // must be set before lanceUnParrenting reads it.
                temp = humanCharacter.transform;
                temp.parent = null;

                lanceUnParrenting();

                isEnemyDead = true;
                GameManager.instance.setUserScore(1);
                GameManager.instance.onNextRound();
                onDeath();
                GameManager.instance.isNpcWon = false;
                GameManager.instance.incRank();
                UI_BetPanel.instance.oppoLifeBar.lostLife();
                return;
            }

            // Fevered kills skip the kill count, spawner slot and perfect streak but still add
            // score.
            if (!isFevered)
            {
                GameManager.instance.deadNpcCount++;
                // The slot cleared is at the new count minus one, so the third kill clears index
                // 2.
                oneSideHurdleSpawner.instance.enemies[GameManager.instance.deadNpcCount - 1] = null;

                if (oneSideHurdleSpawner.instance != null)
                {
                    oneSideHurdleSpawner.instance.SpawnObject();
                }
                if (GameManager.instance.isPerfect)
                {
                    GamePlayUi.instance.Perfect(this.gameObject);
                }
                else
                {
                    GamePlayUi.instance.perfectCount = 0;
                }
            }

            GameManager.instance.addScore(isFevered);

            temp = humanCharacter.transform;
            temp.parent = null;

            lanceUnParrenting();

            // After the last enemy the player's speed becomes 1.5 times this enemy's, e.g. 40
            // becomes 60.
            if (GameManager.instance.deadNpcCount == lvlMnager.instance.MaxEnenmies)
            {
                player.GetComponent<playerMotor>().Speed = Speed * 1.5f;
            }
            else if (nextEnemy != null)
                GameManager.instance.currentEnemy = nextEnemy;

            // to check if all eneimies are done   --- fever
            if (GameManager.instance.deadNpcCount == lvlMnager.instance.MaxEnenmies && isFevered)
            {

                GameManager.instance.feveredEnemyCounter++;

                // The third fevered kill counted once the kill count is at the maximum stops the
                // finish point from moving.
                if (GameManager.instance.feveredEnemyCounter == 3)
                {
                    oneSideHurdleSpawner.instance.tempFinish.GetComponent<endPointMove>().Speed = 0;
                }

            }

            GamePlayUi.instance.setScore(10, false);

            if (DataManager.instance.getVibrationStatus == 1)
            {
                Vibration.Vibrate(14);
            }

            isEnemyDead = true;
            onDeath();
            
        }
    }

    void onDeath()
    {
        // The rider outlives the horse by half a second.
        Destroy(temp.gameObject, 2.5f);
        Destroy(gameObject, 2f);
    }

    void lanceUnParrenting()
    {
        lanceInsPoint_Right.transform.parent = null;

        // Jumps the lance to the position of the rider's second child, 3 units high, in one hop
        // lasting 1.5 seconds, then hands it to physics.
        lanceInsPoint_Right.transform.DOJump(temp.GetChild(1).position, 3f, 1, 1.5f).OnComplete(lanceDestroy);
    }

    public void DestroyerDeath()
    {
        // Removes the enemy at once, without scoring or death effects.
        Destroy(gameObject);
    }

    void lanceDestroy()
    {
        // Turning off kinematic and enabling gravity lets the lance drop before it is destroyed
        // 1.5 seconds later.
        lanceInsPoint_Right.GetComponent<Rigidbody>().isKinematic = false;
        lanceInsPoint_Right.GetComponent<Rigidbody>().useGravity = true;
        Destroy(lanceInsPoint_Right, 1.5f);
    }
}
