/*
 * Loads and caches the game's assets, loads scenes, tints textures and fronts GamePoolManager for
 * pooled spawning, all through the single Instance set in Awake. Init, which
 * LoadResourceFromServer calls, must run first because InitCache is what assigns the CatcheBundle
 * cache that every bundle call uses. A resource request goes GetResource, then ShareBundle to load
 * any shared dependency bundle, then GetBundleNew, then LoadResources and LoadResource; waiting
 * callbacks sit in catchedCallbacks and pkgResMarkList stops a resource from being loaded twice at
 * once. SpawnByPool asks the pool first and falls back to GetResource before handing the prefab to
 * the pool. The class also compares the client version with the server's and drives APK download
 * and install.
 */
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using resdata;

public class ResourceMgr : MonoBehaviour
{
    /// <summary>
    /// Indexes into colorTextures; Max equals the entry count (10), which matches the array length
    /// MaxLocalLevelIndex used when the array is built.
    /// </summary>
    public enum ColorTex
    {
        Red,
        RedA,
        Green,
        GreenA,
        Blue,
        BlueA,
        White,
        WhiteA,
        Black,
        BlackA,

        Max
    }

    /// <summary>
    /// One pool type paired with a size threshold; the entries of sizes feed the predicates in
    /// memoryStates by list position.
    /// </summary>
    public class SizeData
    {
        public GamePoolType type;
        public float size;
    }

    /// <summary>
    /// Read by index 0 to 7 when memoryStates is built, so the order and count of entries here must
    /// match that initializer.
    /// </summary>
    private static List<SizeData> sizes = new List<SizeData>
    {
        new SizeData{type = GamePoolType.Common, size = 30},
        new SizeData{ size = 30},
        new SizeData{type = GamePoolType.Battle, size = 50},
        new SizeData{type = GamePoolType.ShowModel, size = 2000},
        new SizeData{type = GamePoolType.Building,size = 500},
        new SizeData{type = GamePoolType.UIMagic, size = 10},
        new SizeData{type = GamePoolType.Temp, size = 200},
        new SizeData{type = GamePoolType.Unreuseable, size = 120},
    };
    
    /// <summary>
    /// Assigned in Awake; the static helpers GetSysModel and loadScene reach the manager through
    /// it, so they need the component to have woken first.
    /// </summary>
    public static ResourceMgr Instance { get; private set; }

    public static string resourceSetting = "Resource";
    public static string localResourceName = "LocalResource";
    public static string ServerResourceName = "ServerResource";
    public const string kModelReplacePkg = "replaceModel";
    public const string kPreMagicReplacePkg = "replacePrepare";
    public const string kAttackMagicReplacePkg = "replaceAttack";
    public const string kHitMagicReplacePkg = "replaceHit";
    public const string kStrongMagicReplacePkg = "replaceStrongMagic";
    public const string kBuffReplacePkg = "replaceBuff";
    /// <summary>
    /// Serves three purposes: the length of colorTextures, the highest build index (exclusive) that
    /// LoadSceneASync loads directly, and the lowest two-digit suffix that ShareBundle treats as a
    /// share package.
    /// </summary>
    public const int MaxLocalLevelIndex = 10;

    private Texture2D[] colorTextures;
    /// <summary>
    /// Tinted copies cached by source texture and then by tint color, so each pair is built only
    /// once.
    /// </summary>
    private Dictionary<Texture2D, Dictionary<Color, Texture2D>> colorChangedTextures = new Dictionary<Texture2D, Dictionary<Color, Texture2D>>();

    //system resource cache
    private readonly Dictionary<string, UnityEngine.Object> SysResources = new Dictionary<string, UnityEngine.Object>();
    private AssetBundle CurSceneBundle;
    /// <summary>
    /// Maps each pool type to a test that is true when a size is above that type's threshold from
    /// sizes, e.g. a Battle size of 60 passes because 60 &gt; 50.
    /// </summary>
    private readonly Dictionary<GamePoolType, Predicate<long>> memoryStates = new Dictionary<GamePoolType, Predicate<long>>
                                                                                      {
                                                                                          { sizes[0].type, size => size > sizes[0].size},
                                                                                          {sizes[1].type, size => size > sizes[1].size},
                                                                                          {sizes[2].type, size => size > sizes[2].size},
                                                                                          {sizes[3].type, size => size > sizes[3].size},
                                                                                          {sizes[4].type, size => size > sizes[4].size},
                                                                                          {sizes[5].type, size => size > sizes[5].size},
                                                                                          {sizes[6].type, size => size > sizes[6].size},
                                                                                          {sizes[7].type, size => size > sizes[7].size} 
                                                                                      };

    /// <summary>
    /// Publishes this component as the manager before any other script's Start can reach Instance.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Callback chain: the cache is prepared first, then the Common package is loaded with all of
    /// its assets, then the loading screen is shown, then Config and the three dependent configs
    /// are initialised, and only after that is cb(true) called.
    /// </summary>
    public void Init(Action<bool> cb)
    {
        try
        {
            InitCache(ok =>
            {
                // A cache that fails to start shows tip 37010 and stops the chain, so Common and
                // the configs are never loaded.
                if (!ok)
                {
                    UITipManager.Instance().ShowTip(37010, null, null, null, Config.instance.GetTextById(12103));
                    cb(false);
                    return;
                }
                LoadPackage("Common", bundle =>
                {
                    // A null Common bundle is not treated as a failure here, and the chain goes on
                    // to the config step anyway.
                    if(bundle != null)
                    {
                        bundle.LoadAll();
                    }
                    string strMsg = Config.instance.GetTextById(36002);
                    UILoading.Instance.StartLoading(1, strMsg, 1, 0);
                    Config.Instance.Init(() =>
                    {
                        EnemyConfig.Init();
                        FriendConfig.Init();
                        FriendValueConfig.Init();
                        cb(true);
                    });

                });
            });
        }
        catch (System.Exception e)
        {
            // Catches only exceptions raised while the chain is being set up; the same tip and
            // cb(false) as a failed cache.
            Debug.LogException(e);
            UITipManager.Instance().ShowTip(37010, null, null, null, Config.instance.GetTextById(12103));
            cb(false);
        }
    }

    /// <summary>
    /// Builds a 2x2 texture in which every one of the four pixels has the given color, for use as a
    /// flat fill.
    /// </summary>
    private UnityEngine.Texture2D GetColorTexture(Color color)
    {
        Texture2D texture = new Texture2D(2, 2);
        Color[] colors = new Color[4];
        for (int i = 0; i < 4; i++)
        {
            colors[i] = color;
        }

        texture.SetPixels(colors);
        texture.Apply();

        return texture;
    }

    /// <summary>
    /// Builds the textures on the first call and then indexes the array by the enum value.
    /// </summary>
    public Texture2D ColorTexture(ColorTex color)
    {
        if (colorTextures == null)
        {
            initPropgramTextures();
        }
        return colorTextures[(int)color];
    }

    /// <summary>
    /// The array is created with MaxLocalLevelIndex slots, and each filled slot holds a 2x2 texture
    /// from GetColorTexture.
    /// </summary>
    private void initPropgramTextures()
    {
        colorTextures = new Texture2D[MaxLocalLevelIndex];
        colorTextures[(int)ColorTex.Black] = GetColorTexture(new Color(0f, 0f, 0f, 1f));
        colorTextures[(int)ColorTex.BlackA] = GetColorTexture(new Color(0f, 0f, 0f, .5f));
    }

    /// <summary>
    /// Returns a copy of originTex with its RGB multiplied by color and its alpha unchanged, cached
    /// per (texture, color) pair; a null texture or white returns the original, because multiplying
    /// by white changes nothing.
    /// </summary>
    public Texture2D GetColorChangedTexture(Texture2D originTex, Color color)
    {
        if (originTex == null || color == Color.white)
        {
            return originTex;
        }

        Texture2D tex = null;
        Dictionary<Color, Texture2D> dic;

        // A texture seen for the first time gets an empty inner map, so nothing cached can be
        // found on this pass.
        if (!colorChangedTextures.TryGetValue(originTex, out dic))
        {
            dic = new Dictionary<Color, Texture2D>();
            colorChangedTextures[originTex] = dic;
        }
        else
        {
            dic.TryGetValue(color, out tex);
        }

        if (tex != null)
        {
            return tex;
        }

        try
        {
            // The copy is always ARGB32 with no mipmaps, whatever the format of the source
            // texture.
            tex = new Texture2D(originTex.width, originTex.height, TextureFormat.ARGB32, false);

            Color[] targetColors = originTex.GetPixels();

            // Worked example: pixel (1, 0.5, 0.2, a) tinted with color (0.5, 1, 1) becomes (0.5,
            // 0.5, 0.2, a).
            for (int i = 0; i < targetColors.Length; i++)
            {
                targetColors[i].r *= color.r;
                targetColors[i].g *= color.g;
                targetColors[i].b *= color.b;
            }

            tex.SetPixels(targetColors);
            tex.Apply();

            // The result is cached only when building it succeeds; a failure returns null, caches
            // nothing, and a later call tries again.
            dic[color] = tex;
        }
        catch (System.Exception e)
        {
            // GetPixels throws on a texture that is not readable, which lands here and returns
            // null.
            Main.Log(e.Message);
            return null;
        }

        return tex;
    }

    /// <summary>
    /// Loads through the cache by the package's bundle name (strPkgID plus "_A") and passes
    /// isUseOld as false.
    /// </summary>
    public void LoadPackage(string strPkgID, Action<AssetBundle> cb)
    {
        GetBundleNew(strPkgID, cb, false);
    }

    /// <summary>
    /// Loads a named asset from Unity's Resources folder and keeps it in SysResources; an empty
    /// name returns null without touching the cache.
    /// </summary>
    public T GetSysResource<T>(string resName) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(resName))
        {
            return null;
        }

        if (!SysResources.ContainsKey(resName))
        {
            var obj = Resources.Load(resName, typeof(T));
            // A missing result is cached as null as well, so the error below is logged once and
            // later calls get null from the cache without loading again.
            SysResources[resName] = obj;

            if (obj == null)
            {
                Main.LogError("system resources:{0} is not exist!", resName);
            }

            return (T)obj;
        }

        return (T)SysResources[resName];
    }

    /// <summary>
    /// Resolves each name in the list through the single-name overload, writes the loaded object
    /// back into that same list slot, and then passes the updated pair to action if one is given.
    /// </summary>
    public void GetSysResource<T>(List<KeyValuePair<string, T>> pkg_res, Action<KeyValuePair<string, T>> action) where T : UnityEngine.Object
    {
        if (pkg_res == null)
        {
            return;
        }

        for (int i = 0; i < pkg_res.Count; i++)
        {
            string resName = pkg_res[i].Key;
            T res = GetSysResource<T>(resName);
            pkg_res[i] = new KeyValuePair<string, T>(resName, res);
            if (action != null)
            {
                action(pkg_res[i]);
            }
        }
    }

    /// <summary>
    /// Spawns through SpawnByPool with "$" as the first argument, which GetResource receives as the
    /// package, so the fallback loads resName from the Resources folder.
    /// </summary>
    public T SpawnSys<T>(string resName, GamePoolType poolType) where T : Component
    {
        try
        {
            if (string.IsNullOrEmpty(resName))
            {
                return null;
            }

            GameObject retGO = null;
            SpawnByPool("$", resName, ret =>
            {
                retGO = ret;
            }, poolType, true, false);
            // retGO is read as soon as SpawnByPool returns, so a component comes back only if the
            // spawn callback has already run by then; a later callback leaves this method
            // returning null.
            return retGO ? retGO.GetComponent<T>() : null;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            return null;
        }
    }

    /// <summary>
    /// Unity message after a scene load; it unloads the scene bundle kept by loadScene(string…)
    /// while leaving the objects already loaded from it in place.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (CurSceneBundle)
        {
            CurSceneBundle.Unload(false);
        }
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="cb"></param>
    /// <param name="addtive"></param>
    /// <param name="allowSceneActivation"></param>
    public void LoadSceneASync(string sceneName, Action<bool> cb, bool addtive = false, bool allowSceneActivation = true)
    {
        try
        {
            // An empty name returns without calling cb.
            if (string.IsNullOrEmpty(sceneName))
            {
                return;
            }

            int level;
            //只使用local的情况下用的。
            if (int.TryParse(sceneName, out level) && level < MaxLocalLevelIndex)
            {
                StartCoroutine(loadScene(level, addtive, cb, allowSceneActivation));
            }
            else
            {
                //暂时满足只加载一个带_A资源场景的情况
                cache.GetBundle(getBundleName(sceneName), bundle =>
                {
                    if (bundle != null)
                    {
                        StartCoroutine(loadScene(bundle, sceneName, addtive, cb, allowSceneActivation));
                    }
                    else
                    {
                        // A bundle the cache cannot provide reports false through cb; an exception
                        // below is only logged, and cb is not called.
                        cb(false);
                    }

                }, false);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Loads the bundle file through GetBundle, keeps its assetBundle in CurSceneBundle so
    /// OnLevelWasLoaded can unload it, then loads the scene by name; a WWW error is logged and cb
    /// is not called.
    /// </summary>
    private IEnumerator loadScene(string sceneName, bool addtive, Action<bool> cb, bool allowSceneActivation = true)
    {
        var www = Instance.GetBundle(sceneName,  false);

        yield return www;
        if (www.error != null)
        {
            Main.LogError("Load scene:{0} failed! Error:{1}", sceneName, www.error);
            yield break;
        }
        CurSceneBundle = www.assetBundle;

        AsyncOperation async = addtive ? Application.LoadLevelAdditiveAsync(sceneName) : Application.LoadLevelAsync(sceneName);
        // With false the operation stops at 90% and does not finish until activation is allowed,
        // so the yield below waits until then.
        async.allowSceneActivation = allowSceneActivation;
        yield return async;
        cb(true);
    }

    /// <summary>
    /// The bundle must already be loaded for Unity to find sceneName; the parameter is only
    /// received here, and cb(true) follows once the load operation completes.
    /// </summary>
    private IEnumerator loadScene(AssetBundle sceneBundle, string sceneName, bool addtive, Action<bool> cb, bool allowSceneActivation = true)
    {
        
        AsyncOperation async = addtive ? Application.LoadLevelAdditiveAsync(sceneName) : Application.LoadLevelAsync(sceneName);
        async.allowSceneActivation = allowSceneActivation;
        yield return async;
        cb(true);
    }

    /// <summary>
    /// Loads a scene by its build index, either additively or as a replacement.
    /// </summary>
    private IEnumerator loadScene(int level, bool addtive, Action<bool> cb, bool allowSceneActivation = true)
    {
        AsyncOperation async = addtive ? Application.LoadLevelAdditiveAsync(level) : Application.LoadLevelAsync(level);
        async.allowSceneActivation = allowSceneActivation;
        yield return async;
        // A level that brought no Scene (not in this build) is a failed load.
        cb(FindObjectsOfType<Scene>().Length > 0);
    }

    /// <summary>
    /// Null until InitCache has run.
    /// </summary>
    public CatcheBundle Cache
    {
        get { return cache; }
    }

    ///////////////////////////////////
    #region normal resource manager
    CatcheBundle cache;
    /// <summary>
    /// Nested map of callbacks waiting on a resource: first by package ID, then by resource name.
    /// Entries are created by GetCatchedCallbackList and removed when LoadResource finishes.
    /// </summary>
    Dictionary<string, int> pkgVersionInfos = new Dictionary<string, int>();
    Dictionary<string, Dictionary<string, List<Action<UnityEngine.Object>>>> catchedCallbacks
        = new Dictionary<string, Dictionary<string, List<Action<UnityEngine.Object>>>>();
    /// <summary>
    /// Holds "pkg.res" keys for resource loads that are in flight, so LoadResources starts only one
    /// coroutine per resource while the bundle is being read.
    /// </summary>
    List<string> pkgResMarkList = new List<string>();
    private string ResourceServerAddress;

    /// <summary>
    /// Must finish before any method that uses cache; the address it passes is the one
    /// LoadResourceFromServer set just before calling Init.
    /// </summary>
    private void InitCache(Action<bool> cb)
    {
        cache = Utils.SafeGetComponent(gameObject, typeof(CatcheBundle)) as CatcheBundle;
        cache.url = ResourceServerAddress;
        cache.Init(cb);
    }

    /// <summary>
    /// Reads a bundle through GetBundle's WWW and hands it to cb; a download error gives cb(null),
    /// while a load that succeeds but yields no bundle is logged and still passes the null through.
    /// </summary>
    private IEnumerator loadBundle(string bundleName, Action<AssetBundle> cb)
    {
        WWW www = GetBundle(bundleName, false);
        
        yield return www;

        if (www.error != null)
        {
            Main.LogError("Load bundle:{0} failed! Error:{1}", bundleName, www.error);
            cb(null);
            yield break;
        }
        if (www.assetBundle == null)
        {
            Main.LogError("Load bundle:{0} return null!", bundleName);
        }
        cb(www.assetBundle);
    }


    #region public normal 
    public static string ToLocalBundlePath(string fileName)
    {
        return Path.Combine(Application.streamingAssetsPath, fileName);
    }

    /// <summary>
    /// Example: ("x.unity3d", true) becomes dataPath + "/StreamServerAssets/x.unity3d"; with false
    /// the folder is "/StreamingLocalAssets/".
    /// </summary>
    public static string GetTestBundlePath(string fileName, bool isServer = false)
    {
        return Application.dataPath + (isServer ? "/StreamServerAssets/" : "/StreamingLocalAssets/") + fileName;
    }

    /// <summary>
    /// Example: (12, "hero") gives "12:hero", the same form ParseResUrl splits back apart.
    /// </summary>
    public static string ToUrlName(int pkgID, string resName)
    {
        return string.Format("{0}:{1}", pkgID, resName);
    }
    #endregion

    /// <summary>
    /// Every bundle name the cache sees goes through this, e.g. "Common" becomes "Common_A".
    /// </summary>
    public static string getBundleName(string bundleName)
    {
        string name = bundleName;
        name = string.Format("{0}_A", bundleName);
        return name;
    }

    public void GetBundleNew(string strPkg, Action<AssetBundle> cb, bool isUseOld = false)
    {
        cache.GetBundle(getBundleName(strPkg), cb, isUseOld);
    }

    /// <summary>
    /// Builds "{bundleName}_{version}.unity3d"; version 0 is looked up in the local test folder and
    /// any other version in the server folder, and the full path comes back only when the file
    /// exists, otherwise null.
    /// </summary>
    string GetExistFile(string bundleName, int version)
    {
        string f_path = string.Format("{0}_{1}.unity3d", bundleName, version);
        string fullname = GetTestBundlePath(f_path, version == 0 ? false : true);

        if (System.IO.File.Exists(fullname))
            return fullname;

        return null;
    }

    /// <summary>
    /// 获取指定包名的资源bundle对象
    /// </summary>
    /// <param name="strPkg">包名称</param>
    /// <param name="isEditor">是否是编辑器模式(应该弃用)</param>
    /// <returns>包名为空时返回null</returns>
    public WWW GetBundle(string strPkg, bool isEditor)
    {

        if (string.IsNullOrEmpty(strPkg))
        {
            return null;
        }

        string file_path;
        string strWWWPath=null;
        //ios可以从外部读本地streammingAssets,android不行，需要从内部读取
        file_path = getBundleName(strPkg) + "_0.unity3d";
        strWWWPath = null;
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform==RuntimePlatform.WindowsPlayer||Application.platform==RuntimePlatform.WindowsEditor)
        {
            file_path = ToLocalBundlePath(file_path);
            strWWWPath = "file://" + file_path;
        }
        else
        {
            
            strWWWPath = ToLocalBundlePath(file_path);
            strWWWPath = string.Format("jar:file://{0}!/assets/{1}", Application.dataPath, file_path);
        }

        return new WWW(strWWWPath);
    }

    /// <summary>
    /// Splits "pkg:res" on the first ':'; for example " 12:hero " trims to pkgID 12 and resID
    /// "hero".
    /// </summary>
    public static void ParseResUrl(string input, out int pkgID, out string resID)
    {
        pkgID = 0;
        resID = input;

        // Empty input, or input with no ':', leaves pkgID 0 and resID as the untrimmed original.
        if (string.IsNullOrEmpty(input))
        {
            return;
        }
        input = input.Trim();

        int sepPos = input.IndexOf(':');
        if (sepPos < 0)
        {
            return;
        }
        // A package part that is not a number makes TryParse set pkgID to 0, while resID is still
        // taken from after the ':'.
        int.TryParse(input.Substring(0, sepPos), out pkgID);
        resID = input.Substring(sepPos + 1);
    }

    /// <summary>
    /// Passes strPkg on unchanged with no "_A" added, and does nothing before InitCache has
    /// assigned cache.
    /// </summary>
    public void UnLoadBundle(string strPkg, bool unloadAllLoadedObjects = false)
    {
        if (cache != null)
        {
            cache.UnloadBundle(strPkg, unloadAllLoadedObjects);
        }
        
    }

    public void UnLoadBundle(BundleInfo bundleInfo, bool unloadAllLoadedObjects)
    {
        if (cache != null)
        {
            cache.UnloadBundle(bundleInfo, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Frees unreferenced Unity assets first, then runs a managed collection.
    /// </summary>
    public static void GCCollect()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Returns the callback list for (strPkgID, resName), creating both dictionary levels when they
    /// are missing, so the caller can always add to the list it gets back.
    /// </summary>
    private List<Action<UnityEngine.Object>> GetCatchedCallbackList(string strPkgID, string resName)
    {

        List<Action<UnityEngine.Object>> cbs = null;
        Dictionary<string, List<Action<UnityEngine.Object>>> callbacks = null;
        if (catchedCallbacks.TryGetValue(strPkgID, out callbacks))
        {
            if (!callbacks.TryGetValue(resName, out cbs))
            {
                cbs = new List<Action<UnityEngine.Object>>();
                callbacks[resName] = cbs;
            }
        }
        else
        {
            callbacks = new Dictionary<string, List<Action<UnityEngine.Object>>>();
            catchedCallbacks[strPkgID] = callbacks;

            cbs = new List<Action<UnityEngine.Object>>();
            callbacks[resName] = cbs;
        }
        return cbs;
    }

    /// <summary>
    /// Calls every non-null callback waiting on (strPkgID, resName) with res and then empties the
    /// list; a missing package or resource entry is logged and no callback runs.
    /// </summary>
    private void ResourceCallback(string strPkgID, string resName, UnityEngine.Object res)
    {
        Dictionary<string, List<Action<UnityEngine.Object>>> bundleCallbacks;
        if (!catchedCallbacks.TryGetValue(strPkgID, out bundleCallbacks))
        {
            Main.LogError("bundleCallback list map:{0} is not exist!!!!!?????", strPkgID);
            return;
        }
        List<Action<UnityEngine.Object>> cbs = null;
        if (!bundleCallbacks.TryGetValue(resName, out cbs))
        {
            Main.LogError("bundleCallback:{0} list is not exist!!!!!?????", resName);
            return;
        }

        foreach (var cb in cbs)
        {
            if (cb != null)
            {
                cb(res);
            }
        }
        cbs.Clear();
    }
    #endregion

    #region opt
    /// <summary>
    /// Returns strPkg when its bundle is already loaded in the cache; otherwise it logs and returns
    /// replacePkg without checking that package.
    /// </summary>
    public string GetLoadResourcePkg(string strPkg, string replacePkg)
    {
        if (GetResourceIsLoaded(strPkg))
        {
            return strPkg;
        }
        Main.LogError("Can not find the <color=cyan>{0}</color>, instead of using <color=cyan>{1}</color>", strPkg, replacePkg);
        return replacePkg;
    }

    /// <summary>
    /// 获取资源包是否已加载
    /// </summary>
    /// <param name="strPkg"></param>
    /// <returns></returns>
    public bool GetResourceIsLoaded(string strPkg)
    {
        string strBundleName = getBundleName(strPkg);
        return cache.GetResourceIsLoaded(strBundleName);
    }

    public int GetResourceSize(string strPkg)
    {
        string name = getBundleName(strPkg);
        return cache.GetResourceSize(name);
    }
    #endregion

    #region outter interface
    /// <summary>
    /// 外部接口先通过此接口获取资源
    /// </summary>
    /// <param name="strPkgID"></param>
    /// <param name="resName"></param>
    /// <param name="callback"></param>
    public void GetResource(string strPkgID, string resName, Action<UnityEngine.Object> callback = null)
    {
        if (string.IsNullOrEmpty(strPkgID) || string.IsNullOrEmpty(resName))
        {
            if (callback != null)
            {
                callback(null);
            }
            return;
        }

        List<Action<UnityEngine.Object>> cbs = GetCatchedCallbackList(strPkgID, resName);
        if (callback != null)
        {
            cbs.Add(callback);
        }

        ShareBundle(strPkgID, () =>
        {
            // Package "$" means the Unity Resources folder: resName is loaded there in one
            // synchronous step and all waiting callbacks are called at once.
            if (strPkgID == "$")
            {
                //从resource文件夹中加载
                UnityEngine.Object ret = Resources.Load(resName);
                foreach (var cb in cbs)
                {
                    if (cb != null)
                    {
                        cb(ret);
                    }
                }
                cbs.Clear();
            }
            else
            {
                // isUseOld true is passed to the cache here, whereas LoadPackage passes false.
                GetBundleNew(strPkgID, bundle =>
                {
                    if (bundle != null)
                    {
                        // Starts loads for every resource name waiting on this package, not just
                        // resName, so earlier requests for the same bundle are served too.
                        LoadResources(bundle, strPkgID);
                    }
                    else
                    {
                        Main.LogError("GetBundle:{0}.{1} failed!", strPkgID, resName);
                        // no bundles in this build: the art is the engine's blank placeholder
                        UnityEngine.Object ret = Resources.Load(strPkgID);
                        foreach (var cb in cbs)
                        {
                            cb(ret);
                        }
                        // Clearing the list after the fallback leaves the empty entry in place for
                        // later requests to reuse.
                        cbs.Clear();
                    }
                }, true);
            }
        }, true);
    }
    #endregion

    #region internal
    /// <summary>
    /// The names are copied into an array first because LoadResource removes entries from
    /// bundleCallbacks, which would break a live enumeration of its Keys.
    /// </summary>
    private void LoadResources(AssetBundle bundle, string strPkgID)
    {
        Dictionary<string, List<Action<UnityEngine.Object>>> bundleCallbacks;
        if (catchedCallbacks.TryGetValue(strPkgID, out bundleCallbacks))
        {
            string[] resNames = new string[bundleCallbacks.Keys.Count];
            bundleCallbacks.Keys.CopyTo(resNames, 0);
            foreach (string resName in resNames)
            {
                string key = string.Format("{0}.{1}", strPkgID, resName);
                if (!pkgResMarkList.Contains(key))
                {
                    pkgResMarkList.Add(key);
                    StartCoroutine(LoadResource(bundle, true, strPkgID, resName));
                }
            }
        }
    }

    /// <summary>
    /// Loads one resource from the bundle and answers every callback listed for it, then removes
    /// that resource's entry; callbacks added during the yield join the same list and are answered
    /// by this load.
    /// </summary>
    IEnumerator LoadResource(AssetBundle bundle, bool needLoad, string strPkgID, string resName)
    {
        Dictionary<string, List<Action<UnityEngine.Object>>> bundleCallbacks;
        if (catchedCallbacks.TryGetValue(strPkgID, out bundleCallbacks))
        {
            List<Action<UnityEngine.Object>> cbs = null;
            if (bundleCallbacks.TryGetValue(resName, out cbs))
            {
                if (cbs.Count > 0)
                {
                    string key = string.Format("{0}.{1}", strPkgID, resName);
                    if (bundle != null)
                    {
                        UnityEngine.Object res = null;
                        // "@" names the bundle's main asset, which is read without an async
                        // request; the bundle is then unloaded with false, so that asset stays
                        // usable.
                        if (resName == "@")
                        {
                            res = bundle.mainAsset;
                        }
                        else
                        {
                            AssetBundleRequest req = bundle.LoadAsync(resName, typeof(UnityEngine.Object));
                            yield return req;
                            res = req.asset;
                        }
                        if (resName.Equals("@"))
                        {
                            // UnLoadBundle receives the raw package ID and adds no "_A".
                            UnLoadBundle(strPkgID, false);
                        }
                        if (pkgResMarkList.Contains(key))
                        {
                            pkgResMarkList.Remove(key);
                        }
                        foreach (var cb in cbs)
                        {
                            if (cb != null)
                            {
                                cb(res);
                            }
                        }
                    }
                    else
                    {
                        if (pkgResMarkList.Contains(key))
                        {
                            pkgResMarkList.Remove(key);
                        }
                        foreach (var cb in cbs)
                        {
                            if (cb != null)
                            {
                                cb(null);
                            }
                        }
                    }
                }
                // The entry is removed even when it had no callbacks, so the next request through
                // GetCatchedCallbackList starts a fresh list.
                bundleCallbacks.Remove(resName);
            }
        }
    }

    /// <summary>
    /// Share bundles already loaded, keyed by the two-digit suffix string from ShareBundle.
    /// </summary>
    readonly Dictionary<string, AssetBundle> shareBuddles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Callbacks waiting on each share bundle that is still loading.
    /// </summary>
    readonly Dictionary<string, List<VoidCallback>> shareBundleCb = new Dictionary<string, List<VoidCallback>>();
    /// <summary>
    /// Runs cb after the shared bundle for strPkgID is available. Only numeric IDs of at least
    /// 1000000 whose last two digits are 10 or more use one, e.g. 1000523 needs share package "23"
    /// (bundle "23_A"); every other ID, including "$", runs cb at once.
    /// </summary>
    void ShareBundle(string strPkgID, VoidCallback cb, bool isUseOld = false)
    {
        int pkgid = 0;
        if (int.TryParse(strPkgID, out pkgid))
        {
            int sharePkgEndFix = pkgid % 100;
            if (pkgid >= 1000000 && sharePkgEndFix >= ResourceMgr.MaxLocalLevelIndex)
            {
                string sharePkg = sharePkgEndFix.ToString();
                if (!shareBuddles.ContainsKey(sharePkg))
                {
                    StartCoroutine(LoadShareBundle(sharePkg, cb, isUseOld));
                    return;
                }
            }
        }
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// A coroutine only so that it can be started; it queues cb and asks the cache for the bundle.
    /// Each call made while the package is still missing from shareBuddles starts its own request,
    /// and the first one to finish runs and removes every queued callback.
    /// </summary>
    IEnumerator LoadShareBundle(string sharePkg, VoidCallback cb, bool isUseOld = false)
    {
        if (!shareBundleCb.ContainsKey(sharePkg))
        {
            List<VoidCallback> cbList = new List<VoidCallback>();
            cbList.Add(cb);
            shareBundleCb.Add(sharePkg, cbList);
        }
        else
            shareBundleCb[sharePkg].Add(cb);
        GetBundleNew(sharePkg, bundle =>
        {
            // A failed load still runs the queued callbacks, but it stores nothing, so the next
            // request for this package tries again.
            if (bundle)
            {
                bundle.LoadAll();
                shareBuddles[sharePkg] = bundle;
            }

            if (shareBundleCb.ContainsKey(sharePkg))
            {
                foreach (VoidCallback callback in shareBundleCb[sharePkg])
                {
                    callback();
                }
                shareBundleCb.Remove(sharePkg);
            }

        }, isUseOld);

        yield break;
    }

    readonly List<string> shareBunList = new List<string>();
    /// <summary>
    /// The keys are copied and the map is cleared before unloading, so the loop does not enumerate
    /// shareBuddles while bundles are being released.
    /// </summary>
    public void UnLoadShareBundle()
    {
        shareBunList.Clear();

        foreach (string bundleName in shareBuddles.Keys)
        {
            shareBunList.Add(bundleName);
        }
        shareBuddles.Clear();

        foreach (string name in shareBunList)
        {
            // Passes the bare suffix name, e.g. "23", to the cache.
            UnLoadBundle(name, false);
        }

        shareBunList.Clear();
    }

    #endregion

    #region pool
    /// <summary>
    /// Destroys the pools for the GamePoolType values 0 to 6, cast from the loop index.
    /// </summary>
    public void DestroyPools()
    {
        for (int i = 0; i < 7; i++)
        {
            GamePoolManager.Instance().DestroyPool((GamePoolType)i);
        }
    }

    /// <summary>
    /// Teardown order: pools first, then share bundles, then the Common package loaded during Init.
    /// </summary>
    public void UnInit()
    {
        this.DestroyPools();
        this.UnLoadShareBundle();
        this.UnLoadBundle("Common", false);
    }

    public void CreatePool(GamePoolType poolType)
    {
        GamePoolManager.Instance().Create(poolType, null);
    }

    public GamePool GetPool(GamePoolType poolType)
    {
        return GamePoolManager.Instance().GetPool(poolType);
    }
    
    /// <summary>
    /// Same 0 to 6 sweep as DestroyPools(), but it skips any type listed in exclusionPoolTypes;
    /// with an empty list it destroys all seven.
    /// </summary>
    public void DestroyPools(params GamePoolType[] exclusionPoolTypes)
    {
        for (int i = 0; i < 7; i++)
        {
            bool excluded = false;
            foreach(var exclusionPool in exclusionPoolTypes)
            {
                if(exclusionPool == (GamePoolType)i)
                {
                    excluded = true;
                    break;
                }
            }
            if (!excluded)
            {
                GamePoolManager.Instance().DestroyPool((GamePoolType)i);
            }
        }
    }

    public void DestroyPool(GamePoolType poolType)
    {
        GamePoolManager.Instance().DestroyPool(poolType);
    }

    /// <summary>
    /// Calls Reset on every ResetObject under res, including inactive children.
    /// </summary>
    private static void ResetObject(GameObject res)
    {
        if (res == null)
        {
            return;
        }

        ResetObject[] objs = res.GetComponentsInChildren<ResetObject>(true);
        foreach (var obj in objs)
        {
            obj.Reset();
        }
    }

    /// <summary>
    /// Resets every Magic component under go, inactive ones included, and passes restart through to
    /// each.
    /// </summary>
    public static void ResetMagic(GameObject go, bool restart = true)
    {
        Magic[] magics = go.GetComponentsInChildren<Magic>(true);
        if (magics == null)
        {
            return;
        }

        foreach (Magic magic in magics)
        {
            if (magic != null)
            {
                magic.Reset(restart);
            }
        }
    }

    /// <summary>
    /// Only the Battle pool resets ResetObject components.
    /// </summary>
    private void ResetPrefabsByPool(GameObject prefab, GamePoolType poolType)
    {
        if (poolType == GamePoolType.Battle)
        {
            ResourceMgr.ResetObject(prefab);
        }
    }

    /// <summary>
    /// 从池中获取预制体
    /// </summary>
    /// <param name="resourceName"></param>
    /// <param name="package"></param>
    /// <param name="callback">回调方法</param>
    /// <param name="poolType"></param>
    /// <param name="findOtherPrefab">是否拷贝其他预制体</param>
    /// <param name="isPreLoad">是否预加载</param>
    public void SpawnByPool(string resourceName, string package, Action<GameObject> callback,
        GamePoolType poolType = GamePoolType.Temp, bool findOtherPrefab = true, bool isPreLoad = false)
    {
        try
        {
            // The pool is tried first; a non-null prefab from the pool goes straight to callback
            // and no load happens.
            GamePoolManager.Instance().Spawn(resourceName, package, poolType, (prefab) =>
            {
                if (prefab != null)
                {
                    if (callback != null)
                        callback(prefab);
                    return;
                }
                // resourceName is passed as GetResource's package argument and package as its
                // resource name, so a caller putting "$" first, as SpawnSys does, loads from the
                // Resources folder.
                GetResource(resourceName, package, (ret) =>
                {
                    GameObject obj = ret as GameObject;
                    if (obj == null)
                    {
                        Main.LogError("Can not spawn : '{0}-{1}'", resourceName, package);
                        if (callback != null)
                            callback(null);
                    }
                    else
                    {
                        // The loaded asset is deactivated before the pool instantiates from it, so
                        // copies made from this prefab start inactive.
                        obj.SetActive(false);

                        GameObject go = GamePoolManager.Instance().SpawnByPrefab(resourceName, package, poolType, obj.transform, isPreLoad);
                        if (callback != null)
                            callback(go);
                    }
                });

            }, findOtherPrefab, isPreLoad);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            // callback is called here without the null check used above.
            callback(null);
        }
    }

    /// <summary>
    /// A GameObject the pool refuses is destroyed at once, not after time, and false is returned.
    /// </summary>
    public bool DespawnByPool(GameObject go, GamePoolType poolType = GamePoolType.Temp, float time = 0)
    {
        if (!GamePoolManager.Instance().Despawn(go, poolType, time))
        {
            GameObject.Destroy(go);
            return false;
        }
        return true;
    }
    #endregion

    #region APK升级
    public ResourceSettings ServerResSetting
    {
        get
        {
            return cache.ServerResSetting;
        }
    }

    public bool IsResourceSettingLoaded
    {
        get
        {
            return cache.ServerResourceLoaded;
        }
    }
    public string Version = "1.0.0.0";
    private string serverVersion = "1.0.0.0";
    public string ServerVersion
    {
        get
        {
            return serverVersion;
        }
    }

    public void CheckVersion(Action<bool> callback)
    {
        if (!PlatformPlugin.IsEnable)
        {
            callback(true);
            return;
        }
        HeroEraProto.GetVersionRequest request = new HeroEraProto.GetVersionRequest();
        request.client_version = Version;
        MonoSingleton<CNetworkManager>.instance.SendMessage<HeroEraProto.GetVersionRequest>(
            request,
            (ushort)cmd.CmdSubType.CMD_SUB_MAIN_CLIENTVER,
            (ushort)cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER,
            (comm) =>
            {
                HeroEraProto.GetVersionReturn msgRequest = comm.Object as HeroEraProto.GetVersionReturn;
                if (msgRequest == null)
                {
                    Main.LogError("get server version return null!");
                    callback(false);
                }
                else
                {
                    serverVersion = msgRequest.server_version;
                    callback(Version.Substring(0, 5) == serverVersion.Substring(0, 5));
                }
            }, cmd.CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER, 0f, null);
    }

    public bool resourceLoaded = false;
    /// <summary>
    /// The resourceLoaded guard makes repeat calls report true at once; it is set before Init
    /// starts and cleared on failure, so a failed attempt can be tried again.
    /// </summary>
    public void LoadResourceFromServer(string serverIP, Action<bool> cb)
    {
        try
        {
            Main.Log("LoadResourceFromServer -----------------------");
            if (resourceLoaded)
            {
                cb(true);
                return;
            }

            if (!string.IsNullOrEmpty(Main.instance.SpecialServer))
            {
                ResourceServerAddress = string.Empty;
                
            }
            else
            {
                if (!PlatformPlugin.IsEnable)
                {
                    ResourceServerAddress = CGlobleConfig.strAssetWebServerPath_;
                }
                else
                {
                    ResourceServerAddress = string.Format("http://{0}/Pkg/Ver{1}/", serverIP, Version.Substring(0, Version.LastIndexOf('.')));
                }
            }
            Main.Log("resource server: {0}", ResourceServerAddress);
            resourceLoaded = true;
            UIManager.Instance().OpenWindow(WinID.UILoading);
            UIManager.Instance().CloseWindow(WinID.UIServer);
            Init(ok =>
            {
                if (!ok)
                {
                    // The server window comes back in place of the loading screen, which is
                    // destroyed, as EndProgress does, so that its timeout does not fire later.
                    resourceLoaded = false;
                    UIManager.Instance().Destroy(WinID.UILoading);
                    UIManager.Instance().OpenWindow(WinID.UIServer);
                }
                cb(ok);
            }); //加载完资源
        }
        catch (System.Exception e)
        {
            resourceLoaded = false;
            Main.LogException(e);
        }
    }

   
    /// <summary>
    /// Asks the plugin to download the APK from APKInstallURL. An empty "data0" save path shows tip
    /// 37035 and ends the game; otherwise tip 37034 offers install, and confirming it calls
    /// InstallAPK with that path and ends the game.
    /// </summary>
    public void InstallNewAPK()
    {
        PlatformPlugin.Instance.Call(U3DCallback.DownloadAPK, jsonData =>
        {
            string savePath = jsonData["data0"].ToString();
            if (string.IsNullOrEmpty(savePath))
            {
                UITipManager.Instance().ShowTip(37035, ok =>
                {
                    Main.GameOver();
                });
            }
            else
            {
                UITipManager.Instance().ShowTip(37034, sure =>
                {
                    PlatformPlugin.Instance.Call(U3DCallback.InstallAPK, null, savePath);
                    Main.GameOver();
                }, null, null, Config.instance.GetTextById(36005), 3f, savePath);
            }
        }, Main.instance.APKInstallURL);
    }

    #endregion

    /// <summary>
    /// One preload request: the resource, its package and the pool that keeps the spawned copy.
    /// </summary>
    public struct PreloadInfo
    {
        public string ResourceName;
        public string Package;
        public GamePoolType Pool;
        public PreloadInfo(string res, string pkg, GamePoolType pool)
        {
            ResourceName = res;
            Package = pkg;
            Pool = pool;
        }
    }

    /// <summary>
    /// Spawns every entry with isPreLoad set and calls onLoaded once the completion count reaches
    /// the list's count; a null result still counts. An empty or null list calls onLoaded straight
    /// away.
    /// </summary>
    public IEnumerator PreloadByPool(List<PreloadInfo> pkg_res, VoidCallback onLoaded, bool findOtherPrefab = true)
    {
        if (pkg_res == null || pkg_res.Count == 0)
        {
            if (onLoaded != null)
            {
                onLoaded();
            }
            yield break;
        }

        int preload = pkg_res.Count, loaded = 0;
        foreach (var kv in pkg_res)
        {
            SpawnByPool(kv.ResourceName, kv.Package, 
                (go) =>
                {
                    // Example: with 3 entries, the third callback makes loaded 3, and 3 <= 3 fires
                    // onLoaded once.
                    if (preload <= ++loaded)
                    {
                        if (onLoaded != null)
                        {
                            onLoaded();
                        }
                    }
                }, kv.Pool, findOtherPrefab, true);
        }
    }

    /// <summary>
    /// Starts PreloadByPool as a coroutine on this component.
    /// </summary>
    public void Preload(List<PreloadInfo> pkg_res, VoidCallback onLoaded, bool findOtherPrefab = true)
    {
        StartCoroutine(PreloadByPool(pkg_res, onLoaded, findOtherPrefab));
    }

    /// <summary>
    /// Loads "model/{modelName}" from Resources through the cached GetSysResource.
    /// </summary>
    public static GameObject GetSysModel(string modelName)
    {
        return Instance.GetSysResource<GameObject>("model/" + modelName);
    }
}
