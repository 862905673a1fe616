// The build list: what the game's scene files hold in Unity, made by code, with the inspector's values.
// Menu and StageSelect are this example's names; no script names them.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This order gives the index that Build returns and OnLevelWasLoaded receives: Menu 0, Endless
    /// 1, Stage1 4, StageWin 8.
    /// </summary>
    public static readonly (string name, Action build)[] buildList =
    {
        ("Menu", Menu), ("Endless", Stage), ("GameOver", End), ("StageSelect", StageSelect), ("Stage1", Stage),
        ("Stage2", Stage), ("Stage3", Stage), ("StageGameOver", End), ("StageWin", End)
    };

    static void Menu()
    {
        // Menu alone builds a MusicPlayer; its clips' names are what the sound log prints.
        LevelManager levelManager = Common();
        GameObject musicPlayer = new GameObject("MusicPlayer");
        musicPlayer.AddComponent<AudioSource>();
        MusicPlayer player = musicPlayer.AddComponent<MusicPlayer>();
        player.menuClip = new AudioClip { name = "menu" };
        player.gameClip = new AudioClip { name = "game" };
        player.gameOverClip = new AudioClip { name = "gameover" };
        Button("StagesButton", () => levelManager.LoadLevel("StageSelect"));
        Button("EndlessButton", () => levelManager.LoadLevel("Endless"));
        Button("QuitButton", levelManager.QuitRequest);
    }

    static void StageSelect()
    {
        LevelManager levelManager = Common();
        // Each pass gets its own stage variable, so each button's lambda loads its own stage
        // rather than the last one.
        foreach (string stage in new string[] { "Stage1", "Stage2", "Stage3" })
        {
            Button(stage + "Button", () => levelManager.LoadLevel(stage));
        }
        Button("MenuButton", () => levelManager.LoadLevel("Menu"));
    }

    // Endless and Stage1 to Stage3. The zombies walk left along y = 0 to the sandbags by the gun.
    static void Stage()
    {
        Common();
        UpgradeScript upgrader = new GameObject("UpgradeSystem").AddComponent<UpgradeScript>();
        GameObject points = new GameObject("PointsValue");
        points.AddComponent<Text>().text = "0";
        points.AddComponent<ScoreScript>();
        new GameObject("Sandbags").AddComponent<BarricadeScript>().barricadeHealth = 100;
        Place("HealthBar", -7.45f, -1.85f);
        Button("RepairButton", upgrader.Repair);
        Button("DamageUpgradeButton1", upgrader.DamageUpgrade);
        Button("DamageUpgradeButton2", upgrader.DamageUpgrade2);
        Button("DamageUpgradeButton3", upgrader.DamageUpgrade3);
        Button("WeaponUpgradeButton", upgrader.WeaponUpgrade);
        Button("InstaKillButton", upgrader.InstaKill);
        Button("SlowDownButton", upgrader.SlowDown);

        // The bullet template stays out of the scene and never updates or collides; Instantiate's
        // copies join it with damage 10 and a 0.2 by 0.1 box.
        GameObject bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<ProjectileScript>().damage = 10;
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.1f);
        AudioClip gunshot = new AudioClip { name = "gunshot" };
        // Gun, Pistol and Rifle are separate objects at the same point; both weapons share one
        // bullet template and one gunshot clip.
        GunSwitcher gun = Place("Gun", -8, 0).AddComponent<GunSwitcher>();
        gun.pistol = Place("Pistol", -8, 0);
        PistolScript pistol = gun.pistol.AddComponent<PistolScript>();
        pistol.projectile = bullet;
        pistol.gunshot = gunshot;
        gun.rifle = Place("Rifle", -8, 0);
        RifleScript rifle = gun.rifle.AddComponent<RifleScript>();
        rifle.projectile = bullet;
        rifle.gunshot = gunshot;

        // Zombie takes health, speed, damage, score and collider width; Spawner takes first delay,
        // then shortest and longest delay: a plain zombie has 20 health, speed 2 and damage 5, is
        // worth 10, first comes at 2 s and then every 3 to 6 s.
        Spawner("Spawner", Zombie("Zombie", 20, 2, 5, 10, 1), 2, 3, 6);
        Spawner("FastSpawner", Zombie("FastZombie", 10, 5, 2, 5, 1), 20, 6, 10);
        Spawner("BigSpawner", Zombie("BigZombie", 60, 0.5f, 10, 20, 1.5f), 40, 10, 15);
        // Build sets the active scene before calling this, so Endless gets no boss; in a stage the
        // boss spawner waits 181 s, then 999 s between spawns.
        if (SceneManager.GetActiveScene().name != "Endless")
        {
            Spawner("BossSpawner", Zombie("BossZombie", 300, 0.3f, 20, 100, 2), 181, 999, 999);
        }
        // The grinder sits at x 14, past the spawners at x 10, and its box is 40 tall so anything
        // moving right along the lane reaches it.
        GameObject grinder = Place("Grinder", 14, 0);
        grinder.AddComponent<GrinderScript>();
        grinder.AddComponent<Collider2D>().size = new Vector2(2, 40);
    }

    // GameOver, StageGameOver and StageWin.
    static void End()
    {
        LevelManager levelManager = Common();
        GameObject finalScore = new GameObject("FinalScore");
        finalScore.AddComponent<Text>();
        finalScore.AddComponent<FinalScoreScript>();
        Button("MenuButton", () => levelManager.LoadLevel("Menu"));
    }

    /// <summary>
    /// Every scene gets a camera at the origin, which Program's aim uses, and a LevelManager for
    /// its buttons.
    /// </summary>
    static LevelManager Common()
    {
        Place("Main Camera", 0, 0).AddComponent<Camera>();
        return new GameObject("LevelManager").AddComponent<LevelManager>();
    }

    static GameObject Place(string name, float x, float y)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    static void Button(string name, Action onClick)
    {
        new GameObject(name).AddComponent<Button>().onClick = onClick;
    }

    static GameObject Zombie(string name, float health, float speed, float damage, int scoreValue, float width)
    {
        // The template stays out of the scene, so it never walks or turns up in Find; spawned
        // copies are named with (Clone).
        GameObject zombie = Engine.Prefab(name);
        ZombieBehaviour behaviour = zombie.AddComponent<ZombieBehaviour>();
        behaviour.health = health;
        behaviour.speed = speed;
        behaviour.damage = damage;
        behaviour.scoreValue = scoreValue;
        zombie.AddComponent<Animator>();
        zombie.AddComponent<CapsuleCollider2D>().size = new Vector2(width, 2);
        return zombie;
    }

    // From the right, off screen.
    static void Spawner(string name, GameObject zombie, float spawnStartDelay, float spawnDelayMin, float spawnDelayMax)
    {
        // With orthographic size 5 on a 1920 by 1080 screen the view reaches 5 × 1920 / 1080 ≈
        // 8.89 either side of x 0, so x 10 is just beyond its right edge.
        SpawnerScript spawner = Place(name, 10, 0).AddComponent<SpawnerScript>();
        spawner.zombiePrefab = zombie;
        spawner.spawnStartDelay = spawnStartDelay;
        spawner.spawnDelayMin = spawnDelayMin;
        spawner.spawnDelayMax = spawnDelayMax;
    }
}
