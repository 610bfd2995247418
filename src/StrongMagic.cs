/*
 * Moves target transforms onto an effect's control points and later puts them back. Attach saves
 * each target's parent, local position, rotation and scale in the static responInfos map, then
 * moves target i under ControlPoints[i]. Dettach restores those saved values and removes the
 * entry. OnDisable restores every attached target and then calls the callback given to Attach.
 * Because responInfos is static, saved state is shared by all instances and keyed by target.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrongMagic : Magic
{
    public struct Info
    {
        public Transform parent;
        public Vector3 pos;
        public Vector3 localEulerAngles;
        public Vector3 scale;
    }

    public const int kDefaultControlPoints = 9;
    /// <summary>
    /// The capacity is only a starting size; the map grows when more targets are saved.
    /// </summary>
    static readonly Dictionary<Transform, Info> responInfos = new Dictionary<Transform, Info>(kDefaultControlPoints);

    /// <summary>
    /// Index-aligned with the targets passed to Attach, so there must be at least as many control
    /// points as targets.
    /// </summary>
    public Transform[] ControlPoints = new Transform[kDefaultControlPoints];
    [Tooltip("光效伴随目标出现")]
	public bool MagicByTarget = true;
    System.Action onDisable;
    public int GetComboCount()
    {
        DelayTrigger triger = GetComponent<DelayTrigger>();
        if (triger != null && triger.triggers != null)
        {
            // Never less than 1; zero triggers give 1, and three triggers give 3.
            return Mathf.Max(triger.triggers.Length, 1);
        }
        return 1;
    }

    Transform[] respons;
	public void Attach(Transform[] targets, System.Action onDisable = null)
	{
        respons = targets;
        this.onDisable = onDisable;
        for (int i = 0, max = targets.Length; i < max; i++)
        {
            Transform target = targets[i];
            if (!target)
            {
                // Null or destroyed targets are skipped, leaving their control point's active
                // state untouched.
                continue;
            }
            // Restoring first means the saved values are the target's state from before any
            // earlier Attach, not a control point it still hangs under.
            Dettach (target);
			responInfos[target] = new Info
            {
                parent = target.parent,
                pos = target.localPosition,
                localEulerAngles = target.localEulerAngles,
                scale = target.localScale,
            };
            target.parent = ControlPoints[i];
            if (MagicByTarget)
            {
                ControlPoints[i].gameObject.SetActive(target != null);
            }
            else
            {
                ControlPoints[i].gameObject.SetActive(true);
            }
		}
	}

    void OnDisable()
    {
        Dettach();
        if (onDisable != null) 
        {
            onDisable();
        }
    }

    public void Dettach()
    {
        if (respons == null)
        {
            return;
        }
        // Only targets with a saved entry are restored; those already restored by another instance
        // or an earlier call are skipped.
        for (int i = 0; i < respons.Length; i++)
        {
            Transform target = respons[i];
            Dettach(target);
        }
    }

    public void Dettach(Transform child)
    {
        Info oldInfo;
        if (child && responInfos.TryGetValue(child, out oldInfo))
        {
            child.parent = oldInfo.parent;
            child.localPosition = oldInfo.pos;
            child.localEulerAngles = oldInfo.localEulerAngles;
            child.localScale = oldInfo.scale;
            responInfos.Remove(child);
        }
    }
}
