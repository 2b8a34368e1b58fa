/*
 * When enabled, activates one entry of envs: by level number modulo 6 outside the bet scene, or by
 * GameManager.envNo inside it. Other entries are never deactivated here.
 */
using UnityEngine;

public class envirenmentSelection : MonoBehaviour
{
    public GameObject[] envs;
    
    private void OnEnable() {
        if (DataManager.instance.isBetScene == 0)
        {
            pathActive();
        }
        else
        {
            selectedEnv();
        }
    }
    void pathActive()
    {
        // Level 1 gives envs[0], 6 gives envs[5] and 7 wraps to envs[0] again, so envs needs at
        // least six entries; a negative level matches no branch.
        if(DataManager.instance.getLevelNo % 6 == 1)
        {
            envs[0].SetActive(true);
        }
        else if(DataManager.instance.getLevelNo % 6 == 2)
        {
            envs[1].SetActive(true);
        }
        else if(DataManager.instance.getLevelNo % 6 == 3)
        {
            envs[2].SetActive(true);
        }
        else if(DataManager.instance.getLevelNo % 6 == 4)
        {
            envs[3].SetActive(true);
        }
        else if(DataManager.instance.getLevelNo % 6 == 5)
        {
            envs[4].SetActive(true);
        }
        else if(DataManager.instance.getLevelNo % 6 == 0)
        {
            envs[5].SetActive(true);
        }
        
    }
    void selectedEnv()
    {
        // If GameManager is absent, envs[3] is used instead.
        if(GameManager.instance != null)
        {
            envs[GameManager.instance.envNo].SetActive(true);
        }
        else
        {
            envs[3].SetActive(true);
        }
        
    }
}
