using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the example host on an empty save, as a first launch, and runs its typed commands.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        SIS.DBManager.purchases.Clear();
        UnityEngine.Random.source = new System.Random(1);
        Application.quitting = false;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        for (int button = 0; button < 3; button++) Input.SetMouseButton(button, false);
        Input.SetTouch(null);
        Host.Start();
    }

    /// <summary>Runs host commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int start = log.GetStringBuilder().Length;
        foreach (var command in commands) Host.Run(command);
        return log.ToString().Substring(start);
    }

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    protected static int Count(string name) => Engine.Objects.Count(g => g.name == name && g.activeInHierarchy);

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    protected static int Funds => SIS.DBManager.GetFunds("MyMoney");

    protected static GameMenu Game => Camera.main.GetComponent<GameMenu>();

    protected static CarControl Car => GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>();

    /// <summary>From the menu, chooses the control mode in the settings, then races the level (1 or 2) until it has loaded.</summary>
    protected void Race(int level = 1, string mode = "JoystickMode")
    {
        Host.Start();
        Run("click SettingActive true", "set " + mode + " on", "click currentLevel " + (level - 1), "click Race", "frames 80");
    }

    /// <summary>Places a copy of a prefab of the level at the player car, as if driven into.</summary>
    protected static GameObject Drop(string prefab, float ahead = 0)
    {
        var at = GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0, 0, ahead);
        return UnityEngine.Object.Instantiate(Find(prefab), at, Quaternion.identity);
    }
}
