/*
 * Drives one draggable hero row in the depot list. OnInit first runs the base DragItem setup and
 * then looks up the widgets under the Objs child. It registers both the Icon and Btn children with
 * RegDraggableButton and caches the labels and sprites. The write-only properties then fill those
 * cached widgets, while Button and BtnBg hand the Btn object and its BG sprite back to the owner.
 * Every setter dereferences a cached field, so values can only be assigned after OnInit has run.
 */
using UnityEngine;

/// <summary>
/// 炼妖壶itemUI
/// </summary>
public class HeroDepotItem : DragItem
{
	private UILabel  name          = null;
	private UISprite icon          = null;
	private UILabel  qualityNum    = null;
	private UISprite quality       = null;
	private UISprite profession    = null;
	private GameObject button      = null;
    private UILabel   label       = null;
    private UISprite  bg = null;
    private UILabel   level       = null;
    private UILabel   command     = null;
    private UILabel num = null;

    public string Name              { set {    name.text = value; } }
    public string Icon              { set {    icon.spriteName = value; } }
    public string QualityNum { set { qualityNum.text = value; } }
    public string Quality           { set { quality.spriteName = value; } }
    public string Profession         { set { profession.spriteName = value; } }
    public GameObject Button      { get{ return button; } }
    public string BtnName           { set {    label.text = value; } }
    public UISprite BtnBg         { get{ return bg; } }
    /// <summary>
    /// Level, Command and Num pass their widgets to Utils.SetLabel instead of writing text directly
    /// as the setters above do.
    /// </summary>
    public string Level             { set {    Utils.SetLabel(level,value); } }
    public string Command           { set {  Utils.SetLabel(command, value); } }
	public string Num               { set {  Utils.SetLabel(num, value); } }

	protected override void OnInit()
    {
        base.OnInit();

        // Every path below is relative to Objs. Transform.Find returns null for a missing path, so
        // the direct Find(...).GetComponent chains need Name, Icon/BG, Icon/QualityNum,
        // Icon/Quality, Icon/Class, Btn/BG and Btn/Lbl to exist, or OnInit throws.
        Transform trans = transform.Find("Objs");
        Transform iconTran = trans.Find("Icon");
        Transform btn      = trans.Find("Btn");
        // RegDraggableButton receives the GameObjects themselves, so both the icon and the whole
        // button object are registered, not just their sprites.
        RegDraggableButton(iconTran.gameObject);
        RegDraggableButton(btn.gameObject);

        name        = trans.Find("Name").GetComponent<UILabel>();
        icon        = trans.Find("Icon/BG").GetComponent<UISprite>();
        qualityNum  = trans.Find("Icon/QualityNum").GetComponent<UILabel>();
        quality     = trans.Find("Icon/Quality").GetComponent<UISprite>();
        profession  = trans.Find("Icon/Class").GetComponent<UISprite>();
        // The Btn object is stored as-is so the owner can reach it through the Button property.
        button	    = btn.gameObject;
        bg          = btn.Find("BG").GetComponent<UISprite>();
        label       = btn.Find("Lbl").GetComponent<UILabel>();
        command     = Utils.GetChild<UILabel>(trans, "Command");
        level       = Utils.GetChild<UILabel>(trans, "Level");
		num 		= Utils.GetChild<UILabel>(trans, "Num");
    }
}
