// Stand-in for MegaShapes' MegaShape and MegaSpline: a shape holds splines, each a line through
// its knots (in the shape's local space), and InterpCurve3D gives the point at a share of a
// spline. The curve between knots is taken as straight.
using System.Collections.Generic;
using UnityEngine;

public class MegaShape : MonoBehaviour
{
    public List<MegaSpline> splines = new List<MegaSpline>();
    public bool normalizedInterp = true;

    /// <summary>
    /// The local point at share alpha (0 to 1) of spline curve: of its length when type is
    /// true, of its knot count otherwise.
    /// </summary>
    public Vector3 InterpCurve3D(int curve, float alpha, bool type)
    {
        return splines[curve].Interpolate(Mathf.Clamp01(alpha), type);
    }
}

[System.Serializable]
public class MegaSpline
{
    public List<Vector3> knots = new List<Vector3>();

    public float length
    {
        get
        {
            float total = 0f;
            for (int i = 1; i < knots.Count; i++)
            {
                total += Vector3.Distance(knots[i - 1], knots[i]);
            }
            return total;
        }
    }

    internal Vector3 Interpolate(float alpha, bool byLength)
    {
        if (knots.Count == 0)
        {
            return Vector3.zero;
        }
        if (knots.Count == 1)
        {
            return knots[0];
        }
        if (!byLength)
        {
            float pos = alpha * (knots.Count - 1);
            int seg = Mathf.Min((int)pos, knots.Count - 2);
            return Vector3.Lerp(knots[seg], knots[seg + 1], pos - seg);
        }
        float left = alpha * length;
        for (int i = 1; i < knots.Count; i++)
        {
            float segment = Vector3.Distance(knots[i - 1], knots[i]);
            if (left <= segment || i == knots.Count - 1)
            {
                return segment > 0 ? Vector3.Lerp(knots[i - 1], knots[i], left / segment) : knots[i];
            }
            left -= segment;
        }
        return knots[knots.Count - 1];
    }
}
