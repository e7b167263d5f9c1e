/*
 * Builds each scene by creating bare objects at world coordinates, some with a square collider,
 * and then setting the scripts' fields directly. Game makes the shared prefabs first, since the
 * enemies, combat master, spawner and eggs keep references to them. Its loop then fills the
 * four-slot arrays on the camera movement, egg master, alerts, player, combat master and spawner,
 * so slot i of each array belongs to lane i. Menu only sets up the trophy reference.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the Game and Menu scenes in code from the real scripts. Art is blank
/// placeholders; clips are a name and a length. Lane i lies at y = 50 * i. In lanes 0 and 1
/// enemies come from x = -40 and walk right to the player at x = 15, the egg at 25 and the Death
/// zone at 32; lanes 2 and 3 are their mirror image.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The position is set after any parent is attached, so x and y are world coordinates even for
    /// a child. A box of zero gives no collider, and a positive box gives a square of that side.
    /// </summary>
    static GameObject Thing(string name, float x, float y, Transform parent = null, bool prefab = false, string tag = "Untagged", float box = 0)
    {
        GameObject go = new GameObject(name, parent, prefab) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if(box > 0)
        {
            go.AddComponent<BoxCollider2D>().size = new Vector2(box, box);
        }
        return go;
    }

    static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };

    static AudioClip Sound(string name, float length) => new AudioClip { name = name, length = length };

    // Lanes 0 and 1 face right, lanes 2 and 3 face left.
    static float Side(int lane) => lane < 2 ? 1 : -1;

    /// <summary>
    /// Enemies are built as prefabs at the origin, so they stay out of the scene until the spawner
    /// clones them. Each clone's bulletSpawn then points at the clone's own child.
    /// </summary>
    static GameObject Enemy(string name, int health, float speed, int damage, GameObject ghost, GameObject bullet)
    {
        GameObject go = Thing(name, 0, 0, prefab: true, box: 2);
        J_Enemy enemy = go.AddComponent<J_Enemy>();
        enemy.health = health;
        enemy.speed = speed;
        enemy.damage = damage;
        enemy.graphic = go.AddComponent<SpriteRenderer>();
        enemy.deathClip = Sound("enemy death", 1);
        enemy.ghost = ghost;
        Animator animator = go.AddComponent<Animator>();
        if(bullet)
        {
            // The Fight clip's event shoots once a second.
            enemy.bullet = bullet;
            enemy.bulletSpawn = Thing("Bullet Spawn", 0, 0, go.transform).transform;
            animator.AddEvent("Fight", 1, "ShootRangedBullet");
        }
        return go;
    }

    /// <summary>
    /// The size parameter goes into decreaseSpeed. Every blast gets the same move speed of 20 and
    /// the same clip and sound, and its Radius child has an Animator of its own.
    /// </summary>
    static GameObject Blast(string name, bool isFireBall, float size, float damageRadius, int damage, string tag = "Untagged")
    {
        GameObject go = Thing(name, 0, 0, prefab: true, tag: tag);
        J_DamageRadius blast = go.AddComponent<J_DamageRadius>();
        blast.radius = Thing("Radius", 0, 0, go.transform).transform;
        blast.radius.gameObject.AddComponent<Animator>();
        blast.isFireBall = isFireBall;
        blast.decreaseSpeed = size;
        blast.damageRadius = damageRadius;
        blast.damage = damage;
        blast.fireBallMoveSpeed = 20;
        blast.waitExplodeAnimation = Clip("explode", 2);
        blast.explosionSound = Sound("explosion", 1.5f);
        go.AddComponent<Animator>();
        return go;
    }

    public static void Game()
    {
        GameObject cam = Thing("Main Camera", 0, 0, tag: "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        K_EggMaster eggMaster = cam.AddComponent<K_EggMaster>();
        eggMaster.maxHealth = 100;
        eggMaster.maxCharge = 30;
        K_CameraMovement movement = cam.AddComponent<K_CameraMovement>();

        K_AlertHandler alerts = Thing("Alerts", 0, 0).AddComponent<K_AlertHandler>();
        alerts.alarmImages = new Image[4];

        Thing("Audio", 0, 0).AddComponent<J_AudioManager>();

        GameObject ghost = Thing("Ghost", 0, 0, prefab: true);
        ghost.AddComponent<J_Ghost>();
        GameObject bullet = Thing("Bullet", 0, 0, prefab: true, box: 1);
        bullet.AddComponent<J_Bullet>();

        J_Player player = Thing("Player", 0, 0).AddComponent<J_Player>();
        player.health = 100;
        player.players = new GameObject[4];
        player.playerAnimationsBools = new[] { "Mine" };
        player.animationClips = new[] { Clip("mine", 0.5f), Clip("charge", 1), Clip("release", 0.5f), Clip("ultimate", 2) };

        J_CombatMaster combat = Thing("Combat", 0, 0).AddComponent<J_CombatMaster>();
        // Both spawn points are the camera's own transform, which moves from lane to lane.
        combat.mineGroundSpawn = cam.transform;
        combat.fireBallSpawn = cam.transform;
        combat.minePrefab = Blast("Mine", false, 4, 6, 30, "Mine");
        combat.fireBallPrefab = Blast("FireBall", true, 1, 5, 20);
        // While the fire ball's Explode bool is true, DestroyObject is called every 0.4 seconds.
        // Each clone copies this event with a timer of its own.
        combat.fireBallPrefab.GetComponent<Animator>().AddEvent("Explode", 0.4f, "DestroyObject");
        combat.playerPositions = new Transform[4];

        K_SpawnManager spawner = Thing("Spawner", 0, 0).AddComponent<K_SpawnManager>();
        spawner.gameObject.AddComponent<J_StartWave>();
        // The spawner takes prefab i % 2 for lane i % 4. With a wave of 8, lanes 0 and 2 each get
        // two melee enemies and lanes 1 and 3 two ranged ones, spawned 2 seconds apart, so the
        // last comes 14 seconds after the wave starts.
        spawner.enemyPrefabs = new[] { Enemy("Melee Enemy", 20, 4, 10, ghost, null), Enemy("Ranged Enemy", 20, 3, 5, ghost, bullet) };
        spawner.spawnPoints = new Transform[4];
        spawner.waveSize = 8;
        spawner.timeBetweenSpawns = 2;
        spawner.level = 1;
        spawner.winScreen = Thing("Win Screen", 0, 0);
        spawner.gameOverScreen = Thing("Game Over Screen", 0, 0);
        // AddComponent runs while the screen is still active, so GoBackToMain gets Awake. Hiding
        // the screen afterwards keeps its Start and Update from running until it is shown.
        foreach(GameObject screen in new[] { spawner.winScreen, spawner.gameOverScreen })
        {
            screen.AddComponent<GoBackToMain>();
            screen.SetActive(false);
        }

        GameObject shockWave = Blast("Shock Wave", false, 4, 30, 50);
        movement.layerPoints = new Transform[4];
        eggMaster.eggsAnimators = new Animator[4];
        eggMaster.eggScripts = new J_Egg[4];

        for(int i = 0; i < 4; i++)
        {
            // For lane 3, y = 150 and side = -1, so the spawn is at x = 40, the player at -15, the
            // egg at -25 and the Death zone at -32.
            float y = 50 * i, side = Side(i);
            movement.layerPoints[i] = Thing("Lane " + i, 0, y).transform;
            spawner.spawnPoints[i] = Thing("Spawn " + i, -40 * side, y).transform;
            alerts.alarmImages[i] = alerts.gameObject.AddComponent<Image>();

            // Figures are children of Player with a 2-unit box. Two 2-unit boxes touch once their
            // centres are less than (2 + 2) / 2 = 2 apart on both axes.
            GameObject figure = Thing("Player " + i, 15 * side, y, player.transform, tag: "Player", box: 2);
            figure.AddComponent<J_PlayerComponents>().healthFill = figure.AddComponent<Image>();
            figure.AddComponent<Animator>();
            player.players[i] = figure;
            combat.playerPositions[i] = figure.transform;

            GameObject eggObject = Thing("Egg " + i, 25 * side, y, tag: "Egg", box: 2);
            J_Egg egg = eggObject.AddComponent<J_Egg>();
            egg.eggInt = i;
            egg.myHealthbar = eggObject.AddComponent<Image>();
            egg.specialAttackClip = Clip("special attack", 2);
            // This is a world position, so in lane 0 the spawn lies at x = 5, 20 units from the
            // egg toward the enemy spawn, and its local offset is (-20, 0).
            egg.shockWaveSpawn = Thing("Shock Wave Spawn", 5 * side, y, eggObject.transform).transform;
            egg.shockWave = shockWave;
            egg.ultimateSound = Sound("ultimate", 2);
            eggMaster.eggsAnimators[i] = eggObject.AddComponent<Animator>();
            eggMaster.eggScripts[i] = egg;

            // Each Death zone has only a tag and a box, 7 units past its egg.
            Thing("Death " + i, 32 * side, y, tag: "Death", box: 2);
        }
    }

    public static void Menu()
    {
        // tr[level] is the trophy of the highest level unlocked; level 0 has none yet.
        K_TrophyRefrence trophies = Thing("Trophies", 0, 0).AddComponent<K_TrophyRefrence>();
        trophies.tr = new[] { new Sprite { name = "no trophy yet" }, new Sprite { name = "trophy of level 1" } };
        trophies.thrRenderer = new[] { trophies.gameObject.AddComponent<SpriteRenderer>() };
    }
}
