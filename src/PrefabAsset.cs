/*
 * Replaces a placed object with a placeholder that records where a pooled prefab belongs, and
 * later spawns that prefab in its place. SaveAsset builds an underscore-prefixed sibling that
 * copies the transform, layer, pool type and package. LoadAsset, run on such a placeholder, spawns
 * the object through ResourceMgr, moves it into place, removes its PrefabAsset and destroys the
 * placeholder. LoadAssets fires one callback once every unit is accounted for.
 */
using System;
using UnityEngine;

public class PrefabAsset : BaseAsset
{
    public GamePoolType poolTypeBySeq = GamePoolType.Building;

    private PrefabAsset dummy;

    public override void SaveAsset()
    {
        // Placeholders carry the "temp" tag, so saving one returns here rather than making a
        // placeholder of a placeholder.
        if (transform.CompareTag("temp"))
        {
            return;
        }
        if (dummy)
        {
            DestroyImmediate(dummy.gameObject);
        }
        var name = string.Format("_{0}", this.name);
        var d = new GameObject(name);
        dummy = Utils.SafeGetComponent<PrefabAsset>(d);
        dummy.tag = "temp";
        var tf = dummy.transform;
        tf.parent = transform.parent;
        tf.position = transform.position;
        tf.rotation = transform.rotation;
        tf.localScale = transform.localScale;
        tf.gameObject.layer = gameObject.layer;
        dummy.poolTypeBySeq = poolTypeBySeq;

        // 如果自身受时间线控制，需要刷新动画配置
        USSequencer seq = transform.parent ? transform.parent.GetComponent<USSequencer>() : null;
        if (seq)
        {
            foreach (var tlc in seq.TimelineContainers)
            {
                if (tlc.AffectedObject == transform)
                {
                    tlc.affectedObjectPath = string.Format("./{0}", this.name);
                }
            }
        }
        dummy.package = package;
        dummy.resName = "@";
    }

    public override void LoadAsset(Action<string> cb)
    {
        if (string.IsNullOrEmpty(package))
        {
            cb(package);
            return;
        }
        ResourceMgr.Instance.SpawnByPool(package, resName, go =>
            {
                if (!go)
                {
                    Main.LogWarning(string.Format("Load Asset:{0}:{1} failed!", package, resName));
                    cb(package);
                    return;
                }
                var tf = go.transform;
                // Drops the first character, turning "_Tree" into "Tree"; this relies on the
                // underscore prefix that SaveAsset gives placeholders.
                tf.name = name.Substring(1, name.Length - 1);
                tf.parent = transform.parent;
                tf.position = transform.position;
                tf.rotation = transform.rotation;
                tf.localScale = transform.localScale;
                Utils.SetLayer(tf.gameObject, gameObject.layer);
                OnLoad(tf);

                // 销毁go的非prefab资源脚本
                var passet = tf.GetComponent<PrefabAsset>();
                if (passet)
                {
                    Destroy(passet);
                }
                // The caller is told before the placeholder goes away; on an empty package or a
                // failed spawn the placeholder is kept.
                cb(package);
                Destroy(gameObject);
            }, poolTypeBySeq, poolTypeBySeq != GamePoolType.Building, false);
    }

    protected virtual void OnLoad(Transform realUnit)
    {
        
    }

    public static void LoadAssets(PrefabAsset[] units, VoidCallback cb)
    {
        int count = units.Length;
        if (count == 0)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }
        // count falls once per unit: at once for names without the underscore prefix, and in the
        // load callback otherwise. With three units, one unprefixed, cb fires when the other two
        // finish.
        foreach (var c in units)
        {
            if (!c.name.StartsWith("_"))
            {
                if (--count <= 0 && cb != null)
                {
                    cb();
                }
                continue;
            }

            c.LoadAsset((pkg) =>
                {
                    if (--count <= 0 && cb != null)
                    {
                        cb();
                    }
                });
        }
    }
}
