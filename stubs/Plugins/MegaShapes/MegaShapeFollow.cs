// Stand-in for MegaShapes' MegaShapeFollow: moves its object along the target shapes' splines.
// In Distance mode Alpha advances by speed (units per second) over the spline length each frame;
// with rot set the object faces the way it moves.
using System.Collections.Generic;
using UnityEngine;

public enum MegaFollowMode
{
    Distance
}

public class MegaShapeFollow : MonoBehaviour
{
    public bool rot;
    public float Alpha;
    public MegaFollowMode mode;
    public float speed;

    private class Target
    {
        public MegaShape shape;
        public int curve;
        public float weight;
    }

    private readonly List<Target> targets = new List<Target>();

    public void AddTarget(MegaShape shape, int curve, float weight)
    {
        Target target = new Target();
        target.shape = shape;
        target.curve = curve;
        target.weight = weight;
        targets.Add(target);
    }

    void Update()
    {
        if (targets.Count == 0)
        {
            return;
        }
        float length = 0f;
        float weights = 0f;
        foreach (Target target in targets)
        {
            if (target.shape != null)
            {
                length += target.shape.splines[target.curve].length * target.weight;
                weights += target.weight;
            }
        }
        if (weights <= 0f)
        {
            return;
        }
        length /= weights;
        if (mode == MegaFollowMode.Distance && length > 0f)
        {
            Alpha = Mathf.Clamp01(Alpha + speed * Time.deltaTime / length);
        }

        Vector3 position = Vector3.zero;
        foreach (Target target in targets)
        {
            if (target.shape != null)
            {
                Vector3 local = target.shape.InterpCurve3D(target.curve, Alpha, true);
                position += target.shape.transform.TransformPoint(local) * (target.weight / weights);
            }
        }
        Vector3 moved = position - transform.position;
        transform.position = position;
        if (rot && moved != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(moved);
        }
    }
}
