/*
 * Moves this object forward on each physics step at the NPC speed read from DataManager in Start.
 * It stays pinned to the xPos lane and its starting y.
 */
using DG.Tweening;
using UnityEngine;

public class boarRun : MonoBehaviour
{
    public float xPos;
    internal bool isEnemyDead;
    public float Speed = 10f;
    internal Animator eAnimator;
    private Vector3 positionVector;
    GameObject player;
    GameObject mainCam;
    public GameObject LootBucket;
    Transform temp;
    Animator horseAnim;
    float horseAnimMul;
    internal float camDistance;
    internal bool isFevered = false;
    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main.gameObject;
        player = GameManager.instance.Player;
        horseAnim = GetComponent<Animator>();
        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
        // EnemyMove restores this x (the xPos lane) and y every step, keeping only the new z.
        positionVector = transform.position;
        // Replaces the inspector default of 10 with DataManager's NPC speed.
        NpcSpeed();
    }

     void NpcSpeed(){
        Speed = DataManager.instance.getNpcSpeed;
    }
    /// <summary>
    /// Speed below 20 gives 1.1, and 20 up to 30 matches no branch, leaving horseAnimMul as it was.
    /// From 30 each 5-unit band adds 0.1, for example 42 gives 1.6.
    /// </summary>
    void horseAnimSpeed(){
        if(Speed <20){
            horseAnimMul = 1.1f;
        }else if (Speed >= 30 && Speed < 35){
            horseAnimMul = 1.4f;
        }else if(Speed >= 35 && Speed < 40){
            horseAnimMul = 1.5f;
        }else if(Speed >= 40 && Speed < 45){
            horseAnimMul = 1.6f;
        }else if(Speed >= 45 && Speed < 50){
            horseAnimMul = 1.7f;
        }else if(Speed >= 50 && Speed < 55){
            horseAnimMul = 1.8f;
        }else if(Speed >= 55 && Speed < 60){
            horseAnimMul = 1.9f;
        }else if(Speed >= 60 && Speed < 65){
            horseAnimMul = 2f;
        }else if(Speed >= 65 && Speed < 70){
            horseAnimMul = 2.1f;
        }else if(Speed >= 70){
            horseAnimMul = 2.2f;
        }
    }
    private void FixedUpdate()
    {
        EnemyMove();
    }

    /// <summary>
    /// Only the translated z is kept; x and y are restored from positionVector each step.
    /// </summary>
    void EnemyMove()
    {
        transform.Translate(0, 0, 1 * Speed * Time.deltaTime);
        positionVector.z = transform.position.z;
        transform.position = positionVector;
    }
    public void Death()
    {
    }
    /// <summary>
    /// temp is destroyed after 2.5 s and this object after 2 s.
    /// </summary>
    void onDeath(){
        Destroy(temp.gameObject, 2.5f);
        Destroy(gameObject, 2f);
    }
    public void DestroyerDeath(){
        Destroy(gameObject);
    }
}
