/*
 * Drives whole races through the host's typed commands and checks the outcome on screen, in the
 * printed log, in saved prefs and among the scene's objects. Each case starts from the empty
 * first-launch save that GameTest sets up, buys gear in the menu where it needs it, then calls
 * Race to load a level and steps frames; the timer assertions imply 0.02 s per frame, so 50 frames
 * are one second. Pickups and enemies are placed with Drop at or ahead of the player car, and long
 * loops refill the car's health so it survives them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void AdsBannerOnLevelsInterstitialOnTheWayBack()
    {
        // The first race shows a top banner; the id printed just before " SMART_BANNER" is kept so
        // the restart can be checked to remove that same banner.
        string printed = Run("click currentLevel 0", "click Race", "frames 80");
        Assert.Contains("SMART_BANNER at UpperCenter", printed);
        string banner = printed.Split(" SMART_BANNER")[0].Split(' ').Last();
        // A restart removes the old banner and shows a fresh one.
        printed = Run("click RestartLevel", "frames 80");
        Assert.Contains("[ad] banner " + banner + " removed", printed);
        Assert.Contains("SMART_BANNER at UpperCenter", printed);
        // Going back to the menu shows an interstitial and removes the banner before scene 0 is
        // active.
        printed = Run("click MenuLevel", "frames 80");
        Assert.Contains("[ad] interstitial shown", printed);
        Assert.Contains("removed", printed);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void StartARace()
    {
        // Money of 5000 pays for rocket tier index 1, shield tier 0 and a pack of rockets, so the
        // race starts with the Roket2 launcher, a CurrentRocketNumber of 2 and a visible shield
        // group.
        Run("click SetMoney 5000", "click BuyRoket 1", "click BuyRoketActive", "click BuyShield 0", "click BuyShieldActive", "click BuyRokets");
        Race();
        Assert.Equal("PlayerCar1(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        Assert.Equal(2, Car.CurrentRocketNumber);
        Assert.True(Find("Roket2").activeSelf);
        string screen = Run("show");
        Assert.Contains("ShieldGroup: alpha 1", screen);
        Assert.Contains("RocketButton", screen);
        Assert.Contains("Joystick", screen);
        Assert.Contains("timerText: 00:59", screen);
        // The race has not started once loaded; 100 more frames, two seconds, start it, take the
        // timer from 00:59 to 00:57 and move the camera 12 units forward.
        Assert.False(Game.GameStart);
        float z = Camera.main.transform.position.z;
        Run("frames 100");
        Assert.True(Game.GameStart);
        Assert.Equal("00:57", Text("timerText"));
        Assert.Equal(z + 12, Camera.main.transform.position.z, 1);
    }

    [Fact]
    public void ARaceWithoutRocketsOrShieldHidesThem()
    {
        // Level 2 with nothing bought hides both groups at alpha 0 and drops the rocket button;
        // the control mode reads Simple even though Race chose JoystickMode in the settings.
        Race(2);
        string screen = Run("show");
        Assert.Contains("ShieldGroup: alpha 0", screen);
        Assert.Contains("RocketGroup: alpha 0", screen);
        Assert.DoesNotContain("RocketButton", screen);
        Assert.Equal(ControlMode.Simple, Game.controlMode);
    }

    [Fact]
    public void DriveWithTheJoystickThePadOrTheKeyboard()
    {
        Race();
        // Holding the joystick right for 50 frames moves the car to x 5.8 and yaws it; pulling it
        // back then lights the brake lights while the local z stays 5 and y stays -9.5.
        Run("click JoyInput 1,0", "frames 50");
        Assert.Equal(5.8f, Car.transform.localPosition.x, 2);
        Assert.True(Car.transform.rotation.y > 0.1f);
        Run("click JoyInput 0,-1", "frames 10");
        Assert.True(Car.brakeLights[0].intensity > 0);
        Assert.Equal(5f, Car.transform.localPosition.z, 2);
        Assert.Equal(-9.5f, Car.transform.localPosition.y, 2);

        // In pad mode, 60 frames of Left reach x -5.5 and 80 frames of Up reach z 25 with the
        // engine pitch above 2.5.
        Race(1, "PadMode");
        Run("click DPadInput Left", "frames 60");
        Assert.Equal(-5.5f, Car.transform.localPosition.x, 2);
        Run("click DPadInput Up", "frames 80");
        Assert.Equal(25f, Car.transform.localPosition.z, 2);
        Assert.True(Car.GetComponent<AudioSource>().pitch > 2.5f);

        Race(2);
        // The car ends at x 5.8, as with the joystick pushed right, so on level 2 the keyboard
        // Horizontal axis of 1 steers and the leftward joystick input does not.
        Run("axis Horizontal 1", "click JoyInput -1,0", "frames 50");
        Assert.Equal(5.8f, Car.transform.localPosition.x, 2);
    }

    [Fact]
    public void ShootBulletsFromAlternatingGuns()
    {
        Race();
        // Ten frames with fire held give two bullets at different x, one from each gun, take 300
        // down to 298 and eject one casing per shot; releasing fire stops the count.
        Run("click BulletShootClick true", "frames 10");
        var bullets = Engine.Objects.Where(g => g.name == "Bullet1(Clone)").ToList();
        Assert.Equal(2, bullets.Count);
        Assert.NotEqual(bullets[0].transform.position.x, bullets[1].transform.position.x);
        Assert.Equal("298", Text("bulletsText"));
        Assert.Equal(2, Count("Casing(Clone)"));
        Run("click BulletShootClick false", "frames 10");
        Assert.Equal("298", Text("bulletsText"));

        Race(2);
        // On level 2 the left mouse button fires; 50 frames held spend 6 to 8 bullets.
        Run("mouse 0 down", "frames 50", "mouse 0 up");
        Assert.InRange(int.Parse(Text("bulletsText")), 292, 294);
    }

    [Fact]
    public void ShootRocketsByTierWithTheFourRocketVolley()
    {
        // Rocket tier index 2 fires a volley of four Roket1 copies; from the 50 bought rockets the
        // first volley leaves 46, and 21 more frames fire the next, leaving 42.
        Run("click SetMoney 9000", "click BuyRokets", "click BuyRoket 2", "click BuyRoketActive");
        Race();
        Run("click RoketShootClick true", "frames 2");
        Assert.Equal(4, Count("Roket1(Clone)"));
        Assert.Equal("46", Text("roketsText"));
        Run("frames 21");
        Assert.Equal("42", Text("roketsText"));

        Run("click SetMoney 0");
        // With the CurrentRoket pref at 2, level 2's right mouse button fires a single Roket2 copy
        // with its fellowing flag set.
        PlayerPrefs.SetInt("CurrentRoket", 2);
        Race(2);
        Run("mouse 1 down", "frames 2");
        Assert.Equal(1, Count("Roket2(Clone)"));
        Assert.True(Find("Roket2(Clone)").GetComponent<Roket>().fellowing);
    }

    [Fact]
    public void SpeedBoostDrainsAndDoublesTheFireRate()
    {
        // 100 coins buy a pack of 50 speeders. With the boost on and fire held, 50 frames drain it
        // to 40 and spend 10 to 13 bullets, against 6 to 8 with plain fire; at 10 per second the
        // remaining 40 run out well inside the next 500 frames, which turns the button gray.
        Run("click SetMoney 100", "click BuySpeeders");
        Race();
        Run("click SpeederClick", "click BulletShootClick true", "frames 50");
        Assert.Equal("40", Text("speederText"));
        Assert.InRange(300 - int.Parse(Text("bulletsText")), 10, 13);
        Assert.Contains("speederButton: green", Run("show"));
        Run("frames 500");
        Assert.False(Game.SpeederActive);
        Assert.Contains("speederButton: gray", Run("show"));
    }

    [Fact]
    public void PickUps()
    {
        Race();
        // Health and armor start at 50 so the gains can show. After two frames the coins score 35,
        // of which CoinBig alone gives 25 elsewhere, health gains about 15 to 19, armor 10 to 19,
        // and the packs bring speeders, bullets and rockets to 25, 380 and 25.
        Car.health = 50;
        Car.Armor = 50;
        Drop("CoinSmall");
        Drop("CoinBig");
        Drop("Health");
        Drop("Armor");
        Drop("Speeder");
        Drop("Bullets");
        Drop("Rokets");
        Run("frames 2");
        Assert.Equal("35", Text("scoreText"));
        Assert.InRange(Car.health, 64.9f, 69.1f);
        Assert.InRange(Car.Armor, 60, 69);
        Assert.Equal("25", Text("speederText"));
        Assert.Equal("380", Text("bulletsText"));
        Assert.Equal("25", Text("roketsText"));
        // Coins and the health pack vanish once taken.
        Assert.Equal(0, Count("Health(Clone)") + Count("CoinSmall(Clone)") + Count("CoinBig(Clone)"));
    }

    [Fact]
    public void ATimerPickUpCountsOnce()
    {
        Race();
        // The dropped copy is taken at once: the timer rises by 10 to 19 s over its starting 60,
        // the copy turns green and the prefab stays red. Moving the copy away and back does not
        // count it again, so two frames later the timer is only 0.04 s lower.
        var timer = Drop("Timer");
        Run("frames 1");
        float time = Game.gameTimer;
        Assert.InRange(time, 60 - 0.1f + 10, 60 + 19);
        Assert.Equal(Color.green, timer.GetComponent<Renderer>().material.color);
        Assert.Equal(Color.red, Find("Timer").GetComponent<Renderer>().material.color);
        timer.transform.position += new Vector3(20, 0, 0);
        Run("frames 1");
        timer.transform.position = Car.transform.position;
        Run("frames 1");
        Assert.Equal(time - 0.04f, Game.gameTimer, 2);
    }

    [Fact]
    public void DamageFromEnemyCarsAndShotsGoesToTheShieldFirst()
    {
        // With vibration on and no shield, an enemy car costs 8 to 12 health, leaves Armor at 100,
        // vibrates and flashes the health overlay; an enemy rocket then costs about 1 to 14 more.
        Run("click SettingActive true", "set vibrationToggle on");
        Race();
        Drop("EnemyCar");
        string printed = Run("frames 1");
        Assert.InRange(Car.health, 88, 92);
        Assert.Equal(100, Car.Armor);
        Assert.Contains("[vibrate]", printed);
        Run("frames 10");
        Assert.True(Find("healthUI").GetComponent<UnityEngine.UI.Image>().color.a > 0);
        Drop("EnemyRoket");
        Run("frames 1");
        Assert.InRange(Car.health, 78, 87);

        // With shield tier 2 equipped through the pref, the same car plus a plane rocket half a
        // unit ahead leave health at 100 and take 10 to 20 from Armor, and the plane rocket is
        // used up.
        PlayerPrefs.SetInt("CurrentShield", 2);
        Race();
        Drop("EnemyCar");
        Drop("PlaneRoket", 0.5f);
        Run("frames 1");
        Assert.Equal(100, Car.health);
        Assert.InRange(Car.Armor, 80, 90);
        Assert.Equal(0, Count("PlaneRoket(Clone)"));
    }

    [Fact]
    public void TheRoadLevelsUpEvery30Seconds()
    {
        Race();
        // A timer of 1000 keeps the race from ending by time. 1300 frames are 26 s, still level 1,
        // with traffic, road, timers, trees and tankers spawned; 300 more reach 32 s and level 2,
        // with speed 1.25 and a floating LEVEL 2 text.
        Game.gameTimer = 1000;
        Run("frames 1300");
        Assert.Equal("LEVEL 1", Text("currentLevelText"));
        Assert.True(Count("EnemyCar(Clone)") > 0);
        Assert.True(Count("RoadTile(Clone)") >= 3);
        Assert.True(Count("Timer(Clone)") > 0);
        Assert.True(Count("Tree(Clone)") > 0);
        Assert.True(Count("Tanker(Clone)") > 0);
        Run("frames 300");
        Assert.Equal("LEVEL 2", Text("currentLevelText"));
        Assert.Equal(1.25f, Game.speed);
        Assert.Contains(Engine.Objects, g => g.name == "Text" && g.GetComponent<TextMesh>()?.text == "LEVEL 2");
        var road = Find("RoadMaker").transform;
        foreach (Transform part in road) Assert.True(part.position.z > Camera.main.transform.position.z - 25.5f);
        Assert.Equal(0, Count("EnemyPlane(Clone)"));
        // No plane exists at level 2. Eighty steps of 50 frames add 80 s, so 112 s in all reach
        // level 4 but not level 5 at 120, and a plane must appear along the way.
        bool plane = false;
        for (int i = 0; i < 80; i++)
        {
            Car.health = 100;
            Run("frames 50");
            plane |= Count("EnemyPlane(Clone)") > 0;
        }
        Assert.Equal("LEVEL 4", Text("currentLevelText"));
        Assert.True(plane);

        // At high levels the delay between enemy cars stays at its floor of 1.2 road units.
        var maker = Find("RoadMaker").GetComponent<RoadMaker>();
        while (Game.playerCurrentLevel < 20)
        {
            // Setting the road maker's clock to 31 every frame pushes it past its 30 s step,
            // raising the level until it reaches 20.
            maker.gameTime = 31;
            Car.health = 100;
            Run("frames 1");
        }
        // The suffix matches EnemyCar, TurretCar and PoliceCar copies but not PlayerCar1(Clone);
        // the set counts each car once across frames.
        System.Func<GameObject, bool> enemyCar = g => g.name.EndsWith("Car(Clone)");
        var cars = Engine.Objects.Where(enemyCar).ToHashSet();
        int before = cars.Count;
        for (int i = 0; i < 240; i++)
        {
            Car.health = 100;
            Run("frames 1");
            cars.UnionWith(Engine.Objects.Where(enemyCar));
        }
        // 240 frames are 4.8 s, so at the 1.2 floor at most 4.8 × speed / 1.2 new cars can spawn,
        // plus one for a spawn already due.
        Assert.True(cars.Count - before <= 240 * 0.02f * Game.speed / 1.2f + 1);
    }

    [Fact]
    public void EnemiesAimHonkAndDieWithDrops()
    {
        Race();
        // Within 100 frames a turret car 20 ahead fires enemy rockets and shows its GUI label, and
        // a police car 4 units to the side turns its light away from white.
        Drop("TurretCar", 20);
        var police = Drop("PoliceCar", 20);
        police.transform.position += new Vector3(4, 0, 0);
        Run("frames 100");
        Assert.True(Count("EnemyRoket(Clone)") > 0);
        Assert.Contains("GUI label TurretCar", Run("show"));
        Assert.NotEqual(Color.white, police.GetComponent<EnemyCar>().policeLight.color);

        var car = Drop("EnemyCar", 5).GetComponent<EnemyCar>();
        // Turned with the same rotation as the blocker below, the car sounds its horn; the horn
        // object is destroyed within 150 frames, which the Object bool check reports as false.
        car.transform.rotation = Quaternion.Euler(-90, 180, 0);
        Run("frames 2");
        var horn = Find("Horn(Clone)");
        Run("frames 150");
        Assert.False(horn);

        // A car blocked ahead swerves away from the blocking car, even while it heads a little toward it.
        foreach (var (side, heading) in new[] { (-3f, 178f), (3f, 182f) })
        {
            // For side -3 the blocker sits at x -2.4, between the swerving car at -3 and the
            // middle; the swerving car must move further toward -x, and side 3 with heading 182
            // mirrors this.
            var swerving = Drop("EnemyCar", 20);
            var blocker = Drop("EnemyCar", 16);
            blocker.GetComponent<EnemyCar>().rotateDisable = true;
            blocker.transform.rotation = Quaternion.Euler(-90, 180, 0);
            blocker.transform.position += new Vector3(side * 0.8f, 0, 0);
            swerving.transform.position += new Vector3(side, 0, 0);
            swerving.transform.rotation = Quaternion.Euler(-90, heading, 0);
            float x = swerving.transform.position.x;
            Run("frames 20");
            Assert.True((swerving.transform.position.x - x) * side > 0);
        }

        // An enemy at 30 health takes one Bullet1 and drops below 0 in the first frame; the next
        // frame destroys it, counts one kill and leaves at least three small coins and an
        // explosion.
        Game.playerEnemysKill = 0;
        var target = Drop("EnemyCar", 15);
        target.GetComponent<EnemyCar>().health = 30;
        UnityEngine.Object.Instantiate(Find("Bullet1"), target.transform.position, Quaternion.identity);
        Run("frames 1");
        Assert.True(target.GetComponent<EnemyCar>().health < 0);
        Run("frames 1");
        Assert.False(target);
        Assert.Equal(1, Game.playerEnemysKill);
        Assert.True(Count("CoinSmall(Clone)") >= 3);
        Assert.True(Count("Explosion(Clone)") >= 1);
    }

    [Fact]
    public void EnemyDamageDependsOnTheShotType()
    {
        Race();
        var enemy = Drop("EnemyCar", 15).GetComponent<EnemyCar>();
        enemy.rotateDisable = true;
        // Health is reset to 1000 before each shot so the enemy never dies; a hit costs 41 to 45
        // for Bullet1, 61 to 65 for Bullet3 and 101 to 110 for Roket2, and each shot is gone by
        // the second frame.
        foreach (var (shot, least, most) in new[] { ("Bullet1", 41f, 45f), ("Bullet3", 61f, 65f), ("Roket2", 101f, 110f) })
        {
            enemy.health = 1000;
            var copy = UnityEngine.Object.Instantiate(Find(shot), enemy.transform.position, Quaternion.identity);
            Run("frames 1");
            Assert.InRange(1000 - enemy.health, least, most);
            Run("frames 1");
            Assert.False(copy);
        }
    }

    [Fact]
    public void ThePlaneFollowsThePlayerAndFliesOn()
    {
        Race();
        Run("frames 100");
        // The plane starts 5 right, 7 up and 15 behind the car; within 60 frames it passes more
        // than 20 units forward, lines up within 2 units of the car's x and fires at least one
        // rocket, and 200 frames later it has been destroyed.
        var plane = UnityEngine.Object.Instantiate(Find("EnemyPlane"), Car.transform.position + new Vector3(5, 7, -15), Quaternion.Euler(-90, 180, 0));
        float z = plane.transform.position.z;
        bool fired = false;
        for (int i = 0; i < 60; i++)
        {
            Run("frames 1");
            fired |= Count("PlaneRoket(Clone)") > 0;
        }
        Assert.True(plane.transform.position.z > z + 20);
        Assert.InRange(plane.transform.position.x, Car.transform.position.x - 2, Car.transform.position.x + 2);
        Assert.True(fired);
        Run("frames 200");
        Assert.False(plane);
    }

    [Fact]
    public void PauseAndResume()
    {
        Race();
        // While paused the timer text holds for 50 frames, the game panel fades to alpha 0, the
        // sepia effect turns on and the car's audio is off.
        Run("click PuasedLevel");
        string timer = Text("timerText");
        string screen = Run("frames 50", "show");
        Assert.Equal(timer, Text("timerText"));
        Assert.Contains("GameUIPanel: alpha 0", screen);
        Assert.Contains("PuasedUIPanel", screen);
        Assert.True(Camera.main.GetComponent<SepiaTone>().enabled);
        Assert.False(Car.GetComponent<AudioSource>().enabled);
        // Audio and music off mute the music at once; after resuming the timer runs again, the
        // listener volume stays 0 and the car audio is back.
        Run("set audioToggle off", "set musicToggle off");
        Assert.True(Game.Music.mute);
        Run("click ResumeLevel", "frames 50");
        Assert.NotEqual(timer, Text("timerText"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Car.GetComponent<AudioSource>().enabled);
        Assert.False(Find("PuasedUIPanel").activeSelf);
    }

    [Fact]
    public void GameOverByTime()
    {
        // A best level of 0 and 40 coins precede a race whose timer of 0.5 runs out after 25
        // frames. The CoinBig scores 25, so the finish panel totals 40 + 25 = 65, which becomes
        // the funds, and the best level rises to 1; the finish sets timeScale 0 and submits the
        // score without any achievement.
        PlayerPrefs.SetInt("GameBestLevel", 0);
        Run("click SetMoney 40");
        Race();
        Game.gameTimer = 0.5f;
        Drop("CoinBig");
        string printed = Run("frames 400");
        Assert.Equal(0, Time.timeScale);
        string screen = Run("show");
        Assert.Contains("FinishPanelUI.EnemysKill: ENEMIES KILL  -------------------------  0", screen);
        Assert.Contains("FinishPanelUI.GameScore: GAME SCORE  --------------------------  25", screen);
        Assert.Contains("FinishPanelUI.GameLevel: GAME LEVEL   --------------------------  1", screen);
        Assert.Contains("FinishPanelUI.BestLevel: BEST LEVEL    --------------------------  1", screen);
        Assert.Contains("FinishPanelUI.TotalScore: TOTAL SCORE  --------------------------  65", screen);
        Assert.Contains("[play games] score 25 to best_score", printed);
        Assert.DoesNotContain("achievement", printed);
        Assert.Equal(65, Funds);
        Assert.Equal(1, PlayerPrefs.GetInt("GameBestLevel"));
        Assert.Equal(300, PlayerPrefs.GetInt("CurrentBullets"));
    }

    [Fact]
    public void GameOverByHealthKeepsABetterBestLevel()
    {
        // A saved best of 5 outranks this level-1 race and is kept. With health at 0.5 the race
        // ends within 400 frames and hides the car; funds end at the car's GameScore of 150, not
        // the 100 set on playerScore, and the first-race achievements are printed.
        PlayerPrefs.SetInt("GameBestLevel", 5);
        Race();
        Game.playerScore = 100;
        var car = Car;
        car.GameScore = 150;
        car.health = 0.5f;
        string printed = Run("frames 400");
        Assert.True(Game.GameFinish);
        Assert.False(car.gameObject.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("GameBestLevel"));
        Assert.Contains("BEST LEVEL    --------------------------  5", Text("FinishPanelUI.BestLevel"));
        Assert.Contains("[play games] achievement unlocked first_race", printed);
        Assert.Contains("[play games] achievement races +1", printed);
        Assert.Equal(150, Funds);
    }

    [Fact]
    public void RestartOrBackToTheMenu()
    {
        // Restart puts timeScale back to 1 at the click, reloads scene 2 for level 2 with a timer
        // above 59 and shows no interstitial.
        Race(2);
        Run("frames 100", "click RestartLevel");
        Assert.Equal(1, Time.timeScale);
        string printed = Run("frames 80");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.gameTimer > 59);
        Assert.DoesNotContain("interstitial", printed);

        // The no_ads purchase suppresses the interstitial on the way back to the menu.
        SIS.DBManager.purchases.Add("no_ads");
        printed = Run("click PuasedLevel", "click MenuLevel", "frames 80");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.DoesNotContain("interstitial", printed);
    }
}
