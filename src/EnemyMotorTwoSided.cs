/*
 * Moves an enemy rider forward along z in a fixed x lane, and starts a lance attack on the side
 * set by isRightEnemy once the main camera is within distToAttack. Start caches both animators and
 * sets the lance side. It then fixes Speed at 50 and derives the animation multipliers and the
 * attack distance, with setDistAttack running last so the player's speed has the final say. Death
 * detaches the rider child and the lance and jumps each away with DOTween, destroying it when its
 * tween completes. It also updates shared GameManager counters and sets
 * playerMotorTwoSided.right_Attack from isNextRight.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyMotorTwoSided : MonoBehaviour
{
    public float xPos;
    public bool isRightEnemy;
    public GameObject lanceInsPoint_Right;
    public GameObject lanceInsPoint_Left;
    internal bool isNextRight;
    public bool isEnemyDead;
    public float Speed = 10f;
    public float distToAttack = 55;
    public float distToDetectEnemy = 55;
    Animator eAnimator;
    private Vector3 positionVector;
    GameObject player;
    GameObject mainCam;
    float camDistance;
    Transform temp;
    private string attack_Right = "RightAttack";
    private string attack_Left = "LeftAttack";
    Animator horseAnim;
    float horseAnimMul;
    float attackMul;
    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main.gameObject;
        player = GameManager.instance.Player;
        // The rider Animator is on child 0 and the horse Animator is on this object; enemyCheck
        // below uses eAnimator, so these lookups must run first.
        eAnimator = transform.GetChild(0).GetComponent<Animator>();
        horseAnim = GetComponent<Animator>();
        enemyCheck();
        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
        // EnemyMove writes this vector back every step with only z refreshed, so x (the xPos lane)
        // and y stay at the values captured here.
        positionVector = transform.position;
        // Speed is fixed at 50 here, so horseAnimSpeed takes its 50–55 branch: horseAnimMul 1.8,
        // attackMul 2.4, distToAttack 70.
        Speed = 50;
        horseAnimSpeed();
        // Assigned after horseAnimSpeed, so the eAnimator receives 3, not the 2.4 from that
        // branch.
        attackMul = 3;
        // Runs after horseAnimSpeed, so for any player speed of 30 or more it replaces the 70 set
        // there; below 30 no branch matches and 70 stays.
        setDistAttack();
        horseAnim.SetFloat("HorseRun", horseAnimMul);
        eAnimator.SetFloat("AttackMul", attackMul);
    }
    void NpcSpeed(){
        Speed = DataManager.instance.getNpcSpeed;
        

    }
    /// <summary>
    /// Maps the player's speed onto distToAttack in 10-unit bands, for example 55 gives 75 and 90
    /// gives 100. A speed under 30 matches nothing and leaves the current value.
    /// </summary>
    void setDistAttack(){
        float playerSpeed = GameManager.instance.Player.GetComponent<playerMotor>().Speed;
        if(playerSpeed >= 30 && playerSpeed < 40){
            distToAttack = 65;
        }else if(playerSpeed >= 40 && playerSpeed < 50){
            distToAttack = 70;
        }else if(playerSpeed >= 50 && playerSpeed < 60){
            distToAttack = 75;
        }else if(playerSpeed >= 60 && playerSpeed < 70){
            distToAttack = 80;
        }else if(playerSpeed >= 70 && playerSpeed < 80){
            distToAttack = 85;
        }else if(playerSpeed >= 80 && playerSpeed <= 85){
            distToAttack = 90;
        }else if(playerSpeed > 85){
            distToAttack = 100;
        }
    }
    /// <summary>
    /// Each 5-unit band from 30 upward raises both multipliers, for example Speed 62 gives 2.0 and
    /// 2.6. The 35–40 band leaves distToAttack untouched, and a speed below 30 changes nothing.
    /// </summary>
    void horseAnimSpeed(){
        if (Speed >= 30 && Speed < 35){
            horseAnimMul = 1.4f;
            attackMul = 2;
            distToAttack = 70;
        }else if(Speed >= 35 && Speed < 40){
            horseAnimMul = 1.5f;
            attackMul = 2.1f;
        }else if(Speed >= 40 && Speed < 45){
            horseAnimMul = 1.6f;
            attackMul = 2.2f;
            distToAttack = 70;
        }else if(Speed >= 45 && Speed < 50){
            horseAnimMul = 1.7f;
            attackMul = 2.3f;
            distToAttack = 70;
        }else if(Speed >= 50 && Speed < 55){
            horseAnimMul = 1.8f;
            attackMul = 2.4f;
            distToAttack = 70;
        }else if(Speed >= 55 && Speed < 60){
            horseAnimMul = 1.9f;
            attackMul = 2.5f;
            distToAttack = 70;
        }else if(Speed >= 60 && Speed < 65){
            horseAnimMul = 2f;
            attackMul = 2.6f;
            distToAttack = 70;
        }else if(Speed >= 65 && Speed < 70){
            horseAnimMul = 2.1f;
            attackMul = 2.8f;
            distToAttack = 70;
        }else if(Speed >= 70){
            horseAnimMul = 2.2f;
            attackMul = 3f;
            distToAttack = 70;
        }
    }
    private void FixedUpdate()
    {
        EnemyMove();
        // This local shadows the camDistance field, which is never written.
        float camDistance = Vector3.Distance(transform.position, mainCam.transform.position);
        // Runs on every physics step while in range and alive, so the attack trigger is set again
        // on each step, not once.
        if(camDistance < distToAttack && !isEnemyDead){
            Attack();
        }
    }

    /// <summary>
    /// Translate moves along local forward. Only the new z is then copied into positionVector and
    /// written back, so any x or y drift from the translation is discarded.
    /// </summary>
    void EnemyMove()
    {
        transform.Translate(0, 0, 1 * Speed * Time.deltaTime);
        positionVector.z = transform.position.z;
        transform.position = positionVector;
    }
    public void Attack()
    {
        // No attack starts once GameManager reports the player dead.
        if (!GameManager.instance.isPlayerDead)
        {
            if(isRightEnemy){
                attack_RightPlay();
            }else{
                attack_LeftPlay();
            }
        }
    }
    void attack_RightPlay(){
        eAnimator.SetTrigger(attack_Right);
        lanceInsPoint_Right.SetActive(true);
        lanceInsPoint_Left.SetActive(false);
    }
    void attack_LeftPlay(){
        eAnimator.SetTrigger(attack_Left);
        lanceInsPoint_Left.SetActive(true);
        lanceInsPoint_Right.SetActive(false);
    }
    /// <summary>
    /// Called from Start to tell the rider animator its side and show only the lance on that side.
    /// </summary>
    void enemyCheck(){
        if (isRightEnemy){
            eAnimator.SetBool("isRightEnemy", true);
            lanceInsPoint_Right.SetActive(true);
            lanceInsPoint_Left.SetActive(false);
        }else{
            eAnimator.SetBool("isRightEnemy", false);
            lanceInsPoint_Left.SetActive(true);
            lanceInsPoint_Right.SetActive(false);
        }       
    }
    public void Death()
    {
        // isEnemyDead is set at the end of this block, so later calls do nothing.
        if (!isEnemyDead)
        {
            if (oneSideHurdleSpawner.instance!=null)
            {
                oneSideHurdleSpawner.instance.SpawnObject();
            }
            GameManager.instance.addScore(false);
            // temp must be assigned and detached before lanceUnParrenting, which reads
            // temp.GetChild(1) as the lance's landing point.
            temp = transform.GetChild(0).transform;
            transform.GetChild(0).transform.parent = null;
            lanceUnParrenting();
            
            // The detached rider jumps to its own child 0's position (height 5, one jump, 1
            // second), then onDeath destroys it.
            temp.DOJump(temp.GetChild(0).position, 5f, 1, 1f).OnComplete(onDeath);
            eAnimator.SetBool("IsDead", true);

            GameManager.instance.deadNpcCount ++;

            // When this death brings the count to the level's enemy maximum, the player's speed
            // becomes 1.3 × this enemy's Speed, for example 50 → 65.
            if(GameManager.instance.deadNpcCount == lvlMnager.instance.MaxEnenmies){
                player.GetComponent<playerMotor>().Speed = Speed *1.3f;
            }


            isEnemyDead = true;
            if(isNextRight){
                playerMotorTwoSided.right_Attack = true;
            }else{
                playerMotorTwoSided.right_Attack = false;
            }

        }
    }

    void onDeath(){
        Destroy(temp.gameObject);
    }
    /// <summary>
    /// Detaches only this enemy's side lance and jumps it to temp's child 1 over 1.5 s;
    /// lanceDestroy then destroys that same side's lance.
    /// </summary>
    void lanceUnParrenting(){
        if(isRightEnemy){
            lanceInsPoint_Right.transform.parent = null;
            lanceInsPoint_Right.transform.DOJump(temp.GetChild(1).position, 3f, 1, 1.5f).OnComplete(lanceDestroy);
        }else{
            lanceInsPoint_Left.transform.parent = null;
            lanceInsPoint_Left.transform.DOJump(temp.GetChild(1).position, 3f, 1, 1.5f).OnComplete(lanceDestroy);
        }
    }

    /// <summary>
    /// Destroys this object at once, with no score or counter changes.
    /// </summary>
    public void DestroyerDeath(){
        Destroy(gameObject);
    }
    void lanceDestroy(){
        if(isRightEnemy){
            Destroy(lanceInsPoint_Right);
        }else{
            Destroy(lanceInsPoint_Left);
        }
    }

}
