// Stand-in for the publisher's analytics SDK (Sablo): each event is printed.
using UnityEngine;

public class SabloSdk
{
    static SabloSdk instance;

    public static SabloSdk Instance
    {
        get
        {
            if (instance == null) instance = new SabloSdk();
            return instance;
        }
    }

    public void Log3VS3_Enter() { Log("3VS3_Enter"); }
    public void Log3VS3_Won() { Log("3VS3_Won"); }
    public void Log3VS3_Lost() { Log("3VS3_Lost"); }
    public void Log5VS5_Enter() { Log("5VS5_Enter"); }
    public void Log5VS5_Won() { Log("5VS5_Won"); }
    public void Log5VS5_Lost() { Log("5VS5_Lost"); }
    public void Log7VS7_Enter() { Log("7VS7_Enter"); }
    public void Log7VS7_Won() { Log("7VS7_Won"); }
    public void Log7VS7_Lost() { Log("7VS7_Lost"); }

    static void Log(string name) { Debug.Log("[SabloSdk] event " + name); }
}
