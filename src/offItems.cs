/*
 * Disables its own GameObject a set time after each enable, so pooled objects can be reused.
 * Disabling earlier stops the coroutine, and the next enable starts a fresh wait in scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class offItems : MonoBehaviour
{
    public float time=0.5f;
    void OnEnable()
    {
        StartCoroutine(offMe(time));
    }

    IEnumerator offMe(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
