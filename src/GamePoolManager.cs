/*
 * Lazily created singleton that owns one GamePool per GamePoolType, named by the enum's ToString
 * and parented under Main.instance by default. Spawn looks for an object by its "pkg.res" key in
 * three steps: first the pool's parked objects, then a clone of one of that pool's live objects,
 * then, if allowed, a clone of a template found in another pool. It reports the result through a
 * callback. SpawnByPrefab seeds a pool from an explicit prefab. Despawn and CleanRepeating forward
 * to the named pool, and DestroyPool removes both the GameObject and the map entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 
/// 池复用管理类
/// 
/// </summary>
public class  GamePoolManager  {
    /// <summary>
    /// 配置管理器
    /// </summary>
    private static GamePoolManager poolManager;
    /// <summary>
    /// 池配置内部维护map
    /// </summary>
    public Dictionary<string, GamePool> poolMap = new Dictionary<string,GamePool>();
    /// <summary>
    /// 实例化
    /// </summary>
    /// <returns></returns>
    public static GamePoolManager Instance()
    {
        // Created on first use and kept in a static field; it is a plain object, not a component.
        if (poolManager == null)
        {
            poolManager = new GamePoolManager();
        }
        return poolManager;
    }
    /// <summary>
    /// 创建池，挂在Main实例下
    /// </summary>
    /// <param name="poolType">池类型</param>
    /// <param name="parent">父节点，默认为Main实例</param>
    /// <returns>返回对应池的GamePool</returns>
    public GamePool Create(GamePoolType poolType,Transform parent=null)
    {
        // A second Create for the same type returns the existing pool. The Unreuseable type gets
        // an UnreuseableGamePool component, and every other type gets a plain GamePool.
        string poolName = poolType.ToString();
        GamePool pool=null;
        if (poolMap.TryGetValue(poolName, out pool))
        {
            return pool;
        }
        GameObject poolobj = new GameObject(poolName);
        pool=poolType==GamePoolType.Unreuseable? poolobj.AddComponent<UnreuseableGamePool>():poolobj.AddComponent<GamePool>();
        pool.poolName = poolName;
        // Parsing the name back yields the same value as poolType for any named enum member.
        pool.poolType = (GamePoolType)Enum.Parse(typeof(GamePoolType), poolName);
        poolMap.Add(poolName,pool);
        if (parent == null)
        {
            // The default parent depends on Main.instance already existing.
            parent = Main.instance.transform;
        }
        pool.transform.parent = parent;
        return pool;
    }

    public GamePool GetPool(string poolName)
    {
        GamePool pool;
        if (poolMap.TryGetValue(poolName, out pool))
        {
            return pool;
        }

        return null;
    }
    /// <summary>
    /// 获取对应GamePool
    /// </summary>
    /// <param name="poolType"></param>
    /// <returns></returns>
    public GamePool GetPool(GamePoolType poolType)
    {
        string poolName = poolType.ToString();
        return GetPool(poolName);
    }
    /// <summary>
    /// 销毁池
    /// </summary>
    /// <param name="poolType">池类型</param>
    public void DestroyPool(GamePoolType poolType)
    {
        GamePool pool = GetPool(poolType);
        if (pool != null)
        {
            DestroyPool(pool);
        }
    }
    /// <summary>
    /// 销毁池
    /// </summary>
    /// <param name="pool">池，GamePool</param>
    public void DestroyPool(GamePool pool)
    {
        // GameObject.Destroy takes effect at the end of the frame, but the map entry is removed at
        // once, so a Create for the same type in that frame builds a new pool.
        GameObject.Destroy(pool.gameObject);
        poolMap.Remove(pool.poolName);
    }
    /// <summary>
    /// 从对应池中获取
    /// </summary>
    /// <param name="key">key</param>
    /// <param name="pool">池</param>
    /// <returns></returns>
    private Transform SpawnBySelf(string key, GamePool pool)
    {
        // First choice: reactivate a parked instance.
        Transform prefab = pool.Spawn(key);

        if (prefab != null)
        {
            return prefab;
        }

        // Second choice: clone a live instance, which copies its current state rather than a fresh
        // prefab.
        prefab = pool.GetPrefabBySpawn(key);

        if (prefab != null)
        {
            return pool.Spawn(key, prefab);
        }

        return null;
    }
    /// <summary>
    /// 
    /// 从基他池中获取
    /// </summary>
    /// <param name="key">key</param>
    /// <param name="pool">池</param>
    /// <returns></returns>
    private Transform SpawnByOther(string key, GamePool pool)
    {
        Transform tempPrefab = null;

        // In each other pool, live templates are tried before parked ones, and the first match is
        // cloned into the requested pool. The order of the pools follows Dictionary enumeration.
        foreach (GamePool p in poolMap.Values)
        {
            if (p != pool)
            {
                tempPrefab = p.GetPrefabBySpawn(key);

                if (tempPrefab != null)
                {
                    return pool.Spawn(key, tempPrefab);
                }

                tempPrefab = p.GetPrefabByDespawn(key);

                if (tempPrefab != null)
                {
                    return pool.Spawn(key, tempPrefab);
                }
            }
        }

        return null;
    }
    /// <summary>
    /// 从池中通过Prafeb克隆一个对象
    /// </summary>
    /// <param name="pkgID">包id</param>
    /// <param name="resID">资源id</param>
    /// <param name="poolType">池类型</param>
    /// <param name="prefab">对象</param>
    /// <param name="isPreLoad">是否预加载</param>
    /// <returns></returns>
    public GameObject SpawnByPrefab(string pkgID, string resID, GamePoolType poolType, Transform prefab, bool isPreLoad = false)
    {
        string name = poolType.ToString();
        string key = string.Format("{0}.{1}", pkgID, resID);
        GamePool pool = null;
        if (!poolMap.TryGetValue(name, out pool))
        {
            pool = Create(poolType);
        }

        // The fresh clone is despawned at once, with time 0 so the move is synchronous, and is
        // then spawned back. Spawn(key) takes index 0, so when older parked copies share the key,
        // the object returned may be one of those rather than the new clone. With isPreLoad set,
        // the clone stays parked and inactive but is still returned.
        Transform go = pool.Spawn(key, prefab);
        if (go == null)
            return null;
        pool.Despawn(go);

        if(!isPreLoad)
            go = pool.Spawn(key);

        if (go != null)
        {
            return go.gameObject;
        }

        return null;
    }
    /// <summary>
    /// 生成物体
    /// </summary>
    /// <param name="pkgID">物体包ID</param>
    /// <param name="resID">物体id</param>
    /// <param name="poolType">池类型</param>
    /// <param name="callback">回调</param>
    /// <param name="findOtherPrefab">是否从其他池查找</param>
    /// <param name="isPreLoad">是否预加载物体</param>
    public void Spawn(string pkgID, string resID, GamePoolType poolType, Action<GameObject> callback, bool findOtherPrefab = true, bool isPreLoad = false)
    {
        string name = poolType.ToString();
        string key = string.Format("{0}.{1}", pkgID, resID);
        GamePool pool = null;
        Transform go = null;

        if (!poolMap.TryGetValue(name, out pool))
        {
            pool = Create(poolType);
        }

        // The callback runs synchronously. With isPreLoad, it receives the active object first,
        // and the object is parked after the callback returns.
        go = SpawnBySelf(key, pool);

        if (go != null)
        {
            if (callback != null)
            {
                callback(go.gameObject);
            }

            if (isPreLoad)
            {
                pool.Despawn(go);
            }

            return;
        }

        if (findOtherPrefab)
        {
            go = SpawnByOther(key, pool);

            if (go != null)
            {
                if (callback != null)
                {
                    callback(go.gameObject);
                }
                if (isPreLoad)
                {
                    pool.Despawn(go);
                }
                return;
            }
        }

        // Reached when every lookup fails or findOtherPrefab is false; the callback then gets
        // null.
        if (callback != null)
        {
            callback(null);
        }
    }
    /// <summary>
    /// 回收池中资源
    /// </summary>
    /// <param name="go">回收的物体</param>
    /// <param name="poolType">池类型</param>
    /// <param name="time">延时时间</param>
    /// <returns></returns>
    public bool Despawn(GameObject go, GamePoolType poolType, float time = 0)
    {
        // Returns false without touching the object when no pool of that type has been created.
        if (go == null)
            return false;
        string poolName = poolType.ToString();
        GamePool pool = null;
        if (poolMap.TryGetValue(poolName, out pool))
        {
            return pool.Despawn(go.transform, time);
        }
        return false;
       
    }

    /// <summary>
    /// 清除重复的
    /// 
    /// 池回收机制缺陷，情况不识别，当同一物体在同一帧回收的时候，会识别不出，  请谨慎使用
    /// </summary>
    /// <param name="pool"></param>
    public void CleanRepeating(GamePoolType pool)
    {
        GamePool tmpPool = GetPool(pool);
        if (tmpPool != null)
        {
            tmpPool.CleanRepeating();
        }
    }

}
