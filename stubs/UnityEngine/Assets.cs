// Stand-in for the Unity engine (UnityEngine): not Unity; it lets the project's code run here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Registered prefabs, then text files under dataPath/Resources (any extension); missing art is a blank placeholder.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (EngineHost.s_Prefabs.TryGetValue(path, out GameObject prefab))
            {
                if (t.IsInstanceOfType(prefab)) return prefab;
                if (typeof(Component).IsAssignableFrom(t)) return prefab.GetComponent(t);
            }
            string name = Path.GetFileName(path);
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            if (t.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, name + ".*"))
                    if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return new TextAsset(File.ReadAllBytes(f)) { name = name };
            // Unity's Resources.Load returns null for a path it cannot find; here a miss gives a
            // blank object named after the file wherever Blank can make one (a 2×2 Texture2D, or a
            // new instance of a concrete type that is not a component, GameObject or TextAsset).
            return t == typeof(Object) ? null : Blank(t, name);
        }

        internal static Object Blank(Type t, string name)
        {
            Object o = null;
            if (t.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(2, 2);
            else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(TextAsset) && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
                o = (Object)Activator.CreateInstance(t, true);
            if (!(o is null)) o.name = name;
            return o;
        }

        /// <summary>
        /// Does nothing here, while Unity frees the asset's loaded data.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Finished at once and frees nothing, where Unity's call runs over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// ReadPixels and Apply do nothing here; in Unity they copy screen pixels into the texture
        /// and upload it.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        // Reads the size of a PNG; the pixels are not kept.
        public bool LoadImage(byte[] data)
        {
            // Only a PNG header is read here, so JPG data returns false, while Unity's LoadImage
            // also accepts JPG and decodes the pixels.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        // A valid PNG of this size, all pixels transparent black.
        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[(width * 4 + 1) * height];
            MemoryStream z = new MemoryStream();
            z.WriteByte(0x78); z.WriteByte(0x9C);
            using (DeflateStream d = new DeflateStream(z, CompressionMode.Compress, true)) d.Write(raw, 0, raw.Length);
            uint a = 1, b = 0;
            foreach (byte x in raw) { a = (a + x) % 65521; b = (b + a) % 65521; }
            BigEndian(z, b << 16 | a);
            MemoryStream ihdr = new MemoryStream();
            BigEndian(ihdr, (uint)width); BigEndian(ihdr, (uint)height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", ihdr.ToArray()); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(Stream s, uint v) { for (int i = 24; i >= 0; i -= 8) s.WriteByte((byte)(v >> i)); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            BigEndian(s, (uint)data.Length);
            s.Write(body, 0, body.Length);
            uint c = 0xFFFFFFFF;
            foreach (byte x in body) { c ^= x; for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320 & (uint)-(int)(c & 1)); }
            BigEndian(s, ~c);
        }
    }

    public class Sprite : Object { }

    public sealed class AudioClip : Object
    {
        float[] m_Data = new float[0];
        AudioClip() { channels = 1; frequency = 44100; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, m_Data = new float[lengthSamples * channels] };
        }
        /// <summary>
        /// A clip made by Blank has no samples, so GetData leaves the buffer as it was and still
        /// returns true; Unity fills it with the clip's decoded audio.
        /// </summary>
        public bool LoadAudioData() { return true; }
        public bool GetData(float[] data, int offsetSamples) { Copy(m_Data, offsetSamples * channels, data, 0); return true; }
        public bool SetData(float[] data, int offsetSamples) { Copy(data, 0, m_Data, offsetSamples * channels); return true; }
        static void Copy(float[] from, int fromAt, float[] to, int toAt)
        {
            int n = Math.Min(from.Length - fromAt, to.Length - toAt);
            if (n > 0) Array.Copy(from, fromAt, to, toAt, n);
        }
    }

    public sealed class AssetBundle : Object
    {
        internal static AssetBundle Open(string path) { return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null; }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { assetBundle = Open(path) }; }
        public Object LoadAsset(string name) { return LoadAsset<Object>(name); }
        public T LoadAsset<T>(string name) where T : Object
        {
            // Any name gives a blank object (a Texture2D when Object is asked), where Unity
            // returns null for an asset not in the bundle; only the name AssetBundleManifest gives
            // a manifest.
            return (name == "AssetBundleManifest" ? new AssetBundleManifest { name = name } : Resources.Blank(typeof(T) == typeof(Object) ? typeof(Texture2D) : typeof(T), name)) as T;
        }
        /// <summary>
        /// Done at once here, unlike Unity's request, which can complete on a later frame.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return new AssetBundleRequest { asset = LoadAsset<T>(name), isDone = true, progress = 1f }; }
        // The bundle object is gone afterwards (it == null), as in Unity.
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest() { EngineHost.s_Ops.Add(this); }
        public AssetBundle assetBundle { get; internal set; }
        internal override void Poll() { progress = 1f; isDone = true; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundleManifest : Object
    {
        /// <summary>
        /// Every bundle has no dependencies and every hash is the default value here, whatever a
        /// real manifest would list in Unity.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
        public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
    }

    public struct Hash128 { }

    // Reads local bundle files only (file:// or a plain path).
    public sealed class WWW
    {
        public WWW(string url)
        {
            assetBundle = AssetBundle.Open(url.StartsWith("file://") ? url.Substring(7) : url);
            if (assetBundle is null) error = "Cannot load AssetBundle: " + url;
        }
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }
        public AssetBundle assetBundle { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// Always done, since the constructor already opened the file; Unity's WWW downloads over
        /// later frames.
        /// </summary>
        public bool isDone { get { return true; } }
    }

    // A string/int table: one "key<TAB>kind<TAB>value" line per entry in persistentDataPath/PlayerPrefs.json.
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> s_Table;
        static readonly object s_Lock = new object();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, KeyValuePair<char, string>> Table
        {
            get
            {
                if (s_Table != null) return s_Table;
                s_Table = new Dictionary<string, KeyValuePair<char, string>>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) s_Table[Unescape(p[0])] = new KeyValuePair<char, string>(p[1][0], Unescape(p[2]));
                    }
                return s_Table;
            }
        }

        static string Get(string key, char kind) { lock (s_Lock) return Table.TryGetValue(key, out var v) && v.Key == kind ? v.Value : null; }
        static void Set(string key, char kind, string value) { lock (s_Lock) Table[key] = new KeyValuePair<char, string>(kind, value); }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static bool HasKey(string key) { lock (s_Lock) return Table.ContainsKey(key); }
        public static void DeleteAll() { lock (s_Lock) Table.Clear(); Save(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            lock (s_Lock)
                foreach (var kv in Table) sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal sealed class SceneOp : AsyncOperation
        {
            internal string m_Name;
            /// <summary>
            /// Progress is a fixed 0.5 until two frames past m_Frame, then stays at 0.9 for Tick to
            /// activate; Unity reports real loading progress.
            /// </summary>
            internal override void Poll() { if (progress < 0.9f) progress = Time.frameCount - m_Frame >= 2 ? 0.9f : 0.5f; }
        }

        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName, true); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.RequestScene(sceneName, false); }
    }
}
