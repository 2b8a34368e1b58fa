/*
 * Once a second after being enabled, checks whether this chunk has dropped behind the main camera
 * on the z axis. If it has, it disables the parent chunk and asks PathGeneration to place the next
 * one, which recycles chunks from the pool. The check does nothing while the level is complete or
 * in a bet scene.
 */
using UnityEngine;

public class PathChunk : MonoBehaviour
{
    GameObject cam;
    int count;
    GameObject parent;
    void Awake()
    {
        cam = Camera.main.gameObject;
    }
    private void OnEnable()
    {
        parent = transform.parent.gameObject;
        InvokeRepeating("DistanceCheck", 1, 1);
    }
    void DistanceCheck()
    {
        if (GameManager.instance.isLevelComplete || GameManager.instance.isBetScene) { return; }
        // Fetches the camera again if the cached one has been destroyed, such as after a camera
        // swap.
        if (cam == null) { cam = Camera.main.gameObject; }
        if (transform.parent.gameObject.activeSelf)
        {
            if (transform.position.z < cam.transform.position.z)
            {
                parent.SetActive(false);
                PathGeneration.instance.SpawnPath();
            }
        }
    }
}
