// The world the tests drive: the game server stand-in on GConfig's port, and the game's scenes built
// by the example's builders on the engine stand-in, ticked by hand.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using G_Engine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    public static readonly GameServer.Host Server;

    static World()
    {
        var data = Path.Combine(Path.GetTempPath(), "pet-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        Server = GameServer.Program.Start(18650, null);
        // The recharge screen's images (3 x 5), cached: no test reaches for their outside host.
        Directory.CreateDirectory(CacheImage.CacheFolder);
        foreach (var coin in new[] { "swc", "aba" })
            File.WriteAllBytes(CacheImage.CachePath("https://cdn.example/images/" + coin + "_desc.png", ""), new Texture2D(3, 5).EncodeToPNG());
        Scenes.Register();
    }

    // A fresh start of the game: saved prefs as given, the loader scene, then the main scene's screens.
    public static void Start(params (string key, string value)[] prefs)
    {
        if (GameObject.Find("MSMgr") != null) MSMgr.Instance().Disconnect();
        EngineHost.Reset();
        // The game builds its main scene once a run: drop the handlers earlier screens left on the static events.
        foreach (var e in typeof(EventManager).GetFields(BindingFlags.Public | BindingFlags.Static))
            foreach (var d in typeof(G_Event).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(d.FieldType)) d.SetValue(e.GetValue(null), null);
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetString(key, value);
        SceneManager.LoadScene(Scenes.Loader);
        Until(() => GameObject.Find("UI_Account") != null);
        Wait(1);
    }

    // A new player who picked SWC and logged in: the main screen has its coins.
    public static string LogIn()
    {
        string phone = "139" + DateTime.Now.Ticks % 100000000;
        Start();
        // Its buttons ignore taps while the opening tween plays.
        Until(() => Shown("UI_ChoseCoin") && !G_UIMgr.Instance().GetUI<UI_ChoseCoin>("UI_ChoseCoin").GetTweenObjectIsActiveAndEnabled());
        Run("type UI_Account.m_uPhoneNumber " + phone);
        Run("type UI_Account.m_uPassword pw");
        Run("click UI_ChoseCoin.ClickSWC");
        Wait(1);
        Run("click UI_Account.SendRegisterData");
        Until(() => LastSent("C2S_Register")?.Contains(phone) == true); // the login would replace it while the socket opens
        Run("click UI_Account.SendLoginData");
        Until(() => Label("UIMainScreen/coinsLabel") == "1000");
        Wait(1);
        return phone;
    }

    public static string Run(string command) => Program.Run(command);

    public static void Wait(float seconds) => Until(() => false, seconds, false);

    // Ticks frames (letting the network threads run) until the condition holds.
    public static void Until(Func<bool> done, float seconds = 10, bool required = true)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end)
            {
                Assert.False(required, "timed out");
                return;
            }
            Program.Frame();
            Thread.Sleep(3);
        }
    }

    public static bool Shown(string ui) => G_UIMgr.Instance().IsOpenedUI(ui) && GameObject.Find(ui) != null;

    public static string Label(string path) => Scenes.Find(path)?.GetComponent<UILabel>()?.text;

    public static string Sprite(string path) => Scenes.Find(path)?.GetComponent<UISprite>()?.spriteName;

    public static string LastSent(string msg, GameServer.Host host = null)
    {
        var received = (host ?? Server).Received;
        lock (received) return received.LastOrDefault(m => m.Contains("\"" + msg + "\""));
    }
}
