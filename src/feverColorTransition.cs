using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Text version of the colour loop: it goes from white to the text's editor colour and back, each
/// half taking animTime seconds.
/// </summary>
public class feverColorTransition : MonoBehaviour
{
    Text text;
    float transition = 0;
    Color orange;
    public float animTime = 0.1f;
    // Start is called before the first frame update
    void Awake()
    {
        text = GetComponent<Text>();
        // The editor colour is read once, before any loop has changed it, and used as the lerp end.
        orange = text.color;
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
        text.color = Color.Lerp(Color.white, orange, t);
    }

    void colorChangeToWhite(float t)
    {
        text.color = Color.Lerp(orange, Color.white,t);
    }
}
