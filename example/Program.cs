// The start: the host's part of a Unity player (scenes, 30 frames a second) with typed commands.
using System;
using System.Collections.Concurrent;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// One frame lasts 1/30 s, about 33.3 ms. Both the real-time Frame set in Main and the "wait"
    /// command step by this value.
    /// </summary>
    public const float FrameTime = 1 / 30f;
    // One frame of the player loop; Main makes it keep real time, tests leave it as is.
    public static Action Frame = () => EngineHost.Tick(FrameTime);
    /// <summary>
    /// The reader thread fills this queue with stdin lines. Main takes at most one line per loop
    /// pass, so commands interleave with frames. CompleteAdding marks the end of input.
    /// </summary>
    static readonly BlockingCollection<string> input = new BlockingCollection<string>();

    public static int Main(string[] args)
    {
        var clock = Stopwatch.StartNew();
        // Sleeps whatever is left of the frame's budget. If a tick took 10 ms, ahead = 33.3 - 10 =
        // 23.3 and the loop sleeps 23 ms. If a tick took 40 ms, nothing sleeps. The restart comes
        // after the sleep, so the next measurement covers the next tick and its sleep.
        Frame = () =>
        {
            EngineHost.Tick(FrameTime);
            var ahead = FrameTime * 1000 - clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep((int)ahead);
            clock.Restart();
        };
        // Registration must come first, because it is what supplies the builder for the Loader
        // scene loaded next.
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Loader);
        // Console.ReadLine blocks, so reading runs on its own thread. As a background thread it
        // does not keep the process alive after Main returns.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();
        // Each pass runs at most one command and then one frame. Once stdin is closed and every
        // queued line has been taken, the loop asks the application to quit.
        while (!EngineHost.QuitRequested)
        {
            if (input.TryTake(out var line))
            {
                // A command that throws is reported on stderr as "? line: message", and the loop
                // carries on.
                try { Console.Write(Run(line)); }
                catch (Exception e) { Console.Error.WriteLine("? " + line + ": " + e.Message); }
            }
            else if (input.IsCompleted) Application.Quit();
            // This check stops a frame from running after a command such as "quit" has requested
            // quit in the same pass.
            if (!EngineHost.QuitRequested) Frame();
        }
        Thread.Sleep(300); // lets a socket closed on quit finish closing
        return 0;
    }

    // Runs one typed command; returns what it prints (dump) or "". Throws on a command it cannot run.
    public static string Run(string commandLine)
    {
        // Splits into at most two parts, the command word and the rest. For example, "type O.f
        // hello world" gives "type" and "O.f  hello world".
        var words = commandLine.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing.
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        var args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            // Click takes one or two arguments. With no argument, args[0] throws, and Main reports
            // it.
            case "click": Click(args[0], args.Skip(1).FirstOrDefault()); return "";
            case "type":
                var (go, field) = Target(args[0]);
                // The text is everything after the first space of rest, so inner spaces are kept.
                // "O.f hello world" gives space = 3 and value "hello world". With no text, the
                // field is set to "".
                int space = rest.IndexOf(' ');
                // Takes the first field of the object's components whose type is UIInput or
                // derives from it.
                Member(go, field, m => m is FieldInfo f && typeof(UIInput).IsAssignableFrom(f.FieldType), out var owner, out var member);
                ((UIInput)((FieldInfo)member).GetValue(owner)).value = space < 0 ? "" : rest.Substring(space + 1);
                return "";
            // The key name is parsed case-insensitively, so "key escape" gives KeyCode.Escape.
            case "key": EngineHost.FeedKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); return "";
            case "drag":
                var p = args.Select(float.Parse).ToArray();
                // Press at (x1,y1), then drag and release at (x2,y2). Each event gets its own
                // frame, so the UI sees them in three separate frames.
                EngineHost.FeedMouse(EventType.MouseDown, new Vector2(p[0], p[1]));
                Frame();
                EngineHost.FeedMouse(EventType.MouseDrag, new Vector2(p[2], p[3]));
                Frame();
                EngineHost.FeedMouse(EventType.MouseUp, new Vector2(p[2], p[3]));
                Frame();
                return "";
            case "wait":
                // Steps frames until t reaches zero, so "wait 1" runs about 30 frames. A value of
                // zero or below runs none.
                for (var t = float.Parse(rest); t > 0; t -= FrameTime) Frame();
                return "";
            case "dump": return Dump(rest);
            case "quit": Application.Quit(); return "";
            default: throw new ArgumentException("commands: click O.Method [Child], type O.field text, key K, drag x1 y1 x2 y2, wait s, dump [O], quit");
        }
    }

    // A tap on a button bound to O.Method: the named child (a GameObject parameter) or the text is the argument.
    public static void Click(string target, string arg = null)
    {
        var (go, name) = Target(target);
        // n is the wanted parameter count: 0 without an argument, 1 with one.
        int n = arg == null ? 0 : 1;
        Member(go, name, m => m is MethodInfo mi && mi.IsPublic && mi.GetParameters().Length == n, out var owner, out var member);
        var method = (MethodInfo)member;
        object[] values = new object[n];
        if (n == 1)
        {
            var type = method.GetParameters()[0].ParameterType;
            // A GameObject parameter is filled with the first active descendant of the target that
            // has that name. Any other type is converted from the text, for example "3" becomes an
            // int.
            values[0] = type == typeof(GameObject)
                ? Scenes.FindUnder(go.transform, arg) ?? throw new ArgumentException("no active " + arg + " under " + go.name)
                : Convert.ChangeType(arg, type);
        }
        // Only exceptions thrown inside the invoked method are caught and logged. Lookup and
        // conversion errors still reach Main.
        try { method.Invoke(owner, values); }
        catch (TargetInvocationException e) { Debug.LogError(target + ": " + e.InnerException); }
    }

    static (GameObject, string) Target(string target)
    {
        // The last dot splits the target, so the object part may hold a path.
        // "UI_Shop/Item0.OnBuy" gives object "UI_Shop/Item0" and member "OnBuy".
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("expected Object.Member: " + target);
        var go = Scenes.Find(target.Substring(0, dot)) ?? throw new ArgumentException("no active object " + target.Substring(0, dot));
        return (go, target.Substring(dot + 1));
    }

    static void Member(GameObject go, string name, Func<MemberInfo, bool> fits, out Component owner, out MemberInfo member)
    {
        // Components are searched in GetComponents order, and each one from its own class up
        // through its bases (DeclaredOnly). The first member that passes fits wins, so a derived
        // member hides a same-named base one.
        foreach (var c in go.GetComponents<Component>())
            for (var t = c.GetType(); t != null; t = t.BaseType)
                foreach (var m in t.GetMember(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (fits(m)) { owner = c; member = m; return; }
        throw new ArgumentException(go.name + " has no component with " + name);
    }

    // The active objects under one (or all roots), indented, with label texts, sprite names, input values, textures.
    public static string Dump(string path = "")
    {
        var sb = new StringBuilder();
        // With a path, only that subtree is dumped; otherwise every root Transform is dumped.
        if (path != "") Dump(Scenes.Find(path)?.transform ?? throw new ArgumentException("no active object " + path), 0, sb);
        else foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Dump(t, 0, sb);
        return sb.ToString();
    }

    static void Dump(Transform t, int depth, StringBuilder sb)
    {
        // Only activeSelf is checked: an inactive object is left out together with its whole
        // subtree.
        if (!t.gameObject.activeSelf) return;
        // Two spaces per depth level.
        sb.Append(' ', depth * 2).Append(t.name);
        var label = t.GetComponent<UILabel>();
        var sprite = t.GetComponent<UISprite>();
        var input = t.GetComponent<UIInput>();
        var texture = t.GetComponent<UITexture>();
        if (label != null) sb.Append(" label=\"").Append(label.text).Append('"');
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" sprite=").Append(sprite.spriteName);
        if (input != null) sb.Append(" input=\"").Append(input.value).Append('"');
        if (texture != null && texture.mainTexture != null) sb.Append(" texture=").Append(texture.mainTexture.name);
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1, sb);
    }
}
