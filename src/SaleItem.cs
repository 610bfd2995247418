/*
 * UI cell for a sale entry, built on DragItem. OnInit locates its widgets under the Objs child and
 * registers the icon as a drag handle; after that, the mostly write-only properties push text and
 * sprite names into those widgets. Widgets fetched with Utils.GetChild are treated as optional,
 * and Mark and Disable keep their own flags alongside the visuals.
 */
using UnityEngine;

public class SaleItem : DragItem
{
	UISprite mark = null;
	bool markEnabled = false;
	UISprite icon = null;
	UISprite quality = null;
	UILabel name = null;
	Transform goldObj = null;
	UILabel gold = null;
	UILabel qualityNum = null;
	bool disable = false;
	UISprite profession = null;
	UILabel attack = null;
	UILabel command = null;
	UILabel count = null;
	UILabel level = null;

	/// <summary>
	/// Keeps markEnabled and the sprite in step; OnInit must have run first, since mark is null
	/// before that.
	/// </summary>
	public bool Mark
	{
		set
		{
			markEnabled = value;
			mark.enabled = markEnabled;
		}
		get
		{
			return markEnabled;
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

	public string Name
	{
		set
		{
			Utils.SetLabel(name, value);
		}
	}

	public bool GoldObj
	{
		set
		{
			goldObj.gameObject.SetActive(value);
		}
	}

	public string Gold
	{
		set
		{
			Utils.SetLabel(gold, value);
		}
	}

	public string QualityNum
	{
        set
        {
            // qualityNum comes from Utils.GetChild and is written only when it is present.
            if (qualityNum)
            {
                qualityNum.text = value;
            }
        }
	}

	public bool Disable
	{
		get
		{
			return disable;
		}
		set
		{
			// Acts only on a change. Disabling is refused while the mark is shown, which leaves
			// disable false; otherwise the button tint is set to the opposite of value.
			if (disable != value)
			{
				if (value && mark.enabled)
				{
					return;
				}
				Utils.SetButtonColor(gameObject, !value);
				disable = value;
			}
		}
	}

	public string Profession
	{
		set
		{
            if (profession)
            {
                profession.spriteName = value;
            }
		}
	}

	public string Attack
	{
		set
		{
			Utils.SetLabel(attack, value);
		}
	}

	public string Command
	{
		set
		{
			Utils.SetLabel(command, value);
		}
	}

	public string Count
	{
		set
		{
			Utils.SetLabel(count, value);
		}
	}

	public string Level
	{
		set
		{
			Utils.SetLabel(level, value);
		}
	}

	protected override void OnInit()
	{
		base.OnInit();

		Transform objsTransform = transform.Find("Objs");
		// Transform.Find returns null for a missing path, so the children looked up this way must
		// exist or the following GetComponent call throws.
		Transform iconTransform = objsTransform.Find("Icon");
		this.RegDraggableButton(iconTransform.gameObject);
		mark = objsTransform.Find("Check/Mark").GetComponent<UISprite>();
		// Hides the check mark and syncs markEnabled before the cell is used.
		Mark = false;
		icon = objsTransform.Find("Icon/BG").GetComponent<UISprite>();
		quality = objsTransform.Find("Icon/Quality").GetComponent<UISprite>();
		name = objsTransform.Find("Name").GetComponent<UILabel>();
		goldObj = objsTransform.FindChild("Gold");
		gold = objsTransform.Find("Gold/Num").GetComponent<UILabel>();
		qualityNum = Utils.GetChild<UILabel>(objsTransform, "Icon/QualityNum");

		// Looked up under Icon instead of Objs.
		profession = Utils.GetChild<UISprite>(iconTransform, "Class");
		attack = Utils.GetChild<UILabel>(objsTransform, "Attack");
		command = Utils.GetChild<UILabel>(objsTransform, "Command");
		count = Utils.GetChild<UILabel>(objsTransform, "Count");
		level = Utils.GetChild<UILabel>(objsTransform, "Level");
	}
}
