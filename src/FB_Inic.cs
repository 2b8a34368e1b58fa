/*
 * Keeps one persistent object that starts the Facebook SDK, handles login and sharing, and fetches
 * the signed-in user's id, name and square profile picture into DataManager. The picture is stored
 * there as a Base64 PNG string. Start fills the guest name list and, when DataManager reports
 * saved data, asks for the profile again and has the sibling userSelect component load its data.
 * Graph replies arrive asynchronously, so getUserData and getOppoData show whatever strings
 * DataManager holds when they are called, and decode the picture back into a 100 by 100 sprite.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FB_Inic : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies leave it unchanged.
    /// </summary>
    public static FB_Inic instance;

    [HideInInspector] public Text FriendsText;
    private Image profilePic;
    [HideInInspector] public List<string> fbOpponetsNames = new List<string>();
    [HideInInspector] public List<Sprite> fbOpponetsPicsSprites = new List<Sprite>();
    [HideInInspector] public List<string> fbPicsSt = new List<string>();
    [HideInInspector] public List<string> fbGuestNames = new List<string>();
    private string fNameSt, IdSt;
    public Texture2D fbTexture;
    [HideInInspector] public bool isDataAvalble;
    [HideInInspector] public userSelect userSelect;
    private string fname;

    private void Awake()
    {
        // Only the first copy claims the static reference, so a later duplicate still runs the
        // rest of Awake but cannot be reached through instance.
        if (instance == null)
        {
            instance = this;
        }

        // FB.Init must finish before other FB calls; if the SDK is already initialised, only the
        // activation event is sent.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }

        // Keeps the object alive across scene loads, so the cached lists and profile fields
        // survive scene changes.
        DontDestroyOnLoad(gameObject);
        userSelect = GetComponent<userSelect>();
    }

    private void Start()
    {
        // Runs before the saved-data check, so the guest list fills on every start; the list is
        // never cleared, so a second call would append duplicates.
        setGuest();
        // A value of 1 marks saved data; the profile refresh only happens if the user is still
        // logged in, as GetMailIDButton checks.
        if (DataManager.instance.isDataEntered == 1)
        {
            GetMailIDButton();
            userSelect.getData();
        }
    }

    void setGuest()
    {
        fbGuestNames.Add(DataManager.instance.guest1Name);
        fbGuestNames.Add(DataManager.instance.guest2Name);
        fbGuestNames.Add(DataManager.instance.guest3Name);
        fbGuestNames.Add(DataManager.instance.guest4Name);
    }

    void putData()
    {
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // The SDK passes false when its own UI covers the game; a timeScale of 0 freezes
        // time-scaled updates until it passes true again.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
    }

    public void FacebookLogin()
    {
        ZalrefenSdk.Instance.LogMulUserSignInPressed();
        // Requests only the public_profile and email read permissions; AuthCallback runs once the
        // login dialog closes.
        var permissions = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }

    private void AuthCallback(ILoginResult result)
    {
        // Checks the global login state rather than the result object, so a cancel, an error or a
        // missing token all fall to the else branch.
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;

            // Print current access token's User ID
            Debug.Log(aToken.UserId);
            // The multiplayer view opens right after a successful login, before the permissions
            // are logged.
            GamePlayUi.instance.multiPlayer();
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    public void FacebookLogout()
    {
        FB.LogOut();
    }

    public void FacebookShare()
    {
        FB.ShareLink(new Uri("http://games.example"),
            "Check it out!",
            "Good Games!",
            new Uri("https://images.example/logo.png"),
            callback: null);
    }

    public void FacebookGameRequest()
    {
        FB.AppRequest("Hey! Come and play this awesome game!", title: "Mount Hit");
    }

    public void FacebookInvite()
    {
        FB.Mobile.AppInvite(
            new Uri("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID&hl=en"));
    }

    public void GetFriendsPlayingThisGame()
    {
        string query = "/me/friends";
        FB.API(query, HttpMethod.GET, result =>
        {
            // RawResult is parsed with MiniJSON; each entry of the "data" array is cast to a
            // dictionary and its "name" is appended, with no separator between names.
            var dictionary = (Dictionary<string, object>)Json.Deserialize(result.RawResult);
            var friendsList = (List<object>)dictionary["data"];
            FriendsText.text = string.Empty;
            foreach (var dict in friendsList)
                FriendsText.text += ((Dictionary<string, object>)dict)["name"];
        });
    }

    public void GetMailIDButton()
    {
        if (!FB.IsLoggedIn)
        {
            print("You Are Not LoggedIn");
            return;
        }

        // Two independent Graph requests; their callbacks can finish in either order, and each one
        // writes its own DataManager fields.
        FB.API("/me?fields=id,first_name,last_name,gender,email", HttpMethod.GET, graphCallback);
        FB.API("/me/picture?type=square&height=100&width=100", HttpMethod.GET, ProfilePhotoCallback);
    }

    private void ProfilePhotoCallback(IGraphResult result)
    {
        // Stores the PNG encoding before keeping the texture reference, so the saved string and
        // fbTexture come from the same image.
        WriteTextureToPlayerPrefs(result.Texture);

        fbTexture = result.Texture;
        // profilePic is private and is not assigned in this class, so the sprite is made only if
        // it has been set.
        if (profilePic != null)
            profilePic.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 100, 100), new Vector2(0, 0), 100.0f);
    }

    private void graphCallback(IGraphResult result)
    {
        if (Utilities.TryGetValue(result.ResultDictionary, "id", out string ID))
        {
            // Drops the last seven characters of the id before storing it; for example, an id 17
            // characters long keeps its first 10.
            ID = ID.Substring(0, (ID.Length - 7));
            DataManager.instance.getUserFbID = ID;
        }

        string fname;
        // The first name is kept in a field because the full name is only written after last_name
        // is read below.
        if (Utilities.TryGetValue(result.ResultDictionary, "first_name", out fname))
        {
            this.fname = fname;
        }

        string lname;
        if (Utilities.TryGetValue(result.ResultDictionary, "last_name", out lname))
        {
            // If first_name was missing, the field keeps its earlier value; while it is still null
            // the stored name becomes a space followed by the last name.
            DataManager.instance.getUserName = this.fname + " " + lname;
        }
    }

    public void WriteTextureToPlayerPrefs(Texture2D tex)
    {
        // Encoding to PNG and then Base64 turns the texture into text that fits a string field;
        // ReadTextureFromPlayerPrefs reverses both steps.
        byte[] texBytes = tex.EncodeToPNG();
        string textureString = Convert.ToBase64String(texBytes);

        DataManager.instance.getUserProfilePic = textureString;
    }

    public Texture2D ReadTextureFromPlayerPrefs(string st,int width,int hight)
    {
        // Returns null for a null or empty string, or when LoadImage cannot decode the bytes;
        // LoadImage resizes the texture to the image, so width and height only set its starting
        // size.
        if (!string.IsNullOrEmpty(st))
        {
            byte[] texBytes = Convert.FromBase64String(st);
            Texture2D tex = new Texture2D(width, hight);
            if (tex.LoadImage(texBytes))
            {
                return tex;
            }
        }

        return null;
    }

    public void getUserData(Image profile,Text fName)
    {
        
        // isBetScene is an int flag here; a value of 0 runs the add-user step before the UI is
        // filled.
        if (DataManager.instance.isBetScene == 0)
        {


            GameManager.instance.addUser.calledAdd();
            
        }
        fName.text = DataManager.instance.getUserName;
        // The sprite rect is fixed at 100 by 100, matching the size asked of the picture endpoint.
        profile.sprite = Sprite.Create(ReadTextureFromPlayerPrefs(DataManager.instance.getUserProfilePic,100,100), new Rect(0, 0, 100, 100), new Vector2(0, 0), 100.0f);
    }

    public void getOppoData(Image profile,Text fName)
    {
        profile.sprite = Sprite.Create(ReadTextureFromPlayerPrefs(DataManager.instance.getOppoProfilePic, 100, 100),new Rect(0, 0, 100, 100), new Vector2(0, 0), 100.0f);
        fName.text = DataManager.instance.getOppoName;
    }
}
