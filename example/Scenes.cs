// The host's scenes, made in code: the objects that the scripts look up or bind, each named after
// the field that binds it. Index 0 is the menu, 1 and 2 the two levels.
using UnityEngine;
using UnityEngine.UI;
using Thinksquirrel.CShake;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Both MainMenu.carSettings and GameMenu.PlayerCars get this many entries.
    /// </summary>
    public const int Cars = 3;

    public static void Register()
    {
        // Clearing first keeps the indices fixed if Register runs again. Scene 1 races with
        // ControlMode.Mobile and scene 2 with ControlMode.Simple.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(Menu);
        // The lambdas fix the mode for each scene, and no race is built until its delegate is
        // called.
        Engine.Scenes.Add(() => Race(ControlMode.Mobile));
        Engine.Scenes.Add(() => Race(ControlMode.Simple));
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        // localPosition is set after the parent, so the new object sits at its parent's origin
        // whichever parent it gets. An object made inactive stays inactive until something
        // activates it.
        var go = new GameObject(name) { tag = tag, activeSelf = active };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3();
        return go;
    }

    /// <summary>
    /// Only the component is returned; its object is reached through gameObject.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new() =>
        Make(name, parent, active: active).AddComponent<T>();

    /// <summary>
    /// It returns the same transform, so a position can be set inline where the transform is made.
    /// </summary>
    static Transform At(Transform t, float x, float y, float z)
    {
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Each part is named after its field path, e.g. buyPanelCar.Name, so Host commands can address
    /// it by that name.
    /// </summary>
    static MainMenu.BuyPanelClass BuyPanel(string field, Transform panel) => new MainMenu.BuyPanelClass
    {
        Name = Label(field + ".Name", panel),
        Price = Label(field + ".Price", panel),
        Yes = Add<Button>(field + ".Yes", panel)
    };

    /// <summary>
    /// Each label starts out showing its own price: Gun1 reads 500 and costs 500, Gun2 1000, Gun3
    /// 2000.
    /// </summary>
    static MainMenu.GunsPanelsClass TierPanel(string field, Transform parent) => new MainMenu.GunsPanelsClass
    {
        Gun1 = Label(field + ".Gun1", parent, "500"), Gun1price = 500,
        Gun2 = Label(field + ".Gun2", parent, "1000"), Gun2price = 1000,
        Gun3 = Label(field + ".Gun3", parent, "2000"), Gun3price = 2000
    };

    static Transform[] Tiers(string name, Transform car)
    {
        var tiers = new Transform[3];
        // This makes three children, name1 to name3, at height 0.5 and 0.3 apart along z. For Gun
        // that is Gun1 at z 0, Gun2 at 0.3 and Gun3 at 0.6. Garage cars and player cars both use
        // this, so their tiers line up.
        for (int i = 0; i < 3; i++) tiers[i] = At(Make(name + (i + 1), car).transform, 0, 0.5f, i * 0.3f);
        return tiers;
    }

    static void Menu()
    {
        // The menu camera also carries MainMenu itself, the audio components and a CameraAround
        // whose target is the garage.
        var camera = Make("Main Camera", tag: "MainCamera");
        At(camera.transform, 0, 2, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioListener>();
        var garage = At(Make("Garage").transform, -2.5f, 0.3f, 6.5f);
        camera.AddComponent<CameraAround>().target = garage;
        // In this program's DBManager, Awake keeps only the first instance and marks it to survive
        // scene loads. A second visit to the menu therefore destroys the new copy.
        Make("DBManager").AddComponent<SIS.DBManager>();
        Make("AdMob").AddComponent<AdMobAd_Listener>();
        Make("VideoReward").AddComponent<VideoReward>();

        var canvas = Make("Canvas").transform;
        var menu = camera.AddComponent<MainMenu>();
        menu.packageName = "com.example.roadshooter";
        menu.publisherName = "Example";
        menu.GameLinkFacebook = "https://www.facebook.com/sharer/sharer.php?u=https://example.com/roadshooter";
        menu.myMoneyText = Label("myMoneyText", canvas);
        // Only MainMenu, CarGarage and LevelChooser start active. The Settings, buy and
        // not-enough-money panels start hidden with all their children, so Find and Host's set
        // cannot reach their controls until a panel is shown.
        var panels = menu.GamePanels = new MainMenu.Panels
        {
            MainMenu = Make("GamePanels.MainMenu", canvas).transform,
            CarGarage = Make("GamePanels.CarGarage", canvas).transform,
            LevelChooser = Make("GamePanels.LevelChooser", canvas).transform,
            Settings = Make("GamePanels.Settings", canvas, active: false).transform,
            BuyPanel = Make("GamePanels.BuyPanel", canvas, active: false).transform,
            BuyPanelGuns = Make("GamePanels.BuyPanelGuns", canvas, active: false).transform,
            BuyPanelRokets = Make("GamePanels.BuyPanelRokets", canvas, active: false).transform,
            BuyPanelShield = Make("GamePanels.BuyPanelShield", canvas, active: false).transform,
            NotEnoughMoney = Make("GamePanels.NotEnoughMoney", canvas, active: false).transform
        };
        // Most widgets hang under the MainMenu panel and show only while it is active.
        var main = panels.MainMenu;
        menu.bestLevel = Label("bestLevel", main);
        menu.HighScoreButton = Make("HighScoreButton", main);
        menu.HighScoreButton.AddComponent<Image>();
        menu.ammo = new MainMenu.AmmoClass
        {
            bulletsText = Label("ammo.bulletsText", main),
            roketsText = Label("ammo.roketsText", main),
            speedersText = Label("ammo.speedersText", main)
        };
        menu.GunsPanel = TierPanel("GunsPanel", main);
        menu.GunsSlider = Add<Slider>("GunsSlider", main);
        menu.RoketsPanel = TierPanel("RoketsPanel", main);
        menu.RoketsSlider = Add<Slider>("RoketsSlider", main);
        menu.ShieldsPanel = new MainMenu.ShieldsPanelsClass
        {
            Shield1 = Label("ShieldsPanel.Shield1", main, "500"), Shield1price = 500,
            Shield2 = Label("ShieldsPanel.Shield2", main, "1000"), Shield2price = 1000,
            Shield3 = Label("ShieldsPanel.Shield3", main, "2000"), Shield3price = 2000
        };
        menu.ShieldsSlider = Add<Slider>("ShieldsSlider", main);

        menu.carNameText = Label("carNameText", panels.CarGarage);
        menu.carPriceText = Label("carPriceText", panels.CarGarage);
        menu.buyButton = Add<Button>("buyButton", panels.CarGarage);
        // There are two level buttons, one for each race scene, named levelSettings[0].panel and
        // levelSettings[1].panel. Each also carries an Image.
        menu.levelSettings = new MainMenu.LevelSetting[2];
        for (int i = 0; i < 2; i++)
        {
            var button = Add<Button>("levelSettings[" + i + "].panel", panels.LevelChooser);
            button.gameObject.AddComponent<Image>();
            menu.levelSettings[i] = new MainMenu.LevelSetting { panel = button };
        }
        var settings = panels.Settings;
        // These names are the keys of Host's wired table, so set audioToggle on also calls
        // DisableAudioButton.
        menu.audioToggle = Add<Toggle>("audioToggle", settings);
        menu.musicToggle = Add<Toggle>("musicToggle", settings);
        menu.vibrationToggle = Add<Toggle>("vibrationToggle", settings);
        menu.JoystickMode = Add<Toggle>("JoystickMode", settings);
        menu.PadMode = Add<Toggle>("PadMode", settings);
        menu.axleSlider = Add<Slider>("axleSlider", settings);
        menu.buyPanelCar = BuyPanel("buyPanelCar", panels.BuyPanel);
        menu.buyPanelGuns = BuyPanel("buyPanelGuns", panels.BuyPanelGuns);
        menu.buyPanelRokets = BuyPanel("buyPanelRokets", panels.BuyPanelRokets);
        menu.buyPanelShields = BuyPanel("buyPanelShields", panels.BuyPanelShield);
        menu.screenEffect = Add<Animator>("screenEffect", canvas);
        // The rate dialog gets the same package name as the menu.
        Add<RateDialog>("RateDialog", canvas).packageName = menu.packageName;

        menu.carSettings = new MainMenu.CarSetting[Cars];
        for (int i = 0; i < Cars; i++)
        {
            // The garage cars Car1 to Car3 are children of Garage, each with Gun and Roket tiers.
            var car = Make("Car" + (i + 1), garage).transform;
            menu.carSettings[i] = new MainMenu.CarSetting
            {
                Car = car,
                Name = "Car" + (i + 1),
                CarPower = new MainMenu.CarPowerClass { Guns = Tiers("Gun", car), Rokets = Tiers("Roket", car) }
            };
        }
    }

    /// <summary>
    /// A collider is added only for a positive radius. With radius 0, the object is never seen by
    /// physics.
    /// </summary>
    static GameObject Prefab(string name, Transform holder, string tag = "Untagged", float radius = 0, bool trigger = false)
    {
        var go = Make(name, holder, tag);
        if (radius > 0)
        {
            var collider = go.AddComponent<Collider>();
            collider.radius = radius;
            collider.isTrigger = trigger;
        }
        return go;
    }

    static GameObject Sound(string name, Transform holder)
    {
        // Sound prefabs get a Destroy component but no DestroyTime, so Destroy keeps its own
        // default time.
        var go = Prefab(name, holder);
        go.AddComponent<AudioSource>();
        go.AddComponent<Destroy>();
        return go;
    }

    static GameObject Shot<T>(string name, string tag, Transform holder, GameObject hit, string hitTag, bool homing = false) where T : Component, new()
    {
        // Every shot gets a 0.3 collider that is not a trigger. The type patterns below fill the
        // Bullet or the Roket fields, depending on T.
        var go = Prefab(name, holder, tag, 0.3f);
        var shot = go.AddComponent<T>();
        if (shot is Bullet bullet) { bullet.hitPrefab = hit; bullet.hitTag = hitTag; }
        if (shot is Roket roket) { roket.hitPrefab = hit; roket.hitTag = hitTag; roket.fellowing = homing; }
        // Only shots aimed at the Player get DestroyTime 3; the player's own shots get no Destroy
        // here.
        if (hitTag == "Player") go.AddComponent<Destroy>().DestroyTime = 3;
        return go;
    }

    static GameObject Enemy(string name, Transform holder, GameObject[] coins, GameObject explosion, GameObject horn, Texture2D bar, float radius = 1)
    {
        // The tag EnemyCar matches the hitTag that the player's shots are given.
        var go = Prefab(name, holder, "EnemyCar", radius);
        var enemy = go.AddComponent<EnemyCar>();
        enemy.Coins = coins;
        enemy.DetonatorPrefab = explosion;
        enemy.horn = horn;
        enemy.GUIBar = bar;
        enemy.playerName = name;
        enemy.shooter = new EnemyCar.ShooterClass();
        // hiter sits 1.5 below the car, turned 90 degrees about x so that its forward axis points
        // down.
        var hiter = At(Make("hiter", go.transform).transform, 0, -1.5f, 0);
        hiter.localRotation = Quaternion.Euler(90, 0, 0);
        enemy.hiter = hiter;
        // bodyMaterial is the MeshRenderer on a child named Body.
        enemy.bodyMaterial = Make("Body", go.transform).AddComponent<MeshRenderer>();
        return go;
    }

    static void Turret(EnemyCar enemy, GameObject roket)
    {
        enemy.shooter.shooting = true;
        enemy.shooter.roketPrefab = roket;
        // The Point where rockets leave sits 1.5 ahead of the Roll child.
        enemy.shooter.Roll = Make("Roll", enemy.transform).transform;
        enemy.shooter.Point = At(Make("Point", enemy.shooter.Roll).transform, 0, 0, 1.5f);
    }

    static void Race(ControlMode mode)
    {
        // All prefabs hang under an inactive Prefabs object, so they are inactive in the
        // hierarchy. Find, show and the physics step all skip them.
        var holder = Make("Prefabs", active: false).transform;
        var explosion = Prefab("Explosion", holder);
        explosion.AddComponent<Destroy>();
        var hit = Prefab("Hit", holder);
        hit.AddComponent<AudioSource>();
        hit.AddComponent<HitSound>().hit_clip = new[] { new AudioClip { name = "hit" } };
        var casing = Prefab("Casing", holder);
        casing.AddComponent<Rigidbody>();
        casing.AddComponent<bullet_hole>();
        var horn = Prefab("Horn", holder);
        horn.AddComponent<AudioSource>();
        // There are three bullet tiers and two rocket tiers; only the second rocket has fellowing
        // set. All five hit EnemyCar.
        var bullets = new[]
        {
            Shot<Bullet>("Bullet1", "Bullet1", holder, hit, "EnemyCar"),
            Shot<Bullet>("Bullet2", "Bullet2", holder, hit, "EnemyCar"),
            Shot<Bullet>("Bullet3", "Bullet3", holder, hit, "EnemyCar")
        };
        var rokets = new[]
        {
            Shot<Roket>("Roket1", "Roket1", holder, explosion, "EnemyCar"),
            Shot<Roket>("Roket2", "Roket2", holder, explosion, "EnemyCar", true)
        };
        // Enemy rockets hit the Player. Their tags Roket1Enemy and Roket2Enemy keep them apart
        // from the player's Roket1 and Roket2.
        var enemyRoket = Shot<Roket>("EnemyRoket", "Roket1Enemy", holder, explosion, "Player");
        var planeRoket = Shot<Roket>("PlaneRoket", "Roket2Enemy", holder, explosion, "Player");
        planeRoket.AddComponent<PlaneRoket>().Detonator = explosion;

        // There are seven pickups, each tagged with its own name and given a 0.7 trigger collider.
        // The first two (CoinSmall, CoinBig) get Coin and the other five get Utility.
        var coins = new GameObject[7];
        string[] drops = { "CoinSmall", "CoinBig", "Bullets", "Rokets", "Speeder", "Armor", "Health" };
        for (int i = 0; i < 7; i++)
        {
            coins[i] = Prefab(drops[i], holder, drops[i], 0.7f, true);
            if (i < 2) coins[i].AddComponent<Coin>();
            else coins[i].AddComponent<Utility>();
        }
        // The timer pickup is a red trigger of radius 1.
        var timer = Prefab("Timer", holder, "Timer", 1, true);
        timer.AddComponent<MeshRenderer>().material.color = Color.red;
        timer.AddComponent<AudioSource>();

        // All four enemies share one bar texture.
        var bar = new Texture2D();
        var car = Enemy("EnemyCar", holder, coins, explosion, horn, bar);
        var turret = Enemy("TurretCar", holder, coins, explosion, horn, bar);
        Turret(turret.GetComponent<EnemyCar>(), enemyRoket);
        var police = Enemy("PoliceCar", holder, coins, explosion, horn, bar);
        var policeCar = police.GetComponent<EnemyCar>();
        policeCar.enemyMode = EnemyMode.Police;
        policeCar.policeLighter = true;
        policeCar.policeLight = Make("policeLight", police.transform).AddComponent<Light>();
        policeCar.policeLight.gameObject.AddComponent<AudioSource>();
        // The plane flies high above the road: nothing down there reaches it.
        var plane = Enemy("EnemyPlane", holder, coins, explosion, horn, bar, 0);
        // The plane gets the only negative speed set here, rotation turned off, and a turret
        // firing PlaneRoket.
        var planeEnemy = plane.GetComponent<EnemyCar>();
        planeEnemy.enemyMode = EnemyMode.Plane;
        planeEnemy.speed = -20;
        planeEnemy.rotateDisable = true;
        Turret(planeEnemy, planeRoket);

        var tile = Prefab("RoadTile", holder);
        tile.AddComponent<MeshRenderer>();
        tile.AddComponent<OffsetMove>().direction = new Vector2(0, 1);
        var marker = Prefab("LevelMarker", holder);
        // The level marker's 3D text is a TextMesh on its Text child.
        marker.AddComponent<Level>().TextMesh3D = Make("Text", marker.transform).AddComponent<TextMesh>();
        var tanker = Prefab("Tanker", holder, radius: 1);
        tanker.AddComponent<Rigidbody>();
        tanker.AddComponent<Tanker>().DetonatorPrefab = explosion;
        var station = Prefab("TankerStation", holder);
        Make("TankerMaker", station.transform).AddComponent<TankerMaker>().TankPrefab = tanker;
        var tree = Prefab("Tree", holder);

        // Every player car gets the same three pickup sounds.
        var coinSound = Sound("CoinSound", holder);
        var healthSound = Sound("HealthSound", holder);
        var utilitySound = Sound("UtilitySound", holder);
        var playerCars = new GameObject[Cars];
        for (int i = 0; i < Cars; i++)
        {
            // The player cars PlayerCar1 to PlayerCar3 are tagged Player and have radius-1
            // colliders. Their Gun and Roket tiers are placed like the garage cars' tiers.
            var player = playerCars[i] = Prefab("PlayerCar" + (i + 1), holder, "Player", 1);
            player.AddComponent<AudioSource>();
            var control = player.AddComponent<CarControl>();
            control.GunsShooterObject = Tiers("Gun", player.transform);
            control.RoketsShooterObject = Tiers("Roket", player.transform);
            // The rocket muzzle is centred 1.5 ahead. The two bullet muzzles sit 0.5 to each side
            // at the same height and depth.
            control.roketShooter = At(Make("roketShooter", player.transform).transform, 0, 0.5f, 1.5f);
            control.bulletShooters = new[]
            {
                At(Make("bulletShooterLeft", player.transform).transform, -0.5f, 0.5f, 1.5f),
                At(Make("bulletShooterRight", player.transform).transform, 0.5f, 0.5f, 1.5f)
            };
            control.brakeLights = new[] { Make("brakeLight", player.transform).AddComponent<Light>() };
            control.bulletPrefab = bullets;
            control.roketPrefab = rokets;
            control.bulletHolePrefab = casing;
            control.ExplosionDestroy = explosion;
            control.getCoinSound = coinSound;
            control.getHealthSound = healthSound;
            control.getUtilitySound = utilitySound;
        }

        // The race camera sits 10 up and 10 back. It carries GameMenu, which gets the control mode
        // this scene was registered with.
        var camera = Make("Main Camera", tag: "MainCamera");
        At(camera.transform, 0, 10, -10);
        camera.AddComponent<Camera>();
        // The camera's AudioSource also serves as GameMenu's music source.
        var music = camera.AddComponent<AudioSource>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<FormatSecondsScript>();
        camera.AddComponent<CameraShake>();
        camera.AddComponent<SepiaTone>().enabled = false;
        var game = camera.AddComponent<GameMenu>();
        game.controlMode = mode;
        game.Music = music;
        game.PlayerCars = playerCars;
        game.root = Make("root", camera.transform).transform;
        game.Leaderboard_ID = "best_score";
        game.Achievement_ID = "first_race";
        game.INCREMENTAL_ACHIEVEMENT_ID = "races";
        game.Achievement_MIN = 100;
        // The three shield sprites are empty assets told apart only by name.
        game.ShieldLow = new Sprite { name = "ShieldLow" };
        game.ShieldMedium = new Sprite { name = "ShieldMedium" };
        game.ShieldHigh = new Sprite { name = "ShieldHigh" };

        var canvas = Make("Canvas").transform;
        // GameUIPanel holds the HUD. The pause and game-over panels start inactive, so their
        // toggles and labels are out of Find's reach until they are shown.
        game.GameUIPanel = Add<CanvasGroup>("GameUIPanel", canvas);
        var hud = game.GameUIPanel.transform;
        game.scoreText = Label("scoreText", hud);
        game.scoreText.gameObject.AddComponent<Animator>();
        game.currentLevelText = Label("currentLevelText", hud);
        game.currentLevelText.gameObject.AddComponent<Animator>();
        game.timerText = Label("timerText", hud);
        game.healthText = Label("healthText", hud);
        game.armorText = Label("armorText", hud);
        game.speederText = Label("speederText", hud);
        game.bulletsText = Label("bulletsText", hud);
        game.roketsText = Label("roketsText", hud);
        game.healthUI = Add<Image>("healthUI", hud);
        game.speederButton = Add<Image>("speederButton", hud);
        game.ShieldGroup = Add<CanvasGroup>("ShieldGroup", hud);
        game.ShieldGroup.gameObject.AddComponent<Image>();
        game.RocketGroup = Add<CanvasGroup>("RocketGroup", hud);
        game.RocketButton = Make("RocketButton", hud);
        game.Pad = Make("Pad", hud);
        game.Joystick = Make("Joystick", hud);
        game.PuasedUIPanel = Add<CanvasGroup>("PuasedUIPanel", canvas, false);
        // These toggles reuse the menu's names, so Host's set audioToggle calls DisableAudioButton
        // on the first active behaviour that declares it.
        game.audioToggle = Add<Toggle>("audioToggle", game.PuasedUIPanel.transform);
        game.musicToggle = Add<Toggle>("musicToggle", game.PuasedUIPanel.transform);
        game.GameOverPanel = Add<CanvasGroup>("GameOverPanel", canvas, false);
        var finish = game.GameOverPanel.transform;
        game.FinishPanelUI = new GameMenu.FinishPanelClass
        {
            EnemysKill = Label("FinishPanelUI.EnemysKill", finish),
            GameScore = Label("FinishPanelUI.GameScore", finish),
            GameLevel = Label("FinishPanelUI.GameLevel", finish),
            BestLevel = Label("FinishPanelUI.BestLevel", finish),
            TotalScore = Label("FinishPanelUI.TotalScore", finish)
        };
        game.screenEffect = Add<Animator>("screenEffect", canvas);

        var road = Make("RoadMaker").AddComponent<RoadMaker>();
        road.mainCamera = camera.transform;
        // RoadMaker starts from a RoadTile object made in the scene, not from the prefab, which it
        // gets as roadPart.
        road.currentRoadPart = Make("RoadTile").transform;
        road.roadPart = tile;
        road.levelObject = marker;
        road.enemyPlane = plane;
        road.timerPrefab = timer;
        road.enemyCars = new[] { car, turret, police };
        // The right-hand range (6.5, 7.5) and the left-hand range (-7.5, -6.5) mirror each other.
        road.RightParts = new[] { new RoadMaker.RoadPartsClass { Part = station, Range = new Vector2(6.5f, 7.5f) } };
        road.LeftParts = new[] { new RoadMaker.RoadPartsClass { Part = tree, Range = new Vector2(-7.5f, -6.5f) } };
    }
}
