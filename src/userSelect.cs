/*
 * Fetches other players' names and profile pictures from a web endpoint once per session. It
 * stores them in FB_Inic's lists as strings and 100x100 sprites, then flags the data as ready a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System;
using UnityEngine.UI;

public class userSelect : MonoBehaviour {

    private string url = "https://games.example/game/mounthit/userSelect.php";

    public string[] userData;

    string username;
    string fbProfile;

    string getName;
    string getFbSt;

    public Image showImg;

    bool isLoading;

    void OnEnable()
    {
    }

    IEnumerator onDataReceived()
    {
        // long.Parse throws if the stored id is not a number.
        long id = long.Parse(DataManager.instance.getUserFbID);
        WWWForm form = new WWWForm();
        form.AddField("addName", "username");
        form.AddField("addFb", "fbProfile");
        form.AddField("addId", id.ToString());

        isLoading = true;
        WWW userData = new WWW(url, form);
        yield return userData;
        isLoading = false;
        string data = userData.text;
        string[] dataParts = data.Split(';');
        print("data_Length\t"+dataParts.Length);
        // Reads name;picture pairs; a reply like a;p1;b;p2; splits into five parts, the loop
        // starts pairs at 0 and 2, and the trailing empty part is skipped.
        for (int i = 0; i < dataParts.Length - 1; i++)
        {
            
            getName = dataParts[i];
            getFbSt = dataParts[i + 1];
            i++;

            // Entries with the current user's own name are left out.
            if(DataManager.instance.getUserName != getName)
            {
                FB_Inic.instance.fbPicsSt.Add(getFbSt);
                FB_Inic.instance.fbOpponetsNames.Add(getName);
                // Builds a centred 100x100 sprite at 100 pixels per unit from the texture FB_Inic
                // reads for the picture string.
                Sprite sp = Sprite.Create(FB_Inic.instance.ReadTextureFromPlayerPrefs(getFbSt, 100, 100), new Rect(0, 0, 100, 100),new Vector2(0.5f,0.5f),100);
                FB_Inic.instance.fbOpponetsPicsSprites.Add(sp);
            }
        }

        yield return new WaitForSeconds(1);
        FB_Inic.instance.isDataAvalble = true;
    }

    public void getData()
    {
        // Runs at most once per session: any opponents already loaded, or a fetch still waiting for
        // its reply, block a refetch.
        if (FB_Inic.instance.fbOpponetsNames.Count != 0 || isLoading)
            return;

        StartCoroutine(onDataReceived());
    }
 
}
