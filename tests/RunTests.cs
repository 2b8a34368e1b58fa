// The menu and a level's run, as a player plays them.
using UnityEngine;
using Xunit;

public class RunTests
{
    static DataManager Data => DataManager.instance;
    static GameManager Gm => GameManager.instance;
    /// <summary>
    /// Read at each access, so it reflects the player's z at that moment.
    /// </summary>
    static float RiderZ => Gm.Player.transform.position.z;

    [Fact]
    public void MenuShowsLevelsCoinsUnlockMarkAndRatePanel()
    {
        // Level 4 with 250 coins: 250 covers Char2's price of 200, so the mark shows, and a frame
        // later so does the rate panel.
        Game.ToMenu(("levelNo", 4), ("Coins", 250));
        Assert.Equal("4", Game.Text("LevelNo"));
        Assert.Equal("5", Game.Text("NextLevelNo"));
        Assert.Equal("250", Game.Text("MenuCoins"));
        Assert.True(Game.Shown("IndicationMark"));
        Game.Wait(0.1f);
        Assert.True(Game.Shown("RateUsPanel"));
    }

    [Fact]
    public void RunMovesRiderSpawnsEnemiesRecyclesTrackAndFollowsDistance()
    {
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4));
        // The right-side enemy template is set to x = 1 before the run, so the first spawned enemy
        // is expected at x = 1.
        oneSideHurdleSpawner.instance.rightEnemies.GetComponent<EnemyMotor>().xPos = 1;
        float start = RiderZ;
        Game.Click("Canvas", "tapToPlay");
        Game.Wait(2.5f);
        // 2.5 s of running covers 70 to 80 units, about 30 per second, the speed seen after fever
        // in the fever test.
        Assert.InRange(RiderZ - start, 70, 80);
        GameObject[] enemies = oneSideHurdleSpawner.instance.enemies;
        Assert.Equal(1, enemies[0].transform.position.x);
        Assert.Equal(200, enemies[1].transform.position.z - enemies[0].transform.position.z, 1);
        Assert.Equal(200, enemies[2].transform.position.z - enemies[1].transform.position.z, 1);
        // The meter shows the distance from the start in tens, floored: 754 units read "75 m"; the
        // slider tracks the raw distance and may lag it by up to 1.
        float distance = Gm.playerCharacter.transform.position.z - Gm.playerPosZ;
        Assert.Equal(Mathf.FloorToInt(distance / 10) + " m", Game.Text("Meter"));
        Assert.InRange(GameObject.Find("LevelSlider").GetComponent<UnityEngine.UI.Slider>().value, distance - 1, distance);
        // Five track pieces are placed at first; after a hit and more running the index passes 5,
        // meaning a piece was moved ahead.
        Assert.Equal(5, PathGeneration.instance.currentIndex);
        Game.Hit();
        Game.Wait(1.5f);
        Assert.True(PathGeneration.instance.currentIndex > 5, "no track piece was recycled");
    }

    [Fact]
    public void TutorialPausesThenHitUnseatsEnemyScoresPaysAndSpawnsNext()
    {
        Game.ToMenu();
        Game.Click("Canvas", "tapToPlay");
        Game.Until(() => Game.Shown("TapToHit"));
        // The first tutorial stop freezes time at state 1, and the tap resumes it.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Data.getGraphTut);
        Game.Click("Player", "OneSideAttack");
        Assert.Equal(1, Time.timeScale);
        Game.Wait(0.3f);
        // A tap at a stop grades GOOD.
        Assert.Equal("GOOD", Game.Text("PerfectText"));
        Game.Wait(1f);
        Assert.Equal("1", Game.Text("Score"));
        // Each unseated enemy pays 10 coins.
        Assert.Equal(10, Data.Coins);
        Assert.Equal(1, Gm.deadNpcCount);
        // On level 1 the finish gate is already spawned after the first enemy.
        Assert.True(Game.Shown("FinishGate(Clone)"));
        // The state goes from 1 to 2 after the first tap and to 3 at the second stop.
        Assert.Equal(2, Data.getGraphTut);
        Game.Until(() => Game.Shown("TapToHit"));
        Assert.Equal(3, Data.getGraphTut);
    }

    /// <summary>The graphic's colour on each frame of one loop of the fever blink.</summary>
    static Color[] ColorLoop(UnityEngine.UI.Graphic graphic)
    {
        // Twelve frames of 0.02 s, 0.24 s in all, taken as one blink loop.
        Color[] colors = new Color[12];
        for (int i = 0; i < colors.Length; i++) { Game.Wait(0.02f); colors[i] = graphic.color; }
        return colors;
    }

    [Fact]
    public void ThreePerfectHitsStartFeverWithThreeFeverRiders()
    {
        // Level 2 with 6 saved enemies gives 6 × 1.07 = 6.42 → 7, enough for two runs of three
        // perfect hits.
        Game.ToMenu(("levelNo", 2), ("GraphTut", 4), ("MaxEnenmies", 6));
        var blinks = new UnityEngine.UI.Graphic[] { GamePlayUi.instance.feverText, GamePlayUi.instance.feverBlink.GetComponent<UnityEngine.UI.Image>() };
        // The editor colours are captured before any blink so that the loop can be compared with
        // them.
        Color[] editorColors = System.Array.ConvertAll(blinks, b => b.color);
        Game.Click("Canvas", "tapToPlay");
        Game.Hit();
        Game.Hit();
        Assert.False(Gm.isFever);
        Game.Hit();
        // Fever begins on the third perfect hit and raises the player's speed to 200.
        Assert.True(Gm.isFever);
        Assert.True(Game.Shown("FeverText"));
        Assert.Equal(200, Gm.Player.GetComponent<playerMotor>().Speed);
        // Three seconds later fever ends, and the speed is back to 30.
        Game.Wait(3f);
        Assert.False(Game.Shown("FeverText"));
        Assert.Equal(30, Gm.Player.GetComponent<playerMotor>().Speed);
        Assert.Equal("6", Game.Text("Score"));
        Assert.Equal(3, Gm.deadNpcCount);
        // A second fever: text and blink fade from white to their editor colours and back.
        for (int i = 0; i < 3; i++) Game.Hit();
        Assert.True(Gm.isFever);
        for (int b = 0; b < blinks.Length; b++)
        {
            Color[] loop = ColorLoop(blinks[b]);
            // Over one loop each graphic is pure white on one or two frames and matches its editor
            // green and blue on some frame; red and alpha are not compared.
            Assert.InRange(System.Array.FindAll(loop, c => c.Equals(Color.white)).Length, 1, 2);
            Assert.Contains(loop, c => System.Math.Abs(c.g - editorColors[b].g) < 0.01f && System.Math.Abs(c.b - editorColors[b].b) < 0.01f);
        }
    }

    [Fact]
    public void LanceOnPigBoxPaysHundredCoinsAndBreaksTheBox()
    {
        // Level 2 with 5 enemies: the pig runs behind the fourth.
        Game.ToMenu(("levelNo", 2), ("GraphTut", 4), ("MaxEnenmies", 4));
        Game.Click("Canvas", "tapToPlay");
        // Four hits at half fill unseat the four enemies ahead of the pig.
        for (int i = 0; i < 4; i++) Game.Hit(0.5f);
        Game.Wait(1.5f);
        int coins = Data.Coins;
        // Taps are repeated, up to 40 at 0.1 s apart, until the pig's coin popup appears, because
        // a lance must land on the box.
        for (int i = 0; i < 40 && !Game.Shown("PigCoins"); i++) { Game.Click("Player", "OneSideAttack"); Game.Wait(0.1f); }
        Assert.Equal("+100", Game.Text("PigCoinsText"));
        Assert.True(Game.Shown("BrokenBox(Clone)"));
        // The +100 is credited about a second after the popup.
        Game.Wait(1.1f);
        Assert.Equal(coins + 100, Data.Coins);
    }

    [Fact]
    public void EnemyLanceUnseatsRiderAndGameOverShowsScoresProgressAndFailCounts()
    {
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4), ("HighScore", 7));
        Game.Click("Canvas", "tapToPlay");
        // One hit, then no tap: within 5 s the next enemy unseats the rider.
        Game.Hit();
        Game.Wait(5f);
        Assert.True(Gm.isPlayerDead);
        Assert.True(Game.Shown("GameOverScreen"));
        // The score is 1 from the one hit; the best stays at the saved 7.
        Assert.Equal("1", Game.Text("ScoreText"));
        Assert.Equal("7", Game.Text("BestText"));
        var slider = GameObject.Find("LevelSlider").GetComponent<UnityEngine.UI.Slider>();
        // The progress text is the slider ratio as a whole percent, e.g. value 435 of 870 reads
        // "50 % COMPLETED".
        Assert.Equal((slider.value / slider.maxValue * 100).ToString("0") + " % COMPLETED", Game.Text("ProgressText"));
        // Both fail counters go to 1, and a first death offers the revive.
        Assert.Equal(1, Data.getFailCounter);
        Assert.Equal(1, Data.getFailCounterSpeed);
        Assert.True(Game.Shown("ReviveButton"));
    }

    [Fact]
    public void ReviveRestoresRiderBehindWithCountdownOnlyOnce()
    {
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4));
        Game.Click("Canvas", "tapToPlay");
        Game.Until(() => Game.Shown("GameOverScreen"));
        Game.Wait(1f);
        // playerPosRew holds the position taken at death; the revive puts the rider 120 units
        // behind it.
        float deathZ = Gm.playerPosRew.z;
        Game.Click("ReviveButton", "ShowRewardedVideo");
        Assert.False(Game.Shown("GameOverScreen"));
        Assert.False(Gm.isPlayerDead);
        Assert.Equal(deathZ - 120, RiderZ, 1);
        // The countdown starts at 3, shows GO while time is still stopped, then running resumes.
        Assert.Equal("3", Game.Text("ResumeText"));
        Game.Wait(3.1f);
        Assert.Equal("GO", Game.Text("ResumeText"));
        Assert.Equal(0, Time.timeScale);
        Game.Wait(1f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(RiderZ > deathZ - 120);
        // Dying a second time offers no second revive.
        Game.Until(() => Game.Shown("GameOverScreen"));
        Assert.False(Game.Shown("ReviveButton"));
    }

    [Fact]
    public void RetryReloadsTheLevelWithScoreFromZero()
    {
        // IsLevelComplete 1 with Score 5 carries a score onto the menu; retry resets it to 0.
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4), ("IsLevelComplete", 1), ("Score", 5));
        Assert.Equal("5", Game.Text("Score"));
        Game.Click("Canvas", "tapToPlay");
        Game.Until(() => Game.Shown("GameOverScreen"));
        Game.Click("GameOverScreen", "retry");
        Game.Wait(0.1f);
        Assert.Equal(0, Data.getIsLevelCompLoad);
        Assert.True(Game.Shown("MainMenu"));
        Assert.Equal("3", Game.Text("LevelNo"));
        Assert.Equal("0", Game.Text("Score"));
    }

    [Fact]
    public void FinishGateCompletesLevelSavesProgressAndOpensNextLevel()
    {
        Game.ToMenu();
        // The two tutorial taps plus one hit clear level 1's three enemies, for a score of 3.
        Game.PlayTutorial();
        Game.Hit();
        Game.Until(() => Game.Shown("LevelCompleteScreen"));
        Game.Wait(0.1f);
        Assert.Equal("LEVEL 1 \n COMPLETE", Game.Text("LevelCompleteText"));
        Assert.Equal("3", Game.Text("ScoreText"));
        Assert.Equal(2, Data.getLevelNo);
        // Both speeds become 32, the base 30 raised by 2.
        Assert.Equal(32, Data.getPlayerSpeed);
        Assert.Equal(32, Data.getNpcSpeed);
        Assert.Equal(3, Data.getPrevScore);
        Assert.Equal(1, Data.getIsLevelCompLoad);
        Assert.Equal(3, Data.getMaxEnenmies);
        // The completion screen runs in slow motion, at timeScale 0.3.
        Assert.Equal(0.3f, Time.timeScale);
        Game.Click("LevelCompleteScreen", "nextLevel");
        Game.Wait(0.1f);
        // The score carries into level 2 because the level was completed.
        Assert.Equal("2", Game.Text("LevelNo"));
        Assert.Equal("3", Game.Text("Score"));
    }

    [Fact]
    public void PauseButtonAndAppPauseFreezeTheRunAndCountDownBack()
    {
        Game.ToMenu();
        // Right after the tap on a fresh level 1 run, pausing shows no pause screen.
        Game.Click("Canvas", "tapToPlay");
        Game.Click("Canvas", "pausePressed");
        Assert.False(Game.Shown("PauseScreen"));
        Game.ToMenu(("levelNo", 3), ("GraphTut", 4));
        Game.Click("Canvas", "tapToPlay");
        Game.Wait(1f);
        Game.Click("Canvas", "pausePressed");
        Assert.True(Game.Shown("PauseScreen"));
        float z = RiderZ;
        Game.Wait(1f);
        // Frozen: the rider does not move over the second.
        Assert.Equal(z, RiderZ);
        Game.Click("Canvas", "pauseTapToPlay");
        // Resuming counts down from 3; 4.1 s later time runs and the countdown is hidden.
        Assert.Equal("3", Game.Text("ResumeText"));
        Game.Wait(4.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("ResumeText"));
        // An app pause stops time, and returning starts the same countdown.
        EngineHost.ApplicationPause(true);
        Assert.Equal(0, Time.timeScale);
        EngineHost.ApplicationPause(false);
        Assert.True(Game.Shown("ResumeText"));
        Game.Wait(4.1f);
        Assert.Equal(1, Time.timeScale);
    }
}
