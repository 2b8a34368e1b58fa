/*
 * Pulls the camera backward along its local forward axis at 10 units per second for the first 2
 * seconds, about 20 units in all, then leaves it still.
 */
using UnityEngine;

public class Follow_Camera : MonoBehaviour {

    Transform player;
    float animationDuration = 2.0f;
    private Vector3 startOffset;
    private Vector3 moveVector;
    private float transition = 0.0f;
    Vector3 animationOffSet = new Vector3(0, 40, 0);

    void Start () {
		
	}
	
	void Update () {

        if (transition < 1)
        {
            transform.Translate(-Vector3.forward * Time.deltaTime* 10);
       
            transition += Time.deltaTime * 1 / animationDuration;
        }
    }
}
