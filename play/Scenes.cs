// The scenes that Unity would load from its scene files, built in code from the game's own classes,
// with the inspector's numbers chosen here. Art is blank: plain objects; sounds are named clips.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These names are the only levels Engine.Load can build; any other name makes it print that
    /// the level couldn't be loaded, and the current scene stays.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Intro"] = Intro;
        Engine.scenes["MainMenu"] = Menu;
        Engine.scenes["TutorialScene"] = () => Obj("Help").AddComponent<HelpSceneMainMenuLoad>();
        Engine.scenes["TestScene"] = Test;
    }

    /// <summary>
    /// Creating the object adds it to Engine.objects. The local position is set after the parent,
    /// whose setter keeps the world pose, so x and y are offsets from the parent: a child at (0,
    /// 0.8) of an unrotated object at (2, 1) sits at world (2, 1.8).
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();

    static Button Btn(string name, GameObject parent) => Obj(name, parent).AddComponent<Button>();

    /// <summary>
    /// Clips carry only a name and a length in seconds; there is no sound data.
    /// </summary>
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static void Collider(GameObject g, float radius, bool trigger = false)
    {
        // Triggers are used for the turret's range and for the mine.
        CircleCollider2D c = g.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    static void Intro()
    {
        TypeWriterText typer = Obj("Intro").AddComponent<TypeWriterText>();
        typer.text = Label("Title");
        typer.words = new[] { "W", "A", "V", "E", "S" };
        typer.pause = 0.2f;
    }

    static void Menu()
    {
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.mainMenu = Obj("Menu");
        menu.optionsMenu = Obj("OptionsMenu");
        // The options page starts hidden, so its back button, a child of it, can't be reached by
        // the console's click command until the page is shown.
        menu.optionsMenu.SetActive(false);
        menu.playGame = Btn("playGame", menu.mainMenu);
        menu.tutorial = Btn("tutorial", menu.mainMenu);
        menu.options = Btn("options", menu.mainMenu);
        menu.exitGame = Btn("exitGame", menu.mainMenu);
        menu.LeftButton = Btn("LeftButton", menu.mainMenu);
        menu.RightButton = Btn("RightButton", menu.mainMenu);
        menu.back = Btn("back", menu.optionsMenu);
        Circles();
    }

    static void Circles()
    {
        // The menu and the test scene get the same pair of background circles, one at (3, 2) and
        // one at (-3, -2) with left set.
        Obj("Circle", null, 3, 2).AddComponent<BackgroundCircle>();
        Obj("CircleLeft", null, -3, -2).AddComponent<BackgroundCircle>().left = true;
    }

    static GameObject Body(string name, float mass, float radius)
    {
        // Gives a rigidbody of the given mass and a solid circle collider; the bullet and the
        // grenade are built with it.
        GameObject g = Obj(name);
        g.AddComponent<Rigidbody2D>().mass = mass;
        Collider(g, radius);
        return g;
    }

    static GameObject Enemy(string name, float health, float damage, float speed, float radius, GameObject explosion, GameObject[] powerups)
    {
        // The enemy is tagged Enemy; its HealthText child sits radius units above its centre, for
        // example 1 unit for the boss.
        GameObject g = Obj(name, tag: "Enemy");
        Collider(g, radius);
        EnemyAI ai = g.AddComponent<EnemyAI>();
        ai.maxHealth = health;
        ai.damage = damage;
        ai.speed = speed;
        ai.hitRate = 1;
        ai.explosion = explosion;
        ai.powerups = powerups;
        ai.hit1 = Clip("hit", 0.3f);
        ai.healthText = Obj("HealthText", g, 0, radius).AddComponent<TextMesh>();
        // Prefab takes the enemy and its child out of the scene, so it serves only as a template
        // for Instantiate, whose copies get their own HealthText.
        return Engine.Prefab(g);
    }

    static GameObject PowerUp(string name, Action<Powerup> kind)
    {
        GameObject g = Obj(name, tag: "PowerUp");
        Collider(g, 0.4f);
        Powerup p = g.AddComponent<Powerup>();
        p.powerUpTextAnim = new AnimationClip { name = "PowerUpText", length = 1 };
        kind(p);
        return Engine.Prefab(g);
    }

    static void Test()
    {
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        // The camera sits 10 units behind the plane at z 0; CameraShake's origin is copied from
        // this pose here, so moving the camera later leaves that origin as it is.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        CameraShake shake = cam.AddComponent<CameraShake>();
        shake.originPosition = cam.transform.position;
        shake.originRotation = Quaternion.identity;
        Shop shop = cam.AddComponent<Shop>();

        // The explosion prefab is an empty object, shared by the grenade, the mine, the enemies
        // and the player.
        GameObject explosion = Engine.Prefab(Obj("Explosion"));
        GameObject bullet = Body("Bullet", 0.2f, 0.1f);
        bullet.AddComponent<Bullet>();
        Engine.Prefab(bullet);
        GameObject grenade = Body("Grenade", 0.1f, 0.2f);
        Grenade g = grenade.AddComponent<Grenade>();
        g.explosion = explosion;
        g.damage = 50;
        Engine.Prefab(grenade);
        // Every enemy and the boss get the same three power-up prefabs.
        GameObject[] powerups =
        {
            PowerUp("DoublePoints", p => p.doublePoints = true),
            PowerUp("InstantKill", p => p.InstantKill = true),
            PowerUp("Invincibility", p => p.invincibilty = true),
        };

        // The turret and the mine stay in the scene until the shop hands them to Engine.Prefab
        // below; that happens in this same build, before any frame, so they never start as scene
        // objects.
        GameObject turret = Obj("Turret");
        Collider(turret, 4, true);
        TurretAI turretAI = turret.AddComponent<TurretAI>();
        turretAI.fireRate = 0.25f;
        turretAI.ammo = 40;
        turretAI.bullet = bullet;
        // The bullet spawn is 0.6 units along the turret's x axis, and the ammo text 0.5 units
        // above the turret.
        turretAI.bulletSpawn = Obj("BulletSpawn", turret, 0.6f, 0);
        turretAI.ammoText = Obj("AmmoText", turret, 0, 0.5f).AddComponent<TextMesh>();
        GameObject mine = Obj("Mine");
        Collider(mine, 0.3f, true);
        Mine m = mine.AddComponent<Mine>();
        m.explosion = explosion;
        m.damage = 100;

        SpawnerScript spawner = Obj("Spawner", tag: "spawnManager").AddComponent<SpawnerScript>();
        spawner.inBetweenWaveText = Label("InBetweenWaveText");
        spawner.curWaveText = Label("CurWaveText");
        spawner.bossWaveText = Label("BossWaveText");
        // Only the boss wave text gets an Animation component, for the two-second clip set next.
        spawner.bossWaveText.gameObject.AddComponent<Animation>();
        spawner.bossWaveTextAnimation = new AnimationClip { name = "BossWaveText", length = 2 };
        // The spawn points are children of Spawns at (0, 5.5), so their world points are (-7, 0),
        // (7, 0) and (0, -5.5).
        spawner.spawnsParent = Obj("Spawns", null, 0, 5.5f);
        Obj("Spawn", spawner.spawnsParent, -7, -5.5f);
        Obj("Spawn", spawner.spawnsParent, 7, -5.5f);
        Obj("Spawn", spawner.spawnsParent, 0, -11);
        // One normal enemy type and one boss: 50 against 500 health, damage 10 against 25, speed 2
        // against 1, radius 0.5 against 1.
        spawner.enemyPrefabs = new[] { Enemy("Enemy", 50, 10, 2, 0.5f, explosion, powerups) };
        spawner.bosses = new[] { Enemy("Boss", 500, 25, 1, 1, explosion, powerups) };

        PlayerController player = Obj("Player", tag: "Player").AddComponent<PlayerController>();
        Collider(player.gameObject, 0.5f);
        player.maxHealth = 100;
        player.fireRate = 0.25f;
        player.grenades = 3;
        player.bulletSpawn = Obj("BulletSpawn", player.gameObject, 0, 0.8f);
        player.bulletPrefab = bullet;
        player.grenadePrefab = grenade;
        player.explosion = explosion;
        player.crosshair = Obj("Crosshair");
        player.shoot1 = Clip("shoot", 0.2f);
        player.spawner = spawner;
        player.healthText = Label("HealthText");
        player.pointsText = Label("PointsText");
        player.grenadeText = Label("GrenadeText");
        // PowerUpText is tagged and given an Animation as well as the Text the player holds.
        GameObject powerUpText = Obj("PowerUpText", tag: "PowerUpText");
        powerUpText.AddComponent<Animation>();
        player.powerUpText = powerUpText.AddComponent<Text>();

        player.deathScreen = Obj("DeathScreen");
        player.deathScreen.AddComponent<DeathScreen>().continueButton = Btn("continueButton", player.deathScreen);
        player.enemysKilledText = Label("EnemysKilledText", player.deathScreen);
        player.wavesSurvivedText = Label("WavesSurvivedText", player.deathScreen);
        player.powerUpsPickedUpText = Label("PowerUpsPickedUpText", player.deathScreen);
        // Hiding the death screen also hides its button and its three labels, since they are its
        // children.
        player.deathScreen.SetActive(false);

        shop.controller = player;
        // The turret and the mine leave the scene here; the shop holds them only as prefabs.
        shop.turretPrefab = Engine.Prefab(turret);
        shop.minePrefab = Engine.Prefab(mine);
        shop.window = Obj("ShopWindow");
        shop.leftButton = Btn("leftButton", shop.window);
        shop.rightButton = Btn("rightButton", shop.window);
        shop.page1 = Obj("page1", shop.window);
        shop.UpgradeGuns = Btn("UpgradeGuns", shop.page1);
        shop.upgradeGunText = Label("upgradeGunText", shop.page1);
        shop.UpgradeHealth = Btn("UpgradeHealth", shop.page1);
        shop.maxHealthText = Label("maxHealthText", shop.page1);
        shop.BuyShield = Btn("BuyShield", shop.page1);
        shop.shieldsText = Label("shieldsText", shop.page1);
        shop.BuyGrenades = Btn("BuyGrenades", shop.page1);
        shop.grenadesText = Label("grenadesText", shop.page1);
        shop.refillHealthButton = Btn("refillHealthButton", shop.page1);
        shop.spreadShotButton = Btn("spreadShotButton", shop.page1);
        shop.page2 = Obj("page2", shop.window);
        shop.turret = Btn("turret", shop.page2);
        shop.turretsText = Label("turretsText", shop.page2);
        shop.minesButton = Btn("minesButton", shop.page2);
        shop.minesText = Label("minesText", shop.page2);
        shop.flamethrower = Btn("flamethrower", shop.page2);

        GameObject light = Obj("Light");
        light.AddComponent<Light>();
        light.AddComponent<LightColorChanger>().speed = 0.5f;
        GameObject sprite = Obj("Background");
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<SpriteColorChange>().speed = 0.5f;
        Circles();
        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>();
        // Three named tracks of 30, 40 and 50 seconds; the music plays from its own AudioSource,
        // apart from the camera's.
        music.AddComponent<MusicPicker>().myMusic = new[] { Clip("track1", 30), Clip("track2", 40), Clip("track3", 50) };
    }
}
