// The menu's panels and what the scenes do alongside.
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Evaluated on every access, so it reads whichever DataManager instance is current after each
    /// ToMenu or Relaunch, not one captured earlier.
    /// </summary>
    static DataManager Data => DataManager.instance;

    [Fact]
    public void SettingsTogglesShowOverlaysAndStoreStatus()
    {
        Game.ToMenu();
        Game.Click("Canvas", "SettingsPressed");
        Assert.False(Game.Shown("SoundOnGrey"));
        Assert.False(Game.Shown("VibrationOnGrey"));
        // Both toggles are switched off here; the stored statuses are expected to drop to 0.
        Game.Click("SettingsScreen", "SoundDeactivePressed");
        Game.Click("SettingsScreen", "VibrationDeactivePressed");
        Assert.True(Game.Shown("SoundOffWhite"));
        Assert.Equal(0, Data.getSoundStatus);
        Assert.Equal(0, Data.getVibrationStatus);
        Game.Click("Canvas", "SettingsBackPressed");
        // Closing and reopening the panel checks that the overlays are rebuilt from the stored
        // statuses rather than left over from the previous opening.
        Game.Click("Canvas", "SettingsPressed");
        Assert.True(Game.Shown("SoundOnGrey"));
        Assert.True(Game.Shown("VibrationOffWhite"));
        Game.Click("SettingsScreen", "VibrationActivePressed");
        Assert.False(Game.Shown("VibrationOnGrey"));
        Assert.Equal(1, Data.getVibrationStatus);
    }

    [Fact]
    public void CharactersAreBoughtWithCoinsSelectedAndUnlockedByDaysPlayed()
    {
        Game.ToMenu();
        // Coins and an app close time three days back are written after the first start; Relaunch
        // then makes the game read them, and the three days show up as "3" in the Day counter
        // below.
        PlayerPrefs.SetInt("Coins", 300);
        PlayerPrefs.SetString("appCloseTime", DateTime.Now.AddDays(-3).Ticks.ToString());
        Game.Relaunch();
        Game.Click("Canvas", "CharSelectionPressed");
        Assert.Equal("300", Game.Text("CharCoins"));
        unlockSystem char2 = GameObject.Find("Char2").GetComponent<unlockSystem>();
        Assert.Equal("200", char2.priceText.text);
        // Char3 is refused with 300 coins: the press only prints the message, and the balance must
        // stay 300.
        Assert.Contains("price not enough", Game.Output(() => Game.Click("Char3", "lockedPressed")));
        Assert.Equal(300, Data.Coins);
        // Char2 costs 200, so 300 - 200 leaves 100, and its key "2" is stored as 1.
        Game.Click("Char2", "lockedPressed");
        Assert.Equal(100, Data.Coins);
        Assert.Equal("100", Game.Text("CharCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("2"));
        Assert.False(char2.lockedBtn.activeSelf);
        // Char5 is reached by days since appCloseTime rather than by coins: three days are
        // expected to have set key "5" and hidden its retention bar.
        Assert.Equal(1, PlayerPrefs.GetInt("5"));
        Assert.False(GameObject.Find("Char5").GetComponent<charSelectionRetention>().retentionBar.activeSelf);
        Assert.Equal("3", Game.Text("Day"));
        Assert.Equal("/5", Game.Text("Days"));
        // The third argument is the rider index: Char2 passes "1", which shows Rider1 and hides
        // Rider0.
        Game.Click("Char2", "SelectBtn", "1");
        Assert.Equal(1, Data.playerId);
        Assert.True(Game.Shown("Rider1"));
        Assert.False(Game.Shown("Rider0"));
        Assert.True(Game.Shown("MainMenu"));
    }

    [Fact]
    public void RatePanelOpensStorePageAboveTwoStarsMailOtherwiseAndNotAgain()
    {
        Game.ToMenu();
        Game.Click("Canvas", "rateUs");
        // notNow closes the panel without recording anything, so the rate id stays 0.
        Game.Click("RateUsPanel", "notNow");
        Assert.False(Game.Shown("RateUsPanel"));
        Assert.Equal(0, Data.getRateUsId);
        Game.Click("Canvas", "rateUs");
        // Two stars send the submit to a mailto link and still set the rate id to 1.
        Game.Click("RateUsPanel", "starPressed", "2");
        Assert.Contains("OpenURL: mailto:", Game.Output(() => Game.Click("RateUsPanel", "SubmitPressed")));
        Assert.Equal(1, Data.getRateUsId);
        Game.Click("Canvas", "rateUs");
        Game.Click("RateUsPanel", "starPressed", "4");
        // Star colours are compared with the Orange and Grey reference images rather than literal
        // colours: four stars colour Star4 and leave Star5 grey.
        Assert.Equal(GameObject.Find("Orange").GetComponent<UnityEngine.UI.Image>().color, GameObject.Find("Star4").GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(GameObject.Find("Grey").GetComponent<UnityEngine.UI.Image>().color, GameObject.Find("Star5").GetComponent<UnityEngine.UI.Image>().color);
        // Above two stars the submit opens the store page and closes the panel.
        string output = Game.Output(() => Game.Click("RateUsPanel", "SubmitPressed"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.jousting", output);
        Assert.False(Game.Shown("RateUsPanel"));
    }

    [Fact]
    public void BonusVideoPaysHundredCoins()
    {
        Game.ToMenu();
        Game.Click("Canvas", "rewardCoins");
        Game.Click("BonusVideoButton", "ShowRewardedVideo");
        // The reward is expected about a second after the video; 1.1 s of frames leaves a margin,
        // and the cleared PlayerPrefs start the balance at 0, so the total is exactly 100.
        Game.Wait(1.1f);
        Assert.Equal(100, Data.Coins);
        Assert.Equal("100", Game.Text("MenuCoins"));
    }

    [Fact]
    public void DailyRewardTimerPrintsTimeLeftOfTheDay()
    {
        Game.Start();
        // LastRewardTime is set 10 hours back before loading ends, so the timer printed during
        // loading reads 24 - 10 = 14 hours left; the pattern also takes 13:59:5x for wall-clock
        // seconds passing meanwhile.
        PlayerPrefs.SetString("LastRewardTime", DateTime.Now.AddHours(-10).ToString("O"));
        string output = Game.Output(() => Game.Wait(9.5f));
        Assert.Matches(@"(13:59:5\d|14:00:00)", output);
    }

    [Fact]
    public void AnalyticsSendLevelCompletedBestScoreAndFailed()
    {
        Game.ToMenu(("levelNo", 5), ("HighScore", 12));
        // EndLevel and failLevel are invoked on the Analytics object directly; the saved level 5
        // and high score 12 must appear in the printed progression events.
        string output = Game.Output(() => { Game.Click("Analytics", "EndLevel"); Game.Click("Analytics", "failLevel"); });
        Assert.Contains("[GameAnalytics] progression Complete: Level Completed 5", output);
        Assert.Contains("[GameAnalytics] progression Complete: Best Score 12", output);
        Assert.Contains("[GameAnalytics] progression Complete: Level Failed 5", output);
    }

    [Fact]
    public void CameraFollowsShakesOnDeathAndWidensAfterLevelComplete()
    {
        // GraphTut 4 marks the tutorial as finished, so no stop pauses the run, and with no tap
        // the rider is unseated.
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4));
        Transform rig = GameObject.Find("CameraRig").transform, rider = GameManager.instance.Player.transform;
        Game.Click("Canvas", "tapToPlay");
        Game.Wait(1f);
        // The rig trails the rider by 30 units on z, compared to one decimal place.
        Assert.Equal(-30, rig.position.z - rider.position.z, 1);
        Game.Until(() => GameManager.instance.isPlayerDead);
        Game.Wait(0.2f);
        // After death the main camera's local offset is non-zero, and the rig stops following: its
        // z is unchanged a second later.
        Assert.NotEqual(Vector3.zero, GameObject.Find("Main Camera").transform.localPosition);
        float z = rig.position.z;
        Game.Wait(1f);
        Assert.Equal(z, rig.position.z);
        // ToMenu clears PlayerPrefs first, so this run is level 1 with a single enemy, and one hit
        // reaches the finish.
        Game.ToMenu(("GraphTut", 4), ("MaxEnenmies", 1));
        Game.Click("Canvas", "tapToPlay");
        Game.Hit();
        Game.Until(() => GameManager.instance.isLevelComplete);
        Game.Wait(3f);
        Assert.InRange(Camera.main.fieldOfView, 65, 66);
    }

    [Fact]
    public void SceneryBodiesAndSkyArePickedByLevelAndByTheDuelsDraw()
    {
        // Level 8 picks the second environment and sky; the first enemy has exactly one active
        // body overall and one among the Env2 bodies.
        Game.ToMenu(("levelNo", 8));
        Assert.True(Game.Shown("Env2"));
        Assert.False(Game.Shown("Env1"));
        Assert.Equal("Sky2", RenderSettings.skybox.name);
        Game.Click("Canvas", "tapToPlay");
        Game.Wait(0.1f);
        bodyAssignning bodies = oneSideHurdleSpawner.instance.enemies[0].GetComponentInChildren<bodyAssignning>();
        Assert.Single(bodies.All_bodys, b => b.activeSelf);
        Assert.Single(bodies.Env_2bodys, b => b.activeSelf);
        // Level 6 shows Env6 yet keeps the first sky.
        Game.ToMenu(("levelNo", 6));
        Assert.True(Game.Shown("Env6"));
        Assert.Equal("Sky1", RenderSettings.skybox.name);
        Game.ToDuel();
        Game.Wait(3.5f);
        GameManager gm = GameManager.instance;
        // In a duel the environment and NPC body come from a draw, so the drawn indices are read
        // back; envNo is zero-based, hence the +1.
        Assert.True(Game.Shown("Env" + (gm.envNo + 1)));
        Assert.True(gm.betCurrentNpc.GetComponentInChildren<bodyAssignning>().All_bodys[gm.npcNo].activeSelf);
    }

    [Fact]
    public void CoinSpritesFlyToTheCounterThenHide()
    {
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4));
        Game.Click("Canvas", "tapToPlay");
        // One hit on level 3 starts the coin sprites; they must be gone within 6 s, and the
        // balance must be 10, the pay for one unseated enemy.
        Game.Hit();
        Assert.True(Game.Shown("CoinsFlight"));
        Game.Until(() => !Game.Shown("CoinsFlight"), 6);
        Assert.Equal(10, Data.Coins);
    }
}
