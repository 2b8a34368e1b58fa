/*
 * Builds a fixed pool of path chunks from one prefab and lays them end to end along z. Start
 * places the first maxVisibleChunks pieces. Each later SpawnPath call takes the next pool slot in
 * turn and moves it to the running spawnPoint, which then steps forward by chunkLength.
 * maxVisibleChunks must not be larger than amountToPool, or Start indexes past the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathGeneration : MonoBehaviour
{
    public static PathGeneration instance;

    public PathScript[] path;

    public int maxVisibleChunks;
    public Vector3 spawnPoint;
    public float chunkLength;
    public float xPos, yPos;

    GameObject temp;
    public int currentIndex;

    List<GameObject> pathsList = new List<GameObject>();
    int pathValue;
    public int amountToPool = 8;

    void Awake()
    {
        instance = this;
        for (var i = 0; i < amountToPool; i++)
        {
            // pathValue is never assigned, so it stays 0 and every pooled chunk comes from
            // path[0].
            temp = Instantiate(path[pathValue].pathPrefab);
            pathsList.Add(temp);
            temp.SetActive(false);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < maxVisibleChunks; i++)
        {
            pathsList[i].transform.position = spawnPoint;
            pathsList[i].SetActive(true);
            // Only the first chunk uses spawnPoint's own x and y; every later one sits at xPos,
            // yPos.
            spawnPoint = new Vector3(xPos, yPos, spawnPoint.z + chunkLength);
            currentIndex = i;
        }
    }
    internal void SpawnPath()
    {
        // Round robin over the pool. With amountToPool 8 and six chunks placed in Start
        // (currentIndex 5), the next calls use slots 6, 7, 0, 1 and so on. A slot is moved whether
        // or not its chunk has already passed the camera.
        currentIndex = (currentIndex + 1) % amountToPool;
        pathsList[currentIndex].transform.position = spawnPoint;
        pathsList[currentIndex].SetActive(true);
        spawnPoint = new Vector3(xPos, yPos, spawnPoint.z + chunkLength);
    }
    void SaveData()
    {
    }
}
