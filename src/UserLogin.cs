/*
 * Stores a login endpoint address and database connection strings as fields; Start does nothing.
 */
using UnityEngine;
using System.Security.Cryptography;

public class UserLogin : MonoBehaviour {

    private string url = "http://games.example/userLogin.php";

    public string Host;
    public string User;
    public string Password;
    public string Database;
 
    void Start ()
    {
    }

}
