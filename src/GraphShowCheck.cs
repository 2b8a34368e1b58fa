/*
 * Each time this object is enabled, sets whether its first two child images are shown. They are
 * always hidden in the bet scene. Otherwise they are shown on levels 1 and 2, or when the fail
 * counter is at least 2 and GameManager.graphShowCounter is below 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class GraphShowCheck : MonoBehaviour
{
    Image img1, img2;
    void OnEnable()
    {
        img1 = transform.GetChild(0).GetComponent<Image>();
        img2 = transform.GetChild(1).GetComponent<Image>();
        if(!GameManager.instance.isBetScene){
            check();
        }else{
            img1.enabled = false;
            img2.enabled = false;
        }
        
    }
    void check(){
        int levelCounter = DataManager.instance.getLevelNo;
        if(levelCounter == 1 || levelCounter == 2){
            img1.enabled = true;
            img2.enabled = true;
        }
        // This can also match on levels 1 and 2, where the images are already on, and the counter
        // still goes up.
        if(DataManager.instance.getFailCounter >= 2 && GameManager.instance.graphShowCounter < 3){
            img1.enabled = true;
            img2.enabled = true;
            GameManager.instance.graphShowCounter ++;
        }else if( levelCounter != 1 && levelCounter != 2){
            img1.enabled = false;
            img2.enabled = false;
        }
    }
}
