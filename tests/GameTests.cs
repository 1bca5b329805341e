using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's features, then the rules they rest on, all through the scenes that play/ builds.
public class GameTests
{
    /// <summary>
    /// Collects the console lines, where the stubs report sounds as "play: name" and "sound: name",
    /// so tests can count them with a regex.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // The mouse starts 3.67 units right of the player (screen 800 x 600, 60 pixels a unit).
    void Load(string level)
    {
        // The console is redirected before the scene loads, so sounds played as it starts are
        // captured too.
        Console.SetOut(output);
        // Keys held or tapped in an earlier test would otherwise still count as pressed in this
        // one.
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            Input.Release(key);
        }
        // A y of 300 is the centre row, so the aim points straight along +x.
        Input.mousePosition = new Vector3(620, 300, 0);
        // The shop sets timeScale to 0 while it is open, and a test that ends with the shop open
        // would leave the next scene frozen.
        Time.timeScale = 1;
        // The exit button sets Engine.quit, so it is cleared here for tests that check it.
        Engine.quit = false;
        // A fixed seed keeps the music pick and the power-up drops the same on every run, which
        // the range checks on drops depend on.
        UnityEngine.Random.InitState(3);
        Scenes.Register();
        Engine.Load(level);
    }

    static void Run(float seconds)
    {
        // The frame count is seconds over the fixed step, rounded, so a span shorter than half a
        // step runs no frame at all.
        for (int i = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i > 0; i--)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Takes the first match in Engine.objects order; First throws if no object has the component.
    /// </summary>
    static T Find<T>() where T : Component => Engine.objects.Select(g => g.GetComponent<T>()).First(c => c != null);
    /// <summary>
    /// Throws if no object has that name; if several share it, the first one wins.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(g => g.name == name);
    static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    static void Click(string name) => Named(name).GetComponent<Button>().onClick.Invoke();
    /// <summary>
    /// Counts objects, not components, so an object with two of T counts once.
    /// </summary>
    static int Count<T>() where T : Component => Engine.objects.Count(g => g.GetComponent<T>() != null);
    static GameObject Enemy(float x, float y) => Spawn(Find<SpawnerScript>().enemyPrefabs[0], x, y);
    /// <summary>
    /// Instantiate returns Object, so the cast is needed to reach GameObject members.
    /// </summary>
    static GameObject Spawn(GameObject prefab, float x, float y) =>
        (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>
    /// 1000 damage is more than any enemy here has, the boss included at 500, so one call kills.
    /// </summary>
    static void Kill(GameObject enemy) => enemy.SendMessage("takeDamage", 1000f);

    /// <summary>
    /// Escape opens the shop, the click buys the item, and the mouse then moves to screenX on the
    /// centre row. The left tap drops the item there, and a second Escape closes the shop. Each
    /// short Run lets the scripts see that input in a frame before the next one comes.
    /// </summary>
    static void Place(string button, float screenX)
    {
        Input.Tap(KeyCode.Escape);
        Run(0.02f);
        Click(button);
        Input.mousePosition = new Vector3(screenX, 300, 0);
        Run(0.02f);
        Input.Tap(KeyCode.Mouse0);
        Run(0.02f);
        Input.Tap(KeyCode.Escape);
        Run(0.02f);
    }

    [Fact]
    public void IntroTypesALetterAPauseThenLoadsMainMenu()
    {
        Load("Intro");
        Text title = Find<TypeWriterText>().text;
        // Times add up: "W" at 0.3 s, "WA" at 0.5 s, "WAVES" at 1.1 s, and the menu only at 2.2 s.
        Run(0.3f);
        Assert.Equal("W", title.text);
        Run(0.2f);
        Assert.Equal("WA", title.text);
        Run(0.6f);
        Assert.Equal("WAVES", title.text);
        Assert.Equal("Intro", Application.loadedLevelName);
        Run(1.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuSwitchesBetweenPlayAndTutorialAndLoadsEach()
    {
        Load("MainMenu");
        Run(0.02f);
        Assert.True(Named("playGame").activeInHierarchy);
        Assert.False(Named("tutorial").activeInHierarchy);
        Click("LeftButton");
        Run(0.02f);
        Assert.False(Named("playGame").activeInHierarchy);
        Assert.True(Named("tutorial").activeInHierarchy);
        Click("tutorial");
        Run(0.02f);
        Assert.Equal("TutorialScene", Application.loadedLevelName);

        Load("MainMenu");
        Run(0.02f);
        // Two clicks of RightButton bring playGame back, so with two options each click toggles
        // between them.
        Click("RightButton");
        Run(0.02f);
        Click("RightButton");
        Run(0.02f);
        Assert.True(Named("playGame").activeInHierarchy);
        // Exit only sets the flag; the scene keeps running, so playGame can still be clicked after
        // it.
        Click("exitGame");
        Assert.True(Engine.quit);
        Click("playGame");
        Run(0.02f);
        Assert.Equal("TestScene", Application.loadedLevelName);
    }

    [Fact]
    public void HelpScreenReturnsToMainMenuOnAnyInput()
    {
        Load("TutorialScene");
        Run(0.1f);
        Assert.Equal("TutorialScene", Application.loadedLevelName);
        // The right mouse button stands in for "any input".
        Input.Tap(KeyCode.Mouse1);
        Run(0.02f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerFacesTheMouseAndShootsBulletsThatHurtEnemies()
    {
        Load("TestScene");
        Run(0.02f);
        // An x of 1 for the rotated up axis means the player faces +x, toward the mouse 3.67 units
        // right.
        Assert.Equal(1, (Named("Player").transform.rotation * Vector3.up).x, 3);
        Assert.Equal(3.67f, Named("Crosshair").transform.position.x, 2);

        // An enemy at x 3 lies in the line of fire. One tap takes it from the 50 that ordinary
        // enemies start with down to 25, and the bullet is gone after the hit.
        EnemyAI enemy = Enemy(3, 0).GetComponent<EnemyAI>();
        Input.Tap(KeyCode.Mouse0);
        Run(0.3f);
        Assert.Equal("+25", enemy.healthText.text);
        Assert.Equal(0, Count<Bullet>());

        // Screen (400, 600) is the top centre, so these shots go straight up and hit nothing.
        // Holding for 0.6 s fires three, plus the earlier tap, which makes four shoot sounds.
        Input.mousePosition = new Vector3(400, 600, 0);
        Input.Hold(KeyCode.Mouse0);
        Run(0.6f);
        Input.Release(KeyCode.Mouse0);
        Assert.Equal(3, Count<Bullet>());
        Assert.Equal(4, Regex.Matches(output.ToString(), "sound: shoot").Count);
        Run(3f);
        Assert.Equal(0, Count<Bullet>());
    }

    [Fact]
    public void GrenadesToggleAndDamageEveryEnemyNearTheHit()
    {
        Load("TestScene");
        Run(0.02f);
        // The enemies at (3, 0) and (3, 2.5) are near the grenade's hit; the one at (-6, -4) is
        // out of reach.
        GameObject near = Enemy(3, 0), beside = Enemy(3, 2.5f), far = Enemy(-6, -4);
        Input.Tap(KeyCode.Mouse1);
        Run(0.02f);
        Assert.Equal("3", TextOf("GrenadeText"));
        Input.Tap(KeyCode.Mouse0);
        Run(0.02f);
        Assert.Equal("2", TextOf("GrenadeText"));
        Run(0.3f);
        Assert.True(near == null && beside == null);
        Assert.False(far == null);
        // Two kills at 75 each take 1000 to 1150. That matches the later 1075, and the
        // double-points kill adds 150 to reach 1225.
        Assert.Equal("1150", TextOf("PointsText"));
        Assert.Contains("sound: hit", output.ToString());

        // With no grenades left a throw spawns none, and toggling grenade mode then hides the
        // label.
        Find<PlayerController>().grenades = 0;
        Input.Tap(KeyCode.Mouse0);
        Run(0.02f);
        Assert.Equal(0, Count<Grenade>());
        Input.Tap(KeyCode.Mouse1);
        Run(0.02f);
        Assert.False(Named("GrenadeText").activeInHierarchy);
    }

    [Fact]
    public void EnemiesChaseHitAndDieWithPointsDropsAndShake()
    {
        Load("TestScene");
        Run(0.02f);
        GameObject enemy = Enemy(4, 0);
        // In 1.6 s the enemy walks from x 4 to just under 1 and faces -x. Its own health is
        // untouched, and each contact takes 10 off the player: 90, then 80 a second later.
        Run(1.6f);
        Assert.InRange(enemy.transform.position.x, 0.9f, 1);
        Assert.Equal(-1, (enemy.transform.rotation * Vector3.up).x, 3);
        Assert.Equal("+50", enemy.GetComponent<EnemyAI>().healthText.text);
        Assert.Equal("+90", TextOf("HealthText"));
        Run(1f);
        Assert.Equal("+80", TextOf("HealthText"));

        SpawnerScript spawner = Find<SpawnerScript>();
        int left = spawner.enemiesLeft;
        GameObject second = Enemy(-4, 0);
        Run(0.02f);
        // Killing the same enemy twice counts once: points rise by one kill's 75 and enemiesLeft
        // drops by one.
        Kill(enemy);
        Kill(enemy);
        Assert.Equal(1075, Find<PlayerController>().curPoints);
        Assert.Equal(left - 1, spawner.enemiesLeft);
        Assert.Equal(1, spawner.enemiesOnField);
        Assert.Contains("sound: hit", output.ToString());
        Find<PlayerController>().activateDoublePoints = true;
        Run(0.02f);
        Kill(second);
        Assert.Equal(1225, Find<PlayerController>().curPoints);
        Run(0.04f);
        // The camera shakes right after the kills and is back at (0, 0, -10) half a second later,
        // when both explosions are also gone.
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(2, Engine.objects.Count(g => g.name == "Explosion(Clone)"));
        Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(0, Engine.objects.Count(g => g.name == "Explosion(Clone)"));

        // Forty-five kills at once with the fixed seed drop between 2 and 9 pickups. Together with
        // the 2 earlier kills they make 47 on the death screen.
        GameObject[] crowd = Enumerable.Range(0, 45).Select(i => Enemy(-6, -4)).ToArray();
        Run(0.02f);
        Array.ForEach(crowd, Kill);
        Assert.InRange(GameObject.FindGameObjectsWithTag("PowerUp").Length, 2, 9);
        Find<PlayerController>().takeDamage(1000);
        Assert.Equal("Enemys Killed: 47", TextOf("EnemysKilledText"));
    }

    [Fact]
    public void WavesCountDownSpawnTheirQuotaAndFollowOnceCleared()
    {
        Load("TestScene");
        Run(0.02f);
        Assert.Equal("Wave: 1", TextOf("CurWaveText"));
        Assert.Equal("5", TextOf("InBetweenWaveText"));
        // The countdown label starts at 5 and is disabled after 5 s; three seconds later the first
        // wave has all 5 enemies on the field.
        Run(5.1f);
        Assert.False(Named("InBetweenWaveText").GetComponent<Text>().enabled);
        Run(3f);
        GameObject[] wave = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(5, wave.Length);
        Array.ForEach(wave, Kill);
        // Once the field is clear the next wave's number shows and its countdown restarts at 5.
        Run(0.04f);
        Assert.Equal("Wave: 2", TextOf("CurWaveText"));
        Assert.Equal("5", TextOf("InBetweenWaveText"));
    }

    [Fact]
    public void PickupsStartAPowerUpThatExpiresAndVanishUncollected()
    {
        Load("TestScene");
        Run(0.02f);
        PlayerController player = Find<PlayerController>();
        GameObject[] kinds = Find<SpawnerScript>().enemyPrefabs[0].GetComponent<EnemyAI>().powerups;
        GameObject unused = Spawn(kinds[1], -5, 4);
        // The double-points pickup sits at (3, 0) in the line of fire, and the shot that reaches
        // it starts the power-up.
        Spawn(kinds[0], 3, 0);
        Input.Tap(KeyCode.Mouse0);
        Run(0.5f);
        Assert.True(player.activateDoublePoints);
        Assert.Equal("Double Points!", TextOf("PowerUpText"));
        // The power-up is still on at 4.4 s and off at 5.2 s, when its label is cleared too.
        Run(3.9f);
        Assert.True(player.activateDoublePoints);
        Run(0.8f);
        Assert.False(player.activateDoublePoints);
        Assert.Equal("", TextOf("PowerUpText"));
        Assert.False(unused == null);
        // The pickup nobody took is still there at 5.2 s and gone by 10.1 s.
        Run(4.9f);
        Assert.True(unused == null);
    }

    [Fact]
    public void HealthLabelInvincibilityAndDeathWithStats()
    {
        Load("TestScene");
        Run(0.02f);
        PlayerController player = Find<PlayerController>();
        Text health = Named("HealthText").GetComponent<Text>();
        // At 26 health the label is green, and at 25 it turns red.
        player.takeDamage(74);
        Run(0.02f);
        Assert.Equal(("+26", Color.green), (health.text, health.color));
        player.takeDamage(1);
        Run(0.02f);
        Assert.Equal(("+25", Color.red), (health.text, health.color));
        // While invincible a hit of 50 leaves health at 25.
        player.ActivateInvincibilty = true;
        player.takeDamage(50);
        Assert.Equal(25, player.curHealth);

        player.ActivateInvincibilty = false;
        // Two hits of 30 take 25 below zero. The player object is destroyed, the death screen
        // shows with zeroed stats, and one explosion is left.
        player.takeDamage(30);
        player.takeDamage(30);
        Run(0.02f);
        Assert.True(player == null);
        Assert.True(Named("DeathScreen").activeInHierarchy);
        Assert.Single(Engine.objects, g => g.name == "Explosion(Clone)");
        Assert.Equal("Enemys Killed: 0", TextOf("EnemysKilledText"));
        Assert.Equal("Waves Survived: 0", TextOf("WavesSurvivedText"));
        Assert.Equal("PowerUps Picked Up: 0", TextOf("PowerUpsPickedUpText"));
        Assert.Equal(1, KongregateAPI.stats["Wave "]);
    }

    [Fact]
    public void DeathScreenContinueReturnsToMainMenu()
    {
        Load("TestScene");
        Run(0.02f);
        Find<PlayerController>().takeDamage(1000);
        Run(0.04f);
        Click("continueButton");
        Run(0.02f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ShopPausesFlipsPagesAndSells()
    {
        Load("TestScene");
        Run(0.02f);
        PlayerController player = Find<PlayerController>();
        Input.Tap(KeyCode.Escape);
        Run(0.02f);
        Assert.True(Named("ShopWindow").activeInHierarchy);
        // Opening the shop pauses time at 0 and shows the cursor; closing it restores 1 and hides
        // it.
        Assert.Equal((0f, true), (Time.timeScale, Screen.showCursor));
        Click("rightButton");
        Run(0.02f);
        Assert.True(Named("page2").activeInHierarchy);
        Assert.False(Named("page1").activeInHierarchy);
        Click("leftButton");
        Run(0.02f);
        Assert.True(Named("page1").activeInHierarchy);

        // Each purchase raises the price on its own label, and the shield label counts 1 of 1
        // owned.
        Click("UpgradeGuns");
        Click("UpgradeHealth");
        Click("BuyShield");
        Run(0.02f);
        Assert.Equal((150, 25.5f, 105f, 105f, true), (player.curPoints, player.damage, player.maxHealth, player.curHealth, player.activateShield));
        Assert.Equal(("Cost: 375", "Cost: 250", "Cost: 500\n1/1"), (TextOf("upgradeGunText"), TextOf("maxHealthText"), TextOf("shieldsText")));

        // Four more purchases cost 4250, taking 10000 to 5750. The refill brings health back to
        // the raised maximum of 105.
        player.curPoints = 10000;
        player.curHealth = 50;
        Click("BuyGrenades");
        Click("refillHealthButton");
        Click("spreadShotButton");
        Click("flamethrower");
        Run(0.02f);
        Assert.Equal((5750, 4, 105f, true, 1), (player.curPoints, player.grenades, player.curHealth, player.activateSpreadShot, Find<Shop>().amountOfFlameThrowers));
        Assert.Equal("Cost: 500\n4/5", TextOf("grenadesText"));

        Input.Tap(KeyCode.Escape);
        Run(0.02f);
        // Each placed item costs 1000, which takes 5750 to 3750, and its label counts one more
        // owned.
        Place("turret", 545);
        Place("minesButton", 305);
        Assert.Equal(3750, player.curPoints);
        Assert.Equal(2.0f, Named("Turret(Clone)").transform.position.x, 2);
        Assert.Equal(-2.0f, Named("Mine(Clone)").transform.position.x, 2);
        Assert.Equal(("Cost: 1000\n1/10", "Cost: 1000\n1/5"), (TextOf("turretsText"), TextOf("minesText")));
        Assert.False(Named("ShopWindow").activeInHierarchy);
        Assert.Equal((1f, false), (Time.timeScale, Screen.showCursor));
    }

    [Fact]
    public void TurretsShootEnemiesInRangeUntilEmpty()
    {
        Load("TestScene");
        Run(0.02f);
        Place("turret", 545);
        TurretAI turret = Find<TurretAI>();
        EnemyAI enemy = Enemy(5, 2).GetComponent<EnemyAI>();
        // In 0.7 s the turret fires 3 rounds, leaving 37, and takes the enemy at (5, 2) from 50 to
        // 20. With its ammo set to 1 it removes itself after the next shot and frees its slot.
        Run(0.7f);
        Assert.Equal("37", turret.ammoText.text);
        Assert.Equal("+20", enemy.healthText.text);
        turret.ammo = 1;
        Run(0.3f);
        Assert.True(turret == null);
        Assert.Equal("Cost: 1000\n0/10", TextOf("turretsText"));
    }

    [Fact]
    public void MinesDamageEnemiesNearbyAndFreeTheirSlot()
    {
        Load("TestScene");
        Run(0.02f);
        // The mine goes in front of the player, and the enemies at (5, 0) and (5, 3) walk into it.
        // Both die within 1.5 s, the mine is used up, and its slot frees again.
        Place("minesButton", 545);
        GameObject first = Enemy(5, 0), second = Enemy(5, 3);
        Run(1.5f);
        Assert.True(first == null && second == null);
        Assert.Equal(0, Count<Mine>());
        Assert.Equal(("Cost: 1000\n0/10", "Cost: 1000\n0/5"), (TextOf("turretsText"), TextOf("minesText")));
    }

    [Fact]
    public void BackdropCirclesTurnAndColoursBlend()
    {
        Load("TestScene");
        Run(0.2f);
        Vector3 turned = Named("Circle").transform.rotation * Vector3.right, back = Named("CircleLeft").transform.rotation * Vector3.right;
        // After 0.2 s the circles stand at +10 and -10 degrees, so they turn 50 degrees a second
        // in opposite directions.
        Assert.Equal(10, Mathf.Atan2(turned.y, turned.x) * Mathf.Rad2Deg, 3);
        Assert.Equal(-10, Mathf.Atan2(back.y, back.x) * Mathf.Rad2Deg, 3);

        LightColorChanger light = Find<LightColorChanger>();
        SpriteColorChange sprite = Find<SpriteColorChange>();
        (Color start, Color end)[] blends = { (light.startColor, light.endColor), (sprite.startColor, sprite.endColor) };
        // At 1 s both blends are at half their green, and by 2.2 s each has started a new blend
        // from the old end colour toward a different one.
        Color[] halfway = blends.Select(b => Color.Lerp(b.start, b.end, 0.5f)).ToArray();
        Run(0.8f);
        Color[] shown = { light.GetComponent<Light>().color, sprite.GetComponent<SpriteRenderer>().color };
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(halfway[i].g, shown[i].g, 2);
        }
        Run(1.2f);
        Assert.Equal((blends[0].end.ToString(), blends[1].end.ToString()), (light.startColor.ToString(), sprite.startColor.ToString()));
        Assert.NotEqual((blends[0].end, blends[1].end), (light.endColor, sprite.endColor));
    }

    [Fact]
    public void MusicStartsARandomClipWheneverNothingPlays()
    {
        Load("TestScene");
        Run(0.02f);
        MusicPicker picker = Find<MusicPicker>();
        AudioClip first = picker.audio.clip;
        Assert.Contains(first, picker.myMusic);
        // Once the first clip's length has passed, nothing is playing, so a second track starts,
        // giving two "play: track" lines.
        Run(first.length + 0.1f);
        Assert.True(picker.audio.isPlaying);
        Assert.Equal(2, Regex.Matches(output.ToString(), "play: track").Count);
    }

    [Fact]
    public void ShopRefusesPurchasesWithoutThePointsOrAtTheCap()
    {
        Load("TestScene");
        Run(0.02f);
        PlayerController player = Find<PlayerController>();
        Shop shop = Find<Shop>();
        // At 99 points no purchase goes through, and no turret is placed.
        player.curPoints = 99;
        player.curHealth = 50;
        foreach (string button in new[] { "UpgradeGuns", "UpgradeHealth", "BuyShield", "BuyGrenades", "refillHealthButton", "spreadShotButton", "flamethrower", "turret", "minesButton" })
        {
            Click(button);
        }
        Assert.Equal((99, 50f, 0), (player.curPoints, player.curHealth, Count<TurretAI>()));

        // With points to spare, every item already at its cap is refused and nothing is spent.
        player.curPoints = 100000;
        player.grenades = 5;
        player.activateShield = true;
        shop.amountOfTurrets = 10;
        shop.amountOfMines = 5;
        Run(0.02f);
        foreach (string button in new[] { "BuyShield", "BuyGrenades", "turret", "minesButton" })
        {
            Click(button);
        }
        Assert.Equal((100000, 5, 0, 0), (player.curPoints, player.grenades, Count<TurretAI>(), Count<Mine>()));

        // The health upgrade raises the maximum to 105, and a refill from 102 brings health up to
        // that maximum.
        Click("UpgradeHealth");
        player.curHealth = 102;
        Click("refillHealthButton");
        Assert.Equal(105, player.curHealth);
    }

    [Fact]
    public void ShieldTakesHitsUntilSpentThenBreaksIntoHealthAndCanBeBoughtAgain()
    {
        Load("TestScene");
        Run(0.02f);
        PlayerController player = Find<PlayerController>();
        Click("BuyShield");
        // The first hit of 60 goes to the shield and health stays at 100. The second breaks it and
        // takes health down to 40. A new shield takes the next hit again.
        player.takeDamage(60);
        Assert.Equal((100f, true), (player.curHealth, player.activateShield));
        player.takeDamage(60);
        Assert.Equal((40f, false), (player.curHealth, player.activateShield));
        Click("BuyShield");
        player.takeDamage(60);
        Assert.Equal((40f, true), (player.curHealth, player.activateShield));
    }

    [Fact]
    public void PowerUpExpiryEndsEveryActiveOneAndCountsEach()
    {
        Load("TestScene");
        Run(0.02f);
        PlayerController player = Find<PlayerController>();
        GameObject[] pickups = Find<SpawnerScript>().enemyPrefabs[0].GetComponent<EnemyAI>().powerups.Select(p => Spawn(p, -5, 4)).ToArray();
        Run(0.02f);
        // Activating every pickup and calling SpreadShot directly leaves "Invincibility!" on the
        // label. Spread shot is still on at 4.9 s, and setting the timer to 0 ends every power-up
        // within 0.2 s.
        Array.ForEach(pickups, p => p.SendMessage("Activate"));
        player.SpreadShot();
        Assert.Equal("Invincibility!", TextOf("PowerUpText"));
        Run(4.9f);
        Assert.True(player.activateSpreadShot);
        player.timer = 0;
        Run(0.2f);
        Assert.Equal((false, false, false, false), (player.activateDoublePoints, player.activateInstantKill, player.ActivateInvincibilty, player.activateSpreadShot));
        Assert.Equal("", TextOf("PowerUpText"));
        player.takeDamage(1000);
        Assert.Equal("PowerUps Picked Up: 3", TextOf("PowerUpsPickedUpText"));
    }

    [Fact]
    public void WavesGrowByTheirQuotaWithABossWaveAfterEveryFiveAndTougherEnemiesFromWaveTen()
    {
        Load("TestScene");
        SpawnerScript spawner = Find<SpawnerScript>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        int[] spawned = new int[12];
        bool bossShown = false;
        // Eleven waves take 55 s of countdowns and 165 spawns 0.5 s apart: under 7500 frames.
        for (int frame = 0; spawner.curWave <= 11 && frame < 7500; frame++)
        {
            // The wave is read before the frame, so enemies spawned in that frame count toward the
            // wave that spawned them. Killing the enemies that were already there keeps the field
            // clear, so waves advance without waiting.
            int wave = spawner.curWave;
            GameObject[] before = GameObject.FindGameObjectsWithTag("Enemy");
            Engine.Frame();
            Array.ForEach(before, Kill);
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy").Where(seen.Add))
            {
                spawned[wave]++;
                EnemyAI ai = enemy.GetComponent<EnemyAI>();
                // Enemies from wave 11 have 75 health and deal 12 damage, the boss has 500 and
                // deals 25, and all others have 50 and deal 10.
                Assert.Equal(wave > 10 ? (75f, 12f) : enemy.name == "Boss(Clone)" ? (500f, 25f) : (50f, 10f), (ai.maxHealth, ai.damage));
            }
            bossShown |= TextOf("BossWaveText") == "Boss Wave!" && wave == 6;
        }
        // Each wave spawns two more than the last, from 5 in wave 1 to 25 in wave 11. Only one
        // boss appears, in wave 6.
        Assert.Equal(new[] { 5, 7, 9, 11, 13, 15, 17, 19, 21, 23, 25 }, spawned[1..]);
        Assert.True(bossShown);
        Assert.Equal(1, seen.Count(g => g.name == "Boss(Clone)"));
        Assert.Equal(12, spawner.maxEnemiesAtATime);
    }
}
