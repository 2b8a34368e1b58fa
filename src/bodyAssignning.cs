/*
 * Shows one body model under this object and freezes its child rigidbodies. In the bet scene the
 * body is chosen by GameManager's npcNo on every enable; otherwise one is picked at random from
 * the current level's group, only on the first enable.
 */
using UnityEngine;

public class bodyAssignning : MonoBehaviour {

    public GameObject[] Env_1bodys;
    public GameObject[] Env_2bodys;
    public GameObject[] Env_3bodys;
    public GameObject[] Env_4bodys;
    public GameObject[] Env_5bodys;
    public GameObject[] Env_6bodys;


    public GameObject[] All_bodys;

    public Rigidbody[] rigidBodys;

    bool flag = false;

    void OnEnable()
    {
        if (DataManager.instance.isBetScene == 1)
        {
            betSceneBodys();
            return;
        }

        if (!flag)
        {

            int levelNo = DataManager.instance.getLevelNo;

            // Levels cycle through six groups: level 1 uses group 1, level 6 group 6, level 7
            // group 1 again, and level 12 group 6.
            if (levelNo % 6 == 1)
            {
                int i = Random.Range(0, Env_1bodys.Length);
                Env_1bodys[i].SetActive(true);
            }
            else if (levelNo % 6 == 2)
            {
                int i = Random.Range(0, Env_2bodys.Length);
                Env_2bodys[i].SetActive(true);
            }
            else if (levelNo % 6 == 3)
            {
                int i = Random.Range(0, Env_3bodys.Length);
                Env_3bodys[i].SetActive(true);
            }
            else if (levelNo % 6 == 4)
            {
                int i = Random.Range(0, Env_4bodys.Length);
                Env_4bodys[i].SetActive(true);
            }
            else if (levelNo % 6 == 5)
            {
                int i = Random.Range(0, Env_5bodys.Length);
                Env_5bodys[i].SetActive(true);
            }
            else if (levelNo % 6 == 0)
            {
                int i = Random.Range(0, Env_6bodys.Length);
                Env_6bodys[i].SetActive(true);
            }

            // Making every child rigidbody kinematic with gravity off keeps the body from falling
            // or reacting to physics.
            rigidBodys = GetComponentsInChildren<Rigidbody>();
            foreach (var rb in rigidBodys)
            {
                rb.useGravity = false;
                rb.isKinematic = true;
            }
            // Set after the first pick so later enables keep the same body.
            flag = true;
        }


    }

    void betSceneBodys()
    {

         if (GameManager.instance != null)
         {
            All_bodys[GameManager.instance.npcNo].SetActive(true);
        }

         else
         { 
            All_bodys[7].SetActive(true);
         }

        rigidBodys = GetComponentsInChildren<Rigidbody>();
        foreach (var rb in rigidBodys)
        {
            rb.useGravity = false;
            rb.isKinematic = true;
        }
    }

    public void emitParticle()
    {
    }
}
