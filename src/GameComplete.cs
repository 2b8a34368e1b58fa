/*
 * Runs the end-of-match screen. On enable it shows the pot as twice the stake, fills both
 * profiles, tells GameManager whether the user won or lost, and drops the winner's banner. When
 * the banner lands, totalCoins counts the pot down and, on a user win, tweens the pot into the
 * real balance. A coroutine may also offer a rematch after 3 s. Update counts
 * GameManager.rematchTimer up from the zero set on enable, and Rematch reads it to allow a rematch
 * within 15 s, moving the pictures back to the positions saved on enable before UI_BetPanel
 * restarts the match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameComplete : MonoBehaviour {

	public GameObject userPic;
	public GameObject oppoPic;
	public GameObject UserCoinsMove;
	public GameObject oppoCoinsMove;
	public Text ownCoinsTxtFromInfo;
	public GameObject totalCoinsObj;
	Text totalCoinsTxt; // txt for bet money
	Image userProfile;
	Image oppoProfile;
	Text userFName;
	Text oppoFName;
	public Text winnerPointTxt;
	public GameObject userWinnerObj;
	public GameObject oppoWinnerObj;
	/// <summary>
	/// Recorded on each enable so Rematch can tween the pictures back to them.
	/// </summary>
	Vector3 userStrtPos;
	Vector3 oppoStrtPos;
	/// <summary>
	/// Set by the first accepted Rematch and cleared on enable, so the stake is taken once per
	/// showing.
	/// </summary>
	bool rematchPressed;

	void OnEnable () {
		totalCoinsObj.SetActive (true);
		totalCoinsTxt = totalCoinsObj.transform.GetChild (0).GetComponent<Text> ();
		// OnDisable hid the pot text when this screen last closed.
		totalCoinsTxt.gameObject.SetActive (true);
		rematchPressed = false;
		ownCoinsTxtFromInfo.text = DataManager.instance.Coins.ToString ();
		// The pot is both players' stakes: a 100-coin bet shows 200.
		int value = DataManager.instance.currentBetCoins * 2;
		totalCoinsTxt.text = value.ToString ();
		userStrtPos = userPic.transform.position;
		oppoStrtPos = oppoPic.transform.position;
		// Stops the player and marks the game as not started while this screen is up.
		GameManager.instance.Player.GetComponent<playerMotor> ().Speed = 0;
        GameManager.instance.isGameStarted = false;
		UI_BetPanel.instance.betPanel.SetActive (false);

		userProfile = userPic.GetComponent<Image> ();
		userFName = userPic.transform.GetChild (0).GetComponent<Text> ();
		oppoProfile = oppoPic.GetComponent<Image>();
		oppoFName = oppoPic.transform.GetChild (0).GetComponent<Text> ();

		FB_Inic.instance.getUserData (userProfile,userFName);
		// isGuest 0 means a friend opponent, whose picture and name FB_Inic loads; otherwise only
		// the stored guest name is shown.
		if (DataManager.instance.isGuest == 0)
			FB_Inic.instance.getOppoData (oppoProfile, oppoFName);
		else
			oppoFName.text = DataManager.instance.getOppoName;

		gameEndChanges ();

		// Zeroed here and advanced by Update, giving Rematch the seconds since this screen opened.
		GameManager.instance.rematchTimer = 0f;

		userWinLossChanges ();
	}

	/// <summary>
	/// Runs when the winner banner lands. Both branches count the pot text down. Only a user win
	/// pays the pot into the balance, because the user's stake already left the balance in
	/// fbUserDataUI.afterMatchingDone.
	/// </summary>
	void totalCoins() {

		int value = DataManager.instance.currentBetCoins * 2;

		setTotalCoins (value,totalCoinsTxt);
		if (!GameManager.instance.isNpcWon) {
            UserCoinsMove.SetActive (true);
			setScoreAdd (value, ownCoinsTxtFromInfo);
		}

		else {
			oppoCoinsMove.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {

		// Skips the timer while no GameManager instance exists.
		if (GameManager.instance == null) {

			return;
		}

		GameManager.instance.rematchTimer += Time.deltaTime;
	}

	void gameEndChanges() {

		if (!GameManager.instance.isNpcWon)
			GameManager.instance.userGameWon ();
		else
			GameManager.instance.userGameLost ();
	}

	/// <summary>
	/// Rematch needs the timer under 15 s and a balance of at least one stake; the stake is then
	/// taken off straight away. Later presses on this screen do nothing.
	/// </summary>
	public void Rematch() {

		if (rematchPressed)
			return;
		if (GameManager.instance.rematchTimer < 15) {

			if(DataManager.instance.Coins < DataManager.instance.currentBetCoins){

                fbUserDataUI.instance.coinsNotAvailble();
				return;
			}
			rematchPressed = true;
			// Only the user picture's tween schedules the restart. It takes 1 s to move back plus
			// a 1.5 s wait, so UI_BetPanel.Rematch runs about 2.5 s after the press.
			userPic.transform.DOMove (userStrtPos, 1f).SetEase (Ease.Linear).OnComplete (()=>{
				StartCoroutine(strtMatchAfterRematchPressed(1.5f));
			});
			userPic.transform.DOScale (1f, 1.5f).SetEase (Ease.Linear);

			oppoPic.transform.DOMove (oppoStrtPos, 1f).SetEase (Ease.Linear);
			oppoPic.transform.DOScale (1f, 1.5f).SetEase (Ease.Linear);

			// Only one banner was shown on enable; whichever is active slides up to y 1000 and is
			// then hidden.
			if(userWinnerObj.activeSelf){

				userWinnerObj.transform.DOLocalMove(new Vector3(0,1000f,0),1f).SetEase(Ease.OutBounce).OnComplete(()=>{

					userWinnerObj.SetActive(false);
				});
			}

			else if(oppoWinnerObj.activeSelf){

				oppoWinnerObj.transform.DOLocalMove(new Vector3(0,1000f,0),1f).SetEase(Ease.OutBounce).OnComplete(()=>{

					oppoWinnerObj.SetActive(false);
				});
			}

			int value = -DataManager.instance.currentBetCoins;
			setScoreAdd(value,ownCoinsTxtFromInfo);
            winnerPointTxt.gameObject.SetActive(false);
		} else
			oppRematchTxt ("Can't Play right now");

	}

	/// <summary>
	/// Shows the message text owned by UI_BetPanel; used both for the refusal and for the rematch
	/// offer.
	/// </summary>
	void oppRematchTxt(string st) {
		UI_BetPanel.instance.oppRematchTxt.gameObject.SetActive (true);
		UI_BetPanel.instance.oppRematchTxt.text = st;
	}

	IEnumerator strtMatchAfterRematchPressed(float time) {

		yield return new WaitForSeconds (time);
		UI_BetPanel.instance.Rematch ();
	}

	/// <summary>
	/// Tweens the real balance by value over 1 s; negative value subtracts. Each step adds only its
	/// own change, so the winnings and a rematch's stake tweening at once both count.
	/// </summary>
	void setScoreAdd(int value, Text txt) {

		int added = 0;
		DOTween.To(()=> added, st => { DataManager.instance.Coins += st - added; added = st; }, value, 1f)
			.SetEase(Ease.Linear)
			.OnUpdate(()=>{
				txt.text = DataManager.instance.Coins.ToString();
			})
			.OnComplete(()=>{
			})
			.SetUpdate(true);
	}

	/// <summary>
	/// Counts the text from value down to 0 over 2 s, since the target val - value is 0 while val
	/// starts equal to value. It then hides the whole pot object; for example, 200 runs down
	/// through 199 and so on to 0. SetUpdate(true) keeps it running regardless of Time.timeScale.
	/// </summary>
	void setTotalCoins(int value, Text txt) {

		int val = value;
		DOTween.To(()=> val, st => val = st, val -value, 2)
		.SetEase(Ease.Linear)
		.OnUpdate(()=>{
			txt.text = val.ToString();
		})
		.OnComplete(()=>{

			totalCoinsObj.SetActive(false);
		})
		.SetUpdate(true);
	}
	void OnDisable() {

		totalCoinsTxt.gameObject.SetActive (false);
	}

	/// <summary>
	/// The banner drops to its local origin over 1 s, and its completion calls totalCoins, so the
	/// payout starts only after it lands.
	/// </summary>
	void userWinLossChanges() {

		if(!GameManager.instance.isNpcWon){

			userWinnerObj.SetActive(true);
			userWinnerObj.transform.DOLocalMove(new Vector3(0,0,0),1f).SetEase(Ease.OutBounce).OnComplete(totalCoins);
			StartCoroutine (showRematch (3f));
		}

		else{

			oppoWinnerObj.SetActive(true);
			oppoWinnerObj.transform.DOLocalMove(new Vector3(0,0,0),1f).SetEase(Ease.OutBounce).OnComplete(totalCoins);
			StartCoroutine(showRematch(3f));
		}

	}

	IEnumerator showRematch(float time) {

		yield return new WaitForSeconds (time);
		// Random.Range with int bounds excludes the top, so no is 1, 2 or 3 and the offer appears
		// about one time in three.
		int no = Random.Range (1, 4);
		if (no == 2) {
            if (this.gameObject.activeSelf == true)
            {
                oppRematchTxt("Wanna Play Again?");
            }
		}
	}

	/// <summary>
	/// Shows the higher of the two scores out of totalBetTries, for example 3/5. On a tie the
	/// opponent's score is shown.
	/// </summary>
	void setWinnerAfterOut() {

		winnerPointTxt.gameObject.SetActive (true);
		int ownScore = GameManager.instance.userScore;
		int oppoScore = GameManager.instance.opponentScore;

		if (ownScore > oppoScore) {

			winnerPointTxt.text = ownScore.ToString () + "/" + GameManager.instance.totalBetTries.ToString ();
		} else {

			winnerPointTxt.text = oppoScore.ToString () + "/" + GameManager.instance.totalBetTries.ToString ();
		}
	} 

}
