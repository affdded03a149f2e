// Stand-in for the CacheImage helper (outside code the game used): loads an image from its cache, else downloads and caches it.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;

public class CacheImage
{
    MonoBehaviour mOwner;
    Action<Texture2D> mOnLoaded;

    public static string CacheFolder { get { return Path.Combine(Application.persistentDataPath, "ImageCache"); } }

    // The cache file is writeName, or the MD5 (lowercase hex) of the URL when writeName is empty.
    public static string CachePath(string url, string writeName)
    {
        if (string.IsNullOrEmpty(writeName))
            using (MD5 md5 = MD5.Create()) writeName = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(url))).Replace("-", "").ToLowerInvariant();
        return Path.Combine(CacheFolder, writeName);
    }

    public static CacheImage Cache(MonoBehaviour owner, Action<Texture2D> onLoaded) { return new CacheImage { mOwner = owner, mOnLoaded = onLoaded }; }

    public void DownLoad(string url, string writeName) { mOwner.StartCoroutine(Load(url, CachePath(url, writeName))); }

    IEnumerator Load(string url, string path)
    {
        byte[] bytes = null;
        if (File.Exists(path)) bytes = File.ReadAllBytes(path);
        else
        {
            Thread download = new Thread(() =>
            {
                try
                {
                    using (WebClient client = new WebClient()) bytes = client.DownloadData(url);
                    Directory.CreateDirectory(CacheFolder);
                    File.WriteAllBytes(path, bytes);
                }
                catch (Exception e) { Debug.LogWarning("CacheImage: " + url + ": " + e.Message); }
            }) { IsBackground = true };
            download.Start();
            while (download.IsAlive) yield return null;
        }
        if (bytes == null) yield break;
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(bytes);
        mOnLoaded(texture);
    }
}
