// Stand-in for the Unity engine (UnityEngine): assets and the registries the host fills in place
// of the project's Resources folder and asset bundles. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// SetColor only records the value under its name, so even the main colour property leaves
        /// color unchanged here, whereas in Unity the color field reads and writes that same
        /// property.
        /// </summary>
        public Rect rect = new Rect(0, 0, 100, 100);
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    /// <summary>A clip of the given length in seconds (a blank placeholder's is 1 s).</summary>
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host's Resources folder: an asset under its path without extension.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset.name == "") asset.name = Path.GetFileName(path);
            assets[path] = asset;
        }
        public static T Load<T>(string path) where T : Object
        {
            Object o;
            return assets.TryGetValue(path, out o) ? o as T : null;
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(p => p.Key.StartsWith(path.TrimEnd('/') + "/")).Select(p => p.Value).OfType<T>().ToArray();
        }
        internal static void Clear() { assets.Clear(); }
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> files = new Dictionary<string, AssetBundle>();
        readonly List<Object> contents = new List<Object>();

        /// <summary>The host's StreamingAssets: a bundle file of this name holding these assets.</summary>
        public static void Register(string name, params Object[] assets)
        {
            AssetBundle b = new AssetBundle { name = name };
            b.contents.AddRange(assets);
            files[name] = b;
        }
        internal static void Clear() { files.Clear(); }

        public static AssetBundle LoadFromFile(string path)
        {
            AssetBundle b;
            // The same registered file gives back the same bundle on every call in this stub,
            // whereas Unity refuses to load a bundle a second time while it is still loaded, logs
            // an error and returns null.
            if (files.TryGetValue(Path.GetFileName(path), out b)) return b;
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            r.assetBundle = LoadFromFile(path);
            int frame = Time.frameCount + 1;
            r.done = () => Time.frameCount >= frame;
            return r;
        }

        public T LoadAsset<T>(string name) where T : Object { return contents.OfType<T>().FirstOrDefault(o => o.name == name); }
        public Object[] LoadAllAssets() { return contents.ToArray(); }
        public AssetBundleRequest LoadAllAssetsAsync()
        {
            AssetBundleRequest r = new AssetBundleRequest { allAssets = LoadAllAssets() };
            int frame = Time.frameCount + 1;
            r.done = () => Time.frameCount >= frame;
            return r;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in contents) Destroy(o);
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly string[] bundles;
        public AssetBundleManifest(params string[] bundles) { this.bundles = bundles; name = "AssetBundleManifest"; }
        public string[] GetAllAssetBundles() { return bundles.ToArray(); }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle;
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets;
    }
}
