/*
 * Destroys its own GameObject a set time after Start. When flagged as an audio source and the
 * stored sound setting is 1, it first plays its AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroyItems : MonoBehaviour
{
    public bool isAudioSource;
    public float time=0.5f;
    void Start()
    {
        if(isAudioSource && DataManager.instance.getSoundStatus == 1)
        {
            GetComponent<AudioSource>().Play();
        }
        // The wait uses scaled time: at timeScale 0 the object is never removed, and at 0.3 the
        // delay is about 3.3 times longer.
        StartCoroutine(offMe(time));
    }

    IEnumerator offMe(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

}
