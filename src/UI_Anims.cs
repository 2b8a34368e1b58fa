/*
 * On every enable, scales the first betsObj entry up to 1.3 in 0.25 s and bounces it back to 1 in
 * 0.5 s. The array needs at least one element.
 */
using UnityEngine;
using DG.Tweening;

public class UI_Anims : MonoBehaviour {

	public GameObject[] betsObj;

	void OnEnable() {

		betsObj [0].transform.DOScale (1.3f, 0.25f).SetEase (Ease.Linear).OnComplete (()=>{
			betsObj[0].transform.DOScale(1f,0.5f).SetEase(Ease.OutBounce);
		});


		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
