/*
 * Pressing a star colours the stars before it orange and the rest grey. Submit opens the rating
 * page for a rating above 2, or a feedback mail otherwise, then records the rating and closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class rateGame : MonoBehaviour
{
    public GameObject[] stars;
    public GameObject orangeObj;
    public GameObject greyObj;

    
    private int ID;
    private Color orangeColor;
    private Color greyColor;
    private string password = "PASSWORD_PLACEHOLDER";
    /// <summary>
    /// The colours are copied from two sample objects each time the panel opens, and the rating
    /// resets to 1.
    /// </summary>
    void OnEnable()
    {
        orangeColor = orangeObj.GetComponent<Image>().color;
        greyColor = greyObj.GetComponent<Image>().color;
        ID = 1;
    }

    void Update()
    {

    }

    public void starPressed(int id)
    {
        // Both loops start at 1, so element 0 is never recoloured; for example, id 3 makes stars 1
        // and 2 orange and stars 3 onward grey.
        for (int i = 1; i < id; i++)
        {
            stars[i].GetComponent<Image>().color = orangeColor;
        }
        for (int i = id; i < stars.Length; i++)
        {
            stars[i].GetComponent<Image>().color = greyColor;
        }

        ID = id;
    }

    public void SubmitPressed()
    {
        if (ID > 2)
        {
            Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
        }
        else
        {
            // feedback about game
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
               
                Mail();
            }
            else
            {
                Debug.Log("Error. Check internet connection!");
            }
        }

        // The rating is recorded as done even when no connection was available for the mail.
        DataManager.instance.getRateUsId = 1;
        GamePlayUi.instance.rateUsPanel.SetActive(false);
    }

    public void notNow()
    {
        GamePlayUi.instance.rateUsPanel.SetActive(false);
    }

    void Mail()
    {
        Application.OpenURL("mailto:support@games.example?subject=Feedback&body=");
        Debug.Log("success");
    }
}
