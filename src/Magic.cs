/*
 * Spawns pooled effect objects and makes each reuse start from a cleared state. Awake caches the
 * child animations, particle systems and UV components, including inactive ones. OnDisable clears
 * and restarts them, and OnEnable turns trails back on. The static PlayMagic overloads take an
 * object from ResourceMgr's pool through a callback and place it at a world point or under a
 * parent. They can schedule a timed despawn, hand the object to onLoaded, connect its DelayTrigger
 * to onTrigger, and then reactivate it through a zero-delay DelayCall. The PlayMovingMagic
 * overloads fly the object with iTween and return it to the pool when the tween completes.
 */
using System;
using UnityEngine;

public class Magic : MonoBehaviour
{
    /// <summary>
    /// Animation
    /// </summary>
    private Animation[] animations;

    /// <summary>
    /// Particle System
    /// </summary>
    private ParticleSystem[] particleSystems;

    /// <summary>
    /// UV 
    /// </summary>
    private UV[] uvCurves;

    public Magic()
    {
    }

    /// <summary>
    /// Passing true includes inactive children, so parts of an effect that start disabled are still
    /// cleared and restarted on reuse.
    /// </summary>
    private void Awake()
    {
        this.animations = transform.GetComponentsInChildren<Animation>(true);
        this.particleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
        this.uvCurves = transform.GetComponentsInChildren<UV>(true);
    }

    /// <summary>
    /// Deactivating a pooled object (PlayMagic does this before reactivating it) runs this reset,
    /// so the next activation starts with cleared particles, reset UV and rewound animations.
    /// </summary>
    private void OnDisable()
    {
        SetTrailRendererEnable(false);
        Reset(false);
    }

    private void OnEnable()
    {
        SetTrailRendererEnable(true);
    }

    /// <summary>
    /// Each non-null UV component is reset with a fully transparent black Color (all four channels
    /// zero).
    /// </summary>
    private void ResetUV()
    {
        if (uvCurves == null)
        {
            return;
        }

        foreach (var item in uvCurves)
        {

            if (item == null)
            {
                continue;
            }
            item.Reset(new Color(0, 0, 0, 0));
        }

    }
 
    /// <summary>
    /// Start runs only once per instance, not on every pool reuse, so this check is not repeated
    /// when the object is spawned again.
    /// </summary>
    private void Start()
    {
        TextureMgr.Check(gameObject, "_MainTex");
    }
 
    private void Begin()
    {
        ResetUV();
        PlayAnimations();
    }
 
    /// <summary>
    /// The order is fixed: particles are cleared first, then UV is reset, then animations are
    /// rewound and played. Any exception is logged through Main.LogException and not rethrown, so a
    /// spawn callback that calls this keeps going.
    /// </summary>
    public void Reset(bool restart)
    {
        try
        {
            ResetParticleSystem();
            ResetUV();
            PlayAnimations();
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
    }
 
    /// <summary>
    /// Only the root object is searched. A Magic component on a child is not found, and the call
    /// then does nothing.
    /// </summary>
    public static void Reset(GameObject magic)
    {
        var m = magic.GetComponent<Magic>();
        if (m != null)
        {
            m.Reset(true);
        }
    }

    private void StopAnimations()
    {
        if (this.animations == null)
        {
            return;
        }

        foreach (var animation in this.animations)
        {
            if (animation == null)
            {
                continue;
            }
            animation.Stop();
        }
    }
 
    private void PlayAnimations()
    {
        if (this.animations == null)
        {
            return;
        }
        else
        {
            foreach (var animation in this.animations)
            {
                if (animation == null)
                {
                    continue;
                }
 
                // Stop rewinds the clip, so the following Play starts it from the beginning
                // instead of continuing from wherever the previous use left off.
                animation.Stop();
                animation.Play();
            }
        }
    }

    private void ResetParticleSystem()
    {
        if (this.particleSystems == null)
        {
            return;
        }
        else
        {
            foreach (var particle in this.particleSystems)
            {
                if (particle != null)
                {
                    // Clear(true) also clears child systems. Every system in the hierarchy is
                    // already in the cached array, so nested ones are simply cleared more than
                    // once.
                    particle.Clear(true);
                }
            }
        }
    }

    private void SetTrailRendererEnable(bool enable)
    {
        // Unlike the other component sets, trails are looked up on every call rather than cached,
        // so trail renderers added after Awake are included.
        TrailRenderer[] renders = transform.GetComponentsInChildren<TrailRenderer>(true);
        foreach (var item in renders)
        {
            item.enabled = enable;
        } 
    }

    /// <summary>
    ///  在角色身上的魔法效果
    /// </summary>
    public static void PlayMagic(string resName, string pkgName, Transform parent, GamePoolType poolType = GamePoolType.Temp, float time = 0, Action<int> onTrigger = null, Action<GameObject> onLoaded = null)
    {
        // Delegates to the parent-and-offset overload with a zero offset, so the effect sits
        // exactly at the parent's origin.
        PlayMagic(resName, pkgName, parent, Vector3.zero, poolType, time, onTrigger, onLoaded);
    }

    /// <summary>
    ///  在一个地图位置处播放的魔法效果
    /// </summary>
    /// <param name="pkgName"></param>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    public static void PlayMagic(string resName, string pkgName, Vector3 pos, GamePoolType poolType = GamePoolType.Temp, float time = 0, Action<int> onTrigger = null, Action<GameObject> onLoaded = null)
    {
        ResourceMgr.Instance.SpawnByPool(resName, pkgName, delegate(GameObject magic)
        {
            if (magic == null)
            {
                Main.LogError("magic = {0} is empty in pakname = {1}", resName, pkgName);
                if (onLoaded != null)
                {
                    onLoaded(null);
                }

                if (onTrigger != null)
                {
                    onTrigger(-1);
                }

                return;
            }

            // A DestroyThisTime component overrides the caller's time. For example, a time of 0
            // with destroyTime 3 still schedules a despawn after 3 seconds.
            var d = magic.GetComponent<DestroyThisTime>();
            if (d != null)
            {
                time = d.destroyTime;
            }

            magic.transform.position = pos;

            // With a time of 0 or less, no despawn is scheduled, and returning the object to the
            // pool is left to whoever holds it.
            if (time > 0)
            {
                ResourceMgr.Instance.DespawnByPool(magic, poolType, time);
            }

            if (onLoaded != null)
            {
                onLoaded(magic);
            }

            // Deactivating here and reactivating through the zero-delay DelayCall runs OnDisable
            // and OnEnable. That is how this overload resets particles, UV, animations and trails
            // without calling Reset directly.
            magic.SetActive(false);

            if (onTrigger != null)
            {
                // The value -1 is what every fallback path passes to onTrigger. That includes the
                // case of a missing DelayTrigger, where the callback fires immediately instead of
                // being handed to the component.
                DelayTrigger trigger = magic.GetComponent<DelayTrigger>();
                if (trigger != null)
                {
                    trigger.StartRun();
                    trigger.onTrigger = onTrigger;
                }
                else
                {
                    onTrigger(-1);
                    Main.Log("magic = {0} trigger event is empty in pakname = {1}", resName, pkgName);
                }
            }

            Utils.Instance.DelayCall(0f, delegate()
            {
                magic.SetActive(true);
            });
        }, poolType, true, false);
    }

    /// <summary>
    /// 魔法特效层级:角色上一个魔法特效
    /// </summary>
    public static void PlayMagic(string resName, string pkgName, Transform parent, Vector3 offSet, GamePoolType poolType = GamePoolType.Temp, float time = 0, Action<int> onTrigger = null, Action<GameObject> onLoaded = null)
    {
        // If the parent already has a child whose name equals pkgName, nothing is spawned and both
        // callbacks receive null and -1. The Unity bool test also treats a destroyed parent as
        // absent.
        if (parent && parent.FindChild(pkgName) != null)
        {
            if (onLoaded != null)
            {
                onLoaded(null);
            }

            if (onTrigger != null)
            {
                onTrigger(-1);
            }

            return;
        }

        ResourceMgr.Instance.SpawnByPool(resName, pkgName, delegate(GameObject magic)
        {
            if (magic == null)
            {
                if (onLoaded != null)
                {
                    onLoaded(null);
                }

                if (onTrigger != null)
                {
                    onTrigger(-1);
                }

                return;
            }

            // The parent is checked again inside the callback. If it is null at this point, the
            // spawned object goes straight back to the pool with zero delay.
            if (parent == null)
            {
                Main.LogError("Parent is null, check your code");
                if (onLoaded != null)
                {
                    onLoaded(null);
                }

                if (onTrigger != null)
                {
                    onTrigger(-1);
                }

                ResourceMgr.Instance.DespawnByPool(magic, poolType, 0);
                return;
            }

            // Reset runs while the object is still active. The deactivation that follows also runs
            // OnDisable, and the delayed SetActive(true) triggers OnEnable.
            Reset(magic);
            magic.SetActive(false);

            var d = magic.GetComponent<DestroyThisTime>();
            if (d != null)
            {
                time = d.destroyTime;
            }

            // The local transform is normalized so that offSet is measured in parent space, with
            // identity rotation and unit scale whatever the prefab's previous use left behind.
            magic.transform.parent = parent;
            magic.transform.localPosition = Vector3.zero + offSet;
            magic.transform.localRotation = Quaternion.identity;
            magic.transform.localScale = Vector3.one;
            magic.name = resName;

            if (time > 0)
            {
                ResourceMgr.Instance.DespawnByPool(magic, poolType, time);
            }

            if (onLoaded != null)
            {
                onLoaded(magic);
            }

            if (onTrigger != null)
            {
                DelayTrigger trigger = magic.GetComponent<DelayTrigger>();
                if (trigger != null && trigger)
                {
                    trigger.StartRun();
                    if (trigger)
                    {
                        trigger.onTrigger = onTrigger;
                    }
                }
                else
                {
                    onTrigger(-1);
                    Main.LogError(string.Format("magic={0} trigger event is empty of in pakname={1}", pkgName, resName));
                    return;
                }
            }

            Utils.Instance.DelayCall(0f, delegate()
            {
                magic.SetActive(true);
            });
        }, poolType, true, false);
    }

    /// <summary>
    ///  播放往某个方向发射的魔法(设置解析自动销毁)
    /// </summary>
    /// <param name="pkgName"></param>
    /// <param name="magicName"></param>
    /// <param name="speed">速度</param>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="height">增高</param>
    /// <param name="cb"></param>
    public static void PlayMovingMagic(string pkgName, string magicName, float speed, Vector3 startPos, Vector3 endPos, float height = 0, VoidCallback cb = null, GamePoolType poolType = GamePoolType.Unreuseable)
    {
        ResourceMgr.Instance.SpawnByPool(pkgName, magicName, delegate(GameObject magic)
        {
            if (magic == null)
            {
                Main.LogError(string.Format("!!!!!!!!!!!!!!!!!!!!!!!!! magic[pkg:{0}, name:{1}] is null!", pkgName, magicName));
                if (cb != null)
                {
                    cb();
                }
                return;
            }

            Reset(magic);
            magic.SetActive(false);

            Vector3 dirVector = endPos - startPos;
            // The effect is turned to face its direction of travel, from startPos toward endPos.
            magic.transform.rotation = Quaternion.LookRotation(dirVector);

            NcAutoDestruct ac = magic.GetComponent<NcAutoDestruct>();
            // NcAutoDestruct is disabled, and the object is returned to the pool in completeFunc
            // once the tween ends.
            if (ac)
            {
                ac.enabled = false;
            }

            // The caller's cb runs first, then the object is despawned with zero delay. The pool
            // type is the one it was spawned with.
            Action<iTween, object> completeFunc = delegate(iTween it, object obj)
            {
                if (cb != null)
                {
                    cb();
                }
                ResourceMgr.Instance.DespawnByPool(magic, poolType, 0);
            };

            // A height of 0 means a straight, constant-speed linear move. Otherwise the path rises
            // through a raised midpoint.
            if (height == 0)
            {
                magic.transform.position = startPos;
                magic.SetActive(true);

                iTween.MoveTo(magic, iTween.Hash("position", endPos,
                                                    "speed", speed,
                                                    "easetype", iTween.EaseType.linear,
                                                    "oncomplete", completeFunc));
            }
            else
            {
                // The midpoint is lifted by height. For example, start (0,0,0), end (10,0,0) and
                // height 2 give a midpoint of (5,2,0), and iTween moves along a path through the
                // three points.
                Vector3 midPos = (startPos + endPos) / 2.0f;
                midPos.y += height;

                Vector3[] paths = new Vector3[3];
                paths[0] = startPos;
                paths[1] = midPos;
                paths[2] = endPos;

                magic.transform.position = startPos;
                magic.SetActive(true);

                // movetopath false stops iTween from first travelling to the path's start. The
                // object has already been placed at startPos.
                iTween.MoveTo(magic, iTween.Hash("path", paths,
                                                    "speed", speed,
                                                    "movetopath", false,
                                                    "easetype", iTween.EaseType.linear,
                                                    "oncomplete", completeFunc
                                                ));
            }

            Utils.Instance.DelayCall(0f, delegate()
            {
                magic.SetActive(true);
            });
        }, poolType, true, false);
    }

    /// <summary>
    /// 播放往某个方向发射的魔法，解析自动销毁
    /// </summary>
    /// <param name="pkgName"></param>
    /// <param name="magicName"></param>
    /// <param name="flyingTime">飞行时间，秒</param>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="cb"></param>
    public static void PlayMovingMagic(string pkgName, string magicName, float flyingTime, iTween.EaseType easeType, Vector3 startPos, Vector3 endPos, VoidCallback cb = null, Action<GameObject> onLoaded = null, GamePoolType poolType = GamePoolType.Unreuseable)
    {
        // Unlike the speed overload, this one neither calls Reset nor cycles activation. The
        // object is activated right away and passed to onLoaded before the move starts.
        ResourceMgr.Instance.SpawnByPool(pkgName, magicName, delegate(GameObject magic)
        {
            if (magic == null)
            {
                Main.LogError("Missing Magic. Pkg:{0}, Name:{1} is null!", pkgName, magicName);
                if (cb != null)
                {
                    cb();
                }
                return;
            }

            magic.SetActive(true);

            Vector3 dirVector = endPos - startPos;
            magic.transform.rotation = Quaternion.LookRotation(dirVector);

            if (onLoaded != null)
            {
                onLoaded(magic);
            }

            NcAutoDestruct ac = magic.GetComponent<NcAutoDestruct>();
            if (ac)
            {
                ac.enabled = false;
            }

            Action<iTween, object> completeFunc = delegate(iTween it, object obj)
            {
                if (cb != null)
                {
                    cb();
                }

                ResourceMgr.Instance.DespawnByPool(magic, poolType, 0);
            };

            // A two-point path is a straight line covered in flyingTime seconds, with the caller's
            // easeType shaping the speed along it.
            Vector3[] paths = new Vector3[2];
            paths[0] = startPos;
            paths[1] = endPos;

            magic.transform.position = startPos;

            iTween.MoveTo(magic, iTween.Hash("path", paths,
                                                "time", flyingTime,
                                                "movetopath", false,
                                                "easetype", easeType,
                                                "oncomplete", completeFunc
                                            ));
        }, poolType, true, false);
    }
}
