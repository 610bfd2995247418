/*
 * Moves a group of transforms along a MegaShape spline, stepping between distances stored in
 * pathNodes. fPos holds the current distance. While moving, FixedUpdate advances it by speed,
 * places every visible target along the curve spaced by gap, and calls OnReachStep once fPos
 * passes the node for Step. Hidden targets are hidden during movement and realigned and shown on
 * arrival. OnStep reports the step, with true when NextStep runs past the last node. The class
 * also runs in edit mode and draws a gizmo sphere at each node.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 兼容编辑器执行Update
/// </summary>
[ExecuteInEditMode]
public class FightPath : MonoBehaviour
{
    /// <summary>
    /// Each entry is a distance along the spline, not a position.
    /// </summary>
    [SerializeField]
    public float[] pathNodes = new float[0];

    /// <summary>
    /// 当前步数
    /// </summary>
    public int Step { get; protected set; }

    /// <summary>
    /// 战斗是否结束
    /// </summary>
    public bool Finished { get { return Step >= pathNodes.Length; } }

    /// <summary>
    /// 获取节点位置
    /// </summary>
    public Vector3 GetNodePos(int index) 
    {
        // An index past the end returns InvalidPos; a negative index is not checked.
        if (index >= pathNodes.Length)
        {
            return Utils.InvalidPos;
        }
        return GetPosDist(pathNodes[index]) + offset;
    }

    public MegaShape shape;

    public void SetTargets(Component[] allTargets)
    {
        if (allTargets.Length < 0)
        {
            return;
        }
        
        hideTargets.Clear();
        targets.Clear();

        int i = 0;
        // Visible and hidden targets share one counter by array position, so the spacing along the
        // path keeps a slot for each hidden target.
        foreach (Transform target in allTargets)
        {
            if(!target.gameObject.activeSelf)
            {
                this.hideTargets.Add(new _Target() { target = target, index = i });
            }
            else
            {
                this.targets.Add(new _Target() { target = target, index = i });
            }
            ++i;
        }
    }

    public void SetTargets(Component[] targets, Component[] hideTargets)
    {
        if (targets == null)
        {
            return;
        }

        this.hideTargets.Clear();
        this.targets.Clear();

        // In this overload, hidden targets are indexed after all visible ones.
        int i = 0;
        foreach (Component target in targets)
        {
            this.targets.Add(new _Target() { target = target.transform, index = i });
            ++i;
        }

        if (hideTargets != null)
        {
            foreach (Component target in hideTargets)
            {
                this.hideTargets.Add(new _Target() { target = target.transform, index = i });
                ++i;
            }
        }
    }

    /// <summary>
    /// 获取样条的位置
    /// </summary>
    public Vector3 GetPosDist(float dist)
    {
        Vector3 position = Vector3.zero;
        if (shape)
        {
            // The distance is normalised by the first spline's length. For example, a length of 60
            // and a dist of 15 give 0.25. Without a shape, the result is Vector3.zero.
            position = shape.transform.TransformPoint(shape.InterpCurve3D(0, dist / shape.splines[0].length, shape.normalizedInterp));
        }

        return position;
    }

    /// <summary>
    /// 直接跳转到
    /// </summary>
    public void JumpTo(int step)
    {
        if (targets.Count == 0)
        {
            return;
        }

        // Moves to the node instantly and aligns both lists without invoking OnStep. It requires
        // at least one visible target.
        this.fPos = pathNodes[step];
        this.moving = false;
        AlignTargets(targets);
        AlignTargets(hideTargets);
        this.Step = step;
    }

    public int PathLength { get { return pathNodes.Length; } }
    struct _Target
    {
        public Transform target;
        public int index;
    }

    /// <summary>
    /// 走下一步
    /// </summary>
    public void NextStep()
    {
        // 如果目标是存
        if (targets.Count == 0)
        {
            return;
        }

        // Going past the last node clamps Step to the last index and signals the end through
        // OnStep with true. Otherwise movement toward the new node starts and hidden targets are
        // hidden.
        if (++Step >= pathNodes.Length)
        {
            Step = pathNodes.Length - 1;
            moving = false;
            Main.LogError("moving = false 22222");
            if (this.OnStep != null)
            {
                this.OnStep.Invoke(Step, true);
            }
        }
        else
        {
            moving = true;
            hideTargets.ForEach((tar) =>
            {
                tar.target.gameObject.SetActive(false);
            });
        }
        // Re-enabling the component ensures FixedUpdate runs again.
        enabled = true;
    }

    /// <summary>
    /// 走到指定步数
    /// </summary>
    public void GoTo(int step, float time = -1)
    {
        if (step < 0 || step >= pathNodes.Length || step == Step)
        {
            return;
        }

        // The sign of speed sets the direction of travel.
        speed = step > Step ? System.Math.Abs(speed) : -System.Math.Abs(speed);
        moving = true;
        if(time != -1)
        {
            // A given time moves the start back so arrival takes about that long. For example,
            // node 30, time 2 and speed 0.1 give fPos 29.8; with speed -0.1 they give 30.2.
            fPos = pathNodes[step] - time * speed;
        }
        Step = step;
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        moving = false;
        // Stopping also drops the OnStep listener.
        OnStep = null;
    }

    /// <summary>
    /// 到达节点
    /// </summary>
    protected virtual void OnReachStep()
    {
        // Hidden targets are aligned to the current fPos before being shown, so they appear in
        // formation.
        moving = false;
        // 补齐坐标
        AlignTargets(this.hideTargets);

        hideTargets.ForEach((tar) =>
        {
            tar.target.gameObject.SetActive(true);
        });

        Main.Log("Reach Step : {0}", Step);

        if (this.OnStep != null)
        {
            OnStep.Invoke(Step, false);
        }
    }

	protected virtual void Awake()
    {
        // An unassigned shape is looked up among the children.
        if (!shape)
        {
            shape = GetComponentInChildren<MegaShape>();
        }
        if (!shape)
        {
            Main.LogError("path Shape is null!");
        }
        Step = 0;
    }

    private void FixedUpdate()
    {
        if (!moving)
        {
            return;
        }

        fPos += speed * Time.deltaTime;

        AlignTargets(targets);

        // Arrival is checked against the direction of travel, and fPos is not snapped back to the
        // node. A speed of zero is treated as backward travel.
        if (speed <= 0 && fPos <= pathNodes[Step])
        {
            OnReachStep();
        }
        else if (speed > 0 && fPos >= pathNodes[Step])
        {
            OnReachStep();
        }
    }

    private void AlignTargets(List<_Target> targets)
    {
        if (targets.Count > 1)
        {
            foreach (_Target target in targets)
            {
                // With several targets, each is offset by gap times its index, minus 7.5. For
                // example, with gap 3, index 0 sits at fPos - 7.5 and index 5 at fPos + 7.5. A
                // single target sits exactly at fPos.
                float fPosDist = fPos + gap * target.index - 7.5f;
                AlignTarget(target.target, fPosDist);
            }
        }
        else if (targets.Count == 1)
        {
            AlignTarget(targets[0].target, fPos);
        }
    }

    private void AlignTarget(Transform target, float distance)
    {
        try
        {
            Vector3 pos1 = GetPosDist(distance);
            target.position = pos1 + offset;
            // The heading is taken toward a point 0.3 times speed further along the spline,
            // flattened to the horizontal, then rotated by the rotate Euler offset. A negative
            // speed therefore faces back along the path.
            Vector3 pos2 = GetPosDist(distance + speed * 0.3f) + this.offset;
            Vector3 dvec = pos2 - target.position;
            dvec.y = 0;
            Quaternion prot = Quaternion.LookRotation(dvec);
            Quaternion rotate = Quaternion.Euler(this.rotate);
            target.rotation = prot * rotate;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void OnDrawGizmos()
    {
        if (enabled == false)
        {
            return;
        }

        for (int i = 0; i < pathNodes.Length; ++i)
        {
            Gizmos.DrawSphere(GetPosDist(pathNodes[i]), NodeSize);
        }
    }

    public System.Action<int, bool> OnStep;

    protected bool moving = false;

    private float fPos = 0;

    private List<_Target> targets = new List<_Target>();

    private List<_Target> hideTargets = new List<_Target>();

    /// <summary>
    /// The spacing between targets is fixed at 3 distance units.
    /// </summary>
    private float gap = 3;

    public float speed = 0.1f;

    public Vector3 rotate = Vector3.zero;

    public Vector3 offset = Vector3.zero;

    public float NodeSize = 1;
}
