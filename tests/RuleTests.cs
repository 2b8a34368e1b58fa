// The rules the jobs rest on, each reached through the game's flow with the values that test its edges.
using System;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Properties, so each access reads the singleton of the scene currently loaded.
    /// </summary>
    static DataManager Data => DataManager.instance;
    static GameManager Gm => GameManager.instance;

    [Fact]
    public void SpeedTierSetsEnemySpacingAndAttackDistance()
    {
        // speed, spacing the tier writes (200 is the scene's own below 30), enemy attack distance
        foreach (var (speed, spacing, attack) in new[] { (15, 200, 50), (25, 200, 60), (45, 210, 70), (85, 250, 90), (86, 250, 100), (119, 280, 100), (120, 310, 100), (200, 390, 100) })
        {
            // Each case relaunches from cleared PlayerPrefs, so only the saved speed differs
            // between cases.
            Game.ToMenu(("levelNo", 3), ("GraphTut", 4), ("Speed", speed));
            Game.Click("Canvas", "tapToPlay");
            Game.Wait(0.1f);
            GameObject[] enemies = oneSideHurdleSpawner.instance.enemies;
            // The tier edges are checked on both sides: 85/86 changes only the attack distance (90
            // to 100), 119/120 only the spacing (280 to 310), and 200 shows that the spacing keeps
            // growing past 120.
            Assert.Equal(spacing, enemies[1].transform.position.z - enemies[0].transform.position.z, 1);
            Assert.Equal(attack, Gm.distToAttackGraph);
        }
    }

    [Fact]
    public void EnemyCountIsTheSavedCountOnLevelOneAndSevenPercentMoreAfter()
    {
        // Level 1 keeps the saved count; later levels add 7% rounded up: 3 × 1.07 = 3.21 → 4, 20 ×
        // 1.07 = 21.4 → 22, 100 × 1.07 = 107.
        foreach (var (level, saved, count) in new[] { (1, 5, 5), (2, 3, 4), (5, 20, 22), (9, 100, 107) })
        {
            Game.ToMenu(("levelNo", level), ("GraphTut", 4), ("MaxEnenmies", saved));
            // The slider is sized before the run at 200 per enemy plus 70, e.g. 4 enemies give
            // 870.
            Assert.Equal(200 * count + 70, GamePlayUi.instance.lvlSlider.maxValue);
            Game.Click("Canvas", "tapToPlay");
            // The spawner array holds two more objects than the enemy count.
            Assert.Equal(count + 2, oneSideHurdleSpawner.instance.enemies.Length);
        }
    }

    [Fact]
    public void FailuresEaseBothSpeedsFromTheSecondDownToThirtySix()
    {
        // Speeds 40 and 37 sit one and two steps above the floor of 36; no tap is made, so each
        // run fails.
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4), ("Speed", 40), ("NpcSpeed", 37));
        // Values at each game over: the first failure leaves both unchanged, later ones take 1 off
        // each, and the NPC speed stops at 36 (37 → 36 → 36).
        int[][] speeds = { new[] { 40, 37 }, new[] { 39, 36 }, new[] { 38, 36 } };
        foreach (int[] expected in speeds)
        {
            Game.Click("Canvas", "tapToPlay");
            Game.Until(() => Game.Shown("GameOverScreen"));
            Assert.Equal(expected[0], Data.getPlayerSpeed);
            Assert.Equal(expected[1], Data.getNpcSpeed);
            // retry returns to the menu, so the next loop begins with a fresh tapToPlay.
            Game.Click("GameOverScreen", "retry");
            Game.Wait(0.1f);
        }
        Assert.Equal(3, Data.getFailCounterSpeed);
        // Both speeds at or under 36 with five failures already counted: another failure changes
        // neither, and 20 stays 20, so the floor stops decreases without lifting a lower value.
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4), ("Speed", 36), ("NpcSpeed", 20), ("FailCountSpeed", 5));
        Game.Click("Canvas", "tapToPlay");
        Game.Until(() => Game.Shown("GameOverScreen"));
        Assert.Equal(36, Data.getPlayerSpeed);
        Assert.Equal(20, Data.getNpcSpeed);
    }

    [Fact]
    public void LevelCompleteRaisesSpeedsByTwoUpToTheirCapsAndClearsFailCounts()
    {
        // 119 becomes 121 while 120 stays, and likewise 69 → 71 while 70 stays: the raise of 2 is
        // applied only while the speed is under 120 (NPC under 70), so it can end 1 past that.
        foreach (var (speed, npc, savedSpeed, savedNpc) in new[] { (119, 69, 121, 71), (120, 70, 120, 70) })
        {
            // Level 1 with a saved count of 1 makes a single hit enough to finish; both fail
            // counters start at 2 so their clearing shows.
            Game.ToMenu(("GraphTut", 4), ("MaxEnenmies", 1), ("Speed", speed), ("NpcSpeed", npc), ("FailCount", 2), ("FailCountSpeed", 2));
            Game.Click("Canvas", "tapToPlay");
            Game.Hit();
            Game.Until(() => Game.Shown("LevelCompleteScreen"));
            Game.Wait(0.1f);
            Assert.Equal(savedSpeed, Data.getPlayerSpeed);
            Assert.Equal(savedNpc, Data.getNpcSpeed);
            Assert.Equal(2, Data.getLevelNo);
            Assert.Equal(1, Data.getMaxEnenmies);
            Assert.Equal(0, Data.getFailCounter);
            Assert.Equal(0, Data.getFailCounterSpeed);
        }
    }

    [Fact]
    public void TutorialStopLeftOnLevelOneComesOnLevelTwoAndATapEndsIt()
    {
        // Level 1 finished with the second stop's tap early (state 2), so level 2 meets that stop.
        Game.ToMenu(("levelNo", 2), ("GraphTut", 2));
        Game.Click("Canvas", "tapToPlay");
        Game.Until(() => Game.Shown("TapToHit"));
        // The stop freezes the game with timeScale 0 until the tap.
        Assert.Equal(0, Time.timeScale);
        // The position is taken while frozen; after the tap and 0.5 s the rider must have moved
        // on.
        float z = Gm.Player.transform.position.z;
        Game.Click("Player", "OneSideAttack");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("TapToHit"));
        Game.Wait(0.5f);
        Assert.True(Gm.Player.transform.position.z > z, "the rider stands still");
        // Ending the leftover stop sets the tutorial state straight to 4.
        Assert.Equal(4, Data.getGraphTut);
    }

    [Fact]
    public void PerfectStreakResetsOnALesserHitAndTheLastEnemyNeverStartsFever()
    {
        // Level 3 with 5 enemies: perfect, good, perfect, perfect, perfect (the last enemy).
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4), ("MaxEnenmies", 4));
        Game.Click("Canvas", "tapToPlay");
        // A fill of 0.33 grades a lesser hit and breaks the streak, so hits three to five make
        // three perfects in a row; the fifth is the last enemy, and fever must still stay off.
        foreach (float fill in new[] { 0.8f, 0.33f, 0.8f, 0.8f, 0.8f })
        {
            Game.Hit(fill);
            Assert.False(Gm.isFever);
        }
        // All five enemies are unseated, one point each.
        Assert.Equal(5, Gm.deadNpcCount);
        Assert.Equal("5", Game.Text("Score"));
    }

    [Fact]
    public void ProgressOnGameOverIsClampedAtNinetyEight()
    {
        // At speed 200 enemies are 390 apart while the slider counts 200 a gap, so the third enemy
        // is met beyond the slider's end.
        Game.ToMenu(("GraphTut", 4), ("Speed", 200));
        Game.Click("Canvas", "tapToPlay");
        Game.Hit();
        Game.Hit();
        // Two hits, then no tap: the third enemy unseats the rider.
        Game.Until(() => Game.Shown("GameOverScreen"));
        var slider = GameObject.Find("LevelSlider").GetComponent<UnityEngine.UI.Slider>();
        // The raw ratio is above 0.985, which unclamped would print 99, yet the text reads 98.
        Assert.True(slider.value / slider.maxValue > 0.985f);
        Assert.Equal("98 % COMPLETED", Game.Text("ProgressText"));
    }

    [Fact]
    public void UnlockMarkShowsForAffordableLockedCharactersOrDaysReached()
    {
        // 399 against 400 coins is the edge at which the mark turns on with only character 2
        // owned.
        Game.ToMenu(("Coins", 399), ("2", 1));
        Assert.False(Game.Shown("IndicationMark"));
        Game.ToMenu(("Coins", 400), ("2", 1));
        Assert.True(Game.Shown("IndicationMark"));
        // With keys 2, 3, 4, 6 and 7 owned, 1000 coins still leave the mark off; keys 5 and 8 are
        // not set.
        Game.ToMenu(("Coins", 1000), ("2", 1), ("3", 1), ("4", 1), ("6", 1), ("7", 1));
        Assert.False(Game.Shown("IndicationMark"));
        // Two days and a minute since close are expected to set key "5" but not "8", with the
        // counter reading 2.
        PlayerPrefs.SetString("appCloseTime", DateTime.Now.AddDays(-2).AddMinutes(-1).Ticks.ToString());
        Game.Relaunch();
        Game.Click("Canvas", "CharSelectionPressed");
        Assert.Equal(1, PlayerPrefs.GetInt("5"));
        Assert.Equal(0, PlayerPrefs.GetInt("8"));
        Assert.Equal("2", Game.Text("Day"));
        // Back on the menu, the mark now shows for the character reached by days.
        Game.Click("Canvas", "charSlectionBackBtn");
        Assert.True(Game.Shown("IndicationMark"));
        Game.Click("Canvas", "CharSelectionPressed");
        // Selecting it with index 4 stores R1 as 1 and turns the mark off.
        Game.Click("Char5", "SelectBtn", "4");
        Assert.Equal(1, PlayerPrefs.GetInt("R1"));
        Assert.False(Game.Shown("IndicationMark"));
    }

    [Fact]
    public void RatePanelComesOnEveryFourthLevelOnceAndNeverAfterRating()
    {
        // Rows are level, LastRate, RATE and whether the panel shows: level 4 shows once, 6 is not
        // a multiple of four, 8 shows after 4 was shown, and RATE 1 blocks it for good.
        foreach (var (level, lastShown, rated, shown) in new[] { (4, 0, 0, true), (4, 4, 0, false), (6, 0, 0, false), (8, 4, 0, true), (8, 0, 1, false) })
        {
            Game.ToMenu(("levelNo", level), ("LastRate", lastShown), ("RATE", rated));
            // The panel appears a frame after the menu, hence the wait.
            Game.Wait(0.1f);
            Assert.Equal(shown, Game.Shown("RateUsPanel"));
            // When the panel shows, the level is stored as the last shown; otherwise the saved
            // LastRate stays.
            Assert.Equal(shown ? level : lastShown, Data.getLastRateShow);
        }
    }

    [Fact]
    public void DuelResultsRankUpPastTheThresholdAndKeepTheWinStreak()
    {
        Game.ToMenu(("currentRating", 40), ("isLast", 1), ("currentWinStreak", 2), ("bestWinStreak", 2));
        Game.ToDuel();
        // Three won rounds end the match.
        for (int i = 0; i < 3; i++) Game.WinRound();
        Game.Until(() => Game.Shown("GameEnd"));
        // 40 + 3 hits of 5 = 55 passes 50: rank 2, 5 carried, the next threshold 50 + 125 + 50 / 4.
        Assert.Equal(2, Data.rankNo);
        Assert.Equal(5, Data.currentRating);
        // The next threshold uses integer division: 50 + 125 + 50 / 4 = 175 + 12 = 187.
        Assert.Equal(187, Data.maxCurrentRating);
        // The win extends the streak from 2 to 3, and the best follows it.
        Assert.Equal(3, Data.currentWinStreak);
        Assert.Equal(3, Data.bestWinStreak);
        Game.Wait(2.1f);
        // The rematch is played with no taps and is lost; up to 60 s is allowed for it.
        Game.Click("GameEnd", "Rematch");
        Game.Wait(3f);
        Game.Until(() => Game.Shown("GameEnd"), 60);
        // The loss resets the current streak but not the best, leaves the rating at 5 and makes
        // this the second game counted.
        Assert.Equal(0, Data.currentWinStreak);
        Assert.Equal(3, Data.bestWinStreak);
        Assert.Equal(0, Data.isLastGameWon);
        Assert.Equal(5, Data.currentRating);
        Assert.Equal(2, Data.totalGames);
    }

    [Fact]
    public void LifeBarsLoseAFifthWithFiveLives()
    {
        Game.ToMenu();
        // Bet5 gives five lives, so each lost round removes a fifth of a bar: 1 - 1/5 = 0.8.
        Game.ToDuel("Bet5");
        Game.WinRound();
        Game.Wait(1f);
        Assert.Equal(0.8f, Game.Fill("OpponentLife"), 3);
        // With no tap after the first round, the opponent wins the next.
        Game.Until(() => Gm.opponentScore == 1);
        Game.Wait(1f);
        Assert.Equal(0.8f, Game.Fill("UserLife"), 3);
    }

    [Fact]
    public void RematchNeedsTheStakeAndFifteenSeconds()
    {
        // Seven lives at stake 500: after the lost match no coins are left.
        Game.ToMenu();
        Game.ToDuel("Bet7");
        Game.Until(() => Gm.opponentScore == 1);
        Game.Wait(1f);
        // Seven lives: one lost round leaves 6/7 ≈ 0.857.
        Assert.Equal(0.857f, Game.Fill("UserLife"), 3);
        // Without taps the match is lost within 90 s, and the 500 stake leaves 0 coins.
        Game.Until(() => Game.Shown("GameEnd"), 90);
        Assert.Equal(0, Data.Coins);
        // Without the stake, the rematch shows NotEnoughCoins, keeps the end screen and prepares
        // no rematch.
        Game.Click("GameEnd", "Rematch");
        Assert.True(Game.Shown("NotEnoughCoins"));
        Assert.False(Game.Shown("RematchText"));
        Game.Wait(2f);
        Assert.True(Game.Shown("GameEnd"));
        Assert.False(Game.Shown("PrepRematch"));
        // The coins are back, but 2 + 13.5 = 15.5 s have passed since the first press: the rematch
        // is refused, and the 500 coins are not taken.
        PlayerPrefs.SetInt("Coins", 500);
        Game.Wait(13.5f);
        Game.Click("GameEnd", "Rematch");
        Assert.Equal("Can't Play right now", Game.Text("RematchText"));
        Game.Wait(3f);
        Assert.Equal(500, Data.Coins);
        Assert.False(Game.Shown("PrepRematch"));
    }
}
