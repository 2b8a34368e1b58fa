/*
 * Asset, made from the "Create path" menu entry, that bundles the prefabs for one path: the ground
 * chunk, the finish marker and the enemy prefabs.
 */
using UnityEngine;
[CreateAssetMenu( menuName = "Create path", fileName = "New Path", order = 3)]
public class PathScript : ScriptableObject
{
    public GameObject pathPrefab;
    public GameObject finishPoint;
    public GameObject rightEnemies;
    public GameObject pigEnemy;
    public GameObject leftEnemies;
}
