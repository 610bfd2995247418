/*
 * Represents a draggable hero entry in a list. OnInit finds its labels, sprites and battle button
 * under the "Objs" child by fixed paths, and the write-only properties then set text or sprite
 * names on those widgets directly. Both the Icon child and the BtnBattle button are registered
 * through RegDraggableButton from the DragItem base.
 */
using UnityEngine;

public class HeroChangeItem : DragItem
{
    private UILabel name;
    private UISprite icon;
    private UISprite quality;
    private UISprite profession;
    private UILabel qualityNum;
    private UILabel level;
    private UILabel command;
    private GameObject button;
    private UISprite btnBg;
    private UILabel btnName;
    /// <summary>
    /// Every setter writes straight to a widget resolved in OnInit, so setting any of them before
    /// OnInit has run throws a NullReferenceException.
    /// </summary>
    public string Name
    {
        set { name.text = value; }
    }

    public string Icon
    {
        set { icon.spriteName = value; }
    }
    public string Quality
    {
        set { quality.spriteName = value; }
    }
    public string Profession
    {
        set { profession.spriteName = value; }
    }
    public string QualityNum
    {
        set { qualityNum.text = value; }
    }
    public string Level
    {
        set { level.text = value; }
    }

    public string Command
    {
        set { command.text = value; }
    }

    /// <summary>
    /// The only readable member; it returns the BtnBattle object found in OnInit, so callers can
    /// reach the button itself.
    /// </summary>
    public GameObject Button
    {
        get
        {
            return button;
        }
    }
    public string BtnBg
    {
        set
        {
            btnBg.spriteName = value;
        }
    }
    public string BtnName
    {
        set
        {
            btnName.text = value;
        }
    }
    protected override void OnInit()
    {
        base.OnInit();
        // All lookups go through Objs; if it or any named child is missing, the following Find or
        // GetComponent call throws and the remaining fields stay null.
        Transform objsTrans = transform.Find("Objs");
        Transform iconTrans = objsTrans.Find("Icon");
        RegDraggableButton(iconTrans.gameObject);
        name = objsTrans.Find("Name").GetComponent<UILabel>();
        icon = objsTrans.Find("Icon/BG").GetComponent<UISprite>();
        quality = objsTrans.Find("Icon/Quality").GetComponent<UISprite>();
        profession = objsTrans.Find("Icon/Class").GetComponent<UISprite>();
        qualityNum = objsTrans.Find("Icon/QualityNum").GetComponent<UILabel>();
        level = objsTrans.Find("Level").GetComponent<UILabel>();
        command = objsTrans.Find("Command").GetComponent<UILabel>();
        button = objsTrans.FindChild("BtnBattle").gameObject;
        btnBg = objsTrans.FindChild("BtnBattle/Bg").GetComponent<UISprite>();
        btnName = objsTrans.FindChild("BtnBattle/Label").GetComponent<UILabel>();
        RegDraggableButton(button);
    }
}
