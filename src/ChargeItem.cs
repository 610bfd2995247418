/*
 * Displays one list entry built from an icon, a badge, a name, a description, a price, a diamond
 * count and a bonus amount. OnInit looks up the child widgets once under "Objs", and write-only
 * properties then push values straight into them, so the setters work only after OnInit has run.
 */
using UnityEngine;
using AssetPipeline;
using Talritec.UI;
/// <summary>
/// Win charge.
/// </summary>
public class ChargeItem : WinItem
{
	private UISprite bg;
	private UISprite icon;
	private UISprite mark;
	private UILabel name;
	private UILabel desc;
	private UILabel price;
	private UILabel diamond;
	private UILabel present;
	private UILabel add;
	private GameObject btn;

    
	public UISprite BG { get { return bg; } }
	public string Icon
	{
		set
		{
			icon.spriteName = value;
		}
	}
	/// <summary>
	/// Null or empty hides the badge sprite entirely, so only a real sprite name shows a badge.
	/// </summary>
	public string Mark { set { mark.enabled = !string.IsNullOrEmpty(value); mark.spriteName = value; } }
	public string Name { set { name.text = value; } }
	public string Desc { set { desc.text = value; } }
	public string Price { set { price.text = value; } }
	public string Diamond { set { diamond.text = value; } }
	/// <summary>
	/// Toggles the label's parent object, so 0 or a negative value hides the whole group (including
	/// the Add label), while 50 shows it with "50".
	/// </summary>
	public int Present { set { present.transform.parent.gameObject.SetActive(value > 0); present.text = value.ToString(); } }
	public string Add { set { add.text = value; } }
	public GameObject Btn { get { return btn; } }

	protected override void OnInit()
	{
		base.OnInit();
		// A missing child path makes FindChild return null, and the chained GetComponent call then
		// throws.
		Transform objs = transform.FindChild("Objs");
		bg = objs.FindChild("BG").GetComponent<UISprite>();
		btn = objs.FindChild("Btn").gameObject;
		icon = objs.FindChild("Icon").GetComponent<UISprite>();
		mark = objs.FindChild("Mark").GetComponent<UISprite>();
		name = objs.FindChild("Name").GetComponent<UILabel>();
		desc = objs.FindChild("Desc").GetComponent<UILabel>();
		price = objs.FindChild("Price/Price").GetComponent<UILabel>();
		diamond = objs.FindChild("Diamond/Diamond").GetComponent<UILabel>();
		present = objs.FindChild("Present/Present").GetComponent<UILabel>();
		add = objs.FindChild("Present/Add").GetComponent<UILabel>();
	}
}
