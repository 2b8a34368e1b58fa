/*
 * Finds the playerMotor on a parent object when it starts.
 */
using UnityEngine;

public class animEvent : MonoBehaviour {

    playerMotor motor;

	void Start () {
        motor = GetComponentInParent<playerMotor>();	
    }
}
