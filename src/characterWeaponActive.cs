/*
 * When enabled, shows the lance and horse and registers the lance as lanceInsPoint_Right. For the
 * player that is on its playerMotor; for an enemy it is on the eMotor referenced by the lance's
 * own enemyWeaponAttack. On disable, only the player's lance and horse are hidden.
 */
using UnityEngine;

public class characterWeaponActive : MonoBehaviour
{
    public GameObject characterLance;
    public GameObject horse;
    playerMotor pMotor;
    public bool isEnemy;

    private void OnEnable() {
        if(!isEnemy){
            pMotor = GameManager.instance.Player.GetComponent<playerMotor>();
        }
        characterLance.SetActive(true);
        horse.SetActive(true);
        if(!isEnemy){
            pMotor.lanceInsPoint_Right = characterLance;
        }else{
            characterLance.GetComponent<enemyWeaponAttack>().eMotor.lanceInsPoint_Right = characterLance;
        }
    }
    private void OnDisable() {
        if(!isEnemy){
            // Either object may already be destroyed when this runs; Unity's null check skips
            // those.
            if(characterLance != null){
                characterLance.SetActive(false);
            }
            if(horse != null){
                horse.SetActive(false);
            }
        }
        
    }
}
