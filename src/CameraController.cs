/*
 * Keeps the camera at a fixed offset from the player in LateUpdate, stops following once the
 * player dies or the level completes, and widens the field of view on level completion. A death
 * shakes the camera once, and GameManager's shakeFlag keeps the shake from repeating on later
 * frames. Start measures the offset once, from the positions the camera and player already hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour {

    internal GameObject player;
    public Vector3 offset;
    Camera cam;
    bool isGameOver = false;
    bool isLevelComplete = false;
    public float animationDuration = 1.0f;
    private float transition = 0.0f;
    private float gOverTransition = 0.0f;
    Vector3 endOffset;
    Vector3 startPos;
    Vector3 endPos;
    private float startTransition;
    private bool startFlag;
    private float xRot;
    private float endYPos;
    private bool behindFlag;
    Transform offsetTransform;

    void Start()
    {
        player = GameManager.instance.Player;
        offset = transform.position - player.transform.position;
        cam = GetComponentInChildren<Camera>();
        startPos = transform.position;
        endPos = new Vector3(0f, 17.6f, -19.5f);
    }

    void Update()
    {

        if (GameManager.instance.isLevelComplete)
        {

            // Adds 15 degrees per second until the view reaches 65; at 60 fps that is 0.25 degrees
            // a frame, and the last step can pass 65 slightly.
            if (cam.fieldOfView < 65)
            {
                cam.fieldOfView += Time.deltaTime * 15;
            }
        }
    }

    void gameOver()
    {
        // The first phase lasts animationDuration seconds, 1 by default, moving up and forward;
        // the second pulls back and, advancing at half a unit per second, lasts 2 seconds.
        if (gOverTransition < 1)
        {

            transform.Translate(transform.up * Time.deltaTime * 30);
            transform.Translate(transform.forward * Time.deltaTime * 100);
            gOverTransition += Time.deltaTime * 1 / animationDuration;
        }
        else if (gOverTransition < 2 && gOverTransition >= 1)
        {
            transform.Translate(-transform.forward * Time.deltaTime * 100);
            gOverTransition += Time.deltaTime * 1 / 2;
        }
    }

    IEnumerator shakeCall(float time)
    {
        yield return new WaitForSeconds(time);
        EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, 1f);
    }

    void LateUpdate()
    {
        if (GameManager.instance.isPlayerDead && !GameManager.instance.shakeFlag)
        {

            EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .5f, 1f);
            GameManager.instance.shakeFlag = true;
        }
        else if (GameManager.instance.isPlayerDead && !GameManager.instance.isBetScene)
        {
            // After the shake, a dead player outside the bet scene freezes the camera where it is;
            // in the bet scene it keeps following unless the level is complete.
            return;

        }
        else if(GameManager.instance.isLevelComplete)
        {

        }
        else
        {
            transform.position = player.transform.position + offset;
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        }
    }

    public void SetTarget(GameObject gm)
    {
        offset = transform.position - player.transform.position;
    }

    void LevelComplete()
    {
        isLevelComplete = true;
    }

    void LevelFail()
    {
        isGameOver = true;
    }
}
