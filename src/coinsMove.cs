/*
 * Animates a coin from a start point to a destination icon, pulses the icon, plays a sound, then
 * returns the coin to its start. A static delay staggers coins launched together, and a static
 * count shared by all coins fires the end event once more than ten have landed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class coinsMove : MonoBehaviour
{

    public GameObject destination;
    public int add;
    private Vector3 randomDirection;
    public SpriteRenderer coindestination;
    public float time = 0.2f;
    private float radius = 2f;
    private Vector3[] path = new Vector3[2];

    public AudioSource CoinSound;
    public static float delay;
    public int total = 50;
    public int st;
    public int final;

    static private bool check;

    public Transform position;
    public bool isLastCoin;
    public GameObject parent;

    public UnityEvent end;

    void OnEnable()
    {
        gameObject.transform.DOScale(new Vector3(0, 0, 0), 0);
        gameObject.transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.7f).SetEase(Ease.OutBounce);
        check = false;
        delay = 0.1f;

        // OnEnable resets the shared delay before the launch runs, so coins enabled in the same
        // frame launch at 0.1, 0.2, 0.3 seconds and so on.
        Invoke("coinanimation", 0.01f);


        GetComponent<SpriteRenderer>().enabled = true;
    }

    public void coinanimation()
    {

        float x = GetComponent<Transform>().position.x;
        float y = GetComponent<Transform>().position.y;


        randomDirection = new Vector3(Random.Range(x - radius, x + radius), Random.Range(y - radius, y + radius));

        path[0] = position.position;
        path[1] = destination.transform.position;

        // The two-point path runs from the start transform to the destination in 1 + time seconds,
        // 1.2 by default.
        transform.DOPath(path, 1f + time, PathType.CatmullRom, PathMode.Sidescroller2D, resolution: 10).SetEase(Ease.InQuad).OnComplete(Animation).SetDelay(delay);

        delay += 0.1f;
    }

    void GoToDestination()
    {
        // A direct move in 0.1 + time seconds, 0.3 by default.
        gameObject.transform.DOMove(destination.transform.position, 0.1f + time).SetEase(Ease.InCirc).OnComplete(Animation);
    }

    void Animation()
    {
        GetComponent<SpriteRenderer>().enabled = false;

        // The icon's short pulse ends in destroy, which returns the coin to its start.
        coindestination.transform.DOShakeScale(0.01f, 1f, 10, 90, true).OnComplete(destroy);
        check = true;

        CoinSound.Play();
    }

    IEnumerator latelevelcomplete(float time)
    {     
        yield return new WaitForSeconds(time);
    }

    void destroy()
    {
        // Once the pulse ends, this coin counts once and queues one endcoins check.
        coindestination.transform.DOScale(new Vector3(0.25f, 0.25f, 0.25f), 0.1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            transform.position = position.position;
            count++;
            Invoke("endcoins", 1f);

            if (isLastCoin)
            {
                parent.SetActive(false);
            }
        });
    }

    static int count=0;

    void endcoins()
    {
        // end fires only after more than 10 coins have landed, then the count resets for the next
        // batch.
        if (count > 10)
        {
            count = 0;
            end.Invoke();
        }
    }

}
