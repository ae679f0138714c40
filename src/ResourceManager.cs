/*
 * Loads every asset bundle listed in the StreamingAssets manifest and indexes their assets by type
 * and name for GetResource. Start reads the manifest and begins async bundle loads. Update handles
 * at most one finished bundle per frame: bundles named in syncLoadAssets are read at once, and the
 * rest are deferred to LoadAssetsAsync until every bundle has opened. Awake points
 * syncLoadAssets[1] at the road bundle for the level. LoadSprite separately downloads images by
 * URL and caches them.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ResourceManager : MonoSingleton<ResourceManager> {

	[HideInInspector]
    public float loadPercent;  //加载进度

    float loadingCount;//已加载
    float loadCount;   //总加载
    Dictionary<System.Type, Dictionary<string, System.Object>> resourceDic = new Dictionary<System.Type, Dictionary<string, System.Object>>();
    public List<AssetBundleCreateRequest> assetBundleCreateRequests = new List<AssetBundleCreateRequest>();
    public List<AssetBundleRequest> assetBundleRequests = new List<AssetBundleRequest>();


    string platformName = "Android";
    [SerializeField, Header("同步加载的资源")]
    List<string> syncLoadAssets;
    [SerializeField, Header("资源延迟加载时间")]
    float delayLoadTime = 1f;

    public override void Awake()
    {
        base.Awake();
        // True for levelId 4, 9, 14 and so on, which also load roadgold. Below 27 the road is
        // road_{levelId}; higher levels use a fixed bundle. syncLoadAssets needs at least two
        // entries.
        if ((AppData.Instance.levelId + 1) % 5 == 0)
        {
            if (AppData.Instance.levelId < 27)
                syncLoadAssets[1] = "road_" + AppData.Instance.levelId;
            else
                syncLoadAssets[1] = "road_4";
            syncLoadAssets.Add("roadgold");
        }
        else
        {
            if (AppData.Instance.levelId < 27)
                syncLoadAssets[1] = "road_" + AppData.Instance.levelId;
            else
                syncLoadAssets[1] = "road_16";
        }
    }

	void Start () {
        StartCoroutine(LoadResource());
	}

    IEnumerator LoadResource()
    {
        platformName = "Android";
        yield return new WaitForSeconds(0);
        AssetBundle assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, platformName));
        AssetBundleManifest manifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        // Unloading with false releases the manifest bundle but keeps the loaded manifest object
        // usable.
        assetBundle.Unload(false);
        loadPercent = 0;
        loadCount = manifest.GetAllAssetBundles().Length;
        foreach (var item in manifest.GetAllAssetBundles())
        {
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, item));
            assetBundleCreateRequests.Add(request);
        }
    }

    private void Update()
    {
            foreach (var item in assetBundleCreateRequests)
            {
                if (item.isDone)
                {
                    if (syncLoadAssets.Contains(item.assetBundle.name))
                    {
                        UnityEngine.Object[] objs = item.assetBundle.LoadAllAssets();
                        foreach (var obj in objs)
                        {
                            ParseObj(obj);
                        }
                        StartCoroutine(UnloadAssetBundle(item.assetBundle, false));
                    }
                    else
                    {
                        StartCoroutine(LoadAssetsAsync(item.assetBundle));
                    }
                    // The break right after Remove stops the loop before it continues over the
                    // changed list, so one bundle is handled per frame.
                    assetBundleCreateRequests.Remove(item);
                    loadingCount++;
                    // With 10 bundles, four handled gives 0.4; deferred loads start once this
                    // reaches 1.
                    loadPercent = loadingCount / loadCount;
                    break;
                }
            }
    }

    public T GetResource<T>(string name)
    {
        if (resourceDic.ContainsKey(typeof(T)) && resourceDic[typeof(T)].ContainsKey(name))
        {
            return (T)resourceDic[typeof(T)][name];
        }
        // Returns null for reference types when the asset is missing, including deferred assets
        // not yet parsed.
        return default(T);
    }

    public void LoadSprite(string url, System.Action<Sprite> callback)
    {
        if (!resourceDic.ContainsKey(typeof(Sprite)))
            resourceDic.Add(typeof(Sprite), new Dictionary<string, System.Object>());
        // A cached sprite goes straight to the callback. A cached sprite with a null callback does
        // nothing.
        if (resourceDic[typeof(Sprite)].ContainsKey(url) && callback != null)
        {
            callback(resourceDic[typeof(Sprite)][url] as Sprite);
            return;
        }

        if (!resourceDic[typeof(Sprite)].ContainsKey(url))
        {
            StartCoroutine(DownloaderImage(url,callback));
        }
    }

    IEnumerator DownloaderImage(string url, System.Action<Sprite> callback)
    {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D tex = www.texture;
                Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                // The sprite is cached only when a callback is given; the pivot is the bottom-left
                // corner.
                if (callback != null)
                {
                    if (!resourceDic.ContainsKey(typeof(Sprite)))
                        resourceDic.Add(typeof(Sprite), new Dictionary<string, System.Object>());
                    resourceDic[typeof(Sprite)][url] = spr;
                    callback(spr);
                }
            }
            else if (callback != null)
            {
                callback(null);
            }
    }


    IEnumerator LoadAssetsAsync(AssetBundle assetBundle)
    {   
        while (loadPercent < 1)
        {
            yield return null;
        }
        // Waits for every bundle to open plus delayLoadTime before extracting assets.
        yield return new WaitForSeconds(delayLoadTime);
        AssetBundleRequest assetBundleRequest = assetBundle.LoadAllAssetsAsync();
        while (!assetBundleRequest.isDone)
        {
            yield return null;
        }

        UnityEngine.Object[] objs = assetBundleRequest.allAssets;
        foreach (var item in objs)
        {
            ParseObj(item);
        }
        StartCoroutine(UnloadAssetBundle(assetBundle,false));
    }

    /// <summary>
    /// 解析Object放进Dic里面
    /// </summary>
    /// <param name="obj"></param>
    private void ParseObj(UnityEngine.Object obj)
    {
        if (!resourceDic.ContainsKey(obj.GetType()))
            resourceDic.Add(obj.GetType(), new Dictionary<string, System.Object>());
        // A later asset with the same type and name replaces the earlier one.
        if (resourceDic[obj.GetType()].ContainsKey(obj.name))
            resourceDic[obj.GetType()][obj.name] = obj;
        else
            resourceDic[obj.GetType()].Add(obj.name, obj);
    }

    IEnumerator UnloadAssetBundle(AssetBundle bundle, bool unloadAllLoadedObjects = false)
    {
        yield return new WaitForSeconds(1);
        // Unload(false) keeps the extracted assets alive while freeing the bundle's data.
        bundle.Unload(unloadAllLoadedObjects);
    }
}
