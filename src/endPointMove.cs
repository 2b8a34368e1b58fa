/*
 * On each physics step while the player lives, moves this object backward along local z at the NPC
 * speed from DataManager, keeping the x and y it had at Start.
 */
using UnityEngine;

public class endPointMove : MonoBehaviour
{

    Vector3 positionVector;
    internal float Speed;
    // Start is called before the first frame update
    void Start()
    {
        positionVector = transform.position;
        Speed = DataManager.instance.getNpcSpeed;
    }
    private void FixedUpdate()
    {
        EnemyMove();
    }

    void EnemyMove()
    {
        if (!GameManager.instance.isPlayerDead){
        transform.Translate(0, 0, 1 * -Speed * Time.deltaTime);
        }
        // After the player dies the translation stops but the position is still rewritten, so the
        // object holds still.
        positionVector.z = transform.position.z;
        transform.position = positionVector;
    }

}
