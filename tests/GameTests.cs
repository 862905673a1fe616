/*
 * Drives the example's scenes with the same commands the host reads, then checks the game scripts'
 * state, the active scene and the sound lines in the log. Engine.Open removes every object and
 * clears the mouse, so each test, and each Open inside a loop, starts its scene afresh; static
 * state in the scripts, such as ScoreScript.score, is not touched by it. Time moves only in frames
 * of 1/60 s, so a wait of S seconds is S × 60 frames, and each click adds one more frame. Play
 * swaps the console writer to capture what Debug.Log and the sound stubs print.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test opens a scene of the example's build list and plays it with the example's commands.
public class GameTests
{
    /// <summary>
    /// Two separate presses, 0.25 s (15 frames) and then 0.5 s (30 frames), with 0.05 s (3 frames)
    /// up between them, so the gun sees two new presses.
    /// </summary>
    const string TwoShots = "press\nwait 0.25\nrelease\nwait 0.05\npress\nwait 0.5\nrelease";

    static void Open(string scene)
    {
        Engine.Open(Scenes.buildList, scene);
        // 0.1 s is 6 frames, so every script has had Start and a few Updates before a test acts.
        Program.Do("wait 0.1");
    }

    // Runs the commands and returns what they logged.
    static string Play(string commands)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Debug.Log writes through Console, so the sound lines land in this writer.
        Console.SetOut(log);
        foreach (string line in commands.Split('\n'))
        {
            Program.Do(line);
        }
        Console.SetOut(console);
        return log.ToString();
    }

    // A player with the rifle and the first damage upgrade keeps a stage's lane clear, firing at will.
    static void HoldTheLane(string stage)
    {
        Open(stage);
        Find<ScoreScript>("PointsValue").Score(1000);
        Play("click WeaponUpgradeButton\nclick DamageUpgradeButton1\naim 0 0\npress");
    }

    static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static int Count(string log, string line)
    {
        // StartsWith lets "Sound: gunshot" match the lines that also print where the shot was
        // heard.
        return log.Split('\n').Count(logged => logged.StartsWith(line));
    }

    [Fact]
    public void ButtonsLoadScenesByNameAndQuitEndsTheGame()
    {
        Open("Menu");
        Program.Do("click StagesButton");
        Assert.Equal("StageSelect", Scene());
        Program.Do("click Stage2Button");
        Assert.Equal("Stage2", Scene());
        Open("Menu");
        bool quit = false;
        Application.quitting += () => quit = true;
        Program.Do("click QuitButton");
        Assert.True(quit);
    }

    [Fact]
    public void OneMusicPlayerPlaysEachScenesTrack()
    {
        Open("Menu");
        AudioSource music = Find<AudioSource>("MusicPlayer");
        Assert.True(music.clip.name == "menu" && music.loop && music.isPlaying);
        string log = Play("click StagesButton\nclick MenuButton\nwait 0.1");
        // Going to StageSelect and back to Menu must not start the menu track again.
        Assert.Equal(0, Count(log, "Sound: menu"));
        Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), gameObject => gameObject.name == "MusicPlayer");
        Program.Do("click EndlessButton");
        Assert.True(music.clip.name == "game" && music.loop);
        Find<BarricadeScript>("Sandbags").barricadeHealth = 0;
        Program.Do("wait 0.1");
        Assert.True(music.clip.name == "gameover" && !music.loop);
        Assert.Equal(1, Count(Play("click MenuButton"), "Sound: menu (loop)"));
    }

    [Fact]
    public void ThePistolTurnsToTheMouseAndFiresOnceAClick()
    {
        Open("Stage1");
        Play("aim -8 5\nwait 0.02");
        // Pointing straight up from the gun at (-8, 0) gives z = -0.7071, the sine of half a -90°
        // turn about z.
        Assert.Equal(-0.7071f, GameObject.Find("Pistol").transform.rotation.z, 3);
        string log = Play("aim 0 3\npress\nwait 0.02");
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        // From (-8, 0) to the aim point (0, 3) the rise over run is 3/8, so the bullet flies
        // straight at it.
        Assert.Equal(3f / 8, velocity.y / velocity.x, 3);
        Assert.False(bullet.GetComponent<SpriteRenderer>().enabled);
        Program.Do("wait 0.05");
        Assert.True(bullet.GetComponent<SpriteRenderer>().enabled);
        // Three presses in all, counting the one earlier in this test, yet only two gunshots are
        // counted.
        log += Play("wait 0.3\nrelease\nwait 0.02\npress\nwait 0.02\nrelease\nwait 0.02\npress\nwait 0.02");
        Assert.Equal(2, Count(log, "Sound: gunshot"));
    }

    [Fact]
    public void AfterTheWeaponUpgradeTheRifleFiresWhileHeld()
    {
        Open("Stage1");
        Find<ScoreScript>("PointsValue").Score(300);
        Program.Do("click WeaponUpgradeButton");
        Assert.Null(GameObject.Find("Pistol"));
        Assert.InRange(Count(Play("aim 0 3\npress\nwait 1"), "Sound: gunshot"), 5, 6);
    }

    [Fact]
    public void ABulletDoesItsDamageTimesTheBuffAndIsGone()
    {
        Open("Stage1");
        Play("wait 11.9\naim 0 0\npress\nwait 0.1\nrelease");
        ZombieBehaviour zombie = Find<ZombieBehaviour>("Zombie(Clone)");
        Assert.Equal(10, zombie.health);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Find<ScoreScript>("PointsValue").Score(500);
        Play("click DamageUpgradeButton1\nwait 0.1\npress\nwait 0.1");
        // One bullet of 10 left the 20-health zombie at 10; with the 1.5 buff the next hit takes
        // 15, giving -5.
        Assert.Equal(-5, zombie.health);
        Play("release\nclick InstaKillButton\nwait 5.5\npress\nwait 0.5");
        Assert.Equal(20 - 99990, Find<ZombieBehaviour>("Zombie(Clone)").health);
    }

    [Fact]
    public void SpawnDelaysHalveEachMinuteAndEndlessGoesOnPast180()
    {
        Open("Endless");
        // Puts the grinder at x 10, where the spawners place new zombies.
        GameObject.Find("Grinder").transform.position = GameObject.Find("Spawner").transform.position;
        SpawnerScript spawner = Find<SpawnerScript>("Spawner");
        for (int minute = 1; minute <= 5; minute++)
        {
            Program.Do("wait 60");
            // After minute m both delays are their start values over 2^m: minute 1 gives 1.5 and
            // 3, minute 5 gives 0.09375 and 0.1875.
            Assert.Equal(3 / Math.Pow(2, minute), spawner.spawnDelayMin, 5);
            Assert.Equal(6 / Math.Pow(2, minute), spawner.spawnDelayMax, 5);
        }
        Assert.NotNull(GameObject.Find("BigSpawner"));
    }

    // The boss has twice its health in Stage2 and three times in Stage3.
    [Fact]
    public void InAStageTheSpawnersStopAt180AndTheBossComes()
    {
        for (int stage = 1; stage <= 3; stage++)
        {
            HoldTheLane("Stage" + stage);
            SpawnerScript spawner = Find<SpawnerScript>("Spawner");
            // Clock so far: 0.1 s from Open, 2 frames for the two clicks, then 179.7 s, about
            // 179.83 s; the spawners still stand.
            Program.Do("wait 179.7");
            Assert.NotNull(GameObject.Find("FastSpawner"));
            // 0.2 s more takes the clock to about 180.03 s, past 180.
            Play("wait 0.2\nrelease");
            Assert.Equal(999, spawner.spawnDelayMin);
            Assert.Null(GameObject.Find("Spawner") ?? GameObject.Find("FastSpawner") ?? GameObject.Find("BigSpawner"));
            Assert.Null(GameObject.Find("BossZombie(Clone)"));
            // 1.1 s more is about 181.13 s, past the boss spawner's 181 s first delay.
            Program.Do("wait 1.1");
            Assert.Equal(300 * stage, Find<ZombieBehaviour>("BossZombie(Clone)").health);
        }
    }

    [Fact]
    public void ZombiesHitTheSandbagsOnceASecondAndDieWhenShot()
    {
        Open("Stage1");
        // 0.1 s from Open plus 2.9 s is 3 s, a second after the first zombie is due at 2 s.
        Program.Do("wait 2.9");
        GameObject zombie = GameObject.Find("Zombie(Clone)");
        Assert.Equal("ZombieRun", zombie.GetComponent<Animator>().state);
        Program.Do("wait 8");
        BarricadeScript sandbags = Find<BarricadeScript>("Sandbags");
        // The sandbags lose the zombie's damage of 5 a second: 95 at 11 s, 90 at 12 s.
        Assert.Equal(95, sandbags.barricadeHealth);
        Program.Do("wait 1");
        Assert.Equal(90, sandbags.barricadeHealth);
        // At 90 health the bar sits 1 left of its -7.45 start.
        Assert.Equal(-8.45f, GameObject.Find("HealthBar").transform.position.x, 3);
        Assert.True(zombie.transform.position.x < -6);
        Play("aim 0 0\n" + TwoShots);
        Assert.Equal("ZombieDeath", zombie.GetComponent<Animator>().state);
        Assert.False(zombie.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(10, Find<ScoreScript>("PointsValue").points);
        Program.Do("wait 5");
        Assert.False(zombie);
    }

    // Under insta-kill the boss loses 60 a hit, so it dies at 0.
    [Fact]
    public void InstaKillTakesSixtyFromTheBossAndItsDeathWinsTheStage()
    {
        HoldTheLane("Stage1");
        // After the click the clock is about 0.1 + 2/60 + 180.4 + 1/60 ≈ 180.55 s, before the boss
        // is due at 181 s, so it comes during the 5 s wait with insta-kill already on.
        Play("wait 180.4\nclick InstaKillButton\nwait 5");
        ZombieBehaviour boss = Find<ZombieBehaviour>("BossZombie(Clone)");
        Assert.Equal(0, boss.health);
        Assert.Equal("BigZombieDeath", boss.GetComponent<Animator>().state);
        Program.Do("wait 5");
        Assert.Equal("StageWin", Scene());
    }

    [Fact]
    public void TheGameIsOverWhenTheSandbagsFall()
    {
        foreach (string stage in new string[] { "Stage3", "Endless" })
        {
            Open(stage);
            Find<BarricadeScript>("Sandbags").barricadeHealth = 0;
            Program.Do("wait 0.1");
            Assert.Equal(stage == "Endless" ? "GameOver" : "StageGameOver", Scene());
        }
    }

    [Fact]
    public void KillsScoreAndTheFinalScoreShowsThem()
    {
        Open("Endless");
        Play("wait 2.9\naim 0 0\n" + TwoShots);
        Assert.Equal("10", Find<Text>("PointsValue").text);
        Find<BarricadeScript>("Sandbags").barricadeHealth = 0;
        Program.Do("wait 0.1");
        Assert.Equal("10", Find<Text>("FinalScore").text);
        // The static score is back at 0 after the game-over scene, while its Text still shows 10.
        Assert.Equal(0, ScoreScript.score);
    }

    [Fact]
    public void TheShopSellsForPoints()
    {
        Open("Stage1");
        Button repair = Find<Button>("RepairButton");
        Assert.False(repair.interactable);
        Find<ScoreScript>("PointsValue").Score(5000);
        // 11 s in is after one hit of 5 on the sandbags, so a repair has something to restore.
        Program.Do("wait 11");
        Assert.True(repair.interactable);
        Assert.Equal(95, Find<BarricadeScript>("Sandbags").barricadeHealth);
        Program.Do("click RepairButton");
        Assert.Equal(100, Find<BarricadeScript>("Sandbags").barricadeHealth);
        // Full health puts the bar back at -7.45, where Scenes placed it.
        Assert.Equal(-7.45f, GameObject.Find("HealthBar").transform.position.x, 3);
        UpgradeScript upgrader = Find<UpgradeScript>("UpgradeSystem");
        Program.Do("click DamageUpgradeButton1");
        Assert.True(upgrader.damageBuff == 1.5f && Find<Button>("DamageUpgradeButton2").interactable);
        Play("click DamageUpgradeButton2\nclick DamageUpgradeButton3\nclick WeaponUpgradeButton\nclick InstaKillButton\nclick SlowDownButton");
        Assert.True(upgrader.damageBuff == 3 && upgrader.weaponUpgrade && upgrader.instaKill && upgrader.slowDown);
        Assert.False(Find<Button>("InstaKillButton").interactable || Find<Button>("SlowDownButton").interactable);
        // The plain zombie's speed 2 is 0.5 under slow-down.
        Assert.Equal(0.5f, Find<ZombieBehaviour>("Zombie(Clone)").speed);
        Assert.Equal("1200", Find<Text>("PointsValue").text);
        Program.Do("wait 10");
        Assert.False(upgrader.instaKill || upgrader.slowDown);
        Assert.True(Find<Button>("InstaKillButton").interactable && Find<Button>("SlowDownButton").interactable);
    }

    [Fact]
    public void TooFewPointsBuyNothing()
    {
        Open("Stage1");
        ScoreScript score = Find<ScoreScript>("PointsValue");
        UpgradeScript upgrader = Find<UpgradeScript>("UpgradeSystem");
        score.Score(199);
        Play("click DamageUpgradeButton1\nclick WeaponUpgradeButton\nclick InstaKillButton\nclick SlowDownButton\nclick RepairButton");
        // 199 is short of every price, so all five clicks leave the points alone.
        Assert.Equal(199, score.points);
        score.Score(400);
        Play("click DamageUpgradeButton1\nclick DamageUpgradeButton2\nclick WeaponUpgradeButton");
        // 599 buys damage upgrade 1 for 300, leaving 299, which is too few for upgrade 2 and one
        // short of the weapon's 300.
        Assert.True(score.points == 299 && upgrader.damageBuff == 1.5f && !upgrader.weaponUpgrade);
        score.Score(400);
        Program.Do("click DamageUpgradeButton2");
        Assert.Equal(699, score.points);
        score.Score(1500);
        Play("click DamageUpgradeButton2\nclick DamageUpgradeButton3");
        // 2199 less 1299 means 900 was spent: upgrade 2 is bought and upgrade 3 is not, so the
        // buff is 2.
        Assert.True(score.points == 1299 && upgrader.damageBuff == 2);
    }

    [Fact]
    public void TheGrinderDestroysTheBulletsThatMiss()
    {
        Open("Stage1");
        Play("aim 0 0\npress\nwait 0.1");
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Program.Do("wait 0.3");
        // No zombie is due before 2 s, so nothing stands in the lane and the bullet is gone within
        // 0.4 s of the press.
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }
}
