/*
 * Checks the main menu from a first launch: money and ammo shown, panel switching, buying gun,
 * rocket, shield and car tiers, ammo packs and their caps, settings, saving, erasing, level
 * choice, external links, play services, ads, the rate dialog and the garage camera. Purchases are
 * paid from funds added with SetMoney, which adds to the balance, and results are read back
 * through PlayerPrefs, the scene's objects or the show command's screen listing. Host.Start
 * restarts the program on the same prefs, which is how persistence is checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpenTheMenu()
    {
        // A first launch shows $0, best level 0, 300 bullets in yellow and no rockets in red, and
        // writes the 300 bullets to the prefs.
        string screen = Run("show");
        Assert.Contains("myMoneyText: $0", screen);
        Assert.Contains("bestLevel: 0", screen);
        Assert.Contains("ammo.bulletsText: 300 [yellow]", screen);
        Assert.Contains("ammo.roketsText: 0 [red]", screen);
        Assert.Equal(300, PlayerPrefs.GetInt("CurrentBullets"));

        // Prefs set before a restart load into the menu: CurrentGun 1 is the second gun tier, so
        // the slider shows (1 + 1) / 3 = 0.67; 200 rockets, the cap, show green; an AudioActive of
        // 1 means muted, leaving the audio toggle off and the volume 0.
        PlayerPrefs.SetInt("Gun2Active", 1);
        PlayerPrefs.SetInt("CurrentGun", 1);
        PlayerPrefs.SetInt("CurrentRokets", 200);
        PlayerPrefs.SetInt("AudioActive", 1);
        PlayerPrefs.SetString("ControlMode", "Joystick");
        Host.Start();
        screen = Run("show");
        Assert.Contains("GunsPanel.Gun2: STATUS : FREE [green]", screen);
        Assert.Contains("GunsSlider: 0.67", screen);
        Assert.Contains("ammo.roketsText: 200 [green]", screen);
        Assert.True(Find("Gun2").activeSelf);
        Assert.False(Find("audioToggle").GetComponent<Toggle>().isOn);
        Assert.True(Find("JoystickMode").GetComponent<Toggle>().isOn);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void SwitchPanels()
    {
        // Panel 2 is the garage, 3 the level chooser and 0 the main menu; SettingActive toggles
        // the settings panel on its own.
        Run("click CurrentPanel 2");
        Assert.True(Find("GamePanels.CarGarage").activeSelf);
        Assert.False(Find("GamePanels.MainMenu").activeSelf);
        Run("click CurrentPanel 3");
        Assert.True(Find("GamePanels.LevelChooser").activeSelf);
        Assert.False(Find("GamePanels.CarGarage").activeSelf);
        Run("click SettingActive true");
        Assert.True(Find("GamePanels.Settings").activeSelf);
        Run("click CurrentPanel 0", "click SettingActive false");
        Assert.True(Find("GamePanels.MainMenu").activeSelf);
        Assert.False(Find("GamePanels.Settings").activeSelf);
    }

    [Fact]
    public void BuyOrEquipAGunTier()
    {
        // Choosing gun tier 1 opens the buy panel with its price of 1000 but charges only at
        // BuyGunActive.
        Run("click SetMoney 5000", "click BuyGun 1");
        Assert.Equal("1000", Text("buyPanelGuns.Price"));
        Assert.True(Find("GamePanels.BuyPanelGuns").activeSelf);
        Assert.Equal(5000, Funds);
        Run("click BuyGunActive");
        Assert.Equal(4000, Funds);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGun"));
        Assert.Contains("GunsPanel.Gun2: STATUS : FREE [green]", Run("frames 1", "show"));
        Assert.Contains("myMoneyText: $4000", Run("show"));

        // Choosing an owned tier again charges nothing and equips it; ownership survives a
        // restart.
        Run("click BuyGun 0", "click BuyGun 1");
        Assert.Equal(4000, Funds);
        Assert.True(Find("Gun2").activeSelf);
        Host.Start();
        Assert.Contains("GunsPanel.Gun2: STATUS : FREE", Run("show"));
    }

    [Fact]
    public void NotEnoughMoneyShowsItsPanelAndChargesNothing()
    {
        // 400 coins are below every price tried. The panel is hidden before each click so each
        // purchase must raise it again; CurrentPanel 2 and NextCar only move to the garage's
        // second car and are not checked. No coins leave and nothing is owned afterwards.
        Run("click SetMoney 400");
        foreach (var buy in new[] { "BuyGun 1", "BuyRoket 0", "BuyShield 0", "CurrentPanel 2", "NextCar", "BuyCar" })
        {
            Find("GamePanels.NotEnoughMoney").SetActive(false);
            Run("click " + buy);
            if (buy.StartsWith("Buy")) Assert.True(Find("GamePanels.NotEnoughMoney").activeSelf, buy);
        }
        Assert.Equal(400, Funds);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentGun"));
        Assert.Equal(0, PlayerPrefs.GetInt("BoughtCar1"));
    }

    [Fact]
    public void BuyOrEquipARocketTier()
    {
        // Rocket tier 0 costs 500 and is stored 1-based in CurrentRoket; choosing it again is free
        // and shows only the Roket1 launcher.
        Run("click SetMoney 5000", "click BuyRoket 0");
        Assert.Equal("Shooter Low (Rokets)", Text("buyPanelRokets.Name"));
        Run("click BuyRoketActive", "click BuyRoket 0");
        Assert.Equal(4500, Funds);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentRoket"));
        Assert.Contains("RoketsPanel.Gun1: STATUS : FREE [green]", Run("show"));
        Assert.True(Find("Roket1").activeSelf);
        Assert.False(Find("Roket2").activeSelf);
    }

    [Fact]
    public void BuyOrEquipAShieldTier()
    {
        // Shield tier index 2 costs 2000 and is stored as 3, so the slider shows 3 / 3 = 1.00.
        Run("click SetMoney 5000", "click BuyShield 2", "click BuyShieldActive", "click BuyShield 2");
        Assert.Equal(3000, Funds);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentShield"));
        string screen = Run("show");
        Assert.Contains("ShieldsPanel.Shield3: STATUS : FREE [green]", screen);
        Assert.Contains("ShieldsSlider: 1.00", screen);
    }

    [Fact]
    public void BuyAmmo()
    {
        // Each pack costs 100, so 1000 drops to 700; bullets rise by 200 from 300, and rockets and
        // speeders reach 50.
        Run("click SetMoney 1000", "click BuyBullets", "click BuyRokets", "click BuySpeeders");
        Assert.Equal(700, Funds);
        string screen = Run("show");
        Assert.Contains("ammo.bulletsText: 500 [yellow]", screen);
        Assert.Contains("ammo.roketsText: 50 [yellow]", screen);
        Assert.Contains("ammo.speedersText: 50 [yellow]", screen);
        Assert.Equal(50, PlayerPrefs.GetInt("CurrentRokets"));
    }

    [Fact]
    public void AmmoStopsAtItsCapsAndTheFullBuyIsNoLongerCharged()
    {
        Run("click SetMoney 5000");
        // Five rounds would give 1300 bullets, 500 rockets and 250 speeders, but they stop at 999,
        // 200 and 150; once full, another buy neither charges nor shows the not-enough-money
        // panel.
        for (int i = 0; i < 5; i++) Run("click BuyBullets", "click BuyRokets", "click BuyRokets", "click BuySpeeders");
        int funds = Funds;
        Run("click BuyBullets", "click BuyRokets", "click BuySpeeders");
        Assert.Equal(funds, Funds);
        string screen = Run("show");
        Assert.Contains("ammo.bulletsText: 999 [green]", screen);
        Assert.Contains("ammo.roketsText: 200 [green]", screen);
        Assert.Contains("ammo.speedersText: 150 [green]", screen);
        Assert.False(Find("GamePanels.NotEnoughMoney").activeSelf);
    }

    [Fact]
    public void GarageBuysACarThatBecomesTheRaceCar()
    {
        // The garage's second car is for sale at 20000 with its name hidden; buying it leaves
        // 20000, marks it Bought and selects it as CurrentCar 1.
        Run("click SetMoney 40000", "click CurrentPanel 2", "click NextCar", "frames 1");
        Assert.True(Find("buyButton").activeSelf);
        Assert.False(Find("carNameText").GetComponent<Text>().enabled);
        Assert.Equal("20000", Text("buyPanelCar.Price"));
        Run("click BuyCar", "frames 1");
        Assert.Equal(20000, Funds);
        Assert.Equal("Bought", Text("carPriceText"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
        // Browsing to the third car leaves the selection alone until that car is bought, for 19999
        // of the remaining 20000; after a restart it still reads Bought and the race spawns
        // PlayerCar3.
        Run("click NextCar", "frames 1");
        Assert.True(Find("Car3").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
        Run("click BuyCar", "frames 1");
        Assert.Equal(1, Funds);
        Host.Start();
        Assert.Equal("Bought", Text("carPriceText"));
        Race();
        Assert.Equal("PlayerCar3(Clone)", GameObject.FindGameObjectWithTag("Player").name);
    }

    [Fact]
    public void Settings()
    {
        // Audio off is stored as AudioActive 1 and mutes both the listener and the camera's music
        // source; choosing JoystickMode turns the PadMode toggle off and stores Joystick; the axle
        // slider and the quality level are saved as given.
        Run("click SettingActive true", "set audioToggle off", "set musicToggle off", "set vibrationToggle on",
            "set JoystickMode on", "set axleSlider 0.5", "click QualitySetting 3");
        Assert.Equal(1, PlayerPrefs.GetInt("AudioActive"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        Assert.Equal(1, PlayerPrefs.GetInt("VibrationActive"));
        Assert.Equal("Joystick", PlayerPrefs.GetString("ControlMode"));
        Assert.False(Find("PadMode").GetComponent<Toggle>().isOn);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("AxleSteerCon"));
        Assert.Equal(3, PlayerPrefs.GetInt("QualitySettings"));

        // After a restart the slider and the music toggle load from the prefs; audio on restores
        // volume 1 and PadMode stores Pad.
        Host.Start();
        Assert.Contains("axleSlider: 0.50", Run("click SettingActive true", "show"));
        Assert.False(Find("musicToggle").GetComponent<Toggle>().isOn);
        Run("set audioToggle on", "set PadMode on");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Pad", PlayerPrefs.GetString("ControlMode"));
    }

    [Fact]
    public void PrefsOutliveTheProgram()
    {
        // 700 less the 100 of a bullet pack leaves 600; with PlayerPrefs.values cleared before the
        // restart, the money and the 500 bullets still come back.
        Run("click SetMoney 700", "click BuyBullets");
        PlayerPrefs.values = null;
        Host.Start();
        Assert.Contains("myMoneyText: $600", Run("show"));
        Assert.Equal(500, PlayerPrefs.GetInt("CurrentBullets"));
    }

    [Fact]
    public void EraseSave()
    {
        // After buying gun tier 2 and a bullet pack, erasing resets the achievements and clears
        // Gun3Active while a DB manager instance remains; the menu shows $0, 300 bullets and Gun3
        // priced at 2000 again.
        Run("click SetMoney 5000", "click BuyGun 2", "click BuyGunActive", "click BuyBullets");
        string printed = Run("click EraseSave", "frames 2");
        Assert.Contains("[play games] achievements reset", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("Gun3Active"));
        Assert.NotNull(SIS.DBManager.GetInstance());
        string screen = Run("show");
        Assert.Contains("myMoneyText: $0", screen);
        Assert.Contains("ammo.bulletsText: 300", screen);
        Assert.Contains("GunsPanel.Gun3: 2000", screen);
    }

    [Fact]
    public void ChooseALevelAndRace()
    {
        // Level 1 highlights its panel green and leaves the others white; level index 5 is ignored
        // and the stored level stays 1.
        Run("click CurrentPanel 3", "click currentLevel 1");
        Assert.Equal(Color.green, Find("levelSettings[1].panel").GetComponent<Image>().color);
        Assert.Equal(Color.white, Find("levelSettings[0].panel").GetComponent<Image>().color);
        Run("click currentLevel 5");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelNumber"));
        // After Race the screen effect closes and scene 0 is still active at 70 frames; by 80,
        // scene 2 is loaded with the player car.
        Run("click Race", "frames 70");
        Assert.Equal("ScreenEffectClosed", Find("screenEffect").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("frames 10");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void RateMoreGamesShareAndExit()
    {
        // Rate, more games and share each print the URL they open; exit sets Application.quitting.
        string printed = Run("click ClickRateButton", "click ClickMoreButton", "click ShareOnFacebook");
        Assert.Contains("[open URL] market://details?id=com.example.roadshooter", printed);
        Assert.Contains("[open URL] market://search?q=pub:Example", printed);
        Assert.Contains("[open URL] https://www.facebook.com/sharer/", printed);
        Run("click ClickExitButton");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void LeaderboardsAndAchievements()
    {
        // After logging out, opening high scores signs in and tints the button to (1, 0.8, 0); a
        // second open shows the leaderboards, and each later call prints its own line.
        Run("click LogOut");
        Assert.Contains("[play games] signed in", Run("click HighScoreOpen"));
        Assert.Equal(new Color(1f, 0.8f, 0f, 1f), Find("HighScoreButton").GetComponent<Image>().color);
        string printed = Run("click HighScoreOpen", "click ShowLeaderBoardOne board", "click SubmitScore board 50",
            "click ShowAchievements", "click IncrementAchievement races");
        Assert.Contains("[play games] leaderboards", printed);
        Assert.Contains("[play games] leaderboard board", printed);
        Assert.Contains("[play games] score 50 to board", printed);
        Assert.Contains("[play games] achievements", printed);
        Assert.Contains("[play games] achievement races +1", printed);
    }

    [Fact]
    public void AddFunds()
    {
        // SetMoney adds to the balance: 200 + 50 = 250.
        Assert.Contains("myMoneyText: $250", Run("click SetMoney 200", "click SetMoney 50", "frames 1", "show"));
    }

    [Fact]
    public void RewardedVideoAddsFunds()
    {
        // A rewarded video adds 100 coins and prints a dialog.
        string printed = Run("click ShowAd");
        Assert.Contains("[ad] video shown", printed);
        Assert.Contains("[dialog] Reward: 100 coins were added to your balance!", printed);
        Assert.Equal(100, Funds);
    }

    [Fact]
    public void RateDialog()
    {
        // No hides the rate dialog only until the next start; Yes opens the store page and keeps
        // it hidden on later starts.
        Run("click ClickNo");
        Assert.False(Find("RateDialog").activeSelf);
        Host.Start();
        Assert.True(Find("RateDialog").activeSelf);
        Assert.Contains("[open URL] market://details?id=com.example.roadshooter", Run("click ClickYes"));
        Host.Start();
        Assert.False(Find("RateDialog").activeSelf);
    }

    [Fact]
    public void CameraOrbitsTheGarageCarFasterWhileDragged()
    {
        // Without input the camera orbits a little over 20 frames; a touch drag of 5 makes it
        // cover more than five times that distance and narrows the field of view below 60.
        var camera = Camera.main.transform;
        Vector3 start = camera.position;
        Run("frames 20");
        float idle = Vector3.Distance(start, camera.position);
        start = camera.position;
        Run("touch 5 0", "frames 20", "touch end");
        Assert.True(idle > 0);
        Assert.True(Vector3.Distance(start, camera.position) > 5 * idle);
        Assert.True(Camera.main.fieldOfView < 60);
    }
}
