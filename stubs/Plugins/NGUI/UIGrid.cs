// Stands in for NGUI (the UI plug-in): UIGrid, which lays its children out in cells, with the game's additions
// (a comparison for sorting, GoToItem to scroll a list to an item).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;
    /// <summary>Order of the children when <see cref="sorted"/> is set (by name when null).</summary>
    public Comparison<Transform> comparison;

    void Start()
    {
        Reposition();
    }

    static int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name, StringComparison.Ordinal);
    }

    List<Transform> Children()
    {
        List<Transform> list = new List<Transform>();
        Transform myTrans = transform;
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            // hidden children take no cell
            if (t != null && t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            Comparison<Transform> cmp = comparison ?? SortByName;
            // a stable insertion sort, so equal children keep their order
            for (int i = 1; i < list.Count; ++i)
            {
                Transform t = list[i];
                int j = i - 1;
                while (j >= 0 && cmp(list[j], t) > 0)
                {
                    list[j + 1] = list[j];
                    --j;
                }
                list[j + 1] = t;
            }
        }
        return list;
    }

    /// <summary>Places the children in cells: along x for Horizontal (down a row every maxPerLine), along -y for Vertical.</summary>
    public void Reposition()
    {
        int x = 0;
        int y = 0;
        foreach (Transform t in Children())
        {
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    /// <summary>Scrolls the panel that clips the grid so that item <paramref name="index"/> (1-based) of
    /// <paramref name="count"/> items comes to the start of the view; lines hold maxPerLine items.</summary>
    public void GoToItem(Arrangement arr, int index, int count)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(transform.parent != null ? transform.parent.gameObject : gameObject);
        if (panel == null || count <= 0)
        {
            return;
        }
        int perLine = maxPerLine > 0 ? maxPerLine : 1;
        int line = (Mathf.Clamp(index, 1, count) - 1) / perLine;
        if (arr == Arrangement.Vertical)
        {
            // the first line sits at the top of the clip rectangle; moving the panel up by whole lines shows later ones
            float target = line * cellHeight;
            float current = panel.transform.localPosition.y - startPosition.y;
            panel.MoveRelative(new Vector3(0f, target - current, 0f));
        }
        else
        {
            float target = -line * cellWidth;
            float current = panel.transform.localPosition.x - startPosition.x;
            panel.MoveRelative(new Vector3(target - current, 0f, 0f));
        }
    }

    Vector3 startPosition
    {
        get
        {
            if (!mHasStart)
            {
                UIPanel panel = NGUITools.FindInParents<UIPanel>(transform.parent != null ? transform.parent.gameObject : gameObject);
                mStart = panel != null ? panel.transform.localPosition : Vector3.zero;
                mHasStart = true;
            }
            return mStart;
        }
    }

    bool mHasStart;
    Vector3 mStart;
}
