/*
 * Plays one prompt at a time. It instantiates the prefab at "Prefab/<seqName>", parents it under
 * the target, sets its label and plays its USSequencer. A shared canPlay flag is cleared once
 * playback starts and set again when the sequence finishes. At that point the caller's callback
 * runs and the instance is destroyed. The two Show overloads differ only in whether the label gets
 * a text ID or literal text.
 */
using UnityEngine;
using System;

public class Tip : MonoSingleton<Tip>
{
    /// <summary>
    /// Both overloads share this flag, so a prompt from either one blocks the other.
    /// </summary>
    private bool canPlay = true;

    protected override void Init()
    {
        base.Init();
    }


    /// <summary>
    /// 显示一个提示信息
    /// </summary>
    /// <param name="seqName">Seq名称，等同于prefab，这个名称对应资源目录中Prefab目录下的名称</param>
    /// <param name="target">成为父节点的Transform</param>
    /// <param name="textID">激活Label的ID</param>
    public void Show(string seqName, Transform target, int textID, float duration = -1, VoidCallback cb = null)
    {
        try
        {
            // Calls made while a prompt plays are dropped, not queued.
            if (!canPlay)
            {
                return;
            }
            //检查资源
            string prefab = string.Format("Prefab/{0}", seqName);
            GameObject asset = ResourceMgr.Instance.GetSysResource<GameObject>(prefab);
            if (asset == null)
            {
                Main.LogError(string.Format("can't find the resouce:{0}", prefab));
                return;
            }
            //实例化
            GameObject obj = (GameObject)Instantiate(asset);
            obj.name = seqName;
            //测试Seq
            USSequencer seq = obj.GetComponent<USSequencer>();
            if (seq == null)
            {
                Main.LogError(string.Format("the gameObject:{0} have not a Seq!", obj.name));
                return;
            }
            //设置父节点
            Transform trans = obj.transform;
            // The local transform is reset so the prompt sits at the target's origin with its own
            // unit scale and no rotation.
            trans.parent = target;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            // 播放指定文字
            UILabel label = trans.GetComponentInChildren<UILabel>();
            if (label == null)
            {
                Main.LogError(string.Format("the gameObject:{0} have not a Label!", obj.name));
            }
            label.textID = textID;

            // The default of -1 keeps the sequencer's own duration.
            if (duration != -1)
            {
                seq.Duration = duration;
            }
            // The callback runs before the object is destroyed and before other prompts are
            // allowed again.
            seq.PlaybackFinished = () =>
            {
                if (cb != null) cb();
                Destroy(obj);
                canPlay = true;
            };
            seq.Play();
            // The flag is cleared only after Play returns; if an earlier step throws, canPlay
            // keeps its previous value.
            canPlay = false;
        }
        catch (Exception ex)
        {
            // Exceptions are logged and swallowed, so the caller gets no error back.
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// 显示一个提示信息
    /// </summary>
    /// <param name="seqName">Seq名称，等同于prefab，这个名称对应资源目录中Prefab目录下的名称</param>
    /// <param name="target">成为父节点的Transform</param>
    /// <param name="contents">Label显示的文字</param>
    public void Show(string seqName, Transform target, string contents, float duration = -1, VoidCallback cb = null)
    {
        try
        {
            if (!canPlay)
            {
                return;
            }
            //检查资源
            string prefab = string.Format("Prefab/{0}", seqName);
            GameObject asset = ResourceMgr.Instance.GetSysResource<GameObject>(prefab);
            if (asset == null)
            {
                Main.LogError(string.Format("can't find the resouce:{0}", prefab));
                return;
            }
            //实例化
            GameObject obj = (GameObject)Instantiate(asset);
            obj.name = seqName;
            //测试Seq
            USSequencer seq = obj.GetComponent<USSequencer>();
            if (seq == null)
            {
                Main.LogError(string.Format("the gameObject:{0} have not a Seq!", obj.name));
                return;
            }
            //设置父节点
            Transform trans = obj.transform;
            trans.parent = target;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            // 播放指定文字
            UILabel label = trans.GetComponentInChildren<UILabel>();
            if (label == null)
            {
                Main.LogError(string.Format("the gameObject:{0} have not a Label!", obj.name));
            }
            // This overload sets literal text instead of a text ID; every other step matches the
            // ID overload.
            label.text = contents;

            if (duration != -1)
            {
                seq.Duration = duration;
            }
            seq.PlaybackFinished = () =>
            {
                if (cb != null) cb();
                Destroy(obj);
                canPlay = true;
            };
            seq.Play();
            canPlay = false;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
}
