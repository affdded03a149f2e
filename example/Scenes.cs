// The scenes and prefabs of the game as the host builds them (scenes are not written as files here).
using System;
using System.Linq;
using System.Reflection;
using cn.sharesdk.unity3d;
using G_Engine;
using Pat_Game;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Loader is the first scene loaded by Program.Main.
    /// </summary>
    public const string Loader = "Load", Main = "MainScene", MiniGame = "mainGame";
    /// <summary>
    /// AddType fills placeholders only for fields declared in this assembly's types. BuildMiniGame
    /// also looks up PipeDestroyerScript in it by name.
    /// </summary>
    static readonly Assembly Game = typeof(G_BaseUI).Assembly;
    /// <summary>
    /// DeclaredOnly returns only fields declared on one type, so FieldOf and AddType walk BaseType
    /// themselves.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static bool registered;
    static GameObject pipePair;

    // Registers the three scenes and the prefabs (once per process: the engine keeps them across Reset).
    public static void Register()
    {
        // A second call returns at once, so the prefabs and pipePair are built only once per
        // process.
        if (registered) return;
        registered = true;
        // Only the builders are passed here; each builds its scene's objects from code.
        EngineHost.RegisterScene(Loader, BuildLoader);
        EngineHost.RegisterScene(Main, BuildMain);
        EngineHost.RegisterScene(MiniGame, BuildMiniGame);
        // Each prefab is an inactive screen object named after the last path segment, with its
        // extra parts added before registration.
        Prefab<UI_Tips>("Prefabs/Popups/UI_Tips", t => Obj(t, "m_Text").AddComponent<TweenLetters>());
        Prefab<UI_Tips2>("Prefabs/Popups/UI_Tips2", t => t.gameObject.AddComponent<UIPanel>());
        Prefab<UI_Tips3>("Prefabs/Popups/UI_Tips3", t => t.gameObject.AddComponent<UIPanel>());
        // The template stays inactive. It has three children, PipeUp, Gap and PipeDown, tagged
        // Pipe, Pipeblank and Pipe, each with a Collider2D.
        pipePair = new GameObject("PipePair");
        pipePair.SetActive(false);
        foreach (var (name, tag) in new[] { ("PipeUp", "Pipe"), ("Gap", "Pipeblank"), ("PipeDown", "Pipe") })
        {
            var pipe = Child(pipePair, name);
            pipe.tag = tag;
            pipe.AddComponent<Collider2D>();
        }
        EngineHost.RegisterPrefab("Prefabs/PipePair", pipePair);
    }

    static void BuildLoader()
    {
        // G_App is created before the load screen. UI_Load is built inactive and without a
        // UIPanel, then activated once its fields are filled, so in Unity its Awake runs only at
        // that point.
        new GameObject("G_App").AddComponent<G_App>();
        New<UI_Load>(null, "UI_Load", false).gameObject.SetActive(true);
    }

    static void BuildMain()
    {
        // MSMgr first: its Awake (events, player data) precedes every screen's.
        var mgr = new GameObject("MSMgr");
        mgr.AddComponent<UIRoot>();
        mgr.AddComponent<ShareSDK>();
        mgr.AddComponent<MSMgr>();
        // Every screen is created inactive under this root and activated together at the end of
        // the build.
        var screens = new GameObject("Screens").transform;
        new GameObject("Popups");

        // Builds the children the account screen's fields and lookups need: the two window
        // backgrounds, a Label under each of the three enter buttons, and a language logo.
        var account = New<UI_Account>(screens);
        var windows = Obj(account, "m_uWindows");
        Child(windows, "RegBg");
        Child(windows, "LoginBg");
        foreach (var f in new[] { "m_tButtonEnter", "m_tButtonEnter22", "m_tButtonEnter33" })
            Child(Obj(account, f), "Label").AddComponent<UILabel>();
        Obj(account, "m_tButtonEnter").AddComponent<UISprite>();
        Obj(account, "m_uEffectPig").AddComponent<TweenPosition>();
        var logo = Child(account.gameObject, "LanguageLogo");
        logo.AddComponent<UISprite>();
        logo.AddComponent<LanguageAdapt>();

        var coin = New<UI_ChoseCoin>(screens);
        coin.swcButton.spriteName = "ButtonGreen_Main";
        coin.abaButton.spriteName = "ButtonInvite_Main";

        // This screen is named "UIMainScreen" rather than after its class.
        var main = New<UI_MainScreen>(screens, "UIMainScreen");
        main.notifyTipsLabel.gameObject.AddComponent<TweenPosition>();
        Add<UIC_Pet>(main.fetTexture.gameObject);
        main.feedPetButton.gameObject.AddComponent<BoxCollider>();
        Add<ButtonPress>(main.feedPetButton.gameObject);
        main.petMood.gameObject.AddComponent<UISpriteAnimation>();
        // mStringId values are keys of language strings, given to the labels that show feed
        // progress, update time and countdown.
        main.progressLabel.mStringId = "Language_FeedProgress";
        main.feedUpdateTimeLabel.mStringId = "Language_FeedUpdateTime";
        var count = Child(main.gameObject, "CountTimeLabel");
        count.AddComponent<UILabel>().mStringId = "Language_CountTime";
        count.AddComponent<CountTimeLabel>();
        // A shortcut child that switches to the UI_Setting screen.
        var settings = Add<ButtonChangeScreen>(Child(main.gameObject, "SettingShortcut"));
        settings.type = UI_TYPE.screens;
        settings.name = "UI_Setting";
        Effect<UIC_Bubble>(main, "EffectBubble");
        Effect<UIC_Light>(main, "EffectLight");
        Effect<UIC_Sunlight>(main, "EffectSunlight");
        Effect<UIC_Fall>(main, "EffectFall");
        Effect<UIC_Snow>(main, "EffectSnow");
        var cloud = Child(main.gameObject, "EffectCloud");
        cloud.AddComponent<UITexture>();
        cloud.AddComponent<TweenPosition>();
        Add<UIC_Cloud>(cloud);

        var shop = New<UI_Shop>(screens);
        // The shop's item template becomes row 0 of m_uGrid, with no scroll view.
        RowZero(shop, "m_aItem", "m_uGrid", false);
        Obj(Get<ShopItem>(shop, "m_aItem"), "m_uBuyButton").AddComponent<BoxCollider>();

        var house = New<UI_Warehouse>(screens);
        RowZero(house, "m_aItem", "m_uGrid", true);
        var petSprite = Obj(Get<WarehouseItem>(house, "m_aItem"), "m_uPetSprite");
        petSprite.AddComponent<TweenRotation>();
        petSprite.AddComponent<TweenAlpha>();
        petSprite.AddComponent<TweenScale>();

        var home = New<UI_Home>(screens);
        RowZero(home, "m_aItem", "m_uGrid", true);
        RowZero(home, "m_aGiftItem", "m_uGiftGrid", true);
        // Three point sprites, Point0 to Point2, under m_tBottomPoints.
        home.m_sBottomPoints = Sprites(Obj(home, "m_tBottomPoints"), "Point", 3);

        // The area-code screen gets no UIPanel.
        var area = New<UI_AreaCode>(screens, null, false);
        RowZero(area, "m_aItem", "m_uGrid", false);

        var gift = New<UI_TravelGift>(screens);
        // Five gift sprites, TravelGift0 to TravelGift4, and one album role sprite.
        gift.TravelGifts = Sprites(gift.gameObject, "TravelGift", 5);
        var album = New<UI_TravelAlbum>(screens);
        album.TravelAlbumRoles = Sprites(album.gameObject, "TravelAlbumRole", 1);

        New<UI_Setting>(screens);
        New<UI_Share>(screens);
        New<UI_Recharge>(screens);
        New<UI_Reward>(screens);
        New<UI_PetAttr>(screens);
        New<UI_BuyVCC>(screens);
        New<UI_ChosePetEnd>(screens);
        New<UI_Agreement>(screens);
        New<UI_ConnectWaiting>(screens);
        New<UI_Update>(screens);
        New<UI_HomeState>(screens);
        // Activation goes in child order, so each screen's Awake runs only after every screen
        // exists, in creation order.
        for (int i = 0; i < screens.childCount; i++) screens.GetChild(i).gameObject.SetActive(true);
    }

    static void BuildMiniGame()
    {
        // The spawner's only spawn object is the inactive pipePair template registered in
        // Register.
        Add<SpawnerScript>(new GameObject("Spawner")).SpawnObjects = new[] { pipePair };
        Add<FloorMoveScript>(new GameObject("Floor"));
        var background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();
        Add<RandomBackgroundScript>(background).Backgrounds =
            new[] { Resources.Load<Sprite>("Sprites/BackgroundDay"), Resources.Load<Sprite>("Sprites/BackgroundNight") };
        var destroyer = new GameObject("PipeDestroyer");
        destroyer.AddComponent<Collider2D>();
        AddType(destroyer, Game.GetType("PipeDestroyerScript"));
    }

    // A screen: an inactive object named after its class (activated once the scene is built).
    static T New<T>(Transform parent, string name = null, bool tweens = true) where T : G_BaseUI
    {
        // The object is made inactive before the component is added, so in Unity the component's
        // Awake waits until activation.
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        // The tweens flag only decides whether the object gets a UIPanel; it defaults to true.
        if (tweens) go.AddComponent<UIPanel>();
        return Add<T>(go);
    }

    static void Prefab<T>(string path, Action<T> extra) where T : G_BaseUI
    {
        // The name is taken after the last '/', so "Prefabs/Popups/UI_Tips" gives "UI_Tips".
        var ui = New<T>(null, path.Substring(path.LastIndexOf('/') + 1), false);
        extra(ui);
        EngineHost.RegisterPrefab(path, ui.gameObject);
    }

    static void Effect<T>(Component parent, string name) where T : MonoBehaviour
    {
        var go = Child(parent.gameObject, name);
        go.AddComponent<Particle2D>();
        Add<T>(go);
    }

    // The item template becomes row 0 of its grid; the grid sits in a scroll view when the code asks for one.
    static void RowZero(Component ui, string item, string grid, bool scrollView)
    {
        // With a scroll view, the grid moves under a new ScrollView child of the screen. Either
        // way, the item template ends up as the grid's child.
        var g = Obj(ui, grid);
        if (scrollView)
        {
            var view = Child(ui.gameObject, "ScrollView");
            view.AddComponent<UIScrollView>();
            g.transform.SetParent(view.transform);
        }
        Obj(ui, item).transform.SetParent(g.transform);
    }

    static UISprite[] Sprites(GameObject parent, string prefix, int n) =>
        Enumerable.Range(0, n).Select(i => Child(parent, prefix + i).AddComponent<UISprite>()).ToArray();

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // Adds a component and gives each serialized reference it leaves null a blank placeholder child.
    public static T Add<T>(GameObject go) where T : Component => (T)AddType(go, typeof(T));

    static Component AddType(GameObject go, Type type, int depth = 0)
    {
        // The generic AddComponent<T> is built through reflection so a Type known only at run time
        // can be added.
        var c = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
        // Walks the type and its bases while they belong to the game assembly. depth < 4 bounds
        // the recursion: a component field gets a child holding that component, whose own fields
        // are filled down to depth 3.
        for (var t = type; depth < 4 && t != null && t.Assembly == Game; t = t.BaseType)
            foreach (var f in t.GetFields(Fields))
            {
                Type ft = f.FieldType, et = ft.GetElementType();
                // Only Unity-serialized fields (public, or marked SerializeField) that are still
                // null get placeholders.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || f.GetValue(c) != null) continue;
                // Arrays of Unity objects get empty arrays; GameObject and Transform fields get a
                // child named after the field; concrete Component fields get a child filled
                // recursively. Any other type stays null.
                if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(et)) f.SetValue(c, Array.CreateInstance(et, 0));
                else if (ft == typeof(GameObject)) f.SetValue(c, Child(go, f.Name));
                else if (ft == typeof(Transform)) f.SetValue(c, Child(go, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(c, AddType(Child(go, f.Name), ft, depth + 1));
            }
        return c;
    }

    static FieldInfo FieldOf(Type t, string name)
    {
        // Walks base types because the DeclaredOnly flags see only one type at a time.
        for (; t != null; t = t.BaseType)
            if (t.GetField(name, Fields) is FieldInfo f) return f;
        throw new ArgumentException("no field " + name);
    }

    public static T Get<T>(object o, string field) => (T)FieldOf(o.GetType(), field).GetValue(o);

    /// <summary>
    /// Reads a component field, private ones included, and returns that component's GameObject. For
    /// example, Obj(account, "m_uWindows") returns the object of that field.
    /// </summary>
    static GameObject Obj(object o, string field) => Get<Component>(o, field).gameObject;

    // An active object by name or path ("UI_Shop/Item0": the first active descendant named so, at any depth).
    public static GameObject Find(string path)
    {
        // The first segment goes through GameObject.Find, which in Unity finds only active
        // objects. Each further segment is searched at any depth under the previous match.
        var parts = path.Split('/');
        var go = GameObject.Find(parts[0]);
        for (int i = 1; go != null && i < parts.Length; i++) go = FindUnder(go.transform, parts[i]);
        return go;
    }

    public static GameObject FindUnder(Transform t, string name)
    {
        // The search is depth-first in child order: a match deep under child 0 wins over child 1
        // itself. Inactive children are skipped along with their subtrees.
        for (int i = 0; i < t.childCount; i++)
        {
            var c = t.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            if (c.name == name) return c.gameObject;
            var deeper = FindUnder(c, name);
            if (deeper != null) return deeper;
        }
        return null;
    }
}
