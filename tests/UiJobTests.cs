using System;
using System.Linq;
using G_Engine;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static World;

public class UiJobTests
{
    [Fact]
    public void Job17_Tips()
    {
        Start();
        // Text tip: the key is localized, the letters tween forward, then back, then the tip closes.
        F_Tips.CreateTextTips("Language_Error_2");
        Assert.Equal("Not enough coins.", Label("UI_Tips/m_Text"));
        var letters = Scenes.Find("UI_Tips/m_Text").GetComponent<TweenLetters>();
        Until(() => letters.direction < 0);
        Assert.True(Shown("UI_Tips"));
        Until(() => !Shown("UI_Tips"));
        Assert.False(letters.enabled); // not played again on closing

        // Panel tip with one button: yes alone, centred; no closes without running the action.
        string got = null;
        F_Tips.CreatePanelTips("Buy?", s => got = s, false, "7");
        Until(() => Scenes.Find("UI_Tips2") != null);
        Assert.Equal("Buy?", Label("UI_Tips2/m_Text"));
        Assert.Null(Scenes.Find("UI_Tips2/m_uNoSprite"));
        Assert.Equal(0f, Scenes.Find("UI_Tips2/m_uYesSprite").transform.localPosition.x);
        Run("click UI_Tips2.ClickNo");
        Until(() => !Shown("UI_Tips2"));
        Assert.Null(got);

        // Two buttons: yes runs the action with its value once the tween is over, then the tip closes.
        F_Tips.CreatePanelTips("Buy?", s => got = s, true, "7");
        Until(() => Scenes.Find("UI_Tips2/m_uNoSprite") != null);
        Assert.Equal(228f, Scenes.Find("UI_Tips2/m_uYesSprite").transform.localPosition.x);
        Run("click UI_Tips2.ClickYes");
        Assert.Null(got);
        Until(() => got == "7");
        Until(() => !Shown("UI_Tips2"));

        // Three-text tip: the first yes shows the second text, the second yes runs the action.
        got = null;
        F_Tips.CreatePanelTips("one", s => got = s, true, "9", "two");
        Until(() => Scenes.Find("UI_Tips3") != null);
        Assert.Null(Scenes.Find("UI_Tips3/m_TipsBg2"));
        Run("click UI_Tips3.ClickYes");
        Assert.Equal("two", Label("UI_Tips3/m_Text"));
        Assert.NotNull(Scenes.Find("UI_Tips3/m_TipsBg2"));
        Assert.Null(got);
        Run("click UI_Tips3.ClickYes");
        Until(() => got == "9" && !Shown("UI_Tips3"));
    }

    // The mode button saves GameMode and loads the mini-game; its objects then play by that mode.
    static SpawnerScript MiniGame(params string[] clicks)
    {
        Start();
        foreach (var click in clicks) Run("click UI_Account." + click);
        Until(() => GameObject.Find("Spawner") != null);
        Wait(0.1f);
        return GameObject.Find("Spawner").GetComponent<SpawnerScript>();
    }

    [Fact]
    public void Job18_MiniGame()
    {
        var spawner = MiniGame("ClickChangeUI", "ClickChangeSend");
        Assert.Equal((3.5f, 4f), (spawner.timeMin, spawner.timeMax));
        Wait(0.5f);
        Assert.Null(GameObject.Find("PipePair(Clone)")); // not playing: nothing spawns

        GameStateManager.GameState = GameState.Playing;
        try
        {
            spawner = MiniGame("ClickChangeSend33");
            Assert.Equal(3, PlayerPrefs.GetInt("GameMode"));
            Assert.Equal((0.8f, 1f), (spawner.timeMin, spawner.timeMax));
            Until(() => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "PipePair(Clone)") >= 2);

            var background = GameObject.Find("Background");
            Assert.Contains(background.GetComponent<SpriteRenderer>().sprite, background.GetComponent<RandomBackgroundScript>().Backgrounds);

            var floor = GameObject.Find("Floor").transform;
            Until(() => floor.localPosition.x < -3.8f, 30);
            Until(() => floor.localPosition.x > -1f);

            var destroyer = GameObject.Find("PipeDestroyer");
            var pair = GameObject.Find("PipePair(Clone)");
            EngineHost.SendMessage(destroyer, "OnTriggerEnter2D", pair.transform.Find("Gap").GetComponent<Collider2D>());
            Until(() => pair == null);
        }
        finally { GameStateManager.GameState = GameState.Intro; }
    }

    [Fact]
    public void Job19_Localization()
    {
        Assert.Equal("Mode A", G_Localization.GetLocalization("Language_GameModeA"));
        Assert.Equal("This account is already online.", G_Localization.GetLocalization("101"));
        Assert.Equal("plain text", G_Localization.GetLocalization("plain text"));
        Assert.Equal("5 has found a new home!", G_Localization.GetLocalization("Language_GetPetHome", 5));

        Start();
        Assert.Null(Scenes.Find("UI_Account/LanguageLogo").GetComponent<UISprite>().atlas);
        Start((G_LocalPath.LanguageOption_key, "0"));
        Assert.Equal("Language_chinese", Scenes.Find("UI_Account/LanguageLogo").GetComponent<UISprite>().atlas.name);

        // The countdown to the next free feed: 22:30 on the server leaves 1 h 30 min.
        var label = new GameObject("Count").AddComponent<UILabel>();
        label.mStringId = "Language_CountTime";
        label.gameObject.AddComponent<CountTimeLabel>();
        try
        {
            G_TimeManager.Instance().LocalNextFeeTime = DateTime.MinValue;
            G_TimeManager.Instance().RefreshServerTime(DateTime.Today.AddHours(22.5).ToString("yyyy-MM-dd HH:mm:ss"));
            Wait(0.2f);
            Assert.Matches("^01:(29:5\\d|30:00)$", label.text);
        }
        finally { G_TimeManager.Instance().LocalNextFeeTime = DateTime.MinValue; }
    }

    [Fact]
    public void Job20_Effects()
    {
        LogIn();
        var main = GameObject.Find("UIMainScreen");
        Particle2D Effect(string name) => main.transform.Find(name).GetComponent<Particle2D>();
        var pet = main.GetComponentInChildren<UIC_Pet>();
        // Light, sunlight and cloud switch themselves off in Awake; nothing in src switches them on again.
        foreach (var name in new[] { "EffectLight", "EffectSunlight", "EffectCloud" }) main.transform.Find(name).gameObject.SetActive(true);
        Time.timeScale = 20;
        Wait(0.5f);
        // No pet: no fall, no talk, sunlight instead of starlight; bubbles always.
        Assert.Equal((0f, 0f), (Effect("EffectFall").minLifeTime, Effect("EffectLight").maxLifeTime));
        Assert.False(pet.petTalk.gameObject.activeSelf);
        Assert.True(Effect("EffectSunlight").enabled);
        Assert.Equal(2f, Effect("EffectBubble").minLifeTime);

        // A pet at 0 of 10 feeds (Begin): a burst of falling leaves, then the pet talks now and then.
        G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForUpdatePets", JsonMapper.ToObject(
            "{\"State\":0,\"Pets\":[{\"Id\":\"p20\",\"Name\":\"n\",\"PetType\":0,\"FeedTimes\":0,\"MaxFeedTimes\":10,\"SameDayFeedTimes\":0,\"Reward\":150,\"FeedOnceCost\":5}]}"));
        Until(() => Effect("EffectFall").minLifeTime == 3f);
        Until(() => Effect("EffectFall").minLifeTime == 0f);
        Until(() => pet.petTalk.gameObject.activeSelf && pet.petTalkLabel.text != "", 30);

        // Adult: starlight instead of sunlight.
        G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForUpdateFeedTimes", "{\"PetId\":\"p20\",\"FeedTimes\":7,\"SameDayFeedTimes\":0}");
        Until(() => Effect("EffectLight").maxLifeTime == 4f);
        Assert.False(Effect("EffectSunlight").enabled);

        // The cloud (its only driver, RefreshEffectCloud, is never called) plays config 3 once, to its last frame.
        var cloud = main.transform.Find("EffectCloud");
        cloud.GetComponent<UIC_Cloud>().ResetEffectCloud(2);
        Until(() => cloud.GetComponent<UITexture>().mainTexture?.name == "Cloud3_3");

        // Talking again while the talk fades out: the fade-in leaves it shown.
        Time.timeScale = 0; // no talk of its own meanwhile
        pet.Talk();
        pet.Clear();
        pet.Talk();
        Wait(1);
        Assert.True(pet.petTalk.gameObject.activeSelf);
    }

    [Fact]
    public void Job21_Audio()
    {
        var a = AudioClip.Create("a", 2, 2, 44100, false);
        a.SetData(new float[] { 1, 2, 3, 4 }, 0);
        var b = AudioClip.Create("b", 1, 2, 44100, false);
        F_CompoundAudio.SetAudioData(b, BitConverter.GetBytes(5f).Concat(BitConverter.GetBytes(6f)).ToArray());
        var joined = F_CompoundAudio.Combine(a, null, b);
        Assert.Equal(("Combine", 3, 2, 44100), (joined.name, joined.samples, joined.channels, joined.frequency));
        var data = new float[6];
        joined.GetData(data, 0);
        Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6 }, data);
        Assert.Null(F_CompoundAudio.Combine(a, AudioClip.Create("mono", 1, 1, 44100, false)));
        Assert.Null(F_CompoundAudio.Combine(null, a));
    }

    [Fact]
    public void Job22_UpdateScreen()
    {
        // The start on an Android device: the native plugin is made, the update screen asks it for the progress.
        if (World.Server != null && GameObject.Find("MSMgr") != null) MSMgr.Instance().Disconnect();
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.Android;
        bool asked = false;
        Action<string> log = text => asked |= text.Contains("FeedPetAndroidActivity.GetDownloadAPKProgress");
        EngineHost.Logged += log;
        try
        {
            SceneManager.LoadScene(Scenes.Loader);
            Until(() => GameObject.Find("UI_Account") != null);
            Wait(1);
            G_UIMgr.Instance().ShowUI("UI_Update");
            Until(() => Label("UI_Update/updateLabel") == "正在更新：0%" && asked);
        }
        finally
        {
            EngineHost.Logged -= log;
            Application.platform = RuntimePlatform.WindowsEditor;
        }
    }
}
