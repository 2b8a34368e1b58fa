using UnityEngine;
using UnityEngine.SceneManagement;

public class GateCollider : MonoBehaviour
{
    /// <summary>
    /// The gate only completes the level for the Player tag, and never after the player has died,
    /// so a dead body sliding through cannot win.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        //if The Player Hits the Level Complete Gate
        if (other.gameObject.CompareTag("Player"))
        {
            if (!GameManager.instance.isPlayerDead)
            {
                //Level Complete Goes ON
                GameManager.instance.isLevelComplete = true;
                GamePlayUi.instance.levelComplete();
            }
        }
    }




}
