/*
 * Tests that drive the whole game through the scene it builds at start, one job per test, and
 * check the results by object name, text and saved values. Most tests call Play.Start, then give
 * Play.Do commands such as "click Name", "wait seconds" and "hit Thrower Target", throw with
 * Play.Throw and find objects with Play.Newest, Play.Child and Engine.Objects. The first test uses
 * the local Start instead, which feeds console commands to Program.Main with a prefs file path.
 * PlayerPrefs, Time.timeScale, IAPButton.StoreAnswersPaid and singletons such as Player.ins and
 * PlayerState.ins are static, so the order of steps inside each test decides what each assert
 * sees.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// One test a job, through the scene that the start builds.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Redirects console input to the given command lines before Program.Main runs, so anything
    /// Main reads from Console gets them, and returns the text Play.Log collects while Main runs.
    /// </summary>
    static string Start(string prefs, string commands)
    {
        Console.SetIn(new StringReader(commands));
        return Play.Log(() => Program.Main(new[] { prefs }));
    }

    [Fact]
    public void FirstStartCreatesTheSavedListsAndALaterStartReadsThemBack()
    {
        // A fresh file name each run, so the first start finds no saved file and begins from
        // defaults.
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        // PlayerPrefs is static and shared by every test in the process, so values left by another
        // test are cleared first.
        PlayerPrefs.DeleteAll();
        // The carriage returns are removed so the match holds with either line ending.
        Assert.Contains("Coins: 0\nBestScore: 0\nApples: 0", Start(prefs, "show\n").Replace("\r", ""));
        // Reopens the file that the first start saved. The asserts then check the defaults it
        // wrote: booster index -1, the first spear and first helmet equipped, the rest locked, and
        // both boosters locked.
        Engine.OpenPrefs(prefs);
        Assert.Equal(-1, PlayerPrefs.GetInt("Current Booster"));
        Assert.Equal(new[] { ItemState.Equip, ItemState.Lock, ItemState.Lock, ItemState.Lock }, JsonHelper.FromJson<PlayerSpearData>(PlayerPrefs.GetString("Spear Data")).Select(d => d.state));
        Assert.Equal(new[] { ItemState.Equip, ItemState.Lock, ItemState.Lock }, JsonHelper.FromJson<PlayerHelmetData>(PlayerPrefs.GetString("Helmet Data")).Select(d => d.state));
        Assert.Equal(new[] { ItemState.Lock, ItemState.Lock }, JsonHelper.FromJson<PlayerBoosterData>(PlayerPrefs.GetString("Booster Data")).Select(d => d.state));
        PlayerPrefs.SetInt("Player Coin", 40);
        PlayerPrefs.SetInt("Best Score", 3);
        PlayerPrefs.SetInt("Current Apple", 2);
        // Changes the stored state of spear number 1 from 1 to 0, which the assert after the
        // restart reads back as ItemState.Unlock. The text match works only because the JSON is
        // stored compact, with no spaces after the colons.
        PlayerPrefs.SetString("Spear Data", PlayerPrefs.GetString("Spear Data").Replace("\"number\":1,\"state\":1", "\"number\":1,\"state\":0"));
        // Save writes to the file that OpenPrefs named, so the second start reads these values
        // from disk rather than from memory.
        PlayerPrefs.Save();

        Assert.Contains("Coins: 40\nBestScore: 3\nApples: 2", Start(prefs, "show\n").Replace("\r", ""));
        Assert.Equal(ItemState.Unlock, PlayerState.ins.spearData[1].state);
        File.Delete(prefs);
    }

    [Fact]
    public void PlayStartsWithANewPlayerAndSpawnsTheFirstTurnAtTheFactorysPlaces()
    {
        Play.Start();
        var menuPlayer = Player.ins;
        // Waits just over two seconds after Play so that the first turn has spawned.
        Play.Do("click Play", "wait 2.1");
        Assert.NotNull(Play.Newest("Score"));
        Assert.Null(Play.Newest("Coins"));
        // The implicit bool of a destroyed object is false, so this passes only if the menu's
        // player was destroyed, not merely replaced.
        Assert.False(menuPlayer);
        Assert.Equal(Player.ins.gameObject, Play.Newest("Player(Clone)"));
        var enemies = Engine.Objects.Where(go => go.GetComponent<Enemy>() != null).ToList();
        Assert.NotEmpty(enemies);
        var view = Resolution.screenInWorldPoint;
        foreach (var enemy in enemies)
        {
            Assert.Contains(enemy.name, new[] { "SpearEnemy(Clone)", "BowEnemy(Clone)" });
            // Every enemy must lie at x 0 or more and at least 6 units inside the edges that
            // Resolution.screenInWorldPoint gives.
            Assert.InRange(enemy.transform.position.x, 0, view.x - 6);
            Assert.InRange(enemy.transform.position.y, -view.y + 6, view.y - 6);
        }
    }

    [Fact]
    public void A_DragShowsTheAimAndTurnsTheBodyAndTheReleaseThrowsAlongTheAim()
    {
        Play.Start();
        Play.Do("click Play");
        var aboveBody = Play.Child(Player.ins, "AboveBody");
        // Presses at screen point (300, 500) and drags to (100, 400), a drag of (-200, -100). The
        // throw goes the opposite way, along (2, 1). ScreenToWorldPoint only shifts and scales
        // both axes by the same factor, so the angle is the same in world space.
        Engine.SetMouse(true, new Vector2(300, 500));
        Engine.Frame();
        Engine.SetMouse(true, new Vector2(100, 400));
        Engine.Frame();
        Assert.NotNull(Play.Newest("TipLine"));
        // For a turn about z the quaternion's z is sin(angle/2), so z above 0.05 means the upper
        // body turned counterclockwise by more than about 5.7 degrees.
        Assert.True(aboveBody.localRotation.z > 0.05f);
        Engine.SetMouse(false, new Vector2(100, 400));
        Engine.Frame();
        Assert.Null(Play.Newest("TipLine"));
        // The spear is checked one frame after the release, the frame in which it is found flying.
        Engine.Frame();
        var spear = Play.Newest("Spear(Clone)").GetComponent<Rigidbody2D>();
        Assert.Equal(WeaponFactory.instance.transform, spear.transform.parent);
        // Speed 30 to three decimals, in the aim direction to within 0.1 degrees.
        Assert.Equal(30, spear.velocity.magnitude, 3);
        Assert.True(Vector2.Angle(spear.velocity, new Vector2(2, 1)) < 0.1f);
    }

    [Fact]
    public void HitsDamageByLayerAndA_KillScoresPaysAndLaunchesTheBody()
    {
        Play.Start();
        Play.PlayAlone();
        var enemy = Play.Spawn(EnemyPrefabType.spear).GetComponent<Enemy>();
        // The wait lets the spear enemy throw. After its spear hits the player's body, belowHealth
        // reads 1.
        Play.Do("wait 1.1", "hit EnemySpear(Clone) Player(Clone)/Body");
        Assert.Equal(1, Player.ins.belowHealth);
        Play.Throw();
        Play.Do("hit Spear(Clone) SpearEnemy(Clone)/Body");
        // One body hit leaves the enemy's belowHealth at 1, and the following leg hit kills it.
        // That kill gives score 1 and 10 coins, in both the text and the saved state.
        Assert.Equal(1, enemy.belowHealth);
        Play.Throw();
        Play.Do("hit Spear(Clone) SpearEnemy(Clone)/Leg");
        Assert.True(enemy.isDeath);
        Assert.Equal("1", Play.Text("Score"));
        Assert.Equal("10", Play.Text("CoinScore"));
        Assert.Equal(10, PlayerState.ins.GetCoin());
        var body = enemy.GetComponent<Rigidbody2D>();
        // The dead body is made dynamic and launched at (80, 80).
        Assert.False(body.isKinematic);
        Assert.Equal(new Vector2(80, 80), body.velocity);
        var second = Play.Spawn(EnemyPrefabType.spear).GetComponent<Enemy>();
        Play.Throw();
        // A head hit kills a fresh enemy with one spear and adds a HeadShot effect.
        Play.Do("hit Spear(Clone) SpearEnemy(Clone)/Head");
        Assert.True(second.isDeath);
        Assert.NotNull(Play.Newest("HeadShot(Clone)"));
        Assert.Equal("2", Play.Text("Score"));
    }

    [Fact]
    public void ArmourPinsStopsAbsorbsBouncesAndFliesOff()
    {
        Play.Start();
        Play.PlayAlone();
        // The armour chance is set to 1 so that the sword enemy always spawns with the wooden
        // shield.
        var sword = Play.Spawn(EnemyPrefabType.sword, t => t.sword.hasArmor1Percent = 1);
        var wood = Play.Child(sword, "Shield1");
        var spear = Play.Throw()[0];
        Play.Do("hit Spear(Clone) SwordEnemy(Clone)/Shield1");
        // The first spear sticks in the wooden shield and its Rigidbody2D is destroyed. The third
        // hit deactivates the shield.
        Assert.Equal(wood, spear.transform.parent);
        Assert.False(spear);
        Play.Throw();
        Play.Do("hit Spear(Clone) SwordEnemy(Clone)/Shield1");
        Play.Throw();
        Play.Do("hit Spear(Clone) SwordEnemy(Clone)/Shield1");
        Assert.False(wood.gameObject.activeSelf);

        var helmet = Play.Child(Play.Child(sword, "Head"), "Helmet1").GetComponent<HatInfor>();
        spear = Play.Throw()[0];
        Play.Do("hit Spear(Clone) Head/Helmet1");
        // A spear in Helmet1 sticks to the helmet, which is knocked off the head (parent null) and
        // made dynamic.
        Assert.Equal(helmet.transform, spear.transform.parent);
        Assert.Null(helmet.transform.parent);
        Assert.False(helmet.r2.isKinematic);

        Play.Spawn(EnemyPrefabType.sword, t => t.sword.hasArmor2Percent = 1);
        spear = Play.Throw()[0];
        Play.Do("hit Spear(Clone) SwordEnemy(Clone)/Shield2");
        // Shield2 stops the spear dead, and the spear stays under the weapon factory.
        Assert.Equal(Vector2.zero, spear.velocity);
        Assert.Equal(WeaponFactory.instance.transform, spear.transform.parent);

        var energy = Play.Child(Play.Spawn(EnemyPrefabType.bow, t => t.bow.hasShield1 = 1).transform, "EnergyShield");
        spear = Play.Throw()[0];
        Play.Do("hit Spear(Clone) BowEnemy(Clone)/EnergyShield");
        // The energy shield deactivates the first spear and survives it. The second hit
        // deactivates the shield.
        Assert.False(spear.gameObject.activeSelf);
        Assert.True(energy.gameObject.activeSelf);
        Play.Throw();
        Play.Do("hit Spear(Clone) BowEnemy(Clone)/EnergyShield");
        Assert.False(energy.gameObject.activeSelf);

        Play.Spawn(EnemyPrefabType.bow, t => t.bow.hasShield2 = 1);
        spear = Play.Throw()[0];
        var velocity = spear.velocity;
        Play.Do("hit Spear(Clone) BowEnemy(Clone)/ReflectShield");
        // The reflect shield sends the spear back with its velocity negated.
        Assert.Equal(-velocity, spear.velocity);

        var coinHelmet = Play.Child(Play.Child(Play.Spawn(EnemyPrefabType.spear, t => t.spear.hasHelmet2Percent = 1), "Head"), "Helmet2");
        spear = Play.Throw()[0];
        velocity = spear.velocity;
        Play.Do("hit Spear(Clone) Head/Helmet2");
        // A spear passes Helmet2 with the same velocity, and the helmet stays on the head.
        Assert.Equal(velocity, spear.velocity);
        Assert.Equal(WeaponFactory.instance.transform, spear.transform.parent);
        Assert.NotNull(coinHelmet.parent);
    }

    /// <summary>
    /// The launch from the shoot point passes through the chosen target under the weapon's gravity.
    /// </summary>
    static void AssertArcThrough(Rigidbody2D bullet, Vector3 target)
    {
        Vector2 start = bullet.transform.position;
        // The time to reach the target's x is dx / vx. The fall over that time is compared using
        // the fixed 9.81. For example, dx = 20 and vx = 10 give t = 2, so y must equal y0 + 2·vy −
        // 19.62 to two decimals. t must be positive, so vx must point toward the target.
        float t = (target.x - start.x) / bullet.velocity.x;
        Assert.True(t > 0);
        Assert.Equal(target.y, start.y + bullet.velocity.y * t - 9.81f * t * t / 2, 2);
    }

    [Fact]
    public void EnemiesAimAtHeadBodyOrLegByPercentWithTheArcOfGetV0()
    {
        Play.Start();
        Play.PlayAlone();
        var controller = PlayerController.instance;
        // Percent weights the choice among head, body and leg. A weight of 100 in one slot forces
        // that part, as the three asserts that follow show.
        Play.Spawn(EnemyPrefabType.spear).GetComponent<SpearAI>().Percent = new float[] { 100, 0, 0 };
        Play.Do("wait 1.1");
        AssertArcThrough(Play.Newest("EnemySpear(Clone)").GetComponent<Rigidbody2D>(), controller.head.position);

        Play.Spawn(EnemyPrefabType.bow).GetComponent<ArrowAI>().Percent = new float[] { 0, 0, 100 };
        Play.Do("wait 1.1");
        AssertArcThrough(Play.Newest("Arrow(Clone)").GetComponent<Rigidbody2D>(), controller.leg.position);

        var mage = Play.Spawn(EnemyPrefabType.staff, t => t.staff.twoBallPercent = 1).GetComponent<MageAI>();
        mage.Percent = new float[] { 0, 100, 0 };
        // With two balls, the second aims 5 units left of the player's body.
        Play.Do("wait 0.06");
        var balls = Engine.Objects.Where(go => go.name == "FireBall(Clone)").Select(go => go.GetComponent<Rigidbody2D>()).ToList();
        Assert.Equal(2, balls.Count);
        AssertArcThrough(balls[0], controller.body.position);
        AssertArcThrough(balls[1], controller.body.position - new Vector3(5, 0));

        var teleporter = Play.Spawn(EnemyPrefabType.staff, t => t.staff.canTeleportPercent = 1);
        var spawnPoint = teleporter.transform.position;
        Play.Do("wait 1.1");
        // Within 1.1 seconds a teleporting mage has left its spawn point. A mage spawned with a
        // shield shows MageShield at once.
        Assert.NotEqual(spawnPoint, teleporter.transform.position);
        Assert.True(Play.Child(Play.Spawn(EnemyPrefabType.staff, t => t.staff.hasShieldPercent = 1).transform, "MageShield").gameObject.activeSelf);

        var sword = Play.Spawn(EnemyPrefabType.sword);
        sword.GetComponent<SwordAI>().Percent = new float[] { 100, 0, 0 };
        Play.Do("wait 1");
        // After 1 second the sword enemy is still more than 12 units right of the player and has
        // thrown nothing. After 4.5 seconds more it is within 12 units and has thrown exactly one
        // sword, aimed at the head at speed 20.
        Assert.True(sword.transform.position.x > controller.transform.position.x + 12);
        Assert.Null(Play.Newest("Sword(Clone)"));
        Play.Do("wait 4.5");
        Assert.True(sword.transform.position.x < controller.transform.position.x + 12);
        Assert.Single(Engine.Objects, go => go.name == "Sword(Clone)");
        var blade = Play.Newest("Sword(Clone)").GetComponent<Rigidbody2D>();
        Assert.True(Vector2.Angle(blade.velocity, controller.head.position - blade.transform.position) < 0.1f);
        Assert.Equal(20, blade.velocity.magnitude, 3);
    }

    [Fact]
    public void PowerShotsCostCoinsAndChangeTheNextThrow()
    {
        Play.Start();
        PlayerState.ins.SetCoin(70);
        Play.PlayAlone();
        Assert.Equal("70", Play.Text("CoinScore"));
        Play.Spawn(EnemyPrefabType.spear);
        Play.Do("click ThreePow");
        // ThreePow costs 20 (70 to 50), makes the next throw three spears, and the throw after
        // that is single again.
        Assert.Equal("50", Play.Text("CoinScore"));
        Assert.Equal(3, Play.Throw().Count);
        Assert.Single(Play.Throw());
        Play.Do("click ExpShoot");
        // ExpShoot costs 40 (50 to 10). The spear that hits the wall is deactivated and leaves a
        // BigExplosion.
        Assert.Equal(10, PlayerState.ins.GetCoin());
        var spear = Play.Throw()[0];
        Play.Do("hit Spear(Clone) Wall");
        Assert.NotNull(Play.Newest("BigExplosion(Clone)"));
        Assert.False(spear.gameObject.activeSelf);
        // The explosion touches body and head but kills once: score 1 and 10 coins (10 to 20).
        Play.Do("hit BigExplosion(Clone) SpearEnemy(Clone)/Body", "hit BigExplosion(Clone) SpearEnemy(Clone)/Head");
        Assert.Equal("1", Play.Text("Score"));
        Assert.Equal(20, PlayerState.ins.GetCoin());
        Play.Do("click XuyenShoot");
        Assert.Equal("20", Play.Text("CoinScore"));
        // With 20 coins XuyenShoot is refused: the coins stay at 20 and the flag stays false.
        Assert.False(PlayerState.isXuyen);
    }

    [Fact]
    public void HittingAnAppleCountsItAndSavesIt()
    {
        Play.Start();
        Play.PlayAlone();
        var apple = Play.Child(Play.Child(Play.Spawn(EnemyPrefabType.bow, t => t.bow.hasApple = 1), "Head"), "Apple");
        var spear = Play.Throw()[0];
        Play.Do("hit Spear(Clone) Head/Apple");
        // The apple ends up carried by the spear, and the apple count becomes 1.
        Assert.Equal(spear.transform, apple.parent);
        Assert.Equal(1, PlayerState.ins.GetApple());
    }

    [Fact]
    public void OneSecondAfterDeathTheLoseScreenShowsTheRunAndSavesA_NewBest()
    {
        Play.Start();
        Play.LoseAfterAKill();
        // The lose screen is still absent at 0.9 seconds and present at 1.1. It shows the run's
        // counts and the new best, and hides the game's Score.
        Play.Do("wait 0.9");
        Assert.Null(Play.Newest("LoseScore"));
        Play.Do("wait 0.2");
        Assert.Equal(new[] { "Score: 1", "x1", "x1", "x1", "x0", "x10", "Best:1" },
            new[] { "LoseScore", "HeadShots", "TotalShots", "Hits", "AppleCount", "CoinsEarned", "BestScoreLose" }.Select(Play.Text));
        Assert.Null(Play.Newest("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Best Score"));
    }

    [Fact]
    public void TheRewardedVideoAddsTheCoinsOfTheBonusShown()
    {
        // With this seed the lose screen offers a video.
        Play.Start(2);
        Play.LoseAfterAKill();
        Play.Do("wait 1.1");
        // Drops the first character of the bonus text before parsing. The expected total is the
        // kill's 10 coins plus 10 for each bonus step above 1, so a bonus of 3 gives 30.
        int bonus = int.Parse(Play.Text("RewardBonus").Substring(1));
        Play.Do("click Reward");
        Assert.Equal(10 + (bonus - 1) * 10, PlayerState.ins.GetCoin());
    }

    [Fact]
    public void TheLeaderboardSignsInSubmitsA_NewBestAndShows()
    {
        Play.Start();
        Play.LoseAfterAKill();
        Play.Do("wait 1.1");
        string log = Play.Log(() => Play.Do("click Leaderboard"));
        Assert.Contains("Signed in", log);
        // The log must show the sign-in, the submit of the best score 1 to the named leaderboard,
        // and its display, all from one click.
        Assert.Contains("Submitted 1 to leaderboard_top_1_player", log);
        Assert.Contains("Leaderboard leaderboard_top_1_player:", log);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Play.Start();
        Play.LoseAfterAKill();
        Play.Do("wait 1.1");
        Assert.Contains("store page", Play.Log(() => Play.Do("click Rate")));
    }

    [Fact]
    public void PauseFreezesTheGameResumeGoesOnReplayRestartsAndHomeGoesBack()
    {
        Play.Start();
        Play.Do("click Play", "click Pause", "wait 3");
        // Time is frozen while paused. Nothing can be thrown, no enemy appears within 3 seconds,
        // and the HUD's Score is hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(Play.Throw());
        Assert.NotNull(Play.Newest("Resume"));
        Assert.Null(Play.Newest("Score"));
        Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<Enemy>() != null);
        Play.Do("click Resume", "wait 2.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Play.Newest("Spear(Clone)"));
        Assert.Contains(Engine.Objects, go => go.GetComponent<Enemy>() != null);
        var player = Player.ins;
        // Replay keeps normal time, destroys the old player, clears the enemies and shows the
        // Score again. Home returns to the menu with Coins shown.
        Play.Do("click Pause", "click Replay");
        Assert.Equal(1, Time.timeScale);
        Assert.False(player);
        Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<Enemy>() != null);
        Assert.NotNull(Play.Newest("Score"));
        Play.Do("click Pause", "click Home");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Play.Newest("Coins"));
        Assert.Null(Play.Newest("Score"));
    }

    [Fact]
    public void TheShopSellsForCoinsBestScoreAndApplesAndThePlayerWearsWhatIsEquipped()
    {
        Play.Start();
        PlayerState.ins.SetCoin(400);
        PlayerState.ins.SetBestScore(5);
        PlayerState.ins.SetApple(1);
        // Buying spear 0 costs 100 (400 to 300) and equips the iron spear on the player. Its row's
        // button then reads Equip.
        Play.Do("click Shop", "click Buy 0");
        Assert.Equal("300", Play.Text("Coins"));
        Assert.Equal("Iron Spear shaft", Player.ins.GetComponent<Inventory>().spear1.sprite.name);
        var rows = Enumerable.Range(0, ShopController.ins.transform.childCount).Select(i => ShopController.ins.transform.GetChild(i)).Where(t => t.GetComponent<ItemShop>() != null).ToList();
        Assert.True(Play.Child(rows[0], "Buy").gameObject.activeInHierarchy);
        Assert.Equal("Equip", Play.Child(Play.Child(rows[0], "Buy"), "BuyText").GetComponent<UnityEngine.UI.Text>().text);
        Play.Do("click Buy 2");
        // Buy 2 changes nothing: the apples stay at 1 and spear 1 stays current. Buy 1 then makes
        // spear 2 current and leaves the best score at 5, so the score is not spent.
        Assert.Equal(1, PlayerState.ins.GetApple());
        Assert.Equal(1, WeaponManager.ins.GetCurSpear().number);
        Play.Do("click Buy 1");
        Assert.Equal(2, WeaponManager.ins.GetCurSpear().number);
        Assert.Equal(5, PlayerState.ins.GetBestScore());

        Play.Do("click HelmetTab", "click Buy 0");
        // Helmet 0 costs 50 (300 to 250) and shows LeatherHelmet on the player.
        Assert.Equal(250, PlayerState.ins.GetCoin());
        var helmet = Player.ins.GetComponent<Inventory>().helmetSprite;
        Assert.True(helmet.gameObject.activeSelf);
        Assert.Equal("LeatherHelmet", helmet.sprite.name);
        Play.Do("click CloseShop");
        Play.Throw();
        // Knocks the helmet off with a spear, moves it to the wall, then clicks Buy 0 twice in the
        // helmet tab. After that the helmet is back under the Head and kinematic again.
        Play.Do("hit Spear(Clone) Head/Helmet", "hit Helmet Wall", "click Shop", "click HelmetTab", "click Buy 0", "click Buy 0");
        Assert.Equal(Play.Child(Player.ins, "Head"), helmet.transform.parent);
        Assert.True(helmet.GetComponent<HatInfor>().r2.isKinematic);

        Play.Do("click BoosterTab", "click Buy 1");
        // Booster 1 costs 200 (250 to 50) and puts a MetalShield under the shield point. Buy 0
        // then leaves both the coins and the current booster index unchanged.
        Assert.Equal(50, PlayerState.ins.GetCoin());
        Assert.Equal("MetalShield(Clone)", Player.ins.GetComponent<Inventory>().shieldPoint.GetChild(0).name);
        Play.Do("click Buy 0");
        Assert.Equal(50, PlayerState.ins.GetCoin());
        Assert.Equal(1, PlayerState.ins.GetCurBoosterIndex());
    }

    [Fact]
    public void A_CoinPackTheStoreRefusesAddsNothingAndA_PaidOneAddsItsCoins()
    {
        Play.Start();
        Play.Do("click Shop", "click MoreCoinsTab");
        // By default the store refuses, which logs that message and adds no coins.
        Assert.Contains("Mua that bai", Play.Log(() => Play.Do("click CoinPack100")));
        Assert.Equal(0, PlayerState.ins.GetCoin());
        IAPButton.StoreAnswersPaid = true;
        Play.Do("click CoinPack500");
        // The flag is static, so it is set back at once for the other tests.
        IAPButton.StoreAnswersPaid = false;
        Assert.Equal(500, PlayerState.ins.GetCoin());
        Assert.Equal("500", Play.Text("Coins"));
    }

    static int Hearts(string side)
    {
        // Counts the heart objects of one side, one for each life left.
        return Engine.Objects.Count(go => go.name == side + "Heart");
    }

    [Fact]
    public void TwoPlayersLoseLivesRespawnShieldedTakeHeartsAndOneWins()
    {
        Play.Start();
        Play.Do("click TwoPlayers");
        Assert.Equal(5, Hearts("Left"));
        Assert.Equal(5, Hearts("Right"));
        // The left player starts with an energy shield, and its first throw after 1.1 seconds
        // flies right.
        Assert.NotNull(Play.Child(Play.Newest("LeftPlayer(Clone)"), "EnergyShield(Clone)"));
        Play.Do("wait 1.1");
        Assert.True(Assert.Single(Play.Throw()).velocity.x > 0);
        Play.Do("hit Spear(Clone) RightPlayer(Clone)/Head", "wait 1.52");
        // A head hit takes a right heart, and after 1.52 seconds the right player respawns with a
        // shield.
        Assert.Equal(4, Hearts("Right"));
        Assert.NotNull(Play.Child(Play.Newest("RightPlayer(Clone)"), "EnergyShield(Clone)"));
        Play.Do("wait 8");
        var heart = Play.Newest("Heart(Clone)").GetComponent<Collider2D>();
        // Drags on the right side of the 1920-pixel-wide screen, so the right player throws, and
        // the spear flies left. Touching the Heart pickup with it restores the right side to 5
        // hearts.
        var spear = Assert.Single(Play.Throw("1700 500 1900 400"));
        Assert.True(spear.velocity.x < 0);
        Engine.Touch(spear.GetComponent<Collider2D>(), heart);
        Assert.Equal(5, Hearts("Right"));
        // Five more head hits, each after a 1.6-second wait, take the right player's hearts, and
        // the left player wins.
        for (int i = 0; i < 5; i++)
        {
            Play.Do("wait 1.6");
            Play.Throw();
            Play.Do("hit Spear(Clone) RightPlayer(Clone)/Head");
        }
        Assert.Equal("Player 1 Win", Play.Text("WinText"));
        Play.Do("click Replay");
        Assert.Null(Play.Newest("WinText"));
        Assert.Equal(5, Hearts("Right"));
        Play.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Play.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        // After a replay the left player's spawn shield is gone within 1.1 seconds.
        Play.Do("click Pause", "click Replay", "wait 1.1");
        Assert.Null(Play.Child(Play.Newest("LeftPlayer(Clone)"), "EnergyShield(Clone)"));
        Play.Throw();
        Play.Do("hit Spear(Clone) RightPlayer(Clone)/Head", "click Pause", "click Replay", "wait 2");
        // A kill just before a replay still leaves exactly one right player after 2 seconds.
        Assert.Single(Engine.Objects, go => go.name == "RightPlayer(Clone)");
    }

    [Fact]
    public void A_SpentSpearGoesBackToThePoolAndIsThrownAgain()
    {
        Play.Start();
        Play.Do("click Play");
        var spear = Play.Throw()[0];
        var velocity = spear.velocity;
        Play.Do("hit Spear(Clone) Wall");
        Assert.False(spear.gameObject.activeSelf);
        var again = Play.Throw()[0];
        // The spent spear is deactivated and reused for the next throw, with the same velocity, so
        // the spear pool holds just one.
        Assert.Same(spear.gameObject, again.gameObject);
        Assert.Equal(velocity, again.velocity);
        Assert.Single(WeaponFactory.instance.poolers[WeaponType.Spear]);
    }
}
