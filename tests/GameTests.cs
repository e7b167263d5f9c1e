/*
 * Plays the Game scene through simulated input and timed runs, then checks scene objects and
 * static fields. The constructor runs before each test and resets the statics, the saved level and
 * the held buttons, then loads a fresh Game scene. The helpers Run, Tap, Find, Enemy and Player
 * keep the tests short. The times in each test come from the spawn schedule in the class summary.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts and the engine stand-in keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's Game scene: the wave starts at once, enemy i spawns 2 s after enemy
/// i - 1 in lane i % 4, melee (health 20, speed 4, damage 10) in lanes 0 and 2, ranged (health 20,
/// speed 3, damage 5) in lanes 1 and 3.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Statics are reset before LoadScene, so the new scene's scripts start from lane 0 with no
    /// charge and no unlocked level.
    /// </summary>
    public GameTests()
    {
        // A failed test may leave a button held; the frame clears the release.
        foreach(string name in new[] { "Fire1", "Fire2", "Fire3", "T", "W", "S" })
        {
            Input.Release(name);
        }
        SceneManager.RunFrame();
        SceneManager.builders["Game"] = Scenes.Game;
        SceneManager.builders["Menu"] = Scenes.Menu;
        K_EggMaster.charge = 0;
        K_CameraMovement.currentLayer = 0;
        // With Unlocked at 0, the menu shows "no trophy yet" and a win can be seen raising the
        // value to 1.
        PlayerPrefs.SetInt("Unlocked", 0);
        SceneManager.LoadScene("Game");
        // The wave starts at once, so after 0.1 s enemy 0 already exists for tests that call
        // Enemy(0) without running first.
        Run(0.1f);
    }

    static void Run(float seconds) => SceneManager.Run(seconds);

    /// <summary>
    /// Holding and releasing each last 0.02 s of play, so scripts that poll the button see the
    /// press and the release in separate frames.
    /// </summary>
    static void Tap(string name)
    {
        Input.Press(name);
        Run(0.02f);
        Input.Release(name);
        Run(0.02f);
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// First throws if no enemy is in that lane.
    /// </summary>
    static J_Enemy Enemy(int lane) => Object.FindObjectsOfType<J_Enemy>().First(e => e.spawnPlace == lane);

    static J_Player Player => Find<J_Player>();

    [Fact]
    public void Wave_SpawnsLaneByLane_AndWalksToTheEgg()
    {
        // At t 6.1, enemies 0 to 3 have spawned (at 0, 2, 4 and 6 s), leaving 8. Enemy 0 walked
        // from -40 at 4 per second for 6 s to -16. Enemy 2 walked from 40 for 2 s to 32.
        Run(6);
        Assert.Equal(8, K_SpawnManager.enemiesLeftToKill);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Object.FindObjectsOfType<J_Enemy>().Select(e => e.meEgg));
        Assert.Equal(-40 + 4 * 6, Enemy(0).transform.position.x, 0);
        Assert.Equal(40 - 4 * 2, Enemy(2).transform.position.x, 0);
    }

    [Fact]
    public void Alert_BlinksALaneNotInView_ForOneSecond()
    {
        Image[] images = Find<K_AlertHandler>().alarmImages;
        // Enemy 1 spawns at 2 s in lane 1 while lane 0 is in view, so its image blinks until t
        // 3.1.
        Run(2);
        Assert.True(images[1].enabled);
        Run(1);
        Assert.False(images[1].enabled);

        // The lane in view does not blink, and an alert for a blinking lane does not prolong it.
        Find<K_AlertHandler>().Alert(0);
        // The second Alert(3) comes 0.5 s after the first, and the image is off 0.6 s later. So
        // the first alert's one-second timer was not restarted.
        Find<K_AlertHandler>().Alert(3);
        Run(0.5f);
        Assert.False(images[0].enabled);
        Find<K_AlertHandler>().Alert(3);
        Run(0.6f);
        Assert.False(images[3].enabled);
    }

    [Fact]
    public void LaneSwitch_MovesCameraPlayerAndFireLane_AndPushesBackAStoppedEnemy()
    {
        Run(24);
        J_Enemy atEgg = Enemy(1);
        Assert.False(atEgg.moving);

        // Switching lanes sets the enemy at lane 1's egg walking again and moves it to x 8.
        Tap("W");
        Assert.Equal(1, K_CameraMovement.currentLayer);
        Assert.Equal(new Vector3(0, 50, -10), Camera.main.transform.position);
        // Only the player object of the lane in view is active.
        Assert.Equal(new[] { false, true, false, false }, Player.players.Select(p => p.activeInHierarchy));
        Assert.True(atEgg.moving);
        Assert.Equal(8, atEgg.transform.position.x, 0);

        Tap("W");
        Input.Press("Fire1");
        Run(0.1f);
        Input.Release("Fire1");
        Assert.Equal(-15 + 3, Find<J_DamageRadius>().transform.position.x);
        Run(0.02f);
    }

    [Fact]
    public void LaneSwitch_StopsAtTheOuterLanes()
    {
        // S in lane 0 and a fourth W in lane 3 both leave the lane unchanged.
        Tap("S");
        Assert.Equal(0, K_CameraMovement.currentLayer);
        for(int i = 0; i < 4; i++)
        {
            Tap("W");
        }
        Assert.Equal(3, K_CameraMovement.currentLayer);
    }

    [Fact]
    public void FireBall_GrowsWhileCharging_FliesAndExplodes_AndTheNextWaitsForTheRelease()
    {
        // The press starts at t 10.0. After 1 s of charging, the ball's x scale is 2 to one
        // decimal.
        Run(9.9f);
        Input.Press("Fire1");
        Run(1);
        J_DamageRadius ball = Find<J_DamageRadius>();
        Assert.Equal(2, ball.radius.localScale.x, 1);

        Input.Release("Fire1");
        Run(0.02f);
        // Fire1 is held again while the ball flies. No new ball exists 0.9 s after the release,
        // but one exists 0.2 s later while the button is still down.
        Input.Press("Fire1");
        Run(0.3f);
        Assert.True(ball.transform.position.x < 12 - 5);
        Run(0.3f);
        Assert.Equal(0, Enemy(0).health);
        Run(0.3f);
        Assert.Null(Find<J_DamageRadius>());

        Run(0.2f);
        Assert.NotNull(Find<J_DamageRadius>());
        Input.Release("Fire1");
        Run(0.02f);
    }

    [Fact]
    public void Mine_LandsAtTheMouseX_OneAtATime_AndExplodes()
    {
        // Enemy 3 spawns at 6 s in lane 3. Three W taps bring the view to lane 3 before the mine
        // is placed.
        Run(7.7f);
        Tap("W");
        Tap("W");
        Tap("W");
        Input.mousePosition = new Vector3(400 + 300, 300, 0);
        Tap("Fire2");
        Assert.True(Player.players[3].GetComponent<Animator>().GetBool("Mine"));
        Tap("Fire2");

        // Two Fire2 taps leave exactly one mine, at x 30 and y 150 for mouse x 700.
        GameObject mine = Assert.Single(GameObject.FindGameObjectsWithTag("Mine"));
        Assert.Equal(30, mine.transform.position.x, 1);
        Assert.Equal(150, mine.transform.position.y);
        Run(2);
        Assert.True(Enemy(3).health < 0);
    }

    [Fact]
    public void EnemyAttack_StopsAtThePlayerOrItsEgg_AndHitsOnce_ThenBulletsHit()
    {
        // Player health of 90 means enemy 0 has landed exactly one melee hit of 10 by t 14.1.
        Run(14);
        Assert.Equal(90, Player.health);
        Assert.False(Enemy(0).moving);
        Assert.True(Enemy(0).GetComponent<Animator>().GetBool("Fight"));

        // The melee enemy in lane 2 reaches its egg alone; the ranged one in lane 1 then shoots.
        Run(7);
        // The egg shows a single melee hit of 10. Falling below 85 in the next 5 s means more than
        // one ranged bullet of 5 hit it.
        Assert.Equal(90, K_EggMaster.currentHealth);
        Run(5);
        Assert.True(K_EggMaster.currentHealth < 90 - 5);
    }

    [Fact]
    public void EnemyAttack_WalksOn_WhenThePlayerOrTheEggsHaveNoHealth()
    {
        Run(13);
        // With the player at 0 health, enemy 0 walks on past x 14 within 1 s.
        Player.health = 0;
        Run(1);
        Assert.True(Enemy(0).moving);
        Assert.True(Enemy(0).transform.position.x > 14);

        J_Enemy enemy = Enemy(2);
        Run(5);
        K_EggMaster.currentHealth = 0;
        Run(3);
        Assert.True(enemy.moving);
        Assert.Equal(0, enemy.health);
    }

    [Fact]
    public void Kill_LeavesAGhost_AddsCharge_AndCountsOnce()
    {
        J_Enemy enemy = Enemy(0);
        // The second hit lands on a dead enemy, so charge rises by 10 and the count drops by 1
        // only once.
        enemy.AdjustHealth(-20);
        enemy.AdjustHealth(-5);
        Run(0.02f);
        Assert.Equal(10, K_EggMaster.charge);
        Assert.Equal(7, K_SpawnManager.enemiesLeftToKill);
        Assert.Single(Object.FindObjectsOfType<J_Ghost>());

        Run(1.5f);
        // Unity's overloaded bool is false once the enemy is destroyed, 1.5 s after the kill.
        Assert.False(enemy);
        Assert.Empty(Object.FindObjectsOfType<J_Ghost>());
    }

    [Fact]
    public void SpecialAttack_NeedsAFullCharge_FiresTheShockWave_AndBlocksCombat()
    {
        Run(5);
        // At zero charge, Fire3 does nothing. After T, the same tap spends the full charge.
        Tap("Fire3");
        Assert.Null(Find<J_DamageRadius>());

        Tap("T");
        Tap("Fire3");
        Assert.Equal(0, K_EggMaster.charge);
        Assert.True(Player.ultimating);
        Input.Press("Fire1");
        Run(0.5f);
        // While ultimating, holding Fire1 for 0.5 s creates no fireball.
        Assert.DoesNotContain(Object.FindObjectsOfType<J_DamageRadius>(), d => d.isFireBall);
        Input.Release("Fire1");
        Run(1.2f);
        Assert.True(Enemy(0).health < 0);
    }

    [Fact]
    public void HealthBars_ShowHealthAgainstMaximum_AndEggsGlowWhileChargeIsFull()
    {
        Run(21);
        // Every lane's player bar and every egg bar show the same 0.9 fraction.
        Assert.All(Player.players, p => Assert.Equal(0.9f, p.GetComponent<J_PlayerComponents>().healthFill.fillAmount, 3));
        Assert.All(Find<K_EggMaster>().eggScripts, e => Assert.Equal(0.9f, e.myHealthbar.fillAmount, 3));

        Tap("T");
        Assert.All(Find<K_EggMaster>().eggsAnimators, a => Assert.True(a.GetBool("isPlaying")));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GameOver_StopsCombat_BreaksTheEggs_AndShowsTheScreen(bool playerDies)
    {
        if(playerDies)
        {
            Player.AdjustHealth(100);
        }else
        {
            K_EggMaster.currentHealth = 0;
        }
        // Either ending stops spawning at once, so after 3 s only enemy 0 remains.
        Run(3);

        Assert.Null(Find<J_CombatMaster>());
        Assert.All(Player.players, p => Assert.False(p.GetComponent<BoxCollider2D>().enabled));
        Assert.All(Find<K_EggMaster>().eggsAnimators, a => Assert.True(a.GetBool("Break")));
        Assert.Equal("Game Over Screen", Find<GoBackToMain>().name);
        Assert.Single(Object.FindObjectsOfType<J_Enemy>());
    }

    [Fact]
    public void Win_SavesTheLevel_AndTheMenuShowsItsTrophy()
    {
        // By t 14.1 all eight enemies have spawned (the last at 14 s), so damaging each by 20
        // clears the wave.
        Run(14);
        foreach(J_Enemy enemy in Object.FindObjectsOfType<J_Enemy>())
        {
            enemy.AdjustHealth(-20);
        }
        Run(0.1f);
        Assert.Equal("Win Screen", Find<GoBackToMain>().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Unlocked"));

        // The menu reads the saved Unlocked value of 1 and shows level 1's trophy.
        SceneManager.LoadScene("Menu");
        Run(0.02f);
        Assert.Equal("trophy of level 1", Find<K_TrophyRefrence>().thrRenderer[0].sprite.name);
    }

    [Fact]
    public void BackToMenu_LoadsTheMenu_KeepingTheAudioManager()
    {
        // This ends the game so that an end screen with a GoBackToMain appears.
        Player.AdjustHealth(100);
        Run(0.02f);
        Find<GoBackToMain>().returnToMenu();
        Run(0.02f);

        Assert.Null(Find<J_Player>());
        // The constructor reset Unlocked to 0, so the menu shows no trophy.
        Assert.Equal("no trophy yet", Find<K_TrophyRefrence>().thrRenderer[0].sprite.name);
        Assert.NotNull(Find<J_AudioManager>());
    }

    [Fact]
    public void Sound_OneAudioManagerPerGame_PlaysOverlappingClips()
    {
        // Loading Game a second time still leaves a single J_AudioManager.
        SceneManager.LoadScene("Game");
        Run(0.02f);
        J_AudioManager audio = Assert.Single(Object.FindObjectsOfType<J_AudioManager>());

        audio.CheckAudio(new AudioClip { name = "long", length = 2 });
        audio.CheckAudio(new AudioClip { name = "short", length = 1 });
        Run(0.5f);
        // Each clip gets its own AudioSource. After 1.5 s only the 2-second clip's source remains.
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);
        Run(1);
        Assert.Single(Object.FindObjectsOfType<AudioSource>());
    }
}
