// Stand-in for HTMLEngine's NGUIHTML component: setting html lays the markup the game writes out
// as NGUI widgets under this object, one per run of text, link or image: <p> and <br> start lines,
// <font face size color> and <a href> set the look and the link of the text inside them, <img
// src='atlas/sprite'> adds a sprite; other tags are read and ignored. White space collapses as in
// HTML. This object's BoxCollider, if any, is fitted to the text, then OnChanged is raised. A click
// on a link calls onLinkClick with its href and sends HtEngine.LinkFunctionName (with the link's
// object) to this object and its parents.
using System;
using System.Collections.Generic;
using System.Text;
using HTMLEngine;
using HTMLEngine.Core;
using HTMLEngine.NGUI;
using UnityEngine;

public class NGUIHTML : MonoBehaviour
{
    public Action OnChanged;
    public Action<string> onLinkClick;

    [SerializeField] string mHtml = string.Empty;

    private readonly List<GameObject> parts = new List<GameObject>();

    private class Style
    {
        public string face;
        public int size;
        public HtColor color;
        public string href;
    }

    private class Run
    {
        public string text;
        public string image;
        public Style style;
    }

    public string html
    {
        get { return mHtml; }
        set
        {
            mHtml = value ?? string.Empty;
            Layout();
        }
    }

    internal void OnLinkClicked(NGUILinkText link)
    {
        if (onLinkClick != null)
        {
            onLinkClick(link.linkText);
        }
        if (!string.IsNullOrEmpty(HtEngine.LinkFunctionName))
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                t.gameObject.SendMessage(HtEngine.LinkFunctionName, link.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void Layout()
    {
        foreach (GameObject part in parts)
        {
            if (part != null)
            {
                DestroyImmediate(part);
            }
        }
        parts.Clear();

        List<List<Run>> lines = Parse(mHtml);
        NGUIDevice device = HtEngine.Device ?? new NGUIDevice();
        float y = 0f;
        float width = 0f;
        foreach (List<Run> line in lines)
        {
            int height = 0;
            foreach (Run run in line)
            {
                height = Math.Max(height, run.style.size);
            }
            float x = 0f;
            foreach (Run run in line)
            {
                Style s = run.style;
                UIFont font = HtEngine.GetExtFont != null ? HtEngine.GetExtFont(s.face) : null;
                Vector2 pos = new Vector2(x, -y);
                string name = "part" + parts.Count;
                Component made;
                float runWidth;
                if (run.image != null)
                {
                    made = device.AddImage(transform, name, run.image, s.size, pos);
                    runWidth = s.size;
                }
                else
                {
                    string text = run.text.Replace('\u00A0', ' ');
                    runWidth = device.MeasureText(text, s.size);
                    if (s.href != null)
                    {
                        made = device.AddLink(transform, name, text, s.href, s.color, s.size, font, pos, runWidth);
                    }
                    else
                    {
                        made = device.AddText(transform, name, text, s.color, s.size, font, pos);
                    }
                }
                parts.Add(made.gameObject);
                x += runWidth;
            }
            width = Math.Max(width, x);
            y += height;
        }

        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            box.size = new Vector3(width, y, box.size.z);
            box.center = new Vector3(width / 2f, -y / 2f, box.center.z);
        }
        if (OnChanged != null)
        {
            OnChanged();
        }
    }

    /// <summary>
    /// Splits the markup into lines of styled runs. Empty lines made by <p> are dropped, those
    /// made by <br> kept.
    /// </summary>
    private static List<List<Run>> Parse(string markup)
    {
        List<List<Run>> lines = new List<List<Run>>();
        List<Run> line = new List<Run>();
        bool lineFromBreak = false;
        Stack<Style> styles = new Stack<Style>();
        Style baseStyle = new Style();
        baseStyle.size = 16;
        baseStyle.color = new HtColor(255, 255, 255, 255);
        styles.Push(baseStyle);

        Reader reader = new Reader(markup);
        while (!reader.IsEnd)
        {
            reader.ReadNext();
            if (reader.TagName == null)
            {
                AddText(line, reader.Text, styles.Peek());
                continue;
            }
            string value;
            switch (reader.TagName)
            {
                case "p":
                case "br":
                    if (line.Count > 0 || (reader.TagName == "br" && lineFromBreak))
                    {
                        lines.Add(line);
                        line = new List<Run>();
                    }
                    lineFromBreak = reader.TagName == "br";
                    break;
                case "font":
                case "a":
                    if (reader.IsClosingTag)
                    {
                        if (styles.Count > 1)
                        {
                            styles.Pop();
                        }
                        break;
                    }
                    Style s = Copy(styles.Peek());
                    if (reader.Attributes.TryGetValue("face", out value))
                    {
                        s.face = value;
                    }
                    int size;
                    if (reader.Attributes.TryGetValue("size", out value) && int.TryParse(value, out size))
                    {
                        s.size = size;
                    }
                    if (reader.Attributes.TryGetValue("color", out value))
                    {
                        s.color = HtColor.Parse(value);
                    }
                    if (reader.TagName == "a")
                    {
                        s.href = reader.Attributes.TryGetValue("href", out value) ? value : string.Empty;
                    }
                    styles.Push(s);
                    break;
                case "img":
                    if (!reader.IsClosingTag && reader.Attributes.TryGetValue("src", out value))
                    {
                        Run image = new Run();
                        image.image = value;
                        image.style = styles.Peek();
                        line.Add(image);
                    }
                    break;
            }
        }
        if (line.Count > 0)
        {
            lines.Add(line);
        }
        return lines;
    }

    private static void AddText(List<Run> line, string text, Style style)
    {
        StringBuilder sb = new StringBuilder(text.Length);
        bool space = line.Count == 0 || EndsWithSpace(line[line.Count - 1]);
        foreach (char c in text)
        {
            if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
            {
                if (!space)
                {
                    sb.Append(' ');
                }
                space = true;
            }
            else
            {
                sb.Append(c);
                space = false;
            }
        }
        if (sb.Length == 0)
        {
            return;
        }
        Run previous = line.Count > 0 ? line[line.Count - 1] : null;
        if (previous != null && previous.image == null && previous.style == style)
        {
            previous.text += sb.ToString();
            return;
        }
        Run run = new Run();
        run.text = sb.ToString();
        run.style = style;
        line.Add(run);
    }

    private static bool EndsWithSpace(Run run)
    {
        return run.image == null && run.text.EndsWith(" ");
    }

    private static Style Copy(Style s)
    {
        Style copy = new Style();
        copy.face = s.face;
        copy.size = s.size;
        copy.color = s.color;
        copy.href = s.href;
        return copy;
    }
}
