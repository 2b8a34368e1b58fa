/*
 * Handles lance collisions. Hitting an enemy body turns that enemy into a ragdoll knocked back and
 * to the side, shows a rating word based on GameManager's graph fill amount, and tells the enemy's
 * motor it died. Hitting a pig box swaps it for a broken box and adds 100 points. The flag field
 * blocks more enemy hits for 0.2 seconds after each one, so one pass cannot count twice. The
 * normal scene and the bet scene each have their own rating method with its own thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class playerWeaponAttack : MonoBehaviour
{
    private bool flag;
    GameObject temp;
    int mask;
    void Start()
    {
        mask = LayerMask.GetMask("ColliderLayer", "ColliderInactiveLayer");
    }

    private void OnCollisionEnter(Collision other)
    {
        // Enemy hits count only while the player is alive and the 0.2 second cooldown is not
        // running.
        if (other.gameObject.CompareTag("NPC_BODY") && !GameManager.instance.isPlayerDead && !flag )
        {
            // Reset before rating; perfectText sets it back to true only for an outstanding hit
            // outside fever.
            GameManager.instance.isPerfect = false;

            // The first contact point places the hit effect.
            ContactPoint contact = other.contacts[0];
            Instantiate(GameManager.instance.hitParticle, contact.point, Quaternion.identity);
            temp = other.gameObject;

            // The human model is detached so its ragdoll falls free of the moving enemy, and the
            // animator is turned off so it stops driving the bone poses.
            other.gameObject.GetComponent<ragdolHit>().eMotor.humanCharacter.transform.parent = null;
          other.gameObject.GetComponent<ragdolHit>().eMotor.eAnimator.enabled = false;
            Rigidbody[] tempRigidBodys = other.gameObject.GetComponentInParent<bodyAssignning>().rigidBodys;
            Rigidbody parentRigidBody = other.gameObject.GetComponent<Rigidbody>();
            // Every body listed in the parent bodyAssignning is handed to physics with gravity,
            // turning the pose into a ragdoll.
            foreach (Rigidbody r in tempRigidBodys)
            {
                r.isKinematic = false;
                r.useGravity = true;

            }

           // Impulses of 450 backward and 100 to the left of the character's facing are applied to
           // the hit body only.
           parentRigidBody.AddForce(other.gameObject.GetComponent<ragdolHit>().eMotor.humanCharacter.transform.forward*-450f,ForceMode.Impulse);
           parentRigidBody.AddForce(other.gameObject.GetComponent<ragdolHit>().eMotor.humanCharacter.transform.right*-100f,ForceMode.Impulse);
           // Both calls run, but each checks the scene type, so at most one of them shows text.
           perfectText();
           perfectTextBetScene();
            // Death runs after the forces and rating text, and the cooldown starts last.
            other.gameObject.GetComponent<ragdolHit>().eMotor.Death();
            flag = true;
            StartCoroutine(flagFalse(0.2f));

        }
        else if(other.gameObject.CompareTag("PigBox"))
        {
            ContactPoint contact = other.contacts[0];
            Instantiate(GameManager.instance.pigHitParticle, contact.point, Quaternion.identity);
            other.gameObject.SetActive(false);
            Instantiate(GameManager.instance.destterctedBox, contact.point, Quaternion.identity);
            // Pig boxes are not gated by the cooldown or by player death, so each box contact
            // scores 100.
            GamePlayUi.instance.setScore(100,true);
        }
    }

    private void perfectTextBetScene()
    {
        if (GameManager.instance.isBetScene)
        {
            float fillRatio = GameManager.instance.graphFillImg.fillAmount;
            // In the bet scene, above 0.8 shows OUTSTANDING, between 0.5 and 0.8 a random praise
            // word, and between 0.3 and 0.5 GOOD. The comparisons are strict on both sides, so
            // exactly 0.8, exactly 0.5, or 0.3 and below show nothing. For example, 0.65 gives one
            // of four words.
            if (fillRatio > 0.8f)
            {

                UI_BetPanel.instance.perfectTxt.gameObject.SetActive(true);
                UI_BetPanel.instance.perfectTxt.gameObject.GetComponent<Animation>().Play();
                UI_BetPanel.instance.perfectTxt.text = "OUTSTANDING";
            }
            else if (fillRatio > 0.5f && fillRatio < 0.8f)
            {
                UI_BetPanel.instance.perfectTxt.gameObject.SetActive(true);
                UI_BetPanel.instance.perfectTxt.gameObject.GetComponent<Animation>().Play();
                // Random.Range with int arguments excludes the upper bound, so it returns 0 to 3
                // and picks one of the four words evenly.
                var randomNumber = Random.Range(0, 4);
                string perfectString = "BRAVO";
                if (randomNumber == 0)
                {
                    perfectString = "EXCELLENT";
                }
                else if (randomNumber == 1)
                {
                    perfectString = "BRAVO";
                }
                else if (randomNumber == 2)
                {
                    perfectString = "FANTASTIC";
                }

                else if (randomNumber == 3)
                {
                    perfectString = "FABULOUS";
                }

                UI_BetPanel.instance.perfectTxt.text = perfectString;
            }

            else if (fillRatio > 0.3f && fillRatio < 0.5f)
            {
                UI_BetPanel.instance.perfectTxt.gameObject.SetActive(true);
                UI_BetPanel.instance.perfectTxt.gameObject.GetComponent<Animation>().Play();
                UI_BetPanel.instance.perfectTxt.text = "GOOD";
            }
        }
    }

    private void perfectText()
    {
        // Skipped during fever and in the bet scene.
        if (!GameManager.instance.isFever && !GameManager.instance.isBetScene )
        {
            float fillRatio = GameManager.instance.graphFillImg.fillAmount;
            
    
            // Same scheme with cut points 0.75, 0.55 and 0.3; only the top band marks the hit as
            // perfect, and exactly 0.75 or 0.55 matches no band.
            if (fillRatio > 0.75f)
            {
                
                GameManager.instance.isPerfect = true;
                GamePlayUi.instance.perfectTxt.gameObject.SetActive(true);
                GamePlayUi.instance.perfectTxt.gameObject.GetComponent<Animation>().Play();
                GamePlayUi.instance.perfectTxt.text = "OUTSTANDING";
            }
            else if (fillRatio > 0.55f && fillRatio < 0.75f)
            {
                GamePlayUi.instance.perfectTxt.gameObject.SetActive(true);
                GamePlayUi.instance.perfectTxt.gameObject.GetComponent<Animation>().Play();
                var randomNumber = Random.Range(0, 4);
                string perfectString = "BRAVO";
                if (randomNumber == 0)
                {
                    perfectString = "EXCELLENT";
                }
                else if (randomNumber == 1)
                {
                    perfectString = "BRAVO";
                }
                else if (randomNumber == 2)
                {
                    perfectString = "FANTASTIC";
                }

                else if (randomNumber == 3)
                {
                    perfectString = "FABULOUS";
                }

                GamePlayUi.instance.perfectTxt.text = perfectString;
            }
            else if (fillRatio > 0.3f && fillRatio < 0.55f)
            {
                GamePlayUi.instance.perfectTxt.gameObject.SetActive(true);
                GamePlayUi.instance.perfectTxt.gameObject.GetComponent<Animation>().Play();
                GamePlayUi.instance.perfectTxt.text = "GOOD";
            }
            
        }
        
    }
    void Update()
    {

    }
    IEnumerator flagFalse(float time)
    {
        yield return new WaitForSeconds(time);
        // Clearing flag ends the cooldown started after an enemy hit.
        flag = false;
    }
}
