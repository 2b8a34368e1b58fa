using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Start and Update are empty.
/// </summary>
public class textApeearnce : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
