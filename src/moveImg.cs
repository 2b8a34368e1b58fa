/*
 * Animates the opponent-search roll. The image scrolls up by speed each frame and wraps to its
 * start whenever it passes endPos, picking a random candidate on each wrap. With no friend names
 * loaded it cycles guests for about 3 s, otherwise friend pictures for animTime seconds. It then
 * snaps to strtPos, stores the candidate in DataManager and calls fbUserDataUI.afterMatchingDone
 * once. OnEnable resets progress and the picked flags so the roll replays each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class moveImg : MonoBehaviour {

	public Sprite[] sprites;
	public Transform endPos;
    public Transform strtPos;
    public Text oppoName;
    RectTransform canvas;
    RectTransform button;

    Vector3 startingPosition;
    public float speed;
    float animTime = 4.0f;

    Image thisImg;
    float friendTransition;
    float guestTransition;
    bool friendPicked;
    bool guestPicked;
    int friendIndex;
    int guestIndex;

    bool dataflag;

    void OnEnable()
    {
        dataflag = false;
        friendTransition = 0;
        guestTransition = 0;
        friendPicked = false;
        guestPicked = false;
    }
    // Use this for initialization
    void Start () {
		
		thisImg = this.GetComponent<Image>();
        button = gameObject.GetComponent<RectTransform>();
        canvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        startingPosition = transform.position;
    }
	
	// Update is called once per frame
	void Update () {

        if (FB_Inic.instance.fbOpponetsNames.Count == 0)
        {

            if (guestTransition < 1f)
            {
                // Adds deltaTime / 3 per frame, reaching 1 after about 3 s; at 60 fps each frame
                // adds about 0.0056.
                guestTransition += Time.deltaTime * 1f * 1f / 3f;
                // Translate moves speed units per frame with no time scaling, so the scroll rate
                // follows the frame rate.
                transform.Translate(0f, speed, 0f);
                if (button.position.y > endPos.position.y)
                {
                    transform.position = new Vector3(startingPosition.x, startingPosition.y, startingPosition.z);
                    // The int Range excludes Count, so the index fits fbGuestNames. Without any
                    // wrap, guestIndex keeps its previous value, 0 at first.
                    guestIndex = UnityEngine.Random.Range(0, FB_Inic.instance.fbGuestNames.Count);

                }
            }
            else if (!guestPicked)
            {
                transform.position = strtPos.position;
                selectGuest(guestIndex);
                // guestPicked makes the selection and the match-found step run once per enable;
                // OnEnable resets it.
                guestPicked = true;
                fbUserDataUI.instance.afterMatchingDone();
            }
            return;
        }

        if (friendTransition < 1f)
        {
            // Friend progress divides by animTime, so this roll lasts about 4 s.
            friendTransition += Time.deltaTime * 1f * 1f / animTime;
            transform.Translate(0f, speed, 0f);
            if (button.position.y > endPos.position.y)
            {

                transform.position = new Vector3(startingPosition.x, startingPosition.y, startingPosition.z);
                // The index is drawn over the sprite list, but selectUser then reads
                // fbOpponetsNames and fbPicsSt with it, so the three lists must match in length
                // and order.
                friendIndex = UnityEngine.Random.Range(0, FB_Inic.instance.fbOpponetsPicsSprites.Count);
                thisImg.sprite = FB_Inic.instance.fbOpponetsPicsSprites[friendIndex];

            }
        }
        else if (!friendPicked)
        {

            transform.position = strtPos.position;
            selectUser(friendIndex);
            friendPicked = true;
            fbUserDataUI.instance.afterMatchingDone();
        }

	}

    /// <summary>
    /// Stores the friend's name and picture and sets isGuest 0, which GameComplete and infoPanel
    /// read to load the friend's profile.
    /// </summary>
    void selectUser(int index){

        DataManager.instance.getOppoName = FB_Inic.instance.fbOpponetsNames[index];

        DataManager.instance.getOppoProfilePic = FB_Inic.instance.fbPicsSt[index];

        oppoName.gameObject.SetActive(true);
        oppoName.text = DataManager.instance.getOppoName;

        DataManager.instance.isGuest = 0;
    }

    /// <summary>
    /// Guests have only a name; isGuest 1 makes later screens show just that name.
    /// </summary>
    void selectGuest(int index)
    {

        DataManager.instance.getOppoName = FB_Inic.instance.fbGuestNames[index];

        DataManager.instance.isGuest = 1;
        oppoName.gameObject.SetActive(true);
        oppoName.text = DataManager.instance.getOppoName;


    }
}
