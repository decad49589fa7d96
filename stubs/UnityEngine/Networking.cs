// Stand-in for Unity's web requests and asset bundles (UnityEngine.WWW, UnityEngine.Networking,
// UnityEngine.AssetBundle): file: URLs and plain paths are read from disk; http(s) and anything
// unreachable report an error (there is no network). A request completes on the next frame.
// Placeholder asset bundles are text files, one sprite name a line; as in Unity, a bundle loads
// again only after Unload.
using System;
using System.IO;
using System.Linq;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            Host.Post(() => { bytes = UnityWebRequest.Read(url, out string e) ?? new byte[0]; error = e; isDone = true; });
        }

        public byte[] bytes { get; private set; } = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public override bool keepWaiting => !isDone;

        /// <summary>Blank, with a PNG's size; null after an error.</summary>
        public Texture2D texture
        {
            get
            {
                if (error != null) return null;
                var t = new Texture2D(1, 1);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        internal static readonly System.Collections.Generic.HashSet<string> loaded = new System.Collections.Generic.HashSet<string>();
        static AssetBundle() { Host.Resetting += () => loaded.Clear(); }
        internal string[] names;
        internal string files;

        /// <summary>
        /// The flag is ignored. In Unity, true also destroys the assets already loaded from the
        /// bundle; here the sprites that LoadAllAssets made stay, and only the bundle's text is
        /// freed for loading again.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(files); }

        /// <summary>Blank sprites named by the bundle's lines, in order; no other assets.</summary>
        public T[] LoadAllAssets<T>() where T : Object =>
            typeof(T).IsAssignableFrom(typeof(Sprite))
                ? names.Select(n =>
                {
                    Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
                    s.name = n;
                    return (T)(Object)s;
                }).ToArray()
                : new T[0];
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        string url;
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        internal UnityWebRequest(string url, DownloadHandler downloadHandler) { this.url = url; this.downloadHandler = downloadHandler; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Host.Post(() =>
            {
                byte[] data = Read(url, out string e);
                error = e;
                if (data != null) downloadHandler.Receive(data);
                isDone = true;
                op.Done();
            });
            return op;
        }

        /// <summary>
        /// Only drops the handler. Unity's Dispose also disposes the handler by default and aborts
        /// a request still running.
        /// </summary>
        public void Dispose() { downloadHandler = null; }

        /// <summary>
        /// The file a URL names (file:, jar:file://...!/assets/ from StreamingAssets, or a plain
        /// path); null with an error for anything else or a missing file.
        /// </summary>
        internal static byte[] Read(string url, out string error)
        {
            string path = url;
            int jar = url.IndexOf("!/assets/", StringComparison.Ordinal);
            if (url.StartsWith("jar:file://") && jar >= 0)
                path = Application.streamingAssetsPath + "/" + url.Substring(jar + 9);
            else if (url.StartsWith("file://"))
                path = Uri.UnescapeDataString(url.Substring(7));
            else if (url.Contains("://"))
            {
                error = "Cannot resolve destination host";
                return null;
            }
            error = File.Exists(path) ? null : "Cannot connect to destination host";
            return error == null ? File.ReadAllBytes(path) : null;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal void Done() { Complete(); }
    }

    public class DownloadHandler
    {
        public byte[] data { get; private set; }
        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
        internal virtual void Receive(byte[] bytes) { data = bytes; }
    }

    /// <summary>
    /// Unlike Unity's, this handler has no texture property; the downloaded bytes stay in data.
    /// </summary>
    public class DownloadHandlerTexture : DownloadHandler { }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        public AssetBundle assetBundle { get; private set; }

        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            if (!AssetBundle.loaded.Add(text))
            {
                Debug.LogError("The AssetBundle can't be loaded because another AssetBundle with the same files is already loaded.");
                return;
            }
            assetBundle = new AssetBundle
            {
                files = text,
                names = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray()
            };
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri, new DownloadHandlerAssetBundle());
    }
}
