// Stands in for NGUI (the UI plug-in): the widgets (UIWidget, UILabel, UISprite, UITexture, UISpriteAnimation),
// fonts and atlases. Widgets keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected Material mMat;
    [SerializeField] protected Texture mTex;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public virtual Texture mainTexture
    {
        get { return mMat != null ? mMat.mainTexture : mTex; }
        set { mTex = value; }
    }

    /// <summary>Size of the widget's content before the transform's scale (1,1 when it has none).</summary>
    public virtual Vector2 relativeSize
    {
        get { return Vector2.one; }
    }
}

public class UILabel : UIWidget
{
    /// <summary>Where a text id set through <see cref="textID"/> is read from (the game sets it to its text table).</summary>
    static public Func<int, string> textSource;

    [SerializeField] UIFont mFont;
    [SerializeField] string mText = "";
    [SerializeField] int mTextID;

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>Id of the text in the game's text table; setting it shows that text.</summary>
    public int textID
    {
        get { return mTextID; }
        set
        {
            mTextID = value;
            if (textSource != null)
            {
                text = textSource(value);
            }
        }
    }

    /// <summary>Width and height of the text in characters: longest line (without [RRGGBB] colour codes) and line count.</summary>
    public override Vector2 relativeSize
    {
        get
        {
            string[] lines = StripColors(mText).Split('\n');
            int width = 0;
            foreach (string line in lines)
            {
                width = Math.Max(width, line.Length);
            }
            return new Vector2(width, lines.Length);
        }
    }

    public void ProcessText()
    {
    }

    static string StripColors(string s)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < s.Length; ++i)
        {
            if (s[i] == '[')
            {
                int end = s.IndexOf(']', i);
                if (end == i + 7 || end == i + 2)
                {
                    i = end;
                    continue;
                }
            }
            sb.Append(s[i]);
        }
        return sb.ToString();
    }
}

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;
    [SerializeField] Material mGrayMat;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>The grey material drawn instead of the atlas material while set (null: normal).</summary>
    public Material GrayMat
    {
        get { return mGrayMat; }
        set { mGrayMat = value; }
    }

    public override Material material
    {
        get
        {
            if (mGrayMat != null) return mGrayMat;
            if (mMat != null) return mMat;
            return mAtlas != null ? mAtlas.spriteMaterial : null;
        }
        set { mMat = value; }
    }
}

public class UITexture : UIWidget
{
}

public class UISpriteAnimation : MonoBehaviour
{
    int mIndex = 0;

    /// <summary>Restarts the animation at its first frame.</summary>
    public void Reset()
    {
        mIndex = 0;
    }
}

public class UIFont : MonoBehaviour
{
    [SerializeField] int mSize = 16;
    [SerializeField] int mSpacingY = 0;

    public int size
    {
        get { return mSize; }
        set { mSize = value; }
    }

    public int verticalSpacing
    {
        get { return mSpacingY; }
        set { mSpacingY = value; }
    }
}

public class UIAtlas : MonoBehaviour
{
    [Serializable]
    public class Sprite
    {
        public string name = "";
    }

    [SerializeField] Material material;
    [SerializeField] List<Sprite> sprites = new List<Sprite>();

    public Material spriteMaterial
    {
        get { return material; }
        set { material = value; }
    }

    public Texture texture
    {
        get { return material != null ? material.mainTexture : null; }
    }

    public Sprite GetSprite(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            foreach (Sprite s in sprites)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
        }
        return null;
    }
}
