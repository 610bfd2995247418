/*
 * A pool that never hands out its stored object itself. Spawn clones the first despawned entry for
 * a key and records the clone as spawned, leaving the stored entry in place as a template.
 * DoDespawn keeps at most one inactive template per key and destroys objects returned after that.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnreuseableGamePool : GamePool
{
    /// <summary>
    /// 产生
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public override Transform Spawn(string key)
    {
        List<Transform> pgo;
        if (despawnPrefabs.TryGetValue(key, out pgo))
        {
            // A null list is dropped from the dictionary, so the next Spawn for this key also
            // returns null.
            if (pgo == null)
            {
                despawnPrefabs.Remove(key);
                return null;
            }
            if (pgo.Count > 0)
            {
                Transform prefab = pgo[0];
                if (prefab == null || prefab.gameObject == null)
                {
                    Main.LogError("Pool '{0}': Can not find '{1}' in despawn prefabs.", poolName, key);
                    pgo.RemoveAt(0);
                    return null;
                }
                // pgo[0] stays in the list, so every spawn for this key clones the same template.
                Transform res = Instantiate(prefab) as Transform;
                res.gameObject.SetActive(true);
                AddSpawn(key, res);
                return res;
            }
        }
        return null;
    }

    /// <summary>
    /// 真正的销毁
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    protected override bool DoDespawn(string key, Transform prefab)
    {
        List<Transform> pgo;
        if (spawnPrefabs.TryGetValue(key, out pgo))
        {
            pgo.Remove(prefab);
        }
        else {
            // Objects returned under a key with no spawned list are destroyed at once.
            Destroy(prefab.gameObject);
            return true;
        }

        if (despawnPrefabs.TryGetValue(key, out pgo))
        {
            // A template is already stored for this key, so the returned object is destroyed, not
            // kept.
            if (pgo != null && pgo.Count > 0)
            {
                Destroy(prefab.gameObject);
                return true;
            }
        }

        // With no template yet, the returned object becomes one: it is parented to the pool and
        // deactivated.
        prefab.parent = transform;
        prefab.gameObject.SetActive(false);
        AddDespawn(key, prefab);
        return true;
    }
}
