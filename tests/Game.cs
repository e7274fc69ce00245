using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts levels through the host's own level list and drives them with the host's commands.
public abstract class Game
{
    protected static readonly string ScoreoidUrl = "http://127.0.0.1:" + FreePort();

    static Game()
    {
        Scoreoid.Server.Start(ScoreoidUrl + "/");
        Levels.Register();
    }

    /// <summary>
    /// Port 0 lets the system choose a free port; the listener is stopped at once so that the
    /// caller can bind that port.
    /// </summary>
    protected static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    protected static void Start(string level, Action before = null)
    {
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", ScoreoidUrl);
        PlayerPrefs.DeleteAll();
        Menu.help_window = Menu.isQuit = Options.tilt = false;
        GameControl.isCrashed = GameControl.isBoosted = GameControl.NosCollected = NitroBoost.Collected = false;
        GameControl.coins = 0;
        GameControl.PlayerCar = "GrayCarry";
        GameControl.GetInstance().VolumeOn = true;
        if (before != null) before();
        Engine.Load(level);
        // Cleared after loading, so Logged sees only lines written after the level has started.
        Engine.Log.Clear();
    }

    protected static void Run(string command) { Program.Run(command); }
    protected static void Frames(int n) { Run("frames " + n); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Script<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
    protected static bool Logged(string line) { return Engine.Log.Contains(line); }
    protected static bool Drawn(string item) { return Engine.Drawn.Any(d => d.StartsWith(item + " (")); }

    protected static void Touch(float x, float y, string phase) { Run(string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2}", x, y, phase)); }

    // Clicks the middle of the button that the GUI drew last with this label.
    protected static void Click(string label)
    {
        string line = Engine.Drawn.Last(d => d.StartsWith("Button " + label + " ("));
        // Skipping "Button " (7 characters) and the label leaves the rect text: for "Button Play
        // (100, 200, 80, 40)" the numbers are 100, 200, 80 and 40, and the click lands at (140,
        // 220).
        float[] r = Regex.Matches(line.Substring(label.Length + 7), @"-?\d+").Select(m => float.Parse(m.Value)).ToArray();
        Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
    }

    protected static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
    }
}
