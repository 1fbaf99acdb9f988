// Stand-in for the level scenes (2-4: L1-L3, 5: the boss level LB) and their prefabs, as the
// level scripts look them up. Layout (x, z): the player starts at (0, 0) facing +z; coins at
// (6, 0), (10, 0), (14, 0); a heart at (-6, 0); an hourglass at (0, -6); a bullet at (6, -6);
// stars at (0, 10), (0, 20), (0, 30); walls close the walkable area from -50 to 50.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static partial class BuildList
    {
        public static readonly Vector3[] SpawnPoints = { new Vector3(-35, 0, 35), new Vector3(35, 0, 35), new Vector3(35, 0, -35), new Vector3(-35, 0, -35) };

        private static GameObject shellPrefab, arcShellPrefab, explosionPrefab;

        private static void Level()
        {
            LevelBase();
            SpawnerManager spawner = Obj("SpawnerManager").AddComponent<SpawnerManager>();
            spawner.spawners = new GameObject[SpawnPoints.Length];
            for (int i = 0; i < SpawnPoints.Length; i++) spawner.spawners[i] = Obj("SpawnPoint", spawner.gameObject, SpawnPoints[i]);

            spawner.maxPrefab = Enemy<Max>("Max", 2, BaseTank.MovementSpeed.Medium, BaseTank.AwarenessDistance.Medium, BaseTank.AwarenessAngle.Medium);
            spawner.samiPrefab = Enemy<Sami>("Sami", 1, BaseTank.MovementSpeed.Medium, BaseTank.AwarenessDistance.Medium, BaseTank.AwarenessAngle.High);
            spawner.lashPrefab = Enemy<Lash>("Lash", 2, BaseTank.MovementSpeed.High, BaseTank.AwarenessDistance.Medium, BaseTank.AwarenessAngle.Medium);
            spawner.gritPrefab = Enemy<Grit>("Grit", 1, BaseTank.MovementSpeed.Low, BaseTank.AwarenessDistance.High, BaseTank.AwarenessAngle.High);
            spawner.gritPrefab.shellPrefab = arcShellPrefab;
            spawner.tankBoyPrefab = Enemy<TankBoy>("TankBoy", 1, BaseTank.MovementSpeed.Low, BaseTank.AwarenessDistance.Low, BaseTank.AwarenessAngle.Low);
            spawner.tankBoyPrefab.canonRotationSpeed = BaseTank.CanonRotationSpeed.High;
            spawner.tankBoyPrefab.shootingSpeed = BaseTank.ShootingSpeed.Medium;
            spawner.sonjaPrefab = Enemy<Sonja>("Sonja", 2, BaseTank.MovementSpeed.Medium, BaseTank.AwarenessDistance.Medium, BaseTank.AwarenessAngle.Medium);
            spawner.sonjaPrefab.enemies = new BaseEnemy[] { spawner.gritPrefab, spawner.maxPrefab, spawner.samiPrefab, spawner.lashPrefab, spawner.tankBoyPrefab };
            spawner.sonjaPrefab.arcShellPrefab = arcShellPrefab;
        }

        private static void BossLevel()
        {
            GameObject[] stars = LevelBase();
            Boss1 boss = Tank<Boss1>("Boss1", "Enemy", new Vector3(0, 0, 40), 5);
            boss.gameObject.AddComponent<NavMeshAgent>();
            boss.awarenessDistance = BaseTank.AwarenessDistance.High;
            boss.shootingSpeed = BaseTank.ShootingSpeed.Medium;
            boss.canonRotationSpeed = BaseTank.CanonRotationSpeed.High;
            boss.transform.rotation = Quaternion.Euler(0, 180, 0);
            Obj("BossManager").AddComponent<BossManager>().stars = stars;
        }

        /// <summary>What every level holds; returns its three stars.</summary>
        private static GameObject[] LevelBase()
        {
            // Unity's NavMesh has no method that sets a walkable rectangle, because walkable areas
            // come from baked navigation data. This stub instead takes the area as two corners in
            // x and z.
            NavMesh.SetWalkableArea(new Vector2(-50, -50), new Vector2(50, 50));
            explosionPrefab = Prefab(Obj("Explosion"));
            shellPrefab = Prefab(ShellObject<Shell>(false).gameObject);
            arcShellPrefab = Prefab(ShellObject<ArcShell>(true).gameObject);

            Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(110, 1, 110), "Ground");
            Box("Obstacle", null, new Vector3(-20, 1, 20), new Vector3(4, 2, 4), "Obstacles");
            Box("Obstacle", null, new Vector3(20, 1, 20), new Vector3(4, 2, 4), "Obstacles");
            Box("Obstacle", null, new Vector3(-20, 1, -20), new Vector3(4, 2, 4), "Obstacles");
            foreach (int side in new[] { -1, 1 })
            {
                Box("Wall", null, new Vector3(0, 1, 52 * side), new Vector3(110, 2, 2), "Obstacles");
                Box("Wall", null, new Vector3(52 * side, 1, 0), new Vector3(2, 2, 110), "Obstacles");
            }
            Obj("Main Camera", null, new Vector3(0, 60, -5), "MainCamera");
            Obj("Directional Light", null, new Vector3(0, 10, 0)).AddComponent<DynamicDayLight>();

            Player player = Tank<Player>("Player", "Player", Vector3.zero, 3);
            player.movementSpeed = BaseTank.MovementSpeed.Medium;
            player.rotationSpeed = BaseTank.RotationSpeed.Medium;
            player.canonRotationSpeed = BaseTank.CanonRotationSpeed.Medium;
            player.shootingSpeed = BaseTank.ShootingSpeed.Medium;
            player.hudManager = HUDs(player);

            Pickup("Coin", Collectables.CollectibleTypes.Coin, new Vector3(6, 1, 0));
            Pickup("Coin", Collectables.CollectibleTypes.Coin, new Vector3(10, 1, 0));
            Pickup("Coin", Collectables.CollectibleTypes.Coin, new Vector3(14, 1, 0));
            Pickup("Heart", Collectables.CollectibleTypes.Heart, new Vector3(-6, 1, 0));
            Pickup("Hourglass", Collectables.CollectibleTypes.Hourglass, new Vector3(0, 1, -6));
            Pickup("Bullet", Collectables.CollectibleTypes.Bullet, new Vector3(6, 1, -6));
            GameObject[] stars = new GameObject[3];
            for (int i = 0; i < 3; i++) stars[i] = Pickup("Star", Collectables.CollectibleTypes.Star, new Vector3(0, 1, 10 * (i + 1)), "Star");
            EventSystem();
            return stars;
        }

        /// <summary>A prefab asset: kept out of the scene, only copied by Instantiate.</summary>
        private static GameObject Prefab(GameObject prefab)
        {
            Engine.MakeAsset(prefab);
            return prefab;
        }

        private static T ShellObject<T>(bool gravity) where T : Shell
        {
            GameObject shell = Box(typeof(T).Name, null, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), "Shell");
            shell.AddComponent<Rigidbody>().useGravity = gravity;
            T script = shell.AddComponent<T>();
            script.explosion = explosionPrefab;
            return script;
        }

        /// <summary>A tank: hull box and rigidbody without gravity, a turret, and a shell spawner in front of the hull.</summary>
        private static T Tank<T>(string name, string tag, Vector3 position, int healthPoints) where T : BaseTank
        {
            GameObject hull = Obj(name, null, position, tag);
            hull.AddComponent<AudioSource>();
            hull.AddComponent<Rigidbody>().useGravity = false;
            // Unity's Collider is abstract, so AddComponent<Collider> gives no component there,
            // and center and size belong to BoxCollider. This stub's Collider can be added and
            // takes both, acting as a box.
            Collider box = hull.AddComponent<Collider>();
            box.center = new Vector3(0, 1, 0);
            box.size = new Vector3(2, 2, 3);
            T tank = hull.AddComponent<T>();
            tank.turret = Obj("Turret", hull, new Vector3(0, 1.5f, 0));
            tank.shellSpawner = Obj("ShellSpawner", tank.turret, new Vector3(0, 0, 2.5f));
            tank.shellPrefab = shellPrefab;
            tank.deathExplosionFX = explosionPrefab;
            tank.hitFX = explosionPrefab;
            // Unity's AudioClip has no public constructor taking a name; clips come from assets or
            // AudioClip.Create. Here a clip is made from its name alone.
            tank.shootingSound = new AudioClip("Shot");
            tank.explosionSound = new AudioClip("Explosion");
            tank.healthPoints = healthPoints;
            return tank;
        }

        private static T Enemy<T>(string name, int healthPoints, BaseTank.MovementSpeed speed, BaseTank.AwarenessDistance distance, BaseTank.AwarenessAngle angle) where T : BaseEnemy
        {
            T enemy = Tank<T>(name, "Enemy", Vector3.zero, healthPoints);
            enemy.gameObject.AddComponent<NavMeshAgent>();
            enemy.movementSpeed = speed;
            enemy.rotationSpeed = BaseTank.RotationSpeed.Medium;
            enemy.canonRotationSpeed = BaseTank.CanonRotationSpeed.Medium;
            enemy.awarenessDistance = distance;
            enemy.awarenessAngle = angle;
            Prefab(enemy.gameObject);
            return enemy;
        }

        private static GameObject Pickup(string name, Collectables.CollectibleTypes type, Vector3 position, string tag = null)
        {
            GameObject pickup = Box(name, null, position, new Vector3(1.5f, 1.5f, 1.5f), tag, true);
            pickup.AddComponent<AudioSource>();
            Collectables collectable = pickup.AddComponent<Collectables>();
            collectable.CollectibleType = type;
            collectable.collectSound = new AudioClip("Collect");
            collectable.collectEffect = explosionPrefab;
            return pickup;
        }

        /// <summary>The in-game HUD and the game-over, complete and pause screens, wired to their scripts.</summary>
        private static HUDManager HUDs(Player player)
        {
            HUDManager manager = Obj("HUDManager").AddComponent<HUDManager>();
            GameObject root = manager.gameObject;

            HUD hud = Obj("HUD", root).AddComponent<HUD>();
            hud.score = Label("Text_Score", hud.gameObject);
            hud.healthPoints = Icons("Heart", hud.gameObject, 3);
            hud.flags = Icons("Flag", hud.gameObject, 3);
            hud.speedBoost = Obj("Icon_SpeedBoost", hud.gameObject);
            hud.shootBoost = Obj("Icon_ShootBoost", hud.gameObject);
            manager.hud = hud;

            GameOverHUD gameOver = Obj("GameOverHUD", root).AddComponent<GameOverHUD>();
            gameOver.score = Label("Text_Score", gameOver.gameObject);
            gameOver.backButton = Button("Button_Back", gameOver.gameObject, gameOver.ExitButton);
            gameOver.restartButton = Button("Button_Restart", gameOver.gameObject, gameOver.RestartButton);
            manager.gameOverHud = gameOver;

            CompleteStageHUD complete = Obj("CompleteStageHUD", root).AddComponent<CompleteStageHUD>();
            complete.score = Label("Text_Score", complete.gameObject);
            complete.highscore = Label("Text_HighScore", complete.gameObject);
            complete.backButton = Button("Button_Back", complete.gameObject, complete.BackToWorldMap);
            complete.stars = Icons("Star", complete.gameObject, 3);
            complete.emptyStars = Icons("EmptyStar", complete.gameObject, 3);
            manager.completeStageHud = complete;

            PauseHUD pause = Obj("PauseHUD", root).AddComponent<PauseHUD>();
            pause.score = Label("Text_Score", pause.gameObject);
            pause.resumeButton = Button("Button_Resume", pause.gameObject, player.Pause);
            pause.menuButton = Button("Button_Menu", pause.gameObject, pause.LoadMenu);
            pause.quitButton = Button("Button_Quit", pause.gameObject, pause.QuitGame);
            manager.pauseHud = pause;

            foreach (MonoBehaviour screen in new MonoBehaviour[] { gameOver, complete, pause }) screen.gameObject.SetActive(false);
            return manager;
        }

        private static GameObject[] Icons(string name, GameObject parent, int count)
        {
            var icons = new GameObject[count];
            for (int i = 0; i < count; i++) icons[i] = Obj("Icon_" + name + (i + 1), parent);
            return icons;
        }
    }
}
