using System;
using UnityEngine;

/// <summary>
/// The bundle cache behind ResourceMgr: the packages the resource server offers and the bundles
/// downloaded from it. This build is served no bundles (and the engine reads no bundle format),
/// so the cache holds none and has nothing to download: a bundle asked for comes back null, the
/// case ResourceMgr already handles, and every package counts as loaded, the game's resources
/// being local.
/// </summary>
public class CatcheBundle : MonoBehaviour
{
    /// <summary>
    /// True once the cache knows there is nothing left to download.
    /// </summary>
    public static bool AllLoaded;

    /// <summary>
    /// The highest level that has a package to download; no package is offered here.
    /// </summary>
    public static int MaxLevel;

    /// <summary>
    /// The resource server's address, set by ResourceMgr before Init.
    /// </summary>
    public string url;

    /// <summary>
    /// The server's package list; none is read here, so it stays null and ServerResourceLoaded false.
    /// </summary>
    public ResourceSettings ServerResSetting
    {
        get { return null; }
    }

    public bool ServerResourceLoaded
    {
        get { return false; }
    }

    public void Init(Action<bool> cb)
    {
        AllLoaded = true;
        MaxLevel = 0;
        cb(true);
    }

    /// <summary>
    /// No bundle is held or served: the answer is null.
    /// </summary>
    public void GetBundle(string bundleName, Action<AssetBundle> cb, bool isUseOld)
    {
        cb(null);
    }

    public bool GetResourceIsLoaded(string bundleName)
    {
        return true;
    }

    /// <summary>
    /// The download size of a bundle; nothing is downloaded.
    /// </summary>
    public int GetResourceSize(string bundleName)
    {
        return 0;
    }

    /// <summary>
    /// The size of what a player of this level would still download; 0 means nothing.
    /// </summary>
    public int GetLoadPackage(int level)
    {
        return 0;
    }

    /// <summary>
    /// Downloads the package chosen by GetLoadPackage, reporting (done fraction, total size);
    /// with nothing to download it is finished at once.
    /// </summary>
    public void LoadPackage(Action<float, int> progress)
    {
        progress(1f, 0);
    }

    public void PauseLoadPackage()
    {
    }

    public void ResumeLoadPackage()
    {
    }

    public void UnloadBundle(string bundleName, bool unloadAllLoadedObjects)
    {
    }

    public void UnloadBundle(BundleInfo bundleInfo, bool unloadAllLoadedObjects)
    {
    }
}
