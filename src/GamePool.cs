/*
 * Object pool component whose entries are grouped by string keys of the form "pkg.res".
 * spawnPrefabs holds instances that have been handed out; despawnPrefabs holds inactive ones
 * parked under the pool's own transform. Spawn(key, prefab) clones an object and registers the
 * clone as live. Despawn finds an object's key by searching the live lists and moves it to the
 * parked list, either at once or after a coroutine delay. Spawn(key) reactivates the first parked
 * instance for a key. Objects whose key cannot be found are destroyed instead of kept, and
 * Destroy, CleanRepeating and OnDestroy clear out parked and live objects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GamePool : MonoBehaviour
{
    public string poolName;
    public GamePoolType poolType;

    /// <summary>
    /// Spawn and DoDespawn move an entry between these two maps, removing it from one before adding
    /// it to the other, so one transform normally sits in only one list.
    /// </summary>
    protected readonly Dictionary<string, List<Transform>> spawnPrefabs = new Dictionary<string, List<Transform>>();
    protected readonly Dictionary<string, List<Transform>> despawnPrefabs = new Dictionary<string, List<Transform>>();

    /// <summary>
    /// 在池中渲染物体列表
    /// </summary>
    public int SpawnPrefabsCount
    {
        get
        {
            // Walks every key's list on each read, so the cost grows with the number of keys; an
            // empty pool gives 0.
            int count = 0;

            foreach (List<Transform> list in spawnPrefabs.Values)
            {
                count += list.Count;
            }

            return count;
        }
    }

    /// <summary>
    /// 池中已经回收对象列表
    /// </summary>
    public int DespawnPrefabsCount
    {
        get
        {
            int count = 0;

            foreach (List<Transform> list in despawnPrefabs.Values)
            {
                count += list.Count;
            }

            return count;
        }
    }

    /// <summary>
    /// 加入已经渲染列表中的物体
    /// </summary>
    /// <param name="key"> 主键</param>
    /// <param name="prefab">物体</param>
    protected void AddSpawn(string key, Transform prefab)
    {
        // The first add for a key creates its list. Adding the same transform twice stores it
        // twice. Exceptions, such as from a null key, are logged and swallowed.
        try
        {
            List<Transform> list = null;

            if (spawnPrefabs.TryGetValue(key, out list))
            {
                list.Add(prefab);
            }
            else
            {
                list = new List<Transform>();
                list.Add(prefab);
                spawnPrefabs.Add(key, list);
            }
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }


    /// <summary>
    /// 加入回收列表物体
    /// </summary>
    /// <param name="key">主键</param>
    /// <param name="prefab">物体</param>
    protected void AddDespawn(string key, Transform prefab)
    {
        try
        {
            List<Transform> list = null;

            if (despawnPrefabs.TryGetValue(key, out list))
            {
                list.Add(prefab);
            }
            else
            {
                list = new List<Transform>();
                list.Add(prefab);
                despawnPrefabs.Add(key, list);
            }
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }
    /// <summary>
    /// 从池中激活物体 
    /// </summary>
    /// <param name="key">主键</param>
    /// <returns></returns>
    public virtual Transform Spawn(string key)
    {
        // Lists are appended at the end and taken from index 0, so the oldest parked instance is
        // reused first. The method returns null when the key has no parked objects.
        List<Transform> list = null;

        if (despawnPrefabs.TryGetValue(key, out list))
        {
            if (list != null && list.Count > 0)
            {
                Transform prefab = list[0];

                // Unity's == treats a destroyed object as null, so the dead entry is dropped. The
                // call then returns null instead of trying the next entry.
                if (prefab == null || prefab.gameObject == null)
                {
                    Main.LogError("Pool '{0}': Can not find '{0}' in despawn prefabs.", poolName, key);
                    list.RemoveAt(0);
                    return null;
                }

                // The object is activated before it moves from the parked list to the live list.
                prefab.gameObject.SetActive(true);

                list.RemoveAt(0);

                AddSpawn(key, prefab);

                return prefab;
            }
        }

        return null;
    }

    /// <summary>
    /// 克隆物体，加入池中渲染物体列表
    /// </summary>
    /// <param name="key">主键</param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public Transform Spawn(string key, Transform prefab)
    {
        if (prefab == null)
            return null;

        // Instantiate is given no parent, so the clone sits at the scene root until a despawn
        // reparents it under the pool.
        Transform gameObject = Instantiate(prefab) as Transform;

        AddSpawn(key, gameObject);

        gameObject.gameObject.SetActive(true);

        return gameObject;
    }
    /// <summary>
    /// 复用，销毁物体
    /// </summary>
    /// <param name="pkgID"></param>
    /// <param name="resID"></param>
    public void Destroy(string pkgID, string resID)
    {
        // Must build keys exactly as GamePoolManager does: package "ui" and resource "bag" give
        // the key "ui.bag".
        string key = string.Format("{0}.{1}", pkgID, resID);

        DestoryObjects(despawnPrefabs, key);

        DestoryObjects(spawnPrefabs, key);
    }


    /// <summary>
    /// Uses DestroyImmediate so the objects are gone before the key is removed, and null entries
    /// are skipped.
    /// </summary>
    private static void DestoryObjects(Dictionary<string, List<Transform>> prefabs, string key)
    {
        List<Transform> list;
        if (prefabs.TryGetValue(key, out list))// 取出该key对应的object列表
        {
            foreach (Transform prefab in list)
            {
                if (prefab != null)
                {
                    DestroyImmediate(prefab.gameObject);
                }
            }
            prefabs.Remove(key);
        }

    }

    /// <summary>
    /// 复用，回收物体
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public bool Despawn(Transform prefab, float time = 0)
    {
        // Returns true when the despawn has been done or scheduled. It returns false for null
        // input, for an object not found among live lists (that object is destroyed), or when an
        // exception is caught.
        try
        {
            if (prefab == null)
            {
                return false;
            }

            // Linear search over all live lists; an object never spawned by this pool yields null.
            string key = GetKey(prefab);

            if (key == null)
            {
                Destroy(prefab.gameObject);
                return false;
            }


            if (time <= 0)
            {
                DoDespawn(key, prefab);
            }
            else
            {
                // A delayed despawn still returns true at once, whatever happens when the callback
                // later runs.
                DelayCall(time, () =>
                {
                    // If the pool's own transform is gone by the time the delay ends, the object
                    // is destroyed instead of parked.
                    if (!transform)
                    {
                        Destroy(prefab.gameObject);
                        return;
                    }
                    DoDespawn(key, prefab);
                });
            }

            return true;
        }
        catch (Exception e)
        {
            Debug.LogException(e);

            return false;
        }
    }

    /// <summary>
    /// 复用，物体回收池内操作
    /// </summary>
    /// <param name="key"></param>
    /// <param name="prefab"></param>
    /// <returns></returns>
    protected virtual bool DoDespawn(string key, Transform prefab)
    {
        try
        {
            if (!prefab)
            {
                return false;
            }

            List<Transform> list;

            // An object missing from the live lists is destroyed with a warning rather than
            // parked.
            if (!spawnPrefabs.TryGetValue(key, out list))
            {
                Main.LogWarning("object:{0} despawn failed, just destory it!", prefab.name);
                Destroy(prefab.gameObject);
                return false;
            }

            if (!list.Remove(prefab))
            {
                Main.LogWarning("object:{0} despawn failed, just destory it!", prefab.name);
                Destroy(prefab.gameObject);
                return false;
            }

            // Parking under the pool means parked objects are children of the pool GameObject and
            // are removed when it is destroyed.
            prefab.parent = transform;
            prefab.gameObject.SetActive(false);

            AddDespawn(key, prefab);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return false;
    }

    private string GetKey(Transform prefab)
    {

        string key = null;

        foreach (KeyValuePair<string, List<Transform>> kvp in spawnPrefabs)
        {
            if (kvp.Value.Contains(prefab))
            {
                key = kvp.Key;
                break;
            }
        }

        return key;
    }

    /// <summary>
    /// Returns the first entry without removing it; callers use it as a template to clone, not as
    /// an object to hand out.
    /// </summary>
    private Transform GetPrefab(string key, Dictionary<string, List<Transform>> tempPrefabs)
    {

        if (tempPrefabs.ContainsKey(key))
        {
            List<Transform> objs = tempPrefabs[key];

            if ((objs != null) && (objs.Count > 0))
            {
                return objs[0];
            }
        }

        return null;
    }

    public Transform GetPrefabBySpawn(string key)
    {
        return GetPrefab(key, spawnPrefabs);
    }

    public Transform GetPrefabByDespawn(string key)
    {
        return GetPrefab(key, despawnPrefabs);
    }

    private void DestroyPrefabs(Dictionary<string, List<Transform>> prefabsMap)
    {
        foreach (List<Transform> objs in prefabsMap.Values)
        {
            foreach (Transform prefab in objs)
            {
                if (prefab != null)
                {
                    DestroyImmediate(prefab.gameObject);
                }
            }
        }
        prefabsMap.Clear();
    }

    /// <summary>
    /// Destroys every live and parked object at once, then calls ResourceMgr.GCCollect.
    /// </summary>
    void OnDestroy()
    {
        DestroyPrefabs(spawnPrefabs);

        DestroyPrefabs(despawnPrefabs);

        ResourceMgr.GCCollect();
    }

    /// <summary>
    /// Keeps only the first parked instance for each key: a list of 4 destroys indices 1 to 3, and
    /// RemoveRange(1, 3) leaves 1. Live instances are left alone, and Destroy here is deferred to
    /// the end of the frame.
    /// </summary>
    public void CleanRepeating()
    {
        foreach (List<Transform> list in despawnPrefabs.Values)
        {
            if (list.Count <= 1)
            {
                continue;
            }
            for (int i = 1; i < list.Count; i++)
            {
                Transform prefab = list[i];
                Destroy(prefab.gameObject);
            }

            list.RemoveRange(1, list.Count - 1);
        }
    }

    // 时间回调

    struct CallBack
    {
        public float delay;

        public VoidCallback fn;
    }

    public void DelayCall(float delay, VoidCallback callback)
    {
        // Starting the coroutine by name lets ClearDelayCall stop every pending "call" on this
        // component at once, which cancels delayed despawns that have not yet run.
        StartCoroutine("call", new CallBack() { delay = delay, fn = callback });
    }

    public void ClearDelayCall()
    {
        StopCoroutine("call");
    }

    IEnumerator call(CallBack cb)
    {

        // With a delay of zero or less, the callback runs at the end of the current frame. Despawn
        // uses this method only for positive delays.
        if (cb.delay <= 0)
        {
            yield return new WaitForEndOfFrame();
        }
        else
        {
            yield return new WaitForSeconds(cb.delay);
        }

        cb.fn();
    }
}
