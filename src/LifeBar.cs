/*
 * Drains a filled Image by one share per lost life, where the share comes from
 * DataManager.betTries read when the bar is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour {

	Image lifeImg;

	public int division;

	float onePart;

	void OnEnable() {

		lifeImg = this.GetComponent<Image> ();
		divideBar ();
	}


	/// <summary>
	/// Only 3, 5 and 7 tries set a share. Any other count leaves onePart at its earlier value,
	/// which is 0 on a new component.
	/// </summary>
	void divideBar() {

		int tries = DataManager.instance.betTries;

		if (tries == 3) {

			onePart = 0.333f;
		} else if (tries == 5)
			onePart = 0.2f;
		else if (tries == 7)
			onePart = 0.143f;
	}

	public void lostLife() {

		// Each loss tweens from the current fill to one share less over 1 s; with 5 tries a full
		// bar goes 1, 0.8, 0.6.
		float value = lifeImg.fillAmount - onePart;

		lifeImg.DOFillAmount (value, 1f);
	}
}
