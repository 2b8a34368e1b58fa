/*
 * AttackDisable turns off the BoxCollider on whatever lance is currently set as the player's
 * lanceInsPoint_Right.
 */
using UnityEngine;

public class playerAttackActive : MonoBehaviour
{

    public void AttackDisable(){
        GameManager.instance.Player.GetComponent<playerMotor>().lanceInsPoint_Right.GetComponent<BoxCollider>().enabled = false; 
    }
}
