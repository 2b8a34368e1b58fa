/*
 * Spawns the enemy line along z at fixed xPos and yPos. Each enemy is linked to the next through
 * EnemyMotor.nextEnemy, starting from GameManager.currentEnemy. spawnObjectsAtStart places an
 * opening batch, and SpawnObject then adds one object per call: an enemy, a single pig at a random
 * count, or the finish point after the last enemy. The enemies array records what was spawned so
 * that feverIns can push it all forward. Bet scenes instead use one NPC through spawnObjectsBet.
 * Prefabs are copied from the hurdle asset in Start, so spawning must wait until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class oneSideHurdleSpawner : MonoBehaviour
{
    public PathScript hurdle;
    public int MaxHurdleToSpawn;
    public float HurdleDistance;


    GameObject current;
    private GameObject prev;
    public float xPos,yPos;
    [HideInInspector]
    public GameObject rightEnemies,pigEnemy, finishPoint;
    GameObject mainCam;
    internal bool finishFlag;
    internal GameObject tempFinish;

    internal bool pigFlag;
    int pigCounter;
    internal GameObject pigObj;
    public GameObject[] enemies;

    Vector3 spawnPoint;
    public List<GameObject> enemiesList;
    public static oneSideHurdleSpawner instance;
    public float firstEnemyDistance=200;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        mainCam = Camera.main.gameObject;
    }

    void GetHurdleDistance()
    {
        HurdleDistance = DataManager.instance.getHurdleDistance;
    }

    void setDistance()
    {
        // Bet tries of 3 put the first enemy 300 ahead, and 5 or 7 put it 350 ahead. Any other
        // count keeps the current firstEnemyDistance.
        if (DataManager.instance.betTries == 3)
        {
            firstEnemyDistance = 300;
        }
        else if (DataManager.instance.betTries == 5)
        {
            firstEnemyDistance = 350;
        }
        else if (DataManager.instance.betTries == 7)
        {
            firstEnemyDistance = 350;
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        Init_Data();
        if (GameManager.instance.isBetScene)
        {
            setDistance();
        }
        // Keeps a minimum gap of 25. playerMotor.horseAnimSpeed later overwrites HurdleDistance
        // for speeds of 30 and up.
        if (HurdleDistance < 25)
        {
            HurdleDistance = 25;
        }
    }

    public void spawnObjectsAtStart()
    {
        // Slots 0 to MaxEnenmies-1 hold enemies, slot MaxEnenmies holds the finish point and slot
        // MaxEnenmies+1 holds the pig.
        enemies = new GameObject[lvlMnager.instance.MaxEnenmies+2];
        // SpawnObject inserts the pig when GameManager.enemiesCount equals this value. Unity's
        // integer Random.Range leaves out the upper bound.
        pigCounter = Random.Range(4,lvlMnager.instance.MaxEnenmies);
        if(lvlMnager.instance.MaxEnenmies<MaxHurdleToSpawn)
        {
            // Keeps the opening batch from going beyond the level's total.
            MaxHurdleToSpawn = lvlMnager.instance.MaxEnenmies;
        }
        for (int i = 0; i < MaxHurdleToSpawn; i++)
        {
            if (GameManager.instance.enemiesCount == 0)
            {
                // The first enemy goes firstEnemyDistance ahead of the camera, and the rest are
                // HurdleDistance apart. With the camera at z 0, 200 and 210, that gives 200, 410,
                // 620.
                spawnPoint = new Vector3(xPos, yPos, mainCam.transform.position.z + firstEnemyDistance);
            }
            else
            {
                spawnPoint = new Vector3(xPos, yPos, spawnPoint.z + HurdleDistance);
                prev = current;
            }
            current = Instantiate(rightEnemies);
            GameManager.instance.enemiesCount++;
            enemies[GameManager.instance.enemiesCount - 1] = current;
            current.transform.position = spawnPoint;
            // Builds the chain of enemies through each EnemyMotor's nextEnemy, starting from
            // currentEnemy.
            if (GameManager.instance.enemiesCount == 1)
            {
                GameManager.instance.currentEnemy = current.GetComponent<EnemyMotor>();
            }
            else
            {
                prev.GetComponent<EnemyMotor>().nextEnemy = current.GetComponent<EnemyMotor>();
            }

            
        }
    }

    public void spawnObjectsBet()
    {
        // If the NPC did not win the last round, a new NPC is spawned ahead of the camera and set
        // as current. Otherwise the existing NPC is moved back to the stored spawnPoint, which is
        // not worked out again.
        if(!GameManager.instance.isNpcWon)
        {
            spawnPoint = new Vector3(xPos, yPos, mainCam.transform.position.z + firstEnemyDistance);
            current = Instantiate(rightEnemies);
            current.transform.position = spawnPoint;
            GameManager.instance.betCurrentNpc = current;
            GameManager.instance.isNpcSPawn = true;
            GameManager.instance.currentEnemy = current.GetComponent<EnemyMotor>();
        }
        else
        {
            current.transform.position = spawnPoint;
        }
          
    }
    void Init_Data()
    {
        rightEnemies = hurdle.rightEnemies;
        finishPoint = hurdle.finishPoint;
        pigEnemy = hurdle.pigEnemy;
    }

    /// <summary>
    /// Places three fevered enemies 150, 250 and 350 ahead of obj. It pushes every recorded enemy,
    /// the pig and the finish 600 further along z. The slider maximum grows by 500 to cover the
    /// extra distance.
    /// </summary>
    public void feverIns(GameObject obj)
    {
        Vector3 fy = new Vector3(xPos, yPos, obj.transform.position.z + 150);
        for (int i = 0; i < 3; i++)
        {
            GameObject f = Instantiate(rightEnemies);
            f.GetComponent<EnemyMotor>().isFevered = true;
            f.transform.position = fy;
            fy += new Vector3(0, 0, 100);
        }
        for (int i=0;i < enemies.Length;i++)
        {
            if (enemies[i] != null)
            {
                enemies[i].transform.position += new Vector3(0, 0, 600);
            }
        }
        GamePlayUi.instance.lvlSlider.maxValue += 500;
    }

    internal void SpawnObject()
    {
        // After a pig, the next spot is measured from the pig; otherwise it is measured from the
        // last linked enemy.
        if (pigFlag)
        {
            spawnPoint = new Vector3(xPos, yPos, pigObj.transform.position.z + HurdleDistance);
        }
        else
        {
            spawnPoint = new Vector3(xPos, yPos, current.transform.position.z + HurdleDistance);
        }
        pigFlag = false;
        // The pig takes this call's slot in place of an enemy. Setting pigCounter to 0 keeps it to
        // one pig per level, because enemiesCount is 1 or more by then. The pig is not added to
        // the nextEnemy chain.
        if (pigCounter == GameManager.instance.enemiesCount)
        {
            pigObj= Instantiate(pigEnemy);
            pigObj.transform.position = spawnPoint;
            enemies[lvlMnager.instance.MaxEnenmies+1] = pigObj;
            pigCounter = 0;
            pigFlag = true;
        }
            if (!pigFlag)
            {
                if (GameManager.instance.enemiesCount < lvlMnager.instance.MaxEnenmies)
                {
                    prev = current;
                    current = Instantiate(rightEnemies);
                    GameManager.instance.enemiesCount++;
                    enemies[GameManager.instance.enemiesCount - 1] = current;
                    current.transform.position = spawnPoint;
                    prev.GetComponent<EnemyMotor>().nextEnemy = current.GetComponent<EnemyMotor>();
                }
                else if (GameManager.instance.enemiesCount == lvlMnager.instance.MaxEnenmies && !finishFlag)
                {
                    GameObject f = Instantiate(finishPoint);
                    enemies[GameManager.instance.enemiesCount] = f;
                    f.transform.position = new Vector3(f.transform.position.x, f.transform.position.y, spawnPoint.z - 80);
                    finishFlag = true;
                    tempFinish = f;
                }
            }

        // When every NPC is dead, the finish marker stops moving. tempFinish must already have
        // been spawned by this point.
        if (GameManager.instance.deadNpcCount == lvlMnager.instance.MaxEnenmies)
        {
            tempFinish.GetComponent<endPointMove>().Speed = 0;
        }

    }
}
