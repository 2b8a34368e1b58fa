/*
 * In Start, sets RenderSettings.skybox from the level number modulo 6 outside the bet scene, or
 * from GameManager.envNo inside it. Six values map onto four materials, so skyBoxMaterials needs
 * at least four entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class skyBoxSet : MonoBehaviour
{

    public Material[] skyBoxMaterials;
    // Start is called before the first frame update
    void Start()
    {
    if (DataManager.instance.isBetScene == 0)
        {
            setSkyBox();
        }
        else
        {
            selectedSetSkyBox();
        }
    }
    void setSkyBox()
    {
        int levelCounter = DataManager.instance.getLevelNo;
        // The remainders are disjoint, so at most one of these ifs matches. For example, level 7
        // (remainder 1) and level 12 (remainder 0) both use material 0.
        if(levelCounter % 6 == 1 || levelCounter % 6 == 0)
        {
            RenderSettings.skybox = skyBoxMaterials[0];
        }
        if(levelCounter % 6 == 2 || levelCounter % 6 == 3)
        {
            RenderSettings.skybox = skyBoxMaterials[1];
        }
        if(levelCounter % 6 == 4)
        {
            RenderSettings.skybox = skyBoxMaterials[2];
        }
        if(levelCounter % 6 == 5)
        {
            RenderSettings.skybox = skyBoxMaterials[3];
        }
    }
    void selectedSetSkyBox()
    {
        int envNoLocal = GameManager.instance.envNo;
        // An envNo outside 0–5 matches none of these and leaves the current skybox in place.
        if(envNoLocal == 0 || envNoLocal == 1)
        {
            RenderSettings.skybox = skyBoxMaterials[0];
        }
        if(envNoLocal == 2 || envNoLocal == 3)
        {
            RenderSettings.skybox = skyBoxMaterials[1];
        }
        if(envNoLocal == 4)
        {
            RenderSettings.skybox = skyBoxMaterials[2];
        }
        if(envNoLocal == 5)
        {
            RenderSettings.skybox = skyBoxMaterials[3];
        }
    }
}
