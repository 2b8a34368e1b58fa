using UnityEngine;

/// <summary>
/// Holds the characters array set in the inspector; Start and Update are empty.
/// </summary>
public class characterModelSelection : MonoBehaviour
{
    public GameObject[] characters;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
