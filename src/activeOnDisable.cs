/*
 * Turns the linked activeObj back on each time this object gets disabled.
 */
using UnityEngine;


public class activeOnDisable : MonoBehaviour
{

    public GameObject activeObj;
    void Start()
    {
        
    }

    private void OnDisable()
    {
        activeObj.SetActive(true);
    }
}
