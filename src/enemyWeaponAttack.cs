/*
 * Handles an enemy lance hitting the player. In the bet scene, Start enlarges the box collider's
 * height according to betTries. A collision with PlayerBody, while the lance's enemy is alive and
 * no fever is active, spawns the hit particle at the first contact point and calls the player's
 * Death. Further hits are then ignored for 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyWeaponAttack : MonoBehaviour
{
    private playerMotor pMotor;
    public EnemyMotor eMotor;
    private bool flag = false;
    BoxCollider collider;

    // Start is called before the first frame update
    void Start()
    {
        pMotor = GameManager.instance.Player.GetComponent<playerMotor>();
        collider = GetComponent<BoxCollider>();
        if(GameManager.instance.isBetScene){
            getLance();
        }
    }
    /// <summary>
    /// Only 3, 5 and 7 tries change the size, adding to its y height (for example 7 adds 1.3); any
    /// other count keeps the prefab size.
    /// </summary>
    void getLance(){
        if(DataManager.instance.betTries == 3){
            collider.size = new Vector3(collider.size.x, collider.size.y + 0.4f, collider.size.z);
        }else if(DataManager.instance.betTries == 5){
            collider.size = new Vector3(collider.size.x, collider.size.y + 0.9f, collider.size.z);
        }else if(DataManager.instance.betTries == 7){
            collider.size = new Vector3(collider.size.x, collider.size.y + 1.3f, collider.size.z);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // flag blocks repeat hits until flagFalse clears it.
        if(!flag){
        if (other.gameObject.CompareTag("PlayerBody") && !eMotor.isEnemyDead && !GameManager.instance.isFever)
            {
                var contact = other.contacts[0];
                Instantiate(GameManager.instance.hitParticle, contact.point, Quaternion.identity);
                pMotor.Death();
                flag = true;
                // WaitForSeconds uses scaled time, so while timeScale is 0 the flag stays set.
                StartCoroutine(flagFalse(2f));
            }
        }
        
    }
    IEnumerator flagFalse(float time){
        yield return new WaitForSeconds(time);
        flag = false;

    }
}
