using UnityEngine;

/// <summary>
/// Builds the lane of enemies: Start places the first batch, and SpawnObject adds one more each
/// call until the level's maximum, then the finish gate.
/// </summary>
public class HurdleSpawnManager : MonoBehaviour
{
    public PathScript hurdle;
    public int MaxHurdleToSpawn;
    public float HurdleDistance;

    public GameObject[] X_Positions;
    GameObject current, next;
    public static HurdleSpawnManager instance;
    /// <summary>
    /// Random side: 1 means right, anything else left.
    /// </summary>
    int side;
    [HideInInspector]
    public GameObject rightEnemies, leftEnemies, finishPoint;
    GameObject enemyPrefab;
    int lane;
    Vector3 spawnPoint;

    private void Awake()
    {
        instance = this;
        side = 1;
    }
    /// <summary>
    /// Distance Between the Enemies
    /// </summary>
    void GetHurdleDistance()
    {
        HurdleDistance = DataManager.instance.getHurdleDistance;
    }
    /// <summary>
    /// Init_Data must run first because it loads the prefabs and the stored distance used below.
    /// </summary>
    void Start()
    {

        Init_Data();

        //This is used to get the Space Between The Enemies
        if (HurdleDistance < 25)
        {
            HurdleDistance = 25;
        }

        //Maximum Enemies are Instantiated here 
        for (int i = 0; i < MaxHurdleToSpawn; i++)
        {
            // The int overload of Random.Range excludes its upper bound, so this yields 0 or 1.
            side = Random.Range(0, 2);

            if (side == 1)
            {
                // This the first Enemy That needs to be checked
                if (GameManager.instance.enemiesCount == 0)
                {
                    spawnPoint = new Vector3(X_Positions[1].transform.position.x, -1.1f, 250);
                }
                else
                {
                    // The Count is Aacrossed the Hurdle Distance and Assigning the Position accordingly
                    spawnPoint = new Vector3(X_Positions[1].transform.position.x, -1.1f, spawnPoint.z + HurdleDistance);
                }

                //Enemy Trigger is ON
                if (GameManager.instance.enemiesCount > 0)
                {
                    // Tells the previous enemy which side the next one is on; the first enemy has
                    // no predecessor, so the player is told instead.
                    current.GetComponent<EnemyMotorTwoSided>().isNextRight = true;
                }
                else
                {
                    //The Player is The First One
                    playerMotorTwoSided.right_Attack = true;
                }
                //The Enemy is Instantiate from here for instantiate
                current = Instantiate(rightEnemies);

                //Position made effective to [New]
                spawnPoint = new Vector3(current.transform.position.x, spawnPoint.y, spawnPoint.z);
                current.transform.position = spawnPoint;
            }
            else
            {
                // This is the First Enemy
                if (GameManager.instance.enemiesCount == 0)
                {
                    spawnPoint = new Vector3(X_Positions[0].transform.position.x, -1.1f, 250);
                }
                else
                {
                    // The Count is Aacrossed the Hurdle Distance
                    spawnPoint = new Vector3(X_Positions[0].transform.position.x, -1.1f, spawnPoint.z + HurdleDistance);
                }
                //Enemy Trigger is ON
                if (GameManager.instance.enemiesCount > 0)
                {
                    current.GetComponent<EnemyMotorTwoSided>().isNextRight = false;
                }
                else
                {
                    //The Player is The First One
                    playerMotorTwoSided.right_Attack = false;
                }
                //Enemy Instantiated
                current = Instantiate(leftEnemies);

                // Position is Applied by doing the [New]
                spawnPoint = new Vector3(current.transform.position.x, spawnPoint.y, spawnPoint.z);
                current.transform.position = spawnPoint;
            }
            // Number of enemies is Increeased
            GameManager.instance.enemiesCount++;
        }
    }


    void Init_Data()
    {
        rightEnemies = hurdle.rightEnemies;
        leftEnemies = hurdle.leftEnemies;
        finishPoint = hurdle.finishPoint;

        GetHurdleDistance();
    }

    /// <summary>
    /// Adds one enemy per call while enemiesCount is at most MaxEnenmies; the call that reaches the
    /// maximum places the finish gate instead.
    /// </summary>
    internal void SpawnObject()
    {
        if (GameManager.instance.enemiesCount <= lvlMnager.instance.MaxEnenmies)
        {
            // As in Start, the int overload excludes its upper bound, so this yields 0 or 1.
            side = Random.Range(0, 2);

            if (side == 1)
            {
                enemyPrefab = rightEnemies;
                lane = 1;
                //ENemy Function Enabled
                current.GetComponent<EnemyMotorTwoSided>().isNextRight = true;

                Debug.Log("Am Right");
            }
            else
            {
                lane = 0;
                enemyPrefab = leftEnemies;
                current.GetComponent<EnemyMotorTwoSided>().isNextRight = false;

            }

            //lvlMnager.instance.MaxEnenmies is how many enemies will comein a lvl you can set it from lvlMangr Script
            if (GameManager.instance.enemiesCount < lvlMnager.instance.MaxEnenmies)
            {
                //Enemies are Spawned here
                current = Instantiate(enemyPrefab);
                spawnPoint = new Vector3(current.transform.position.x, spawnPoint.y, spawnPoint.z);
                current.transform.position = spawnPoint;
            }
            else
            {
                var go = Instantiate(finishPoint);
                // The gate is set one and a half hurdle distances before the current spawn point.
                go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, spawnPoint.z - HurdleDistance * 1.5f);
            }

            GameManager.instance.enemiesCount++;
            Debug.Log(GameManager.instance.enemiesCount);
            // Advances the spawn point for the next call, using the lane chosen above.
            spawnPoint = new Vector3(X_Positions[lane].transform.position.x, -1.1f, spawnPoint.z + HurdleDistance);
        }
    }



}
