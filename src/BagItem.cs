/*
 * Bag list entry built on DragItem: OnInit finds its labels and sprites under the Objs child and
 * registers the icon and button as draggable. The write-only properties then push goods values
 * into those widgets, so setters used before OnInit have nothing to write to.
 */
using UnityEngine;

public class BagItem : DragItem
{
    public string Name
    {
        set
        {
            name.text = value;
        }
    }
    public string Icon
    {
        set
        {
            icon.spriteName = value;
        }
    }
    public string Quality
    {
        set
        {
            quality.spriteName = value;
        }
    }
    public string BtnName
    {
        set
        {
            btnName.text = value;
        }
    }
    public bool Button
    {
        set
        {
            Utils.SetButtonEanble(button, value);
        }
    }
    public UnityEngine.GameObject GetButton()
    {
        return button;
    }
    public string Count
    {
        set
        {
            count.text = value;
        }
    }
    public string Desc
    {
        set 
        {
            Utils.SetLabel(desc, value);
        }
    }
    public string Level
    {
        set
        {
            Utils.SetLabel(level, value);
        }
    }
    private UILabel name;
    private UISprite icon;
    private UISprite quality;
    private UILabel btnName;
    private GameObject button;
    private UILabel count;
    private UILabel desc;
    private UILabel level;
    protected override void OnInit()
    {
        base.OnInit();
        // Unity's Find returns null for a missing child, so Objs, Icon, Icon/BG, Icon/Quality,
        // Btn, Btn/Lbl, Name and Count must exist or a NullReferenceException follows.
        var arrow = transform.Find("Objs");
        var ObjsIcon = arrow.Find("Icon").gameObject;
        RegDraggableButton(ObjsIcon);
        icon = arrow.Find("Icon/BG").GetComponent<UISprite>();
        quality = arrow.Find("Icon/Quality").GetComponent<UISprite>();
        button = arrow.Find("Btn").gameObject;
        RegDraggableButton(button);
        btnName = button.transform.Find("Lbl").GetComponent<UILabel>();
        name = arrow.Find("Name").GetComponent<UILabel>();
        count = arrow.Find("Count").GetComponent<UILabel>();
        // Desc and Level go through Utils helpers, as do their setters.
        desc = Utils.GetChild<UILabel>(arrow, "Desc");
        level = Utils.GetChild<UILabel>(arrow, "Level");
    }
}
