// The scene setups: what the engine's scene files hold, written as code. Each scene has just the
// objects, components, tags and inspector values that the scripts look up or bind. Art is blank.
//
// Geometry (z is the track, the player rides +z, enemies are turned to ride -z toward it):
// the rider's body box spans 1 unit either side of the rider, an enemy's lance reaches 6 units
// ahead of its body, and the rider's lance box reaches 32 units ahead of its body while the
// attack clip (0.3 s, ending with AttackDisable) keeps its collider on. So a tap while the attack
// graph shows (camera 40 to 90 units from the enemy) unseats the enemy; no tap, or a tap too
// early, lets the enemy's lance reach the rider.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it. "GamePlay" is also the name the loading
    /// scene is given as its level.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Loading", Loading);
        EngineHost.RegisterScene("GamePlay", GamePlay);
        EngineHost.RegisterScene("BetScene", BetScene);
    }

    static void Loading()
    {
        // The loading canvas holds a bar that starts empty, a picture and a black overlay that
        // starts hidden.
        Transform canvas = Ui("Canvas", null).transform;
        LoadingScene loading = new GameObject("Loading").AddComponent<LoadingScene>();
        loading.fill = Picture("LoadingBar", canvas);
        loading.fill.fillAmount = 0;
        loading.Image = Picture("LoadingImage", canvas);
        loading.blackImage = Picture("Black", canvas);
        loading.blackImage.gameObject.SetActive(false);
        // The same string registered for the GamePlay builder above.
        loading.level = "GamePlay";
    }

    /// <summary>
    /// Builds the single-player scene: managers, track, spawner, environment and social objects
    /// first, then the canvas whose parts are bound into GamePlayUi fields.
    /// </summary>
    static void GamePlay()
    {
        new GameObject("DataManager").AddComponent<DataManager>();
        // Assets is inactive, so every template below it (particles, broken box, enemy, pig, gate,
        // track piece) is inactive in the hierarchy and its scripts do not run as scene objects.
        GameObject assets = Go("Assets", null, false);
        GameManager gm = Manager(assets);
        // userInsert sits on the GameManager's own object and is referenced as addUser.
        gm.addUser = gm.gameObject.AddComponent<userInsert>();
        new GameObject("Analytics").AddComponent<MyGameAnalytis>();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        new GameObject("OfflineTime").AddComponent<OfflineTimeManager>();

        PathScript path = Path(assets);
        PathGeneration track = new GameObject("PathGeneration").AddComponent<PathGeneration>();
        // The track uses the same path asset that Spawner receives below.
        track.path = new[] { path };
        // Six visible chunks of 100 units each, with a pool of eight, two more than are visible.
        track.maxVisibleChunks = 6;
        track.chunkLength = 100;
        track.amountToPool = 8;

        lvlMnager levels = new GameObject("LevelManager").AddComponent<lvlMnager>();
        Spawner(path);
        Environment();

        // One object carries both userSelect and FB_Inic. FB_Inic's FriendsText is bound once the
        // canvas exists.
        GameObject fb = new GameObject("FB");
        fb.AddComponent<userSelect>();
        FB_Inic fbInic = fb.AddComponent<FB_Inic>();

        Transform canvas = Ui("Canvas", null).transform;
        GamePlayUi ui = canvas.gameObject.AddComponent<GamePlayUi>();
        fbInic.FriendsText = Label("FriendsText", canvas);

        // Menu
        ui.mainPlayScreen = Ui("MainMenu", canvas);
        Transform menu = ui.mainPlayScreen.transform;
        ui.currentLvlNo = Label("LevelNo", menu);
        ui.nextLvlNo = Label("NextLevelNo", menu);
        ui.mainCoins = Label("MenuCoins", menu);
        mianMenu mainMenu = menu.gameObject.AddComponent<mianMenu>();
        // The menu's coin label is one Text shared by GamePlayUi.mainCoins and mianMenu.coinsTxt.
        mainMenu.coinsTxt = ui.mainCoins;
        mainMenu.indicationMark = Ui("IndicationMark", menu, false);

        // Run
        Transform hud = Ui("Hud", canvas).transform;
        ui.earningScoreText = Label("Score", hud);
        ui.meterText = Label("Meter", hud);
        ui.lvlSliderObj = Ui("LevelSlider", hud);
        // The Slider component is added to the LevelSlider object and kept both as the object and
        // as the component.
        ui.lvlSlider = ui.lvlSliderObj.AddComponent<Slider>();
        ui.coinsCollect = Label("CoinsCollect", hud);
        ui.perfectTxt = Popup("PerfectText", hud);
        ui.perfectImg = Ui("PerfectImage", hud, false);
        // Created with its text already set, then hidden.
        ui.tapToHit = Label("TapToHit", hud, "TAP TO HIT");
        ui.tapToHit.gameObject.SetActive(false);
        ui.feverText = Label("FeverText", hud, "FEVER");
        // Orange, with a color-transition component, hidden until shown.
        ui.feverText.color = new Color(1, 0.5f, 0);
        ui.feverText.gameObject.AddComponent<feverColorTransition>();
        ui.feverText.gameObject.SetActive(false);
        // The fever blink reuses a Picture's object and tints its Image yellow before hiding it.
        ui.feverBlink = Picture("FeverBlink", hud).gameObject;
        ui.feverBlink.GetComponent<Image>().color = new Color(1, 0.9f, 0.2f);
        ui.feverBlink.AddComponent<feverColorTransitionImg>();
        ui.feverBlink.SetActive(false);
        ui.resumeText = Label("ResumeText", hud);
        ui.resumeText.gameObject.SetActive(false);
        ui.boarCoins = Ui("PigCoins", hud, false);
        // The pig coin counter hides itself through offItems with a time of 1.
        ui.boarCoins.AddComponent<offItems>().time = 1f;
        ui.pigCoinsTxt = Label("PigCoinsText", ui.boarCoins.transform);
        ui.coinsMove = CoinsFlight("CoinsFlight", canvas, ui.coinsCollect, gm);

        // Game over and level complete
        ui.gameOverScreen = Ui("GameOverScreen", canvas, false);
        Transform over = ui.gameOverScreen.transform;
        // These labels are not stored in any field; they carry the tags ScoreText and
        // HighScoreText instead. The level-complete screen below creates labels with the same
        // tags.
        Label("ScoreText", over, "", "ScoreText");
        Label("BestText", over, "", "HighScoreText");
        GameOver gameOver = ui.gameOverScreen.AddComponent<GameOver>();
        gameOver.progText = Label("ProgressText", over);
        ui.rewardedVideoBtn = Ui("ReviveButton", over, false);
        // Pressing revive, once its reward fires, calls the manager's setPostionsAfterReward.
        ui.rewardedVideoBtn.AddComponent<RewardButton>().onReward.AddListener(gm.setPostionsAfterReward);
        ui.lvlCompleteScreen = Ui("LevelCompleteScreen", canvas, false);
        Transform complete = ui.lvlCompleteScreen.transform;
        Label("LevelCompleteText", complete, "", "LevelCompleteText");
        Label("ScoreText", complete, "", "ScoreText");
        Label("BestText", complete, "", "HighScoreText");
        ui.lvlCompleteScreen.AddComponent<LevelComplete>();

        // Settings, pause, characters, rate us, bonus
        ui.settingsScreen = Ui("SettingsScreen", canvas, false);
        settings settingsPanel = ui.settingsScreen.AddComponent<settings>();
        Transform settingsT = ui.settingsScreen.transform;
        settingsPanel.coinsTxt = Label("SettingsCoins", settingsT);
        // All four sound and vibration markers start active.
        settingsPanel.soundOnGrey = Ui("SoundOnGrey", settingsT);
        settingsPanel.soundOfWhite = Ui("SoundOffWhite", settingsT);
        settingsPanel.vibOnGrey = Ui("VibrationOnGrey", settingsT);
        settingsPanel.vibOfWhite = Ui("VibrationOffWhite", settingsT);
        ui.pauseScreen = Ui("PauseScreen", canvas, false);
        ui.charSelectionPanel = Characters(canvas, ui);
        ui.rateUsPanel = RatePanel(canvas);
        ui.rewardBonusPanel = Ui("BonusPanel", canvas, false);
        RewardButton bonus = Ui("BonusVideoButton", ui.rewardBonusPanel.transform).AddComponent<RewardButton>();
        // The bonus video's reward grants 100 coins through the manager.
        bonus.onReward.AddListener(() => gm.getCoinsOnVid(100));
        // Revive button first, bonus button second.
        ui.rewardBtns = new[] { ui.rewardedVideoBtn.GetComponent<RewardButton>(), bonus };

        // Multiplayer entry
        ui.permissionPanel = Ui("PermissionPanel", canvas, false);
        ui.internetShowPanel = Ui("InternetPanel", canvas, false);
        ui.fbMultiPlayerPanel = Ui("FbPanel", canvas, false);
        // The bet panel's fbUserDataUI receives the same InternetPanel object stored in
        // GamePlayUi.internetShowPanel.
        ui.betPanel = BetPanel(canvas, ui.internetShowPanel);
    }

    /// <summary>
    /// Builds the duel scene. It has the same manager, rider, camera, track assets, spawner and
    /// environment as GamePlay, but no PathGeneration, level manager or social objects. Its canvas
    /// holds the bet HUD, the info panel and the duel menu.
    /// </summary>
    static void BetScene()
    {
        new GameObject("DataManager").AddComponent<DataManager>();
        GameObject assets = Go("Assets", null, false);
        GameManager gm = Manager(assets);
        // A fresh path asset and templates, built under this scene's own Assets.
        Spawner(Path(assets));
        Environment();

        Transform canvas = Ui("Canvas", null).transform;
        UI_BetPanel bet = Ui("BetUI", canvas).AddComponent<UI_BetPanel>();
        Transform betT = bet.transform;
        // The duel HUD with scores, round text and two life bars starts hidden.
        bet.betPanel = Ui("BetHud", betT, false);
        Transform hud = bet.betPanel.transform;
        bet.userScoreText = Label("UserScore", hud);
        bet.opponentScoreText = Label("OpponentScore", hud);
        bet.turnsLeftTxt = Label("Round", hud);
        // Each life bar is a Picture with LifeBar added to the same object.
        bet.userLifeBar = Picture("UserLife", hud).gameObject.AddComponent<LifeBar>();
        bet.oppoLifeBar = Picture("OpponentLife", hud).gameObject.AddComponent<LifeBar>();
        bet.resumeText = Label("ResumeText", betT);
        bet.resumeText.gameObject.SetActive(false);
        bet.oppRematchTxt = Label("RematchText", betT);
        bet.oppRematchTxt.gameObject.SetActive(false);
        bet.perfectTxt = Popup("PerfectText", betT);
        bet.prepRematchPanel = Ui("PrepRematch", betT, false);

        bet.nextTurnScreen = Ui("NextTurn", betT, false);
        // The between-rounds screen gets fillImgScript first, then its own Image.
        fillImgScript round = bet.nextTurnScreen.AddComponent<fillImgScript>();
        bet.nextTurnScreen.AddComponent<Image>();
        round.pointTxt = Label("RoundResult", bet.nextTurnScreen.transform);
        round.roundNoTxt = Label("NextRound", bet.nextTurnScreen.transform);

        bet.gameEndScreen = Ui("GameEnd", betT, false);
        Transform end = bet.gameEndScreen.transform;
        // The end screen shows both players' pictures with name labels, coin-flight objects that
        // start hidden, the pot and winner markers.
        GameComplete result = bet.gameEndScreen.AddComponent<GameComplete>();
        result.userPic = Picture("UserPic", end).gameObject;
        Label("UserName", result.userPic.transform);
        result.oppoPic = Picture("OpponentPic", end).gameObject;
        Label("OpponentName", result.oppoPic.transform);
        result.UserCoinsMove = Ui("UserCoinsMove", end, false);
        result.oppoCoinsMove = Ui("OpponentCoinsMove", end, false);
        result.ownCoinsTxtFromInfo = Label("OwnCoins", end);
        result.totalCoinsObj = Ui("Pot", end);
        Label("PotText", result.totalCoinsObj.transform);
        result.winnerPointTxt = Label("WinnerPoints", end);
        result.userWinnerObj = Ui("UserWinner", end, false);
        result.oppoWinnerObj = Ui("OpponentWinner", end, false);

        // The info panel shows coins and both players' pictures and first names.
        infoPanel info = Ui("Info", canvas).AddComponent<infoPanel>();
        info.coinsTxt = Label("InfoCoins", info.transform);
        info.userPhoto = Picture("InfoUserPic", info.transform);
        info.User_FName = Label("InfoUserName", info.transform);
        info.opponentPhoto = Picture("InfoOpponentPic", info.transform);
        info.opponent_FName = Label("InfoOpponentName", info.transform);

        fbUserDataUI duelMenu = Ui("DuelMenu", canvas).AddComponent<fbUserDataUI>();
        // The duel menu has its own InternetPanel, whose internetCheck drives the InternetWait
        // picture's Image.
        duelMenu.internetShowPanel = Ui("InternetPanel", duelMenu.transform, false);
        duelMenu.internetShowPanel.AddComponent<internetCheck>().fillImg = Picture("InternetWait", duelMenu.internetShowPanel.transform);
        duelMenu.notEnoughCoins = Ui("NotEnoughCoins", duelMenu.transform, false);
    }

    /// <summary>GameManager, the rider and the camera: the same in both game scenes.</summary>
    static GameManager Manager(GameObject assets)
    {
        // Used by both game scenes. It builds the manager, the player rig and the camera, and
        // returns the manager with its fields set.
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        // Five prices to match the five unlock entries, whose priceId runs 0 to 4. Two retention
        // values to match the two retention entries, with daysId 0 and 1.
        gm.charPrices = new[] { 200, 400, 600, 800, 1000 };
        gm.fixedDaysRetention = new[] { 2, 5 };
        gm.hitParticle = Particle("HitParticle", assets);
        gm.pigHitParticle = Particle("PigHitParticle", assets);
        // The broken-box template destroys itself after 2.
        gm.destterctedBox = Go("BrokenBox", assets.transform);
        gm.destterctedBox.AddComponent<destroyItems>().time = 2f;
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = Go("Piece" + i, gm.destterctedBox.transform);
            // The pieces form a 2×2 grid at height 0.5. x goes -0.5, 0.5, -0.5, 0.5 and integer
            // i/2 gives z -0.5, -0.5, 0.5, 0.5.
            piece.transform.localPosition = new Vector3(i % 2 - 0.5f, 0.5f, i / 2 - 0.5f);
            // Each piece has a 0.5-unit trigger box and a Rigidbody for boxAddforce to push.
            Box(piece, Vector3.zero, Vector3.one * 0.5f, true);
            piece.AddComponent<Rigidbody>();
        }
        gm.destterctedBox.AddComponent<boxAddforce>();

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        // The box centered at height 1 with size 2 spans y 0 to 2 and z -1 to 1 around the rider.
        Box(player, new Vector3(0, 1, 0), new Vector3(2, 2, 2));
        playerMotor motor = player.AddComponent<playerMotor>();
        gm.Player = player;

        GameObject character = Go("Character", player.transform);
        motor.playerCharacter = character;
        Animator riderAnimator = character.AddComponent<Animator>();
        // RightAttack lasts 0.3 s, and its event calls AttackDisable at the end.
        riderAnimator.AddClip("RightAttack", 0.3f, "AttackDisable");
        character.AddComponent<playerAttackActive>();
        character.AddComponent<animEvent>();
        // In the character's local space, the rider falls to the right and ahead, and the lance to
        // the left and further ahead.
        Go("FallPoint", character.transform).transform.localPosition = new Vector3(3, 0, 4);
        Go("LanceFallPoint", character.transform).transform.localPosition = new Vector3(-3, 0, 6);
        GameObject[] models = new GameObject[8];
        for (int i = 0; i < models.Length; i++)
        {
            // Eight models, and only Rider0 starts active.
            models[i] = Go("Rider" + i, character.transform, i == 0);
            GameObject body = Go("Body", models[i].transform);
            body.tag = "PlayerBody";
            // The body box (center y 2, size 3) spans y 0.5 to 3.5 and z -1 to 1.
            Box(body, new Vector3(0, 2, 0), new Vector3(2, 3, 2));
            GameObject lance = Go("Lance", models[i].transform, false);
            // Center z 17 with length 32 spans z 1 to 33, starting right at the body's front edge
            // at z 1. The collider starts disabled and the Lance object inactive.
            Box(lance, new Vector3(0, 2, 17), new Vector3(2, 2, 32)).enabled = false;
            Rigidbody lanceBody = lance.AddComponent<Rigidbody>();
            // A kinematic, gravity-free Rigidbody lets the lance's collider report contacts
            // without being pushed or falling.
            lanceBody.isKinematic = true;
            lanceBody.useGravity = false;
            lance.AddComponent<playerWeaponAttack>();
            Go("Sparks", lance.transform).AddComponent<ParticleSystem>();
            Go("FeverFlame", lance.transform, false);
            characterWeaponActive weapon = models[i].AddComponent<characterWeaponActive>();
            weapon.characterLance = lance;
            weapon.horse = Go("Horse", models[i].transform, false);
        }
        character.AddComponent<characterModelSelection>().characters = models;

        // Placed 20 units ahead of the player and 3 up, parented so it travels with the rider.
        GameObject graph = Ui("AttackGraph", player.transform);
        graph.transform.localPosition = new Vector3(0, 3, 20);
        motor.attackGraph = graph;
        Picture("GraphFill", graph.transform).gameObject.AddComponent<changeColorGraph>();
        Picture("GraphFrame", graph.transform);
        graph.AddComponent<GraphShowCheck>();

        GameObject rig = new GameObject("CameraRig");
        rig.transform.position = new Vector3(0, 8, -30);
        rig.AddComponent<CameraController>();
        GameObject cam = Go("Main Camera", rig.transform);
        // The MainCamera tag is what Camera.main looks up.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<EZCameraShake.CameraShaker>();
        return gm;
    }

    /// <summary>The path asset: track piece, enemy rider, pig with its box, finish gate.</summary>
    static PathScript Path(GameObject assets)
    {
        // Created in memory rather than loaded. It only holds references to the templates built
        // under Assets.
        PathScript path = ScriptableObject.CreateInstance<PathScript>();
        path.pathPrefab = Go("TrackPiece", assets.transform);
        // The chunk marker sits at z 50, halfway along the 100-unit chunkLength used in GamePlay.
        Go("Chunk", path.pathPrefab.transform).AddComponent<PathChunk>().transform.localPosition = new Vector3(0, 0, 50);

        GameObject enemy = Go("Enemy", assets.transform);
        // Turning 180° about y makes the enemy's local +z point to world -z, toward the oncoming
        // player.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        enemy.AddComponent<Animator>();
        EnemyMotor motor = enemy.AddComponent<EnemyMotor>();
        GameObject human = Go("Rider", enemy.transform);
        motor.humanCharacter = human;
        human.AddComponent<Animator>();
        // Because of that turn, local (3, 0, -4) lands at world offset (-3, 0, 4) from the enemy.
        Go("FallPoint", human.transform).transform.localPosition = new Vector3(3, 0, -4);
        Go("LanceFallPoint", human.transform).transform.localPosition = new Vector3(-3, 0, -6);
        bodyAssignning bodies = human.AddComponent<bodyAssignning>();
        // Fifteen inactive body variants. Each is tagged NPC_BODY and has a kinematic Rigidbody
        // and a ragdolHit pointing back to this motor.
        bodies.All_bodys = new GameObject[15];
        for (int i = 0; i < bodies.All_bodys.Length; i++)
        {
            GameObject body = Go("Body" + i, human.transform, false);
            body.tag = "NPC_BODY";
            Box(body, new Vector3(0, 2, 0), new Vector3(2, 3, 2));
            Rigidbody rb = body.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
            body.AddComponent<ragdolHit>().eMotor = motor;
            bodies.All_bodys[i] = body;
        }
        // Group k gets bodies k-1 and k+5; for example, Env_3bodys is Body2 and Body8. Body12 to
        // Body14 belong only to All_bodys.
        bodies.Env_1bodys = new[] { bodies.All_bodys[0], bodies.All_bodys[6] };
        bodies.Env_2bodys = new[] { bodies.All_bodys[1], bodies.All_bodys[7] };
        bodies.Env_3bodys = new[] { bodies.All_bodys[2], bodies.All_bodys[8] };
        bodies.Env_4bodys = new[] { bodies.All_bodys[3], bodies.All_bodys[9] };
        bodies.Env_5bodys = new[] { bodies.All_bodys[4], bodies.All_bodys[10] };
        bodies.Env_6bodys = new[] { bodies.All_bodys[5], bodies.All_bodys[11] };
        GameObject lance = Go("Lance", enemy.transform);
        // Center z 4 with length 6 spans local z 1 to 7, six units beyond the body's front. Unlike
        // the player's lance, this collider is on from the start.
        Box(lance, new Vector3(0, 2, 4), new Vector3(2, 2, 6));
        Rigidbody lanceBody = lance.AddComponent<Rigidbody>();
        lanceBody.isKinematic = true;
        lanceBody.useGravity = false;
        lance.AddComponent<enemyWeaponAttack>().eMotor = motor;
        // The same lance object is also the motor's lanceInsPoint_Right, and the whole enemy is
        // the path's rightEnemies template.
        motor.lanceInsPoint_Right = lance;
        path.rightEnemies = enemy;

        GameObject pig = Go("Pig", assets.transform);
        // Turned like the enemy to face the player.
        pig.transform.rotation = Quaternion.Euler(0, 180, 0);
        pig.AddComponent<Animator>();
        boarRun run = pig.AddComponent<boarRun>();
        run.LootBucket = Go("PigBox", pig.transform);
        run.LootBucket.tag = "PigBox";
        // The loot box is a solid (non-trigger) 2-unit cube tagged PigBox.
        Box(run.LootBucket, new Vector3(0, 2, 0), new Vector3(2, 2, 2));
        path.pigEnemy = pig;

        GameObject gate = Go("FinishGate", assets.transform);
        gate.AddComponent<endPointMove>();
        gate.AddComponent<GateCollider>();
        // The gate is a trigger 8 wide, 4 high and 10 long, centered 2 up.
        Box(gate, new Vector3(0, 2, 0), new Vector3(8, 4, 10), true);
        path.finishPoint = gate;
        return path;
    }

    static void Spawner(PathScript path)
    {
        // At most three hurdles, spaced 200 apart, drawn from the given path asset.
        oneSideHurdleSpawner spawner = new GameObject("Spawner").AddComponent<oneSideHurdleSpawner>();
        spawner.hurdle = path;
        spawner.MaxHurdleToSpawn = 3;
        spawner.HurdleDistance = 200;
    }

    static void Environment()
    {
        GameObject env = new GameObject("Environment");
        envirenmentSelection selection = env.AddComponent<envirenmentSelection>();
        selection.envs = new GameObject[6];
        // Env1 to Env6 sit at indices 0 to 5, all inactive.
        for (int i = 0; i < 6; i++) selection.envs[i] = Go("Env" + (i + 1), env.transform, false);
        skyBoxSet sky = env.AddComponent<skyBoxSet>();
        sky.skyBoxMaterials = new[] { new Material("Sky1"), new Material("Sky2"), new Material("Sky3"), new Material("Sky4") };
    }

    /// <summary>Coin sprites that fly from the run to the coin counter: eleven, since end fires after more than ten land.</summary>
    static GameObject CoinsFlight(string name, Transform canvas, Text counter, GameManager gm)
    {
        // The flight container starts hidden; the coins inside it are active.
        GameObject flight = Ui(name, canvas, false);
        GameObject start = Ui("CoinStart", flight.transform);
        GameObject target = Ui("CoinTarget", counter.transform);
        // SetParent keeps local values, so the target first sits at the counter's origin. Setting
        // position afterwards moves it to world (300, 600, 0).
        target.transform.position = new Vector3(300, 600, 0);
        SpriteRenderer targetSprite = target.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 11; i++)
        {
            // Each coin has its own AudioSource, but all share the start point, target, parent and
            // the same end listener.
            GameObject coin = Ui("Coin" + i, flight.transform);
            coin.AddComponent<SpriteRenderer>();
            coinsMove move = coin.AddComponent<coinsMove>();
            move.destination = target;
            move.coindestination = targetSprite;
            move.position = start.transform;
            move.CoinSound = coin.AddComponent<AudioSource>();
            move.parent = flight;
            move.end = new UnityEngine.Events.UnityEvent();
            // Every coin's own end event, when invoked, hides the whole flight through the
            // manager.
            move.end.AddListener(() => gm.gameobjectDeactive(flight));
        }
        return flight;
    }

    static GameObject Characters(Transform canvas, GamePlayUi ui)
    {
        GameObject panel = Ui("CharSelection", canvas, false);
        ui.coinsText = Label("CharCoins", panel.transform);
        // uniqueName comes from this list while priceId is the position in it, so Char6 gets
        // priceId 3.
        string[] names = { "2", "3", "4", "6", "7" };
        for (int i = 0; i < names.Length; i++)
        {
            unlockSystem unlock = Ui("Char" + names[i], panel.transform).AddComponent<unlockSystem>();
            unlock.priceId = i;
            unlock.uniqueName = names[i];
            unlock.selectBtn = Ui("Select", unlock.transform);
            unlock.lockedBtn = Ui("Locked", unlock.transform);
            unlock.priceText = Label("Price", unlock.lockedBtn.transform);
        }
        // The retention entries are Char5 and Char8, with daysId 0 and 1 and uniqueName "5" and
        // "8".
        string[] days = { "5", "8" };
        for (int i = 0; i < days.Length; i++)
        {
            charSelectionRetention retention = Ui("Char" + days[i], panel.transform).AddComponent<charSelectionRetention>();
            retention.daysId = i;
            retention.uniqueName = days[i];
            retention.retentionBar = Ui("DaysBar", retention.transform);
            retention.currentDayTxt = Label("Day", retention.retentionBar.transform);
            retention.fixedDayTxt = Label("Days", retention.retentionBar.transform);
        }
        return panel;
    }

    static GameObject RatePanel(Transform canvas)
    {
        GameObject panel = Ui("RateUsPanel", canvas, false);
        rateGame rate = panel.AddComponent<rateGame>();
        rate.stars = new GameObject[5];
        // Star1 to Star5 are stored at indices 0 to 4.
        for (int i = 0; i < 5; i++) rate.stars[i] = Picture("Star" + (i + 1), panel.transform).gameObject;
        rate.orangeObj = Picture("Orange", panel.transform).gameObject;
        rate.orangeObj.GetComponent<Image>().color = new Color(1f, 0.6f, 0f);
        rate.greyObj = Picture("Grey", panel.transform).gameObject;
        rate.greyObj.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        return panel;
    }

    /// <summary>The multiplayer panel: profile, login bonus, stakes and matchmaking.</summary>
    static GameObject BetPanel(Transform canvas, GameObject internetPanel)
    {
        GameObject panel = Ui("BetPanel", canvas, false);
        Transform p = panel.transform;
        fbUserDataUI data = panel.AddComponent<fbUserDataUI>();
        data.internetShowPanel = internetPanel;
        data.coinsTxt = Label("BetCoins", p);
        data.notEnoughCoins = Ui("NotEnoughCoins", p, false);
        data.loginBonus = Ui("LoginBonus", p, false);
        data.coinsMove = Ui("BetCoinsFlight", p, false);

        GameObject bets = Ui("Bets", p);
        int[] coins = { 100, 250, 500 };
        // Each button is named after its lives value: Bet3 is 100 coins with totalPlayers 3, Bet5
        // is 250 with 5, and Bet7 is 500 with 7.
        int[] lives = { 3, 5, 7 };
        GameObject[] buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Ui("Bet" + lives[i], bets.transform);
            setBet value = buttons[i].AddComponent<setBet>();
            value.betCoins = coins[i];
            value.totalPlayers = lives[i];
        }
        bets.AddComponent<UI_Anims>().betsObj = buttons;

        data.userData = Ui("UserData", p, false);
        Transform u = data.userData.transform;
        UserPersonalInfo info = data.userData.AddComponent<UserPersonalInfo>();
        // Chained assignment: one Image serves as both data.userPic and info.pprofile. The next
        // line does the same with one Text.
        data.userPic = info.pprofile = Picture("UserPic", u);
        data.userName = info.nameTxt = Label("UserName", u);
        data.userId = Label("UserId", u);
        info.rankSlider = Ui("RankSlider", u).AddComponent<Slider>();
        Label("Rating", info.rankSlider.transform);
        info.totalWinningsTxt = Label("Winnings", u);
        info.gamesWonTxt = Label("GamesWon", u);
        info.winRateTxt = Label("WinRate", u);
        info.currentStreakTxt = Label("Streak", u);
        info.bestStreakTxt = Label("BestStreak", u);
        Label("Rank", u).gameObject.AddComponent<rankNo>();

        data.matchPanel = Ui("MatchPanel", p, false);
        Transform m = data.matchPanel.transform;
        UI_Matching matching = data.matchPanel.AddComponent<UI_Matching>();
        matching.userImg = Picture("MatchUserPic", m);
        matching.userName = Label("MatchUserName", m);
        matching.userBetCoins = Ui("UserStake", m, false);
        Label("UserStakeText", matching.userBetCoins.transform);
        matching.opponentBetCoins = Ui("OpponentStake", m, false);
        Label("OpponentStakeText", matching.opponentBetCoins.transform);
        matching.totalBetCoins = Ui("Pot", m, false);
        Label("PotText", matching.totalBetCoins.transform);
        matching.pics = new[] { Ui("Pic1", m), Ui("Pic2", m) };
        data.backBtnMatchPanel = Ui("MatchBack", m);
        GameObject top = Ui("RollerEnd", m);
        // RollerEnd is moved to world (0, 200, 0). RollerStart stays at the match panel's origin,
        // and moveImg uses both with speed 20.
        top.transform.position = new Vector3(0, 200, 0);
        GameObject roller = Ui("Roller", m);
        roller.AddComponent<Image>();
        moveImg strip = roller.AddComponent<moveImg>();
        strip.endPos = top.transform;
        strip.strtPos = Ui("RollerStart", m).transform;
        strip.speed = 20;
        strip.oppoName = Label("OpponentName", m);
        // The opponent's name starts hidden.
        strip.oppoName.gameObject.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Plain object. Parenting with worldPositionStays false leaves it at the parent's origin until
    /// moved. Activity is set after parenting.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Same as Go, but with a RectTransform for UI.
    /// </summary>
    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The text defaults to empty, and a tag is set only when one is given.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "", string tag = null)
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        if (tag != null) label.gameObject.tag = tag;
        return label;
    }

    static Image Picture(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Image>();
    }

    /// <summary>A rating text that plays its animation and hides again.</summary>
    static Text Popup(string name, Transform parent)
    {
        // Hidden at creation; offItems with a time of 1 goes with its Animation.
        Text text = Label(name, parent);
        text.gameObject.AddComponent<Animation>();
        text.gameObject.AddComponent<offItems>().time = 1f;
        text.gameObject.SetActive(false);
        return text;
    }

    /// <summary>
    /// Particle template under Assets, with destroyItems set to 1.
    /// </summary>
    static GameObject Particle(string name, GameObject assets)
    {
        GameObject particle = Go(name, assets.transform);
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<destroyItems>().time = 1f;
        return particle;
    }

    /// <summary>
    /// Solid unless trigger is passed as true; returns the collider so callers can disable it.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }
}
