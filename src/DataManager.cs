/*
 * Persists game progress, difficulty tuning, settings, profile and guest data in Unity PlayerPrefs
 * through one shared component. Each property reads or writes its own PlayerPrefs key on every
 * access and caches nothing, so a value set in one scene is what any later read sees. Awake
 * publishes the static instance and then seeds defaults through setConsistentData when the store
 * is fresh or was wiped. GameOver, LevelComplete and the unlock flow read and update these values
 * through DataManager.instance, so they rely on that instance being set.
 */
using System;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first DataManager to wake; a later DataManager leaves it unchanged.
    /// </summary>
    public static DataManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Seeding runs for every DataManager that wakes, not just the stored one; since all
        // properties share the global PlayerPrefs store, it makes no difference which object
        // performs the writes.
        setConsistentData();
    }

    /// <summary>
    /// Each int property returns 0 for a key that was never written, which is PlayerPrefs.GetInt's
    /// default; setConsistentData relies on this for the level number. A compound update such as
    /// getLevelNo++ reads the key and then writes it back, so a stored 4 becomes 5.
    /// </summary>
    public int getLevelNo
    {
        get { return PlayerPrefs.GetInt("levelNo"); }
        set { PlayerPrefs.SetInt("levelNo", value); }
    }
    public int getMaxEnenmies
    {
        // The key is spelled "MaxEnenmies" and every read and write must use that exact spelling;
        // a differently spelled key would read back as 0.
        get { return PlayerPrefs.GetInt("MaxEnenmies"); }
        set { PlayerPrefs.SetInt("MaxEnenmies", value); }
    }
    public int getHighScore
    {
        get { return PlayerPrefs.GetInt("HighScore"); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }
    public int getPrevScore
    {
        get { return PlayerPrefs.GetInt("Score"); }
        set { PlayerPrefs.SetInt("Score", value); }
    }
    //  To check if the level got complete or not
    public int getIsLevelCompLoad
    {
        // LevelComplete.saveVal stores 1 here after a level is completed, and GameOver.retry
        // stores 0 before reloading the scene.
        get { return PlayerPrefs.GetInt("IsLevelComplete"); }
        set { PlayerPrefs.SetInt("IsLevelComplete", value); }
    }
    public int getPlayerSpeed
    {
        // Starts at 30 from setConsistentData. Each completed level adds 2 while the speed is
        // below 120, and from the second failure onward each game over subtracts 1 while it is
        // above 36.
        get { return PlayerPrefs.GetInt("Speed"); }
        set { PlayerPrefs.SetInt("Speed", value); }
    }

    //Space Between the Enemies
    public int getHurdleDistance
    {
        // Seeded to 200 by setConsistentData.
        get { return PlayerPrefs.GetInt("hurdleDistance"); }
        set { PlayerPrefs.SetInt("hurdleDistance", value); }
    }




    public int getNpcSpeed
    {
        get { return PlayerPrefs.GetInt("NpcSpeed"); }
        set { PlayerPrefs.SetInt("NpcSpeed", value); }
    }

    public int getGraphTut
    {
        get { return PlayerPrefs.GetInt("GraphTut"); }
        set { PlayerPrefs.SetInt("GraphTut", value); }
    }
    public int getFailCounter
    {
        // Grows by one with each game over and is reset to 0 when a level is completed.
        get { return PlayerPrefs.GetInt("FailCount"); }
        set { PlayerPrefs.SetInt("FailCount", value); }
    }

    public int getFailCounterSpeed
    {
        // Grows with each game over; GameOver starts lowering speeds once it reaches 2, and level
        // completion resets it to 0.
        get { return PlayerPrefs.GetInt("FailCountSpeed"); }
        set { PlayerPrefs.SetInt("FailCountSpeed", value); }
    }


    //Used For the Money Manager

    public int Coins
    {
        // Coin balance that a purchase checks against the price and then reduces before it marks
        // the item as unlocked.
        get { return PlayerPrefs.GetInt("Coins"); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }
    //Player is Assignged by its ID
    public int playerId
    {
        get { return PlayerPrefs.GetInt("playerId"); }
        set { PlayerPrefs.SetInt("playerId", value); }
    }


    public int getSoundStatus
    {
        get { return PlayerPrefs.GetInt("Sound"); }
        set { PlayerPrefs.SetInt("Sound", value); }
    }
    public int getVibrationStatus
    {
        get { return PlayerPrefs.GetInt("Vibration"); }
        set { PlayerPrefs.SetInt("Vibration", value); }
    }




    public int getRateUsId
    {
        get { return PlayerPrefs.GetInt("RATE"); }
        set { PlayerPrefs.SetInt("RATE", value); }
    }
    public int getLastRateShow
    {
        get { return PlayerPrefs.GetInt("LastRate"); }
        set { PlayerPrefs.SetInt("LastRate", value); }
    }

    public string getUserFbID
    {
        // Unlike the other string properties, getUserFbID and getUserName pass an explicit
        // fallback, so they return "playerID" or "playerName" until a value has been stored.
        get { return PlayerPrefs.GetString("User_FB_ID", "playerID"); }
        set { PlayerPrefs.SetString("User_FB_ID", value); }
    }

    public string getUserName
    {
        get { return PlayerPrefs.GetString("UserName", "playerName"); }
        set { PlayerPrefs.SetString("UserName", value); }
    }
    public string getUserProfilePic
    {
        get { return PlayerPrefs.GetString("UserPicString"); }
        set { PlayerPrefs.SetString("UserPicString", value); }
    }

    public string getOppoProfilePic
    {
        get { return PlayerPrefs.GetString("OppoPicString"); }
        set { PlayerPrefs.SetString("OppoPicString", value); }
    }
    public string getOppoName
    {
        get { return PlayerPrefs.GetString("oppName"); }
        set { PlayerPrefs.SetString("oppName", value); }
    }

    public int getPermission
    {
        get { return PlayerPrefs.GetInt("Permission"); }
        set { PlayerPrefs.SetInt("Permission", value); }
    }

    public int isDataEntered
    {
        get { return PlayerPrefs.GetInt("Entered"); }
        set { PlayerPrefs.SetInt("Entered", value); }
    }
    public int firstTimeDelay
    {
        get { return PlayerPrefs.GetInt("delay"); }
        set { PlayerPrefs.SetInt("delay", value); }
    }
    public int isBetScene
    {
        get { return PlayerPrefs.GetInt("BetScene"); }
        set { PlayerPrefs.SetInt("BetScene", value); }
    }
    public int envNo
    {
        get { return PlayerPrefs.GetInt("envNo"); }
        set { PlayerPrefs.SetInt("envNo", value); }
    }
    public int betTries
    {
        get { return PlayerPrefs.GetInt("betTries"); }
        set { PlayerPrefs.SetInt("betTries", value); }
    }
    public int currentBetCoins
    {
        get { return PlayerPrefs.GetInt("betCoins"); }
        set { PlayerPrefs.SetInt("betCoins", value); }
    }

    public int currentRating
    {
        get { return PlayerPrefs.GetInt("currentRating"); }
        set { PlayerPrefs.SetInt("currentRating", value); }
    }
    public int maxCurrentRating
    {
        get { return PlayerPrefs.GetInt("maxCurrentRating"); }
        set { PlayerPrefs.SetInt("maxCurrentRating", value); }
    }

    /// <summary>
    /// Seeded to 1 by setConsistentData, and maxCurrentRating to 50; currentRating is not seeded
    /// and reads 0 until it is written.
    /// </summary>
    public int rankNo
    {
        get { return PlayerPrefs.GetInt("rankNo"); }
        set { PlayerPrefs.SetInt("rankNo", value); }
    }

    public int totalWinCoins
    {
        get { return PlayerPrefs.GetInt("totalWinCoins"); }
        set { PlayerPrefs.SetInt("totalWinCoins", value); }
    }

    public int gamesWon
    {
        get { return PlayerPrefs.GetInt("gamesWon"); }
        set { PlayerPrefs.SetInt("gamesWon", value); }
    }

    public int totalGames
    {
        get { return PlayerPrefs.GetInt("totalGames"); }
        set { PlayerPrefs.SetInt("totalGames", value); }
    }

    public int currentWinStreak
    {
        get { return PlayerPrefs.GetInt("currentWinStreak"); }
        set { PlayerPrefs.SetInt("currentWinStreak", value); }
    }
    public int bestWinStreak
    {
        get { return PlayerPrefs.GetInt("bestWinStreak"); }
        set { PlayerPrefs.SetInt("bestWinStreak", value); }
    }
    public int isLastGameWon
    {
        get { return PlayerPrefs.GetInt("isLast"); }
        set { PlayerPrefs.SetInt("isLast", value); }
    }
    public int isDataAvailble
    {
        get { return PlayerPrefs.GetInt("isData"); }
        set { PlayerPrefs.SetInt("isData", value); }
    }




    //guest
    public string guest1Name
    {
        // Each of the six guest slots has separate name and picture keys; setConsistentData seeds
        // names for the first four slots only.
        get { return PlayerPrefs.GetString("guest1Name"); }
        set { PlayerPrefs.SetString("guest1Name", value); }
    }
    public string guest1Pic
    {
        get { return PlayerPrefs.GetString("guest1Pic"); }
        set { PlayerPrefs.SetString("guest1Pic", value); }
    }
    public string guest2Name
    {
        get { return PlayerPrefs.GetString("guest2Name"); }
        set { PlayerPrefs.SetString("guest2Name", value); }
    }
    public string guest2Pic
    {
        get { return PlayerPrefs.GetString("guest2Pic"); }
        set { PlayerPrefs.SetString("guest2Pic", value); }
    }
    public string guest3Name
    {
        get { return PlayerPrefs.GetString("guest3Name"); }
        set { PlayerPrefs.SetString("guest3Name", value); }
    }
    public string guest3Pic
    {
        get { return PlayerPrefs.GetString("guest3Pic"); }
        set { PlayerPrefs.SetString("guest3Pic", value); }
    }

    public string guest4Name
    {
        get { return PlayerPrefs.GetString("guest4Name"); }
        set { PlayerPrefs.SetString("guest4Name", value); }
    }
    public string guest4Pic
    {
        get { return PlayerPrefs.GetString("guest4Pic"); }
        set { PlayerPrefs.SetString("guest4Pic", value); }
    }
    public string guest5Name
    {
        get { return PlayerPrefs.GetString("guest5Name"); }
        set { PlayerPrefs.SetString("guest5Name", value); }
    }
    public string guest5Pic
    {
        get { return PlayerPrefs.GetString("guest5Pic"); }
        set { PlayerPrefs.SetString("guest5Pic", value); }
    }
    public string guest6Name
    {
        get { return PlayerPrefs.GetString("guest6Name"); }
        set { PlayerPrefs.SetString("guest6Name", value); }
    }
    public string guest6Pic
    {
        get { return PlayerPrefs.GetString("guest6Pic"); }
        set { PlayerPrefs.SetString("guest6Pic", value); }
    }
    public int isGuest
    {
        get { return PlayerPrefs.GetInt("isGuest"); }
        set { PlayerPrefs.SetInt("isGuest", value); }
    }
    /// <summary>
    /// This is for resetting to normal if the PlayerPref resets the data after an update
    /// </summary>
    public void setConsistentData()
    {
        // In these files the level number is only ever set to 1 or incremented, so 0 means the key
        // is missing. This block therefore runs on a fresh or wiped store and leaves existing
        // progress alone.
        if (getLevelNo == 0)
        {
            // Writing through instance and writing through this object store the same global keys.
            instance.getLevelNo = 1;
            getMaxEnenmies = 3;
            getPlayerSpeed = 30;
            getHurdleDistance = 200;
            getNpcSpeed = 30;
            instance.getGraphTut = 0;
            PlayerPrefs.SetInt("1", 1);
            getVibrationStatus = 1;
            getSoundStatus = 1;
            getRateUsId = 0;
            isBetScene = 0;
            maxCurrentRating = 50;
            rankNo = 1;
            isDataAvailble = 0;
            // Saves the current time as DateTime ticks in string form, because ticks are a 64-bit
            // value and PlayerPrefs offers no 64-bit integer setter.
            PlayerPrefs.SetString("appCloseTime", DateTime.Now.Ticks.ToString());
            // Fixed names go only into guest slots 1 to 4; slots 5 and 6 and all guest pictures
            // stay unset.
            guest1Name = "Guest_1548";
            guest2Name = "Guest_6517";
            guest3Name = "Guest_3521";
            guest4Name = "Guest_4587";

        }

    }


}
