using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Loops the image colour from white to its editor colour and back, with each half taking animTime
/// seconds.
/// </summary>
public class feverColorTransitionImg : MonoBehaviour
{
    Image img;
    float transition = 0;
    Color transitionColor;
    public float animTime = 0.1f;
    // Start is called before the first frame update
    void Awake()
    {
        img = GetComponent<Image>();
        // The colour set in the editor is read once, before any loop has changed it, and used as
        // the lerp end.
        transitionColor = img.color;
    }

    // Update is called once per frame
    void Update()
    {
        if(transition < 1)
        {
            colorChangeToYellow(transition);
            transition += Time.deltaTime * 1/animTime;
        }
        else if(transition >= 1 && transition < 2)
        {
            colorChangeToWhite(transition - 1);
            transition += Time.deltaTime * 1/animTime;
        }else if( transition >= 2)
        {
            transition = 0;
        }
    }
    void colorChangeToYellow(float t)
    {
        img.color = Color.Lerp(Color.white, transitionColor, t);
    }

    void colorChangeToWhite(float t)
    {
        img.color = Color.Lerp(transitionColor, Color.white,t);
    }
}
