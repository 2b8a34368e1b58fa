/*
 * When enabled, shows whether the round was won or lost and the next round number, and bounces
 * both texts in. It then fills this image over fillTime seconds. When full, it calls
 * GameManager.nextTurn once and hides nextTurnScreen 0.2 s later. OnDisable slides the texts back
 * to x −445.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class fillImgScript : MonoBehaviour
{
    public float fillTime = 2f;
    public Text pointTxt;
    public Text roundNoTxt;
    float transition;
    Image fillImg;
    bool flag = false;
    void OnEnable()
    {
        if(GameManager.instance.isNpcWon){
            pointTxt.text = "You Lost The Round";
        }else{
            pointTxt.text = "You Won The Round";
        }

        roundNoTxt.text = "Next Round: " + GameManager.instance.RoundNo.ToString();
        roundNoTxt.transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBounce);
        pointTxt.transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBounce);
        // Reset on every enable so each showing triggers exactly one next turn.
        flag = false;
        fillImg = GetComponent<Image>();
        transition = 0;
        fillImg.fillAmount = 0;
    }
    void Update()
    {
        if(transition < 1)
        {
            // With fillTime 2, the fill rises by half per second and reaches 1 after about 2
            // seconds of scaled time.
            transition += Time.deltaTime * 1/fillTime;
            fillImg.fillAmount = transition;
        }
        // flag stops nextTurn from being called on every frame after the fill completes.
        if(fillImg.fillAmount >= 1 && !flag){
            StartCoroutine(endScreenOff(0.2f));
            GameManager.instance.nextTurn();
            flag = true;
        }
            
    }
     IEnumerator endScreenOff(float time){
        yield return new WaitForSeconds(time);
        UI_BetPanel.instance.nextTurnScreen.SetActive(false);
    }
    void OnDisable() {
        pointTxt.transform.DOLocalMoveX(-445, .1f);
        roundNoTxt.transform.DOLocalMoveX(-445, .1f);
    }
}
