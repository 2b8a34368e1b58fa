/*
 * Uploads the stored user name, profile picture and Facebook id to a web endpoint. The picture is
 * PNG-encoded and sent as a Base64 string in a form field.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;


public class userInsert : MonoBehaviour {

    private string url = "https://games.example/game/mounthit/userInsert.php";

    public string inputUsername;
    public string fbId;
    public Texture2D texture;

    void OnEnable()
    {
    }

    public void calledAdd()
    {
        addUserImg(DataManager.instance.getUserName, FB_Inic.instance.ReadTextureFromPlayerPrefs(DataManager.instance.getUserProfilePic, 100, 100), DataManager.instance.getUserFbID);
    }

    public void addUserImg(string username, Texture2D tex, string fbId)
    {
        byte[] tempTexBytes = tex.EncodeToPNG();
        string byteToSt = System.Convert.ToBase64String(tempTexBytes);

        WWWForm form = new WWWForm();
        form.AddField("addName", username);
        form.AddField("addFb", byteToSt);
        form.AddField("addId", fbId);

        // The request is started and not kept, so its reply is not read here.
        new WWW(url, form);
    }
}
