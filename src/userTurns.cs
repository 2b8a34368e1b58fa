using UnityEngine;

public class userTurns : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
}
