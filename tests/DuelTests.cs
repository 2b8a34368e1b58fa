// Multiplayer from the menu's button to the duel's end, as a signed-in player.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DuelTests
{
    /// <summary>
    /// Both properties read the singleton again on every use instead of keeping one reference, so
    /// each assertion sees whatever instance is current at that moment.
    /// </summary>
    static DataManager Data => DataManager.instance;
    static GameManager Gm => GameManager.instance;

    /// <summary>A POST to the score server, as the game's requests go.</summary>
    static string Post(string page, params (string, string)[] form)
    {
        WWWForm fields = new WWWForm();
        foreach (var (k, v) in form) fields.AddField(k, v);
        // The form's fields become the POST body. The loop then blocks, checking every 10 ms,
        // until the request is done, and the response body is returned as text.
        WWW request = new WWW("https://games.example/game/mounthit/" + page, fields);
        while (!request.isDone) System.Threading.Thread.Sleep(10);
        return request.text;
    }

    /// <summary>A round the opponent wins: no tap until his lance lands.</summary>
    static void LoseRound()
    {
        // Records the opponent's score first and waits until it goes up. Because the player does
        // nothing in between, the round ends in the opponent's favour.
        int score = Gm.opponentScore;
        Game.Until(() => Gm.opponentScore > score);
    }

    [Fact]
    public void MultiplayerAsksPermissionSignsInAndOpensBetPanelOrInternetPanel()
    {
        Game.ToMenu();
        Game.Click("Canvas", "multiPlayer");
        // Declining must leave getPermission at 0 and close the panel. Agreeing on the second try
        // sets it to 1.
        Game.Click("Canvas", "declinePermission");
        Assert.False(Game.Shown("PermissionPanel"));
        Assert.Equal(0, Data.getPermission);
        Game.Click("Canvas", "multiPlayer");
        Game.Click("Canvas", "agreePermission");
        Assert.Equal(1, Data.getPermission);
        // The bet panel opens only after a short wait, not in the same step as agreeing, so the
        // 0.1 s wait is part of what is tested.
        Assert.False(Game.Shown("BetPanel"));
        Game.Wait(0.1f);
        Assert.True(Game.Shown("BetPanel"));
        Game.Click("Canvas", "goToMainMenu");
        // With no internet, the same button shows InternetPanel instead of the bet panel.
        EngineHost.SetInternetReachable(false);
        Game.Click("Canvas", "multiPlayer");
        Assert.True(Game.Shown("InternetPanel"));
        Assert.False(Game.Shown("BetPanel"));
    }

    [Fact]
    public void FirstEntryStoresProfileGivesBonusAndSendsUserToScoreServer()
    {
        Game.ToMenu();
        Game.Click("Canvas", "multiPlayer");
        // The captured output from agreeing and signing in must not mention any exception.
        Assert.DoesNotContain("Exception", Game.Output(() => { Game.Click("Canvas", "agreePermission"); Game.Wait(1.4f); }));
        Assert.False(Game.Shown("LoginBonus"));
        Game.Wait(0.2f);
        Game.Click("BetPanel", "Accept");
        // After the bonus is accepted, both the stored coins and the menu label read 500.
        Assert.Equal(500, Data.Coins);
        Assert.Equal("500", Game.Text("MenuCoins"));
        Assert.False(Game.Shown("LoginBonus"));
        Assert.Equal("Robin Fairfield", Data.getUserName);
        Assert.Equal("10472938", Data.getUserFbID);
        Assert.NotEmpty(Data.getUserProfilePic);
        Game.Wait(3f);
        Assert.Equal("Robin Fairfield", Game.Text("UserName"));
        Assert.Equal("10472938", Game.Text("UserId"));
        Game.Wait(0.5f);
        // Asking the score server for user id 1 must give back the stored name and picture, each
        // followed by a semicolon. This shows that the first entry sent the user to the server.
        Assert.Contains("Robin Fairfield;" + Data.getUserProfilePic + ";", Post("userSelect.php", ("addId", "1")));
        Game.Click("Canvas", "goToMainMenu");
        // On a second entry the UserData panel appears and the output includes data_Length. Coins
        // stay at 500, so no second bonus is paid.
        string output = Game.Output(() => { Game.Click("Canvas", "multiPlayer"); Game.Wait(0.5f); });
        Assert.True(Game.Shown("UserData"));
        Assert.Contains("data_Length", output);
        Assert.Equal(500, Data.Coins);
    }

    [Fact]
    public void StakeNeedsTheCoinsThenStoresStakeAndLivesAndOpensMatchPanel()
    {
        Game.ToMenu();
        Game.Click("Canvas", "multiPlayer");
        Game.Click("Canvas", "agreePermission");
        Game.Wait(0.1f);
        // With 0 coins the Bet3 stake is refused: NotEnoughCoins shows and currentBetCoins stays
        // 0.
        Game.Click("BetPanel", "betButtonPressed", "Bet3");
        Assert.True(Game.Shown("NotEnoughCoins"));
        Assert.Equal(0, Data.currentBetCoins);
        Game.Wait(1.5f);
        Game.Click("BetPanel", "Accept");
        // With 500 coins, Bet5 stores a stake of 250 and 5 tries, and the match panel follows
        // after a delay.
        Game.Click("BetPanel", "betButtonPressed", "Bet5");
        Assert.Equal(250, Data.currentBetCoins);
        Assert.Equal(5, Data.betTries);
        Game.Wait(0.8f);
        Assert.True(Game.Shown("MatchPanel"));
    }

    [Fact]
    public void MatchmakingPicksAFriendFromTheServersNamePicturePairsAndTakesTheStake()
    {
        // The two pictures are encoded from textures of different sizes, 100 and 99 pixels, so
        // their Base64 strings differ. The checks below can then tell which picture belongs to
        // which name.
        string picture = Convert.ToBase64String(new Texture2D(100, 100).EncodeToPNG());
        Post("userInsert.php", ("addName", "Casey Friend"), ("addFb", picture), ("addId", "501"));
        string picture2 = Convert.ToBase64String(new Texture2D(99, 99).EncodeToPNG());
        Post("userInsert.php", ("addName", "Drew Friend"), ("addFb", picture2), ("addId", "502"));
        Game.ToMenu();
        Game.Click("Canvas", "multiPlayer");
        Game.Click("Canvas", "agreePermission");
        Game.Wait(1.6f);
        Game.Click("BetPanel", "Accept");
        Game.Wait(3f);
        Game.Click("BetPanel", "betButtonPressed", "Bet3");
        Game.Until(() => Game.Shown("OpponentName"));
        List<string> names = FB_Inic.instance.fbOpponetsNames;
        // The signed-in player's own name must not appear among the opponents.
        Assert.DoesNotContain("Robin Fairfield", names);
        Assert.Equal(picture, FB_Inic.instance.fbPicsSt[names.IndexOf("Casey Friend")]);
        Assert.Equal(picture2, FB_Inic.instance.fbPicsSt[names.IndexOf("Drew Friend")]);
        // There is one sprite for each opponent name.
        Assert.Equal(names.Count, FB_Inic.instance.fbOpponetsPicsSprites.Count);
        Assert.Contains(Data.getOppoName, names);
        Assert.Equal(Data.getOppoName, Game.Text("OpponentName"));
        Assert.Equal(0, Data.isGuest);
        Game.Wait(2.1f);
        // 500 coins less a Bet3 stake of 100 leaves 400. The pot of 200 holds both players' stakes
        // of 100, and the player's own stake display falls back to 0.
        Assert.Equal(400, Data.Coins);
        Assert.Equal("200", Game.Text("PotText"));
        Assert.Equal("0", Game.Text("UserStakeText"));
        Game.Wait(1.5f);
        Assert.Equal(1, Data.isBetScene);
        Assert.True(Game.Shown("BetUI"));
        Assert.Equal(Data.getOppoName, Game.Text("InfoOpponentName"));
    }

    [Fact]
    public void DuelCountsDownAndScoresHitsAndLostRoundsOnLifeBars()
    {
        Game.ToMenu();
        Game.ToDuel();
        Assert.Equal("2", Game.Text("ResumeText"));
        Game.Wait(1f);
        Assert.Equal("1", Game.Text("ResumeText"));
        Game.Wait(1f);
        Assert.Equal("GO", Game.Text("ResumeText"));
        // No opponent exists during the countdown. It appears about a second after GO.
        Assert.Null(Gm.betCurrentNpc);
        Game.Wait(1.1f);
        Assert.NotNull(Gm.betCurrentNpc);
        Game.WinRound();
        Assert.Equal("1", Game.Text("UserScore"));
        Assert.True(Game.Shown("PerfectText"));
        Game.Wait(0.6f);
        // One lost round of three leaves the opponent's bar at 2/3, compared to three decimal
        // places.
        Assert.Equal(0.667f, Game.Fill("OpponentLife"), 3);
        Game.Wait(0.5f);
        Assert.Equal("You Won The Round", Game.Text("RoundResult"));
        Assert.Equal("Next Round: 2", Game.Text("NextRound"));
        Assert.Equal("2", Game.Text("Round"));
        // The round counter has moved to 3 after a win and a loss.
        LoseRound();
        Assert.Equal("1", Game.Text("OpponentScore"));
        Game.Wait(1.6f);
        Assert.Equal(0.667f, Game.Fill("UserLife"), 3);
        Assert.Equal("You Lost The Round", Game.Text("RoundResult"));
        Assert.Equal("3", Game.Text("Round"));
    }

    [Fact]
    public void WonMatchPaysThePotCountsTheWinAndLogsIt()
    {
        Game.ToMenu();
        Game.ToDuel();
        // Three won rounds end the match. The output must include the analytics event for the win.
        string output = Game.Output(() => { Game.WinRound(); Game.WinRound(); Game.WinRound(); Game.Until(() => Game.Shown("GameEnd")); });
        Assert.Contains("[SabloSdk] event 3VS3_Won", output);
        Assert.True(Game.Shown("UserWinner"));
        Assert.Equal(1, Data.gamesWon);
        Assert.Equal(1, Data.totalGames);
        // Winnings, rating, last-game flag and streak are all recorded at the match end.
        Assert.Equal(100, Data.totalWinCoins);
        Assert.Equal(15, Data.currentRating);
        Assert.Equal(1, Data.isLastGameWon);
        Assert.Equal(1, Data.currentWinStreak);
        Game.Wait(2.1f);
        // Once the pot has finished counting in, coins are 400 + 200 = 600.
        Assert.Equal(600, Data.Coins);
    }

    [Fact]
    public void RematchTakesTheStakeAndStartsAgainAndLeavingGoesToMenu()
    {
        Game.ToMenu();
        Game.ToDuel();
        Game.WinRound(); Game.WinRound(); Game.WinRound();
        Game.Until(() => Game.Shown("GameEnd"));
        // Pressed twice while the pot of 200 is still counting in: the stake of 100 is taken once.
        Game.Wait(1.5f);
        Game.Click("GameEnd", "Rematch");
        Game.Click("GameEnd", "Rematch");
        Game.Wait(1.1f);
        // 1.5 + 1.1 s after the match end the pot of 200 is in, so 400 + 200 − 100 = 500. A second
        // stake would have left 400.
        Assert.Equal(500, Data.Coins);
        Game.Wait(1.5f);
        // The rematch goes through a preparation screen before the HUD returns, with the score at
        // 0 and the round at 1.
        Assert.True(Game.Shown("PrepRematch"));
        Assert.False(Game.Shown("GameEnd"));
        Game.Wait(3.1f);
        Assert.True(Game.Shown("BetHud"));
        Assert.Equal("0", Game.Text("UserScore"));
        Assert.Equal("1", Game.Text("Round"));
        Game.WinRound();
        Assert.Equal("1", Game.Text("UserScore"));
        Game.WinRound(); Game.WinRound();
        Game.Until(() => Game.Shown("GameEnd"));
        // The rematch's pot is 200 again, the same as the first match.
        Assert.Equal("200", Game.Text("PotText"));
        Game.Click("BetUI", "goToBetScene");
        Game.Wait(0.1f);
        // Leaving clears isBetScene and returns to the main menu.
        Assert.Equal(0, Data.isBetScene);
        Assert.True(Game.Shown("MainMenu"));
    }

    [Fact]
    public void DuelWaitsForTheInternetAndGoesToMenuAfterTenSecondsWithout()
    {
        Game.ToMenu();
        Game.ToDuel();
        EngineHost.SetInternetReachable(false);
        // After the 3 s countdown the duel stops at InternetPanel and no opponent is created. Once
        // the internet is back, both change within 0.1 s.
        Game.Wait(3.1f);
        Assert.True(Game.Shown("InternetPanel"));
        Assert.Null(Gm.betCurrentNpc);
        EngineHost.SetInternetReachable(true);
        Game.Wait(0.1f);
        Assert.False(Game.Shown("InternetPanel"));
        Assert.NotNull(Gm.betCurrentNpc);
        Game.Hit();
        EngineHost.SetInternetReachable(false);
        Game.Until(() => Game.Shown("InternetPanel"));
        // Without the internet the panel stays up; at 9.5 s the game is still in the duel, and by
        // 10.5 s it is back at the main menu.
        Game.Wait(9.5f);
        Assert.False(Game.Shown("MainMenu"));
        Game.Wait(1f);
        Assert.True(Game.Shown("MainMenu"));
    }

    [Fact]
    public void PlayerStatsShowRatingRankWinsWinRateAndStreaks()
    {
        Game.ToMenu();
        Game.Click("Canvas", "multiPlayer");
        Game.Click("Canvas", "agreePermission");
        Game.Wait(5f);
        // A fresh profile shows rating 0 of 50, rank 1, no games and 0%.
        Assert.Equal("0/50", Game.Text("Rating"));
        Assert.Equal("1", Game.Text("Rank"));
        Assert.Equal("0 out of 0", Game.Text("GamesWon"));
        Assert.Equal("0%", Game.Text("WinRate"));
        // Stats written straight into PlayerPrefs must appear after the panel is reopened.
        foreach (var (key, value) in new[] { ("gamesWon", 2), ("totalGames", 3), ("currentRating", 20), ("maxCurrentRating", 187),
            ("rankNo", 2), ("totalWinCoins", 350), ("currentWinStreak", 1), ("bestWinStreak", 2) })
            PlayerPrefs.SetInt(key, value);
        Game.Click("Canvas", "goToMainMenu");
        Game.Click("Canvas", "multiPlayer");
        Assert.Equal("20/187", Game.Text("Rating"));
        Assert.Equal(20, GameObject.Find("RankSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal("2", Game.Text("Rank"));
        Assert.Equal("Total Winnings: 350", Game.Text("Winnings"));
        Assert.Equal("2 out of 3", Game.Text("GamesWon"));
        // 2 of 3 games is 66.7%, shown rounded as 67%.
        Assert.Equal("67%", Game.Text("WinRate"));
        Assert.Equal("1", Game.Text("Streak"));
        Assert.Equal("2", Game.Text("BestStreak"));
        Assert.Equal("Robin Fairfield", Game.Text("UserName"));
    }

    [Fact]
    public void FacebookShareRequestInviteFriendsAndLogout()
    {
        Game.ToMenu();
        Game.Click("Canvas", "multiPlayer");
        Game.Click("Canvas", "agreePermission");
        Game.Wait(0.1f);
        string output = Game.Output(() =>
        {
            Game.Click("FB", "FacebookShare");
            Game.Click("FB", "FacebookGameRequest");
            Game.Click("FB", "FacebookInvite");
            Game.Click("FB", "GetFriendsPlayingThisGame");
            Game.Wait(0.1f);
        });
        // In this run the Facebook calls only print what they would do. The friends list text is
        // the four names joined with nothing between them.
        Assert.Contains("[Facebook] would share link http://games.example/", output);
        Assert.Contains("[Facebook] would send app request \"Mount Hit\"", output);
        Assert.Contains("[Facebook] would send app invite for https://play.google.com/", output);
        Assert.Equal("Alex MorganSam CarterJamie LaneTaylor Brooks", Game.Text("FriendsText"));
        Game.Click("FB", "FacebookLogout");
        // Logging out must leave the Facebook session signed out.
        Assert.False(Facebook.Unity.FB.IsLoggedIn);
    }
}
