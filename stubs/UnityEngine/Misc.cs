// Stand-in for the Unity engine (UnityEngine): not Unity; it lets the project's code run here.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { EngineHost.Emit("", message, false); }
        /// <summary>
        /// The context is ignored, unlike Unity, which links the message to that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { EngineHost.Emit("Warning: ", message, false); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { EngineHost.Emit("Error: ", message, true); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Settable and fixed at WindowsEditor, unlike Unity's read-only property, which reports
        /// the running platform.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                p = string.IsNullOrEmpty(p) ? Path.GetFullPath("PersistentData") : p;
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            EngineHost.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    // Public fields (and [SerializeField] ones) of strings, numbers, bools and enums, as compact JSON.
    public static class JsonUtility
    {
        /// <summary>
        /// Other field types are written with ToString and left unquoted, unlike Unity, which
        /// writes nested serializable objects and arrays as JSON.
        /// </summary>
        public static string ToJson(object obj)
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                object v = f.GetValue(obj);
                sb.Append(sb.Length > 1 ? ",\"" : "\"").Append(f.Name).Append("\":");
                if (f.FieldType == typeof(string)) Quote(sb, (string)v ?? "");
                else if (v is bool b) sb.Append(b ? "true" : "false");
                else if (v is Enum) sb.Append(Convert.ToInt64(v));
                else sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            }
            return sb.Append('}').ToString();
        }

        static void Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append("\\n");
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            sb.Append('"');
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain in-memory string, unlike Unity, which reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class GUIContent
    {
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public class TextEditor
    {
        public GUIContent content = new GUIContent();
        public void OnFocus() { }
        public void Copy() { GUIUtility.systemCopyBuffer = content.text; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, which reports the current screen or window.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs, unlike Unity, which vibrates the device.
        /// </summary>
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    // The native plugin: prints each call and keeps the clipboard.
    public class AndroidJavaClass
    {
        readonly string m_Class;
        public AndroidJavaClass(string className) { m_Class = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass " + m_Class + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "CopyTextToClipboard" && args.Length > 0) GUIUtility.systemCopyBuffer = (string)args[0];
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass " + m_Class + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (typeof(ReturnType) == typeof(string) && methodName == "ReadTextFromClipboard") return (ReturnType)(object)GUIUtility.systemCopyBuffer;
            return default(ReturnType);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
}

namespace UnityEngine.UI
{
    // Keeps `using UnityEngine.UI;` valid; the game's UI is NGUI.
    internal sealed class Placeholder { }
}
