/*
 * Defines a menu button widget whose child label and sprites are located by fixed child paths in
 * OnInit and then filled through write-only properties. The fields are assigned only in OnInit, so
 * the setters rely on it having run first.
 */
using UnityEngine;

public class ActBtn : WinItem
{
    private UILabel name;
    private UISprite bg;
    private UISprite icon;
    private GameObject mark;
    private UILabel num;

    public ActBtn()
        : base()
    {

    }

    public string Name
    {
        set
        {
            name.text = value;
        }
    }

    public UISprite Bg
    {
        get { return bg; }
    }

    public string Icon
    {
        set
        {
            icon.spriteName = value;
        }
    }

    public string Num
    {
        // A non-empty value shows the Mark object and writes the text (for example "3"); null or
        // empty hides Mark and leaves the old Num text untouched.
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                mark.SetActive(true);
                num.text = value;
            }
            else
            {
                mark.SetActive(false);
            }
        }
    }

    protected override void OnInit()
    {
        base.OnInit();

        // The paths are relative to this object, so "Icon/Name" is the Name child under the Icon
        // child, while Mark and Mark/Num sit directly under the root.
        name = transform.FindChild("Icon/Name").GetComponent<UILabel>();
        bg = transform.FindChild("Icon/BG").GetComponent<UISprite>();
        icon = transform.FindChild("Icon/Icon").GetComponent<UISprite>();
        mark = transform.FindChild("Mark").gameObject;
        num = transform.FindChild("Mark/Num").GetComponent<UILabel>();
    }
}
