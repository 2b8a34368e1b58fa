/*
 * Holds one bet button's values: betButtonPressed reads betCoins as the stake and totalPlayers as
 * the try count.
 */
using UnityEngine;

public class setBet : MonoBehaviour
{
    public int betCoins;
    public int totalPlayers;
}
