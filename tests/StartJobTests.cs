// Jobs 1-8: loading, boot, version check, the account screen, logging in and the main screen's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using G_Engine;
using LitJson;
using Pat_Game;
using UnityEngine;
using WebSocketSharp;
using Xunit;
using static World;

/// <summary>
/// xUnit creates one instance per test, so the constructor's log subscription and Dispose's removal
/// bracket a single test. Dispose also unpauses audio, which Job02 pauses.
/// </summary>
public class StartJobTests : IDisposable
{
    /// <summary>
    /// The addresses the version answer and the saved preferences are expected to carry.
    /// </summary>
    const string Ws = "ws://127.0.0.1:18650/game", Site = "http://127.0.0.1:18650";
    /// <summary>
    /// Engine log lines seen during this test. They are added and searched only under a lock on the
    /// list.
    /// </summary>
    readonly List<string> log = new List<string>();

    public StartJobTests() => EngineHost.Logged += OnLog;

    public void Dispose() { EngineHost.Logged -= OnLog; AudioListener.pause = false; }

    void OnLog(string text) { lock (log) log.Add(text); }

    bool Logged(string text) { lock (log) return log.Contains(text); }

    static string Tip() => Label("UI_Tips/m_Text");

    static int Sent(string msg) { lock (World.Server.Received) return World.Server.Received.Count(m => m.Contains("\"" + msg + "\"")); }

    /// <summary>
    /// Finds the main screen in the scene and reads one of its private fields by reflection.
    /// </summary>
    static T Main<T>(string field) => Scenes.Get<T>(Scenes.Find("UIMainScreen").GetComponent<UI_MainScreen>(), field);

    // The version check's answer as the server gives it, changed (null: a failed request), handed to MSMgr.
    static void VersionAnswer(Action<JsonData> change)
    {
        // Stays null when no change is given, which stands for a failed request.
        JsonData answer = null;
        if (change != null)
        {
            // Fetches the live version answer, so only the field the caller edits differs from
            // what the server sends.
            using (var web = new WebClient()) answer = JsonMapper.ToObject(web.DownloadString(GConfig.GetVersionUrl()));
            change(answer);
        }
        // GetVersionUrlCallback is non-public, so reflection calls it directly on the MSMgr
        // instance.
        typeof(MSMgr).GetMethod("GetVersionUrlCallback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MSMgr.Instance(), new object[] { answer });
    }

    [Fact]
    public void Job01_Load()
    {
        var texts = new HashSet<string>();
        // Wraps the per-frame hook to collect every loading description shown. The finally block
        // restores it even when Start throws.
        var frame = Program.Frame;
        Program.Frame = () => { frame(); if (Label("UI_Load/m_uLoadingDes") is string t) texts.Add(t); };
        // Cleared so that Start has to load the bundle again, which the assertion below checks.
        GDMgr.Instance.m_aAssetBundle = null;
        try { Start(); }
        finally { Program.Frame = frame; }
        Assert.Contains("正在加载资源...", texts);
        // The loading text changes over time, so at least one of these must have been seen.
        Assert.True(texts.Overlaps(new[] { "加载中...", "正在准备饲料...", "正在捕捉宠物..." }));
        Assert.NotNull(GDMgr.Instance.m_aAssetBundle);
        Assert.Equal("MainScene", G_SceneMgr.Instance().CurSceneName);
        Assert.Null(GameObject.Find("UI_Load"));
    }

    [Fact]
    public void Job02_Boot()
    {
        // A stale notification with id 99. After boot, Single() requires exactly one entry left,
        // with id 1.
        LocalNotification.Scheduled.Add((99, 0, "old", "old"));
        Start(("GPDOpenMusic", "0"), ("GPDPhoneNumber", "13900000002"));
        Assert.Equal(1, LocalNotification.Scheduled.Single().id);
        Assert.True(AudioListener.pause);
        // The saved phone number is put back into the account screen's input field.
        Assert.Equal("13900000002", Scenes.Get<UIInput>(Scenes.Find("UI_Account").GetComponent<UI_Account>(), "m_uPhoneNumber").value);

        MSMgr.Instance().ConnectWaitingStart();
        Until(() => Shown("UI_ConnectWaiting"));
        float started = Time.realtimeSinceStartup;
        G_EventHandler.SendEvent(G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd"); // as the socket callbacks do
        Until(() => !GameObject.Find("UI_ConnectWaiting"));
        // Under 4 seconds shows the end event closed the waiting screen before the timeout could.
        Assert.True(Time.realtimeSinceStartup - started < 4, "closed by the 5 s timeout, not by the event");
    }

    [Fact]
    public void Job03_VersionCheck()
    {
        // Both are cleared so that the values checked below can only come from the version answer.
        GDMgr.Instance.m_sPlatformUrl = null;
        GDMgr.Instance.m_lServers = new List<Server>();
        Start();
        var g = GDMgr.Instance;
        Assert.Equal(new[] { "/activity", "/platform", "/feedpet" }.Select(p => Site + p), new[] { g.m_sActivityUrl, g.m_sPlatformUrl, g.m_sFeedPetUrl });
        Assert.Equal(new[] { "SWC " + Ws, "ABA " + Ws }, g.m_lServers.Select(s => s.name + " " + s.wsAddr));
        Until(() => Shown("UI_ChoseCoin")); // no saved token: the server choice

        // Another version: the one-button update tip and no login, even with a saved token.
        MSMgr.m_PlayerData.PhoneNumber = "13900000003";
        // A saved phone and token would normally lead to a token login.
        MSMgr.m_PlayerData.GameToken = "t3";
        VersionAnswer(v => v["AndroidVersion"] = "9.9.9");
        Until(() => Label("UI_Tips2/m_Text") == "有新的版本 点击开始更新");
        Assert.False(Shown("UIMainScreen")); // a token login shows it at once; its socket would be dropped by the update's Disconnect
        Assert.NotNull(Scenes.Find("UI_Tips2/m_uYesSprite"));
        // The update tip has only the yes button.
        Assert.Null(Scenes.Find("UI_Tips2/m_uNoSprite"));
        Run("click UI_Tips2.ClickYes");
        // Confirming the update opens the download page, seen through the log.
        Until(() => Logged("OpenURL: " + Site + "/download"));

        // A null answer is treated as a failed check, and the network tip is shown.
        VersionAnswer(null);
        Until(() => Tip() == "检测新版本失败，请检查网络后重试");
    }

    [Fact]
    public void Job04_AccountScreen()
    {
        Start();
        Assert.NotNull(Scenes.Find("UI_Account/RegBg"));
        // The registration layout shows the super mode button and three mode buttons.
        Assert.Equal("Super Mode", Label("UI_Account/m_uButtonLabe2"));
        Assert.Equal(new[] { "Mode A", "Mode B", "Mode C" },
            new[] { "", "22", "33" }.Select(n => Label("UI_Account/m_tButtonEnter" + n + "/Label")));

        Run("click UI_Account.ClickAreaCode");
        Until(() => Shown("UI_AreaCode"));
        Run("click UI_AreaCode.ClickAreaCodeItem Item1");
        Assert.Equal("+852", Label("UI_Account/m_uAreaCode"));
        Assert.False(Shown("UI_AreaCode"));

        Run("click UI_Account.ClickAgreement");
        string agreement = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "UserAgreementCH.txt"));
        Until(() => Label("UI_Agreement/m_uAgreementDes") == agreement);
        Run("click UI_Account.ClickShareWorld");
        Assert.True(Logged("OpenURL: " + Site + "/platform"));

        Run("click UI_Account.ClickChangeUI");
        Assert.NotNull(Scenes.Find("UI_Account/LoginBg"));
        Assert.Equal("Back", Label("UI_Account/m_uButtonLabe2"));
        Assert.Equal("Super Mode", Label("UI_Account/m_tButtonEnter/Label"));
        // In the login layout the mode buttons are gone, and the same label reads "Back".
        Assert.Null(Scenes.Find("UI_Account/m_tButtonEnter22"));

        Run("key Escape");
        Until(() => EngineHost.QuitRequested);

        Run("click UI_Account.ClickChangeSend");
        // The mode is stored in PlayerPrefs before the Spawner object appears.
        Assert.Equal(4, PlayerPrefs.GetInt("GameMode"));
        Until(() => GameObject.Find("Spawner") != null);
    }

    [Fact]
    public void Job05_ChooseServerAndLogIn()
    {
        Start();
        // Disables the second server in the answer, which grays its button. Choosing it only shows
        // a notice and keeps the server choice open.
        VersionAnswer(v => v["Servers"][1]["Enable"] = false);
        Wait(1);
        Assert.Equal("ButtonGI_Gray", Sprite("UI_ChoseCoin/abaButton"));
        Run("click UI_ChoseCoin.ClickABA");
        Until(() => Tip() == "敬请期待");
        Assert.True(Shown("UI_ChoseCoin"));

        // LogIn returns the phone number it used.
        string phone = LogIn();
        Assert.Equal(Ws, PlayerPrefs.GetString("GPDWebSocketUrl"));
        Assert.Equal(Site, PlayerPrefs.GetString("GPDHttpUrl"));
        Assert.Contains("\"Phone\":\"" + phone + "\",\"Password\":\"pw\"", LastSent("C2S_Login"));
        Assert.Equal("SWC", Sprite("UIMainScreen/coinIconTop"));

        Run("type UI_Account.m_uPassword bad");
        Run("click UI_Account.SendLoginData");
        Until(() => Tip() == "密码错误");

        // S2C_Login stores the new token and the coin type.
        string token = PlayerPrefs.GetString("GPDGameToken");
        // Set to "1" so that "0" in the preferences afterwards can only have come from S2C_Login.
        MSMgr.m_PlayerData.CurCoinType = "1";
        Run("type UI_Account.m_uPassword pw");
        Run("click UI_Account.SendLoginData");
        // Waits for both a new token and the coin type to be saved.
        Until(() => PlayerPrefs.GetString("GPDGameToken") != token && PlayerPrefs.GetString("GPDCurCoinType") == "0");

        // Online elsewhere (code 101): the token is cleared and the main screen closes.
        MSMgr.Instance().Disconnect();
        // The wait lets the disconnect finish before a second client logs in with the same
        // account.
        Wait(1);
        using (var elsewhere = new WebSocket(Ws))
        {
            bool online = false;
            // Any message containing "Token" means the other client has logged in.
            elsewhere.OnMessage += (s, e) => online |= e.Data.Contains("\"Token\"");
            elsewhere.Connect();
            elsewhere.Send(new C2S_Login().CreatePasswordLoginMsg(new object[] { "86", phone, "pw", "zh" }).ToJson());
            Until(() => online);
            // The app's own login, made while the other client is online, is answered with code
            // 101.
            Run("click UI_Account.SendLoginData");
            Until(() => !Shown("UIMainScreen"));
            Assert.Equal("", PlayerPrefs.GetString("GPDGameToken"));
        }
    }

    [Fact]
    public void Job06_Register()
    {
        Start(("GPDWebSocketUrl", Ws));
        string got = null;
        // Captures the raw register answer. The handler sits on a static event and is removed in
        // finally.
        G_VoidDelegate.WithString onRegister = s => got = s;
        EventManager.m_NetRecEventForRegister.OnCallBackEventString += onRegister;
        try
        {
            // The last eight digits of the clock ticks give a new number on each run, for example
            // ticks ending 12345678 give 13712345678.
            string phone = "137" + DateTime.Now.Ticks % 100000000;
            Run("type UI_Account.m_uPhoneNumber " + phone);
            Run("type UI_Account.m_uPassword pw6");
            Run("type UI_Account.m_uVerificationCode 1234");
            Run("type UI_Account.m_uInvitationCode inv6");
            Run("click UI_Account.SendRegisterData");
            Until(() => got != null);
            // The sent message is parsed, so each field is compared on its own rather than by
            // substring.
            var sent = JsonMapper.ToObject(LastSent("C2S_Register"))["C2S_Register"];
            Assert.Equal(new[] { "86", phone, "pw6", "1234", "inv6", "zh" },
                new[] { "MobileCode", "Phone", "Password", "SmsCode", "InvitationCode", "Lang" }.Select(k => sent[k].ToString()));
            Assert.Equal(0, (int)JsonMapper.ToObject(got)["ErrCode"]);
            Assert.Equal(phone, PlayerPrefs.GetString("GPDPhoneNumber"));
        }
        finally { EventManager.m_NetRecEventForRegister.OnCallBackEventString -= onRegister; }
    }

    [Fact]
    public void Job07_TokenLogin()
    {
        // A first login supplies a real token, and Start then boots again with it saved.
        string phone = LogIn(), token = PlayerPrefs.GetString("GPDGameToken");
        Start(("GPDPhoneNumber", phone), ("GPDGameToken", token), ("GPDWebSocketUrl", Ws));
        // The main screen shows the coins without the server choice, so the saved token was used.
        Until(() => Label("UIMainScreen/coinsLabel") == "1000");
        Assert.Contains("\"Phone\":\"" + phone + "\",\"Token\":\"" + token + "\"", LastSent("C2S_Login"));
        Assert.False(Shown("UI_ChoseCoin"));
    }

    [Fact]
    public void Job08_MainScreenState()
    {
        LogIn();
        // Pings counted up to this point, so a later ping can be told apart.
        int pings = Sent("Ping");

        // Coins drop the fraction; the icon follows the coin type.
        MSMgr.m_PlayerData.CurCoinType = "1";
        // 123.99 is shown as "123", and coin type "1" switches the icon to ABA.
        G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForUpdateCoins", JsonMapper.ToObject("{'Coins':123.99}"));
        Until(() => Label("UIMainScreen/coinsLabel") == "123");
        Assert.Equal("ABA", Sprite("UIMainScreen/coinIconTop"));

        // A raising pet at 5 of 10 feeds: the Init stage, its share of the bar, "5/10".
        G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForUpdatePets", JsonMapper.ToObject(
            "{'State':0,'Pets':[{'Id':'p8','Name':'n','PetType':0,'FeedTimes':5,'MaxFeedTimes':10,'SameDayFeedTimes':1,'Reward':1,'FeedOnceCost':5}]}"));
        Until(() => Label("UIMainScreen/progressLabel") == "5/10");
        Assert.Equal("PGS_Init", Main<object>("m_ePetGrowthStage").ToString());
        // The clip offset moves the bar to 5 of 10 feeds. The range allows for rounding.
        Assert.InRange(Main<UIPanel>("progressPanel").clipOffset.x, -290f, -280f);

        // Free-feed countdown (after the server's answer for the pet: none used today).
        Until(() => Label("UIMainScreen/feedUpdateTimeLabel") == "00:00:00");
        // 3725 seconds is 01:02:05. The wait is for 01:02:04, one second into the countdown.
        G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForGetFreeFeedTimeLeft", "{'PetId':'p8','TimeLeft':3725}");
        Until(() => Label("UIMainScreen/feedUpdateTimeLabel") == "01:02:04");

        // The queue is emptied so the broadcast is the only notice shown.
        GDMgr.Instance.m_iNotifyTips.Clear();
        World.Server.Broadcast("marquee hi");
        Until(() => Label("UIMainScreen/notifyTipsLabel") == "hi" && Scenes.Find("UIMainScreen/notifyTipsPanel") != null);
        var marquee = Scenes.Find("UIMainScreen/notifyTipsLabel").transform;
        float x = marquee.localPosition.x;
        Run("wait 0.5");
        // In half a second the marquee has moved more than 50 units to the left.
        Assert.True(marquee.localPosition.x < x - 50);
        // Waits up to 60 for the marquee to scroll out and the queue to empty.
        Until(() => GDMgr.Instance.m_iNotifyTips.Count == 0 && Label("UIMainScreen/notifyTipsLabel") == "", 60);

        Until(() => Sent("Ping") > pings); // the server's Pong (every 5 s) answered

        // A server disconnect message closes the main screen and shows its text as the notice.
        World.Server.Broadcast("disconnect bye");
        Until(() => Tip() == "bye" && !Shown("UIMainScreen"));

        // A server that drops the connection: token login again, unreachable: tip, token cleared, closed.
        var other = GameServer.Program.Start(18661, null);
        // A second server on its own port, which is stopped partway through the test.
        try
        {
            MSMgr.Instance().Disconnect();
            Wait(1);
            MSMgr.m_PlayerData.WebSocketUrl = "ws://127.0.0.1:18661/game";
            // The app only connects when the register button sends; that message reaching the
            // other server proves the new address is used.
            Run("click UI_Account.SendRegisterData");
            Until(() => LastSent("C2S_Register", other) != null);
            Run("click UI_Account.SendLoginData");
            Until(() => Label("UIMainScreen/coinsLabel") == "1000");
            // Records the log's length so that only lines logged after the stop are searched.
            int mark = log.Count;
            other.Stop();
            Until(() => Tip() == "无法连接服务器" && !Shown("UIMainScreen"));
            // The app tried to reconnect before giving up.
            lock (log) Assert.Contains("Web Socket Connect", log.Skip(mark));
            Assert.Equal("", PlayerPrefs.GetString("GPDGameToken"));
        }
        finally { other.Stop(); }
    }
}
