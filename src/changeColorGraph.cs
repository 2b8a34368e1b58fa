/*
 * Every frame, sets this image's fill from GameManager.distanceGraph, measured between
 * distToAttackGraph + 10 and 45. On levels 1 and 2 outside the bet scene, it pauses the game with
 * a tap prompt at set fill thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeColorGraph : MonoBehaviour
{
    Image fillImg;
    bool flag = false;

    // Start is called before the first frame update
    void Start()
    {
        fillImg = GetComponent<Image>();
        fillImg.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        fillProg();
    }

    void fillProg(){
        // InverseLerp clamps to 0–1. With distToAttackGraph 15 the range is 25 to 45, so distance
        // 35 gives 0.5 and any distance past 45 gives 1.
        fillImg.fillAmount = Mathf.InverseLerp(GameManager.instance.distToAttackGraph + 10, 45f,GameManager.instance.distanceGraph );
        if(DataManager.instance.getLevelNo == 1 || DataManager.instance.getLevelNo == 2){
            TutFill();
        }
    }
    void TutFill(){
        if(GameManager.instance.isBetScene){
            return;
        }
        // Setting getGraphTut to 1 or 3 makes each pause fire once; those values match neither
        // check.
        if(DataManager.instance.getGraphTut == 0){
             if(fillImg.fillAmount >= 0.5){
                GamePlayUi.instance.tapToHit.gameObject.SetActive(true);
                // timeScale 0 freezes the game until something else restores it.
                Time.timeScale = 0f;
                DataManager.instance.getGraphTut = 1;
            }
        }
        
        if(DataManager.instance.getGraphTut == 2){
            if(fillImg.fillAmount > 0.65){
                GamePlayUi.instance.tapToHit.gameObject.SetActive(true);
                Time.timeScale = 0f;
                DataManager.instance.getGraphTut = 3;
            }
        }
    }
}
