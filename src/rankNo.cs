/*
 * Shows DataManager.rankNo on the Text it sits on, refreshed on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
public class rankNo : MonoBehaviour {

	Text rank;

	void OnEnable() {

		rank = GetComponent<Text> ();
		rank.text = DataManager.instance.rankNo.ToString ();
	}

}
