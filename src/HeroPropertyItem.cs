/*
 * Draws one icon slot for the hero property panel: an icon, a background, an optional name, a
 * quality frame and a relation mark. Each sprite setter disables its sprite for a null or empty
 * value; otherwise it enables the sprite and assigns it from Parent.DAtlas. Parent must therefore
 * be set through Open before a non-empty sprite value is assigned. BG, Name, Quality and Relation
 * skip a missing widget, but Icon does not. isDress and equipOnlyID carry per-slot state that the
 * owning panel writes on refresh and reads back on click.
 */
using UnityEngine;

public class HeroPropertyItem : WinItem
{
    private UISprite icon = null;
    private UISprite bg = null;
    private UILabel name = null;
    private UISprite quality = null;
    private UISprite relation = null;

    /// <summary>
    /// isDress marks a slot that holds an equip; equipOnlyID is that equip's id, or 0 for an empty
    /// slot.
    /// </summary>
    [HideInInspector]
    public bool isDress = false;
    [HideInInspector]
    public long equipOnlyID = 0;

    public string Icon
    {
        set
        {
            if(string.IsNullOrEmpty(value))
            {
                icon.enabled = false;
                return;
            }
            icon.enabled = true;
            Parent.DAtlas.SetSprite(icon, value);
        }
    }

    public string BG
    {
        set
        {
            // Unity's object truth test treats a null or destroyed component as false, so a slot
            // without a BG child ignores this setter.
            if (bg)
            {
                if(string.IsNullOrEmpty(value))
                {
                    bg.enabled = false;
                    return;
                }
                bg.enabled = true;
                Parent.DAtlas.SetSprite(bg, value);
            }
        }
    }

    public string Name
    {
        set
        {
            if(name)
            {
                name.text = value;
            }
        }
    }

    public string Quality
    {
        set
        {
            if (quality)
            {
                if (string.IsNullOrEmpty(value))
                {
                    quality.enabled = false;
                    return;
                }
                quality.enabled = true;
                Parent.DAtlas.SetSprite(quality, value);
            }
        }
    }

    public string Relation
    {
        set
        {
            if (relation)
            {
                if (string.IsNullOrEmpty(value))
                {
                    relation.enabled = false;
                    return;
                }
                relation.enabled = true;
                Parent.DAtlas.SetSprite(relation, value);
            }
        }
    }

    protected override void OnInit()
    {
        base.OnInit();

        var trans = transform.Find("Objs");
        // Objs/Icon is required: FindChild returns null for a missing child and the chained
        // GetComponent would then throw.
        icon = trans.FindChild("Icon").GetComponent<UISprite>();
        bg = Utils.GetChild<UISprite>(trans, "BG");
        name = Utils.GetChild<UILabel>(trans, "Name");
        quality = Utils.GetChild<UISprite>(trans, "Quality");
        relation = Utils.GetChild<UISprite>(trans, "Relation");
    }
}
