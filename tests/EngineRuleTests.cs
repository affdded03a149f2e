/*
 * xUnit facts that drive the game's engine services through their public calls and check each rule
 * by its visible effect: resource and bundle naming, scene loading and activation, timers, event
 * dispatch order, the JSON readers, saved player data, routing of server messages and the
 * connection-waiting panel. A fact begins either with World's Start, after which G_App and the
 * scene manager exist, or with Fresh, which closes MSMgr's socket and resets EngineHost.
 * Asynchronous results are awaited with Until, which polls a condition, or with Run("wait n").
 * Error rules are checked by reading EngineHost.ErrorCount before a step and comparing after it,
 * and most facts unregister listeners or restore shared values before they end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using G_Engine;
using LitJson;
using UnityEngine;
using WebSocketSharp;
using Xunit;
using static World;

public class EngineRuleTests
{
    // The engine alone: no scene, no socket left open.
    static void Fresh()
    {
        // MSMgr.Instance() is reached only when a GameObject named MSMgr already exists, so the
        // socket is closed before EngineHost.Reset runs.
        if (GameObject.Find("MSMgr") != null) MSMgr.Instance().Disconnect();
        EngineHost.Reset();
    }

    [Fact]
    public void Job23_EngineServices()
    {
        Start();
        Assert.False(G_SceneMgr.Instance().IsLoadingScene);
        Assert.Same(GameObject.Find("G_App").GetComponent<G_App>(), G_App.Instance());

        var res = G_ResMgr.Instance();
        Assert.Contains("GameVersion", ((TextAsset)res.LoadRes("GConfig")).text);
        UnityEngine.Object lang = null, bundle = null;
        // No waiting follows this call, so for this resource AsynLoadRes must invoke its callback
        // before it returns.
        res.AsynLoadRes("Language/Language_english", (o, p) => lang = o);
        Assert.NotNull(lang);
        res.Unload("GConfig");
        Assert.False(res.IsLoadedRes("GConfig"));
        // The bundle path is saved and pointed at a fresh temp folder that holds an empty manifest
        // and an empty pets.ab; it is restored before the folder is deleted, so later facts see
        // the usual path.
        string path = G_LocalPath.AssetBundlePath, dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(dir);
        foreach (var file in new[] { "AssetBundle", "pets.ab" }) File.WriteAllText(dir + file, ""); // manifest and bundle
        G_LocalPath.AssetBundlePath = dir;
        // The bundle is requested as "Bundles/Pets.ab" but checked as "PETS.ab", so the
        // loaded-bundle lookup drops the folder and ignores case, as StandardAssetBundleName does
        // in ResMgr_NamesAndLists.
        res.LoadAssetBundle("Bundles/Pets.ab", (o, p) => bundle = o);
        Until(() => bundle != null);
        G_LocalPath.AssetBundlePath = path;
        Directory.Delete(dir, true);
        Assert.True(res.IsLoadedAssetBundle("PETS.ab"));

        bool fired = false;
        G_Timer.ExecuteAfterSeconds(0.1f, () => fired = true);
        Until(() => fired);

        string got = null;
        var ev = new G_Event();
        ev.OnCallBackEventString += s => got = s;
        ev.RegisterEvent(G_EventChannel.Logic, "Job23Event");
        G_EventHandler.SendEvent(G_EventChannel.Logic, "Job23Event", "hi");
        ev.UnregisterEvent();
        Assert.Equal("hi", got);

        // The key arguments are walked in order: "a" gives the inner object, and "b" inside it
        // gives 3.
        Assert.Equal(3, G_Json.GetJsonKeyInt(JsonMapper.ToObject("{\"a\":{\"b\":3}}"), "a", "b"));
        // The name "user" wraps each dictionary key in brackets, so { id: 7 } becomes
        // "?user[id]=7".
        Assert.Equal("?user[id]=7", G_HttpGet.GetData("user", new Dictionary<string, string> { { "id", "7" } }));
        // The round trip is tested with multi-byte characters, so the encoding must keep non-ASCII
        // text intact.
        Assert.Equal("宠物", G_Tools.Base64Decode(G_Tools.Base64Encode("宠物")));
        Assert.Equal("ab", G_Tools.Base64DecodeDouble(G_Tools.Base64EncodeDouble("ab")));

        string text = null, posted = null;
        // Read before the HTTP calls and checked only after LogError, so the failed POST must add
        // nothing to ErrorCount and the one log call adds exactly one.
        int errors = EngineHost.ErrorCount;
        G_NetworkMgr.Instance().SendHttpGet(GConfig.GetVersionUrl(), s => text = s);
        Assert.Contains("\"Servers\"", text);
        G_NetworkMgr.Instance().SendHttpPost(GConfig.GetVersionUrl(), "{}", s => posted = s);
        Assert.Equal("", posted); // the stand-in serves GET only: the error reply's (empty) body arrives

        G_Log.LogError("job23 error");
        Assert.Equal(errors + 1, EngineHost.ErrorCount);

        // PetGiftType arrives as the string "2" and PetGiftNums as the number 3; both parse to
        // ints, so the sum is 2 + 3 = 5.
        var gifts = PetGift.ParsePetGifts(JsonMapper.ToObject("[{\"Id\":\"g\",\"PetGiftType\":\"2\",\"PetGiftName\":\"n\",\"PetGiftNums\":3}]"));
        Assert.Equal(2 + 3, gifts[0].petGiftType + gifts[0].petGiftNums);
        // 5000000000 is above int's maximum of 2147483647, so petTravelTime must be read and
        // stored as a long.
        var homes = PetHome.ParsePetHomes(JsonMapper.ToObject("[{\"Id\":\"h\",\"PetType\":1,\"PetHomeType\":2,\"PetTravelTime\":5000000000}]"));
        Assert.Equal(5000000000L, homes[0].petTravelTime);
    }

    [Fact]
    public void JsonReaders_MissingKeysAndWrongShapes()
    {
        var d = JsonMapper.ToObject("{\"s\":\"x\",\"i\":3,\"b\":\"true\",\"t\":true,\"o\":{\"k\":\"v\"},\"a\":[1]}");
        // Missing keys give the empty value of each type ("", null, 0, false) instead of throwing.
        Assert.Equal("", G_Json.GetJsonKeyString(d, "none"));
        Assert.Null(G_Json.GetJsonKeyJsonData(d, "none"));
        Assert.Equal(0, G_Json.GetJsonKeyInt(d, "none") + G_Json.GetJsonKeyFloat(d, "none") + G_Json.GetJsonKeyDouble(d, "none"));
        Assert.False(G_Json.GetJsonKeyBool(d, "none"));
        Assert.Equal("v", G_Json.GetJsonKeyString(d, "o", "k"));
        // "s" holds a string, so a path that goes on through it to "k" finds nothing and gives "".
        Assert.Equal("", G_Json.GetJsonKeyString(d, "s", "k"));
        // A string key does not index into an array, so "0" under "a" gives null rather than the
        // element 1.
        Assert.Null(G_Json.GetJsonKeyJsonData(d, "a", "0"));
        Assert.Equal(3f, G_Json.GetJsonKeyFloat(d, "i"));
        // The bool reader accepts the text "true".
        Assert.True(G_Json.GetJsonKeyBool(d, "b"));
        // Each reader converts only from the stored types it expects: a JSON int read as string or
        // double, and a real JSON true read as bool, throw InvalidCastException.
        Assert.Throws<InvalidCastException>(() => G_Json.GetJsonKeyString(d, "i"));
        Assert.Throws<InvalidCastException>(() => G_Json.GetJsonKeyDouble(d, "i"));
        Assert.Throws<InvalidCastException>(() => G_Json.GetJsonKeyBool(d, "t"));
        Assert.Equal("", G_Json.GetJsonPathString("Nowhere/Missing"));
    }

    [Fact]
    public void PlayerData_SavesOnlyChangesAndCoinName()
    {
        // Cleared first so the HasKey checks see only what Init itself writes.
        PlayerPrefs.DeleteAll();
        var data = new F_PlayerData();
        data.Init();
        // Init gives CurCoinType "0" and OpenMusic 1 in memory but stores neither key.
        Assert.Equal("0 1", data.CurCoinType + " " + data.OpenMusic);
        Assert.False(PlayerPrefs.HasKey("GPDCurCoinType") || PlayerPrefs.HasKey("GPDOpenMusic"));

        data.GameToken = "t";
        // The setter writes through to PlayerPrefs.json at once; the entry is the key, s and the
        // value, separated by tabs.
        Assert.Contains("GPDGameToken\ts\tt", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
        PlayerPrefs.SetString("GPDGameToken", "other");
        // The value is compared with the object's own copy, not the stored one: "t" equals that
        // copy, so nothing is written and the outside "other" survives.
        data.GameToken = "t";
        Assert.Equal("other", PlayerPrefs.GetString("GPDGameToken"));

        data.PhoneNumber = "138";
        data.CurCoinType = "1";
        // ResetData keeps PhoneNumber, stores GameToken as "" (the "?" default is not returned, so
        // the key exists) and CurCoinType as "0", giving "138  0" with two spaces.
        data.ResetData();
        Assert.Equal("138", data.PhoneNumber);
        Assert.Equal("138  0", PlayerPrefs.GetString("GPDPhoneNumber") + " " + PlayerPrefs.GetString("GPDGameToken", "?") + " " + PlayerPrefs.GetString("GPDCurCoinType"));

        string saved = MSMgr.m_PlayerData.CurCoinType;
        MSMgr.m_PlayerData.CurCoinType = "7";
        // GetCCN parses CurCoinType as an integer: "7" maps to "SWC" and "x" throws
        // FormatException; the saved value is put back so later facts see it unchanged.
        Assert.Equal("SWC", GDMgr.Instance.GetCCN());
        MSMgr.m_PlayerData.CurCoinType = "x";
        Assert.Throws<FormatException>(() => GDMgr.Instance.GetCCN());
        MSMgr.m_PlayerData.CurCoinType = saved;
    }

    [Fact]
    public void EventHandler_RegistrationAndDispatch()
    {
        var log = new List<string>();
        G_Event a = new G_Event(), b = new G_Event(), self = new G_Event();
        a.OnCallBackEventVoid += () => log.Add("a");
        a.OnCallBackEventFloat += f => log.Add("float");
        b.OnCallBackEventVoid += () => log.Add("b");
        self.OnCallBackEventVoid += () => { log.Add("self"); self.UnregisterEvent(); };
        a.RegisterEvent(G_EventChannel.Logic, "RuleEvent");
        b.RegisterEvent(G_EventChannel.Logic, "RuleEvent");
        self.RegisterEvent(G_EventChannel.Logic, "RuleEvent");
        G_EventHandler.RegisterEvent(a); // a duplicate: ignored
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent");
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent");
        Assert.Equal("self b a b a", string.Join(" ", log)); // last registered first; self-removal skips nobody

        log.Clear();
        // Only the float 1.5f reaches OnCallBackEventFloat: the double 1.5 and the int 3 match no
        // float handler, so the callback is chosen by the argument's exact type.
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent", 1.5);
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent", 3);
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent", 1.5f);
        Assert.Equal("float", string.Join(" ", log));

        log.Clear();
        int errors = EngineHost.ErrorCount;
        b.UnregisterEvent();
        a.RegisterEvent(G_EventChannel.Empty, "Elsewhere"); // rejected: a keeps its binding
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent");
        Assert.Equal("a", string.Join(" ", log));
        // Unlike the Empty channel, a real channel is accepted and moves a's binding, leaving
        // RuleEvent with no listener, so the next send reaches nobody.
        a.RegisterEvent(G_EventChannel.Global, "RuleEvent2");
        G_EventHandler.SendEvent(G_EventChannel.Logic, "RuleEvent");
        G_EventHandler.SendEvent(G_EventChannel.Logic, "NeverRegistered"); // an emptied name is silent, an unknown one an error
        Assert.Equal("a", string.Join(" ", log));
        // The two errors are the rejected Empty registration and the unknown name; the move and
        // the send to the emptied name add none.
        Assert.Equal(errors + 2, EngineHost.ErrorCount);
        a.UnregisterEvent();
    }

    [Fact]
    public void ResMgr_NamesAndLists()
    {
        Fresh();
        var res = G_ResMgr.Instance();
        // Only the last extension is cut: "a.b.c" becomes "a.b".
        Assert.Equal("a.b", res.StandardResName("a.b.c"));
        // Folders are dropped and the name lowercased: "Bundles/UI/Main.ab" becomes "main.ab".
        Assert.Equal("main.ab", res.StandardAssetBundleName("Bundles/UI/Main.ab"));
        Assert.False(res.IsLoadedRes(""));

        // Loaded as "GConfig.json" yet found as "GConfig.prefab" and returned again for "GConfig",
        // so names are compared with the extension cut.
        var config = res.LoadRes("GConfig.json");
        Assert.True(res.IsLoadedRes("GConfig.prefab"));
        Assert.Same(config, res.LoadRes("GConfig"));

        UnityEngine.Object first = null, again = null;
        object[] args = null;
        res.AsynLoadRes("Language/Language_english.json", (o, p) => first = o);
        Assert.NotNull(first);
        // The callback has already fired, but the resource counts as loaded only after one
        // Program.Frame.
        Assert.False(res.IsLoadedRes("Language/Language_english"));
        Program.Frame();
        Assert.True(res.IsLoadedRes("Language/Language_english"));
        // A repeat async load returns the same object and passes the extra argument 7 through to
        // the callback as p[0].
        res.AsynLoadRes("Language/Language_english", (o, p) => { again = o; args = p; }, 7);
        Assert.Same(first, again);
        Assert.Equal(7, args[0]);

        int called = 0;
        // A bundle that does not exist never calls back, even after half a second, and is not
        // recorded as loaded.
        res.LoadAssetBundle("Missing.ab", (o, p) => called++);
        Run("wait 0.5");
        Assert.False(res.IsLoadedAssetBundle("missing.ab"));
        Assert.Equal(0, called);
    }

    [Fact]
    public void SceneMgr_ProgressAndActivation()
    {
        Fresh();
        int builds = 0, done = 0, ignored = 0;
        EngineHost.RegisterScene("RuleScene", () => builds++);
        var mgr = G_SceneMgr.Instance();
        var seen = new List<float>();
        mgr.LoadScene("RuleScene.unity", false, (o, p) => done++);
        // Issued while the first load is running, this request is dropped: its callback never
        // runs, as ignored stays 0 at the end.
        mgr.LoadScene("RuleScene", true, (o, p) => ignored++);
        // Progress is sampled on every poll; the samples must never decrease, must pass through a
        // value between 0 and 100, and the last read must be exactly 100.
        Until(() => { seen.Add(mgr.GetLoadingSceneProgress()); return done > 0; }); // the second load was ignored
        Assert.Equal(seen.OrderBy(v => v), seen);
        Assert.Contains(seen, v => v > 0 && v < 100);
        Assert.Equal(100f, mgr.GetLoadingSceneProgress());
        // With activation off the scene is loaded but not built, and IsLoadingScene stays true
        // until ActivationScene is called.
        Run("wait 0.5");
        Assert.Equal(0, builds); // loaded, not activated
        Assert.True(mgr.IsLoadingScene);

        mgr.ActivationScene();
        Until(() => builds == 1);
        Assert.False(mgr.IsLoadingScene);
        // CurSceneName keeps the name as it was passed, ".unity" included.
        Assert.Equal("RuleScene.unity", mgr.CurSceneName);

        mgr.LoadScene("RuleScene", true, (o, p) => done++);
        Until(() => builds == 2 && done == 2);
        Assert.False(mgr.IsLoadingScene); // auto-activated: the load is over, the next one is taken
        Assert.Equal("RuleScene", mgr.CurSceneName);
        mgr.LoadScene("RuleScene", true, (o, p) => done++);
        Until(() => builds == 3 && done == 3);
        Assert.Equal(0, ignored);

        // A coroutine that yields a scene loader goes on once the scene is loaded.
        var loader = new G_SceneLoader("RuleScene");
        bool waited = false;
        IEnumerator WaitForLoad() { yield return loader; waited = true; }
        G_App.Instance().StartCoroutine(WaitForLoad());
        Until(() => waited);
        Assert.True(loader.IsDone());
    }

    [Fact]
    public void Timer_NullCallbackAndArguments()
    {
        Fresh();
        var log = new List<string>();
        // The cast picks the parameterless overload; after the wait the error count is unchanged,
        // so a null callback is skipped without an error.
        G_Timer.ExecuteAfterSeconds(0.1f, (G_VoidDelegate.WithVoid)null);
        // The extra arguments 7 and "x" arrive together as one array of length 2.
        G_Timer.ExecuteAfterSeconds(0.1f, p => log.Add(p.Length + " args"), 7, "x");
        int errors = EngineHost.ErrorCount;
        Run("wait 1");
        Assert.Equal(new[] { "2 args" }, log);
        Assert.Equal(errors, EngineHost.ErrorCount);
    }

    // Message S2C_<key> raises NetRecEventFor<key> (or the name after =); * marks events carrying the JsonData, not its text.
    static readonly string[] Routes = ("Register Login UpdateCoins* UpdatePets* UpdateEggs* UpdateGoods* Brood Buy=BuyGoods UpdateFeedTimes " +
        "UpdateFreeFeedTimeLeft=GetFreeFeedTimeLeft UpdateGoodsAmount ShowTips Disconnect=DisconnectConnect Marquee=RefreshNotifyTips Feed Sell Store").Split(' ');

    // A text frame from the server, handed to MSMgr's socket handler as websocket-sharp would.
    static void Receive(string json)
    {
        // The text opcode is looked up by name in websocket-sharp's assembly, and the event args
        // are built through a non-public constructor found with NonPublic binding flags.
        var opcode = Enum.Parse(typeof(MessageEventArgs).Assembly.GetType("WebSocketSharp.Opcode"), "Text");
        var args = Activator.CreateInstance(typeof(MessageEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null,
                                            new[] { opcode, Encoding.UTF8.GetBytes(json) }, null);
        // OnMessage is a non-public instance method, so it is called by reflection with a null
        // sender.
        typeof(MSMgr).GetMethod("OnMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MSMgr.Instance(), new[] { null, args });
    }

    [Fact]
    public void MessageRouting_EachKeyRaisesItsEvent()
    {
        Start();
        // The pet with id P matches the PetId in every body; GDMgr.Clear at the end removes it.
        GDMgr.Instance.m_iCurFeedPets = new List<Pet> { new Pet { id = "P", maxFeedTimes = 10 } };
        const string body = "{\"ErrCode\":1,\"ErrMsg\":\"\",\"Msg\":\"\",\"PetId\":\"P\",\"State\":9,\"Coins\":0,\"Pets\":[],\"Eggs\":[],\"Goods\":[]}";
        var raised = new List<string>();
        int ends = 0;
        // One listener per route under its event name (the part after =, star removed); string
        // events are logged as "name text", JsonData events as "name* json", so the star in the
        // expected label tells which form arrived.
        var listeners = Routes.Select(r => r.Split('=').Last().TrimEnd('*')).Select(name =>
        {
            var ev = new G_Event();
            ev.OnCallBackEventString += s => raised.Add(name + " " + s);
            ev.OnCallBackEventParamList += p => raised.Add(name + "* " + ((JsonData)p[0]).ToJson());
            ev.RegisterEvent(G_EventChannel.Logic, "NetRecEventFor" + name);
            return ev;
        }).ToList();
        var end = new G_Event();
        end.OnCallBackEventVoid += () => ends++;
        end.RegisterEvent(G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd");
        listeners.Add(end);

        foreach (var route in Routes)
        {
            raised.Clear();
            // Each frame holds one key. Route "Buy=BuyGoods" sends S2C_Buy and expects "BuyGoods "
            // + body; "UpdateCoins*" sends S2C_UpdateCoins and expects "UpdateCoins* " + body, so
            // the JsonData must serialise back to exactly the same text.
            Receive("{\"S2C_" + route.Split('=')[0].TrimEnd('*') + "\":" + body + "}");
            Assert.Equal(route.Split('=').Last() + " " + body, Assert.Single(raised));
        }
        raised.Clear();
        // From the two-key frame only Register's event is raised, and the unknown key raises none.
        Receive("{\"S2C_Store\":{},\"S2C_Register\":{}}");
        Receive("{\"S2C_Unknown\":{}}");
        Assert.Equal("Register {}", Assert.Single(raised));
        // Every frame ends one connect wait: 17 routes plus the two frames above give 19, the
        // two-key frame counting once.
        Assert.Equal(Routes.Length + 2, ends);
        listeners.ForEach(l => l.UnregisterEvent());
        GDMgr.Instance.Clear();
    }

    [Fact]
    public void ConnectWaiting_CountClampAndReset()
    {
        Start();
        var mgr = MSMgr.Instance();
        Assert.False(Shown("UI_ConnectWaiting"));
        mgr.ConnectWaitingEnd();
        // Two ends before any start leave the count at 0, so the single start that follows still
        // opens the panel.
        mgr.ConnectWaitingEnd(); // clamped at 0
        mgr.ConnectWaitingStart();
        Until(() => Shown("UI_ConnectWaiting"));
        mgr.ConnectWaitingEnd();
        Until(() => !Shown("UI_ConnectWaiting"));

        mgr.ConnectWaitingStart();
        // The panel opens only after a delay; an end within it cancels the start, so the panel is
        // still closed a second later.
        mgr.ConnectWaitingEnd(); // cancels the increment not made yet
        Run("wait 1");
        Assert.False(Shown("UI_ConnectWaiting"));

        mgr.ConnectWaitingStart();
        Until(() => Shown("UI_ConnectWaiting"));
        Run("wait 3");
        Assert.True(Shown("UI_ConnectWaiting")); // dropped once open for more than 5 s
        Until(() => !Shown("UI_ConnectWaiting"));
    }
}
