/*
 * Shows a hero icon cell: the portrait sprite, quality frame and number, profession badge, add and
 * select marks, level and unlock-level text, piece marker, name, profession text and a state
 * object. OnInit caches these widgets from under the Objs child and then clears the selection, so
 * a fresh cell starts unselected. After that the owner only writes through the setters; apart from
 * iconSprite, nothing is read back. Some setters null-check their widget and others write
 * unguarded, so only the guarded ones tolerate a missing lookup result. The Enable* setters and
 * Selected, EnableAdd and Piece flip a sprite component's enabled flag, while EnableIcon and State
 * switch whole GameObjects on or off.
 */
using UnityEngine;

/// <summary>
/// 英雄图标
/// </summary>
public class HeroIconItem : WinItem
{
    private UISprite  icon        = null;
    private UILabel   qualityNum  = null;
    private UISprite  quality     = null;
    private UISprite  profession  = null;
    private UISprite  add         = null;
    private UISprite  select      = null;
    private UILabel   openLev     = null;
    private UILabel   level       = null;
    private UISprite  piece       = null;
    private UILabel   heroName    = null;
    private UILabel   heroProfessionDesc = null;
    private GameObject state      = null;

    /// <summary>
    /// The attribute hides ID from the inspector, but it stays a public field for the owner to set
    /// and read. Nothing in this class reads it.
    /// </summary>
    [HideInInspector]
    //一种英雄一个数据结构.
    public long ID;

    /// <summary>
    /// Exposes the BG sprite component itself, for callers that need more than setting its sprite
    /// name.
    /// </summary>
    public UISprite iconSprite
    {
        get { return icon; }
    }

    public string Icon
    {
        set { icon.spriteName = value; }
    }
    /// <summary>
    /// Unlike the Enable* setters below, this deactivates the whole BG GameObject rather than only
    /// disabling the sprite component.
    /// </summary>
    public bool EnableIcon
    {
        set { icon.gameObject.SetActive(value); }
    }
    public string QualityNum
    {
        set { qualityNum.text = value; }
    }
    /// <summary>
    /// From here on, the sprite and label setters skip a null widget. Icon, QualityNum, HeroName,
    /// HeroProfessionDesc and State write without a check.
    /// </summary>
    public string Quality
    {
        set
        {
            if (null != quality)
            {
                quality.spriteName = value;
            }
        }
    }
    public bool EnableQuality
    {
        set
        {
            if (null != quality)
            {
                quality.enabled = value;
            }
        }
    }
    public string Profession
    {
        set
        {
            if (null != profession)
            {
                profession.spriteName = value;
            }
        }
    }
    public bool EnableProfession
    {
        set
        {
            if (null != profession)
            {
                profession.enabled = value;
            }
        }
    }
    public bool EnableAdd
    {
        set
        {
            if (null != add)
            {
                add.enabled = value;
            }
        }
    }
    public bool Selected
    {
        set
        {
            if (null != select)
            {
                select.enabled = value;
            }
        }
    }
    public string OpenLev
    {
        set
        {
            if (null != openLev)
            {
                openLev.text = value;
            }
        }
    }
    public string Level
    {
        set
        {
            if (null != level)
            {
                level.text = value;
            }
        }
    }
    public bool Piece
    {
        set
        {
            if (null != piece)
            {
                piece.enabled = value;
            }
        }
    }

    public string HeroName
    {
        set
        {
            heroName.text = value;
        }
    }

    public string HeroProfessionDesc
    {
        set
        {
            heroProfessionDesc.text = value;
        }
    }

    /// <summary>
    /// Toggles the active state of the State child object, not a component flag.
    /// </summary>
    public bool State
    {
        set
        {
            state.SetActive(value);
        }
    }

	protected override void OnInit ()
	{
		base.OnInit ();
		var trans = transform.Find("Objs");
		// BG is found with FindChild and GetComponent chained directly, so a missing Objs/BG
		// throws NullReferenceException during init.
		icon = trans.FindChild("BG").GetComponent<UISprite> ();
		qualityNum = Utils.GetChild<UILabel> (trans, "QualityNum");
		quality = Utils.GetChild<UISprite> (trans, "Quality");
        profession = Utils.GetChild<UISprite>(trans, "Class");
        add = Utils.GetChild<UISprite>(trans, "Add");
        select = Utils.GetChild<UISprite>(trans, "Select");
        level = Utils.GetChild<UILabel>(trans, "Level");
        openLev = Utils.GetChild<UILabel>(trans, "OpenLev");
        piece = Utils.GetChild<UISprite>(trans, "Piece");
        // This child is looked up under the lowercase name heroName.
        heroName = Utils.GetChild<UILabel>(trans, "heroName");
        heroProfessionDesc = Utils.GetChild<UILabel>(trans, "ProfessionDes");
        state = Utils.GetChildObj(trans, "State");
        // This goes through the Selected setter, which disables the Select sprite if one was
        // found.
        Selected = false;
	}

}
