/*
 * A row widget for a ranking list whose setter-only properties write text and colour to labels
 * under the "Objs" child. Num and Name are looked up directly and are expected to exist. Power,
 * Congress, Level and Stage may be missing, and their setters skip them then. OnInit must run
 * before any setter is used, since it assigns the labels.
 */
using UnityEngine;

public class TopItem : WinItem
{
    #region 控件
    UILabel num;
    UILabel name;
    UILabel power;
    UILabel congress;
    UILabel level;
    UILabel stage;

    public string Num
    {
        set { num.text = value; }
    }
    public string Name
    {
        set { name.text = value; }
    }
    public string Power
    {
        set
        {
            // Unity's bool conversion is false for a missing or destroyed label, so rows without
            // this column ignore the value.
            if (power)
            {
                power.text = value;
            }
        }
    }
    public string Congress
    {
        set
        {
            if (congress)
            {
                congress.text = value;
            }
        }
    }
    public string Level
    {
        set
        {
            if (level)
            {
                level.text = value;
            }
        }
    }
    public string Stage
    {
        set
        {
            if (stage)
            {
                stage.text = value;
            }
        }
    }
    public Color ShowColor
    {
        set
        {
            // Num and Name are always coloured; the optional labels are coloured only where
            // present.
            num.color = value;
            name.color = value;
            if (power)
            {
                power.color = value;
            }
            if (congress)
            {
                congress.color = value;
            }
            if (level)
            {
                level.color = value;
            }
            if (stage)
            {
                stage.color = value;
            }
        }
    }

    #endregion
    protected override void OnInit()
    {
        base.OnInit();

        Transform trans = transform.FindChild("Objs");
        num = trans.FindChild("Num").GetComponent<UILabel>();
        name = trans.FindChild("Name").GetComponent<UILabel>();
        // Optional columns go through Utils.GetChild, which the setters allow to leave the field
        // empty.
        power = Utils.GetChild<UILabel>(trans, "Power");
        congress = Utils.GetChild<UILabel>(trans, "Congress");
        level = Utils.GetChild<UILabel>(trans, "Level");
        stage = Utils.GetChild<UILabel>(trans, "Stage");
    }
}
