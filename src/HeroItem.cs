/*
 * Drives one draggable hero entry with a name, portrait, quality frame and number, profession
 * badge, lock overlay, a right-hand button and several optional text fields. OnInit runs the base
 * DragItem setup, registers only the Icon child with RegDraggableButton, and caches the widgets
 * under Objs. Name, Icon and Quality are looked up with direct Find chains and written without
 * checks, so those three children are required. Profession, BtnRName, QualityNum and LockObj skip
 * a null widget. The remaining text fields go through Utils.SetLabel. ButtonR returns the BtnR
 * object so the owner can work with it directly.
 */
using UnityEngine;

/// <summary>
/// 炼妖壶itemUI
/// </summary>
public class HeroItem : DragItem
{
    private UILabel  name          = null;
    private UISprite icon          = null;
    private UISprite quality       = null;
    private UISprite profession    = null;
    private GameObject btnR        = null;
    private UILabel   btnRlabel    = null;
    private UILabel   qualityNum   = null;
    private GameObject lockObj     = null;
    private UILabel   tip          = null;
    private UILabel   info         = null;
    private UILabel   level        = null;
    private UILabel   command      = null;
    private UILabel   progress     = null;
    private UILabel   num = null;

	public string Name                   { set {		name.text = value; }  }
	public string Icon                   { set {		icon.spriteName = value; }  }
	public string Quality                { set {		quality.spriteName = value; }  }
    /// <summary>
    /// The setters from here on skip a null widget, unlike Name, Icon and Quality above.
    /// </summary>
    public string Profession             { set { if (null != profession) { profession.spriteName = value; } } }
    public GameObject ButtonR            { get{ return btnR; } }
    public string BtnRName               { set { if(null!=btnRlabel){ btnRlabel.text = value; } } }
    public string QualityNum             { set { if (null != qualityNum) { qualityNum.text = value; } } }
    /// <summary>
    /// Switches the Icon/Lock GameObject on or off instead of toggling a component flag.
    /// </summary>
    public bool   LockObj                { set { if (null != lockObj) { lockObj.SetActive(value); } } }
    public string Tip                    { set { Utils.SetLabel(tip          , value); } }
    public string Info                   { set { Utils.SetLabel(info         , value); } }
    public string Level                  { set { Utils.SetLabel(level        , value); } }
    public string Command                { set { Utils.SetLabel(command      , value); } }
    public string Progress               { set { Utils.SetLabel(progress     , value); } }
	public string Num                    { set { Utils.SetLabel(num, value); } }

    protected override void OnInit()
    {
        base.OnInit();

        // All paths are relative to Objs. Name, Icon/BG and Icon/Quality are reached through
        // Transform.Find chains, so OnInit throws if any of them is absent.
        Transform trans = transform.Find("Objs");
        GameObject iconObj = trans.Find("Icon").gameObject;
        // Only the icon is registered as draggable here; the BtnR button is not.
        RegDraggableButton(iconObj);

        name          = trans.Find("Name").GetComponent<UILabel>();
        icon          = trans.Find("Icon/BG").GetComponent<UISprite>();
        quality       = trans.Find("Icon/Quality").GetComponent<UISprite>();
        profession    = Utils.GetChild<UISprite>(trans, "Icon/Class");
        btnR          = Utils.GetChildObj(trans, "BtnR");
        btnRlabel     = Utils.GetChild<UILabel>(trans, "BtnR/Label");
        qualityNum    = Utils.GetChild<UILabel>(trans, "Icon/QualityNum");
        lockObj       = Utils.GetChildObj(trans, "Icon/Lock");
        tip           = Utils.GetChild<UILabel>(trans, "Tip");
        info          = Utils.GetChild<UILabel>(trans, "Info");
        command       = Utils.GetChild<UILabel>(trans, "Command");
        level         = Utils.GetChild<UILabel>(trans, "Level");
        progress      = Utils.GetChild<UILabel>(trans, "Progress");
		num 		  = Utils.GetChild<UILabel>(trans, "Num");
    }
}
