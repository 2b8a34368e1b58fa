/*
 * Holds an enemy's motor and pelvis references; weapon hits read eMotor.
 */
using UnityEngine;

public class ragdolHit : MonoBehaviour
{
    public EnemyMotor eMotor;
    public GameObject pelvis;
    void Start()
    {

	}
}
