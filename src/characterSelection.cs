/*
 * Holds inspector lists of characters, horses and weapons; its Start and Update are empty.
 */
using UnityEngine;

public class characterSelection : MonoBehaviour {

    public GameObject[] humanCharacters;
    public GameObject[] horses;
    public GameObject[] weapons;


    void Start () {
		
	}
	
	void Update () {
		
	}
}
