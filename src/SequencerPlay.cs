/*
 * Loads and plays uSequencer sequences from pooled packages or from system resources. GetSeq
 * spawns a pooled object, checks it for a USSequencer and loads the prefab's assets. It then
 * rebinds timelines whose paths start with "./" to children of the sequence before passing the
 * sequence to the callback. The PlaySeq overloads and PlaySysSeq can hold an input lock, parent
 * the sequence and bind a target to "@"-indexed timelines. Their PlaybackFinished handlers stop
 * the sequence, return it to its pool and call onFinish. A missing sequence or a caught exception
 * also ends in onFinish.
 */
using System;
using UnityEngine;

public class SequencerPlay {
    /// <summary>
    /// 获取Pkg中的Seq
    /// </summary>
    public static void GetSeq(string pkgName, string seqName, Action<USSequencer> onGet = null,GamePoolType poolType = GamePoolType.Temp) {
        // Loading is asynchronous. onGet receives null when the spawn yields nothing or the object
        // has no USSequencer, and in the second case the object is returned to the pool first.
        ResourceMgr.Instance.SpawnByPool(pkgName, seqName, delegate(GameObject go) {
            if(go == null) {
                Main.LogError("Get Seq[pkg:{0}, name:{1}] is null!", pkgName, seqName);
                if(onGet != null) {
                    onGet(null);
                }
                return;
            }

            USSequencer seq = go.GetComponent<USSequencer>();
            if(!seq) {
                ResourceMgr.Instance.DespawnByPool(go, poolType);
                if(onGet != null) {
                    onGet(null);
                }
                return;
            }
            // When onGet is null, the assets still load but the timelines are not rebound.
            Utils.Instance.LoadPrefabAsset(seq.gameObject, delegate {
                if(onGet != null) {
                    foreach(USTimelineContainer timeLine in seq.TimelineContainers) {
                        // A path such as "./Body/Head" splits on either slash kind; Substring(2)
                        // cuts it to "Body/Head", which is then found under the sequence root.
                        string[] pathArr = timeLine.affectedObjectPath.Split('/', '\\');
                        if(pathArr[0] == ".") {
                            string path = timeLine.affectedObjectPath.Substring(2);
                            Transform affected = seq.transform.FindChild(path);
                            timeLine.AffectedObject = affected;
                        }
                    }
                    onGet(seq);
                }
            });
        }, poolType);
    }

    /// <summary>
    /// 特效
    /// </summary>
    public static void PlaySeq(string pkgName, string seqName, GamePoolType poolType, Transform parent, VoidCallback onFinish = null,
    Action<USSequencer> onLoad = null, bool exceptUserInput = false, Action<string> onTrigger = null) {
        // Forwards with no target.
        PlaySeq(pkgName, seqName, null, poolType, parent, onFinish, onLoad, exceptUserInput, onTrigger);
    }

    /// <summary>
    /// 特效
    /// </summary>
    public static void PlaySeq(string pkgName, string seqName, Transform target, GamePoolType poolType,
        Transform parent = null, VoidCallback onFinish = null, Action<USSequencer> onLoad = null, bool exceptUserInput = false,
        Action<string> onTrigger = null) {
        // The PlaySeq lock is taken before the asynchronous load and released as soon as loading
        // returns. After that, a SeqLock added to the sequence keeps input blocked under its own
        // instance-ID key while the sequence object is enabled.
        if(exceptUserInput) {
            Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, true);
        }

        GetSeq(pkgName, seqName, delegate(USSequencer seq) {
            try {
                if(exceptUserInput) {
                    Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, false);
                }
                if(!seq) {
                    if(onFinish != null) {
                        onFinish();
                    }
                    return;
                }
                if(exceptUserInput && !seq.GetComponent<SeqLock>()) {
                    seq.gameObject.AddComponent<SeqLock>();
                }
                if(parent) {
                    seq.transform.parent = parent;
                    seq.transform.localPosition = Vector3.zero;
                    seq.transform.localRotation = Quaternion.identity;
                    seq.transform.localScale = Vector3.one;
                }
                if(target) {
                    SetSeqTarget(seq, new Transform[] { target });
                }

                if(onLoad != null) {
                    onLoad(seq);
                }

                // Assigned rather than added, so it replaces any handler already set on the
                // sequence.
                seq.PlaybackFinished = delegate() {
                    seq.Stop();
                    ResourceMgr.Instance.DespawnByPool(seq.gameObject, poolType);
                    if(onFinish != null) {
                        onFinish();
                    }
                };

                // Only the first USTriggerEvent found in the hierarchy receives onTrigger.
                USTriggerEvent trigger = seq.gameObject.GetComponentInChildren<USTriggerEvent>();
                if(trigger != null && onTrigger != null) {
                    trigger.onTrigger = onTrigger;
                }

                // A sequence that is still playing is stopped before Play is called again.
                if(seq.IsPlaying) {
                    seq.Stop();
                }
                seq.Play();
            } catch(Exception ex) {
                Debug.LogException(ex);
                if(onFinish != null) {
                    onFinish();
                }
            }
        }, poolType);
    }

    /// <summary>
    /// 传入给USSequence中AffectedObject为@开头的节点传入的
    /// </summary>
    private static void SetSeqTarget(USSequencer seq, Transform[] target) {
        // A timeline path like "@1" selects target[1], and an out-of-range index or non-numeric
        // text is skipped. If no timeline matched, the first timeline gets target[0]. The callers
        // here pass a one-element array, so only "@0" can match.
        if(target == null || seq == null || target.Length == 0)
            return;
        bool setted = false;
        foreach(USTimelineContainer tc in seq.TimelineContainers) {
            string path = tc.affectedObjectPath;
            path = path.Trim();
            if(path.StartsWith("@")) {
                path = path.Substring(1);
                int target_ = -1;
                if(int.TryParse(path, out target_) && target_ >= 0 && target_ < target.Length) {
                    tc.AffectedObject = target[target_];
                    setted = true;
                }
            }
        }

        if(!setted && seq.TimelineContainers.Length != 0) {
            seq.TimelineContainers[0].AffectedObject = target[0];
        }
    }

    /// <summary>
    /// 特效
    /// </summary>
    public static void PlaySysSeq(string seqName, Transform target = null, Transform parent = null,
        VoidCallback onFinish = null, Action<USSequencer> loaded = null, bool exceptUserInput = false) {
        try {
            if(exceptUserInput) {
                Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, true);
            }
            // System sequences are spawned synchronously from "Seq/<name>" in the Temp pool, so
            // the whole call runs inside one try block.
            USSequencer seq = ResourceMgr.Instance.SpawnSys<USSequencer>(string.Format("Seq/{0}", seqName), GamePoolType.Temp);
            // SetActive(true) is reached only when a parent is given.
            if(seq && parent) {
                seq.transform.parent = parent;
                seq.transform.localPosition = Vector3.zero;
                seq.transform.localRotation = Quaternion.identity;
                seq.transform.localScale = Vector3.one;
                seq.gameObject.SetActive(true);
            }
            // loaded runs before the null check, so it can receive null.
            if(loaded != null) {
                loaded(seq);
            }

            if(!seq) {
                if(exceptUserInput) {
                    Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, false);
                }
                if(onFinish != null) {
                    onFinish();
                }
                return;
            }

            if(seq.IsPlaying) {
                seq.Stop();
            }
            if(exceptUserInput && !seq.GetComponent<SeqLock>()) {
                seq.gameObject.AddComponent<SeqLock>();
            }
            if(target) {
                SetSeqTarget(seq, new Transform[] { target });
            }

            seq.PlaybackFinished = delegate() {
                // Unlike PlaySeq, here the PlaySeq lock is held for the whole playback and
                // released in this handler, in addition to any SeqLock.
                if(exceptUserInput) {
                    Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, false);
                }
                seq.Stop();
                ResourceMgr.Instance.DespawnByPool(seq.gameObject, GamePoolType.Temp);
                if(onFinish != null) {
                    onFinish();
                }
            };
            seq.Play();
        } catch(Exception ex) {
            Debug.LogException(ex);
            if(exceptUserInput) {
                Main.instance.MsgWaitingCollider(Main.LockKey.PlaySeq, false);
            }
            if(onFinish != null) {
                onFinish();
            }
        }
    }

    /// <summary>
    /// Plays an already loaded sequence without pooling; the finish handler only stops it before
    /// calling OnFinish.
    /// </summary>
    public static void PlaySeq(USSequencer seq, VoidCallback OnFinish = null) {
        if(!seq) {
            if(OnFinish != null) {
                OnFinish();
            }
            return;
        }
        if(seq.IsPlaying) {
            seq.Stop();
        }
        seq.PlaybackFinished = delegate() {
            seq.Stop();
            if(OnFinish != null)
                OnFinish();
        };
        seq.Play();
    }
}
