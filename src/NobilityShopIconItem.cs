/*
 * Wraps one shop icon cell. OnInit caches child widgets by path, and the properties write text,
 * sprites and visibility into them. Icon and Quality are required children that are dereferenced
 * without checks. The others are optional, and their setters skip a missing widget. This cell
 * carries two piece sprites as public fields and returns its icon through a method.
 */
using UnityEngine;
using Sellelio.Common;
using Logic;

public class NobilityShopIconItem : WinItem
{
	private UISprite icon;
	private UISprite quality;
	private UILabel  name;
	private UILabel  num;
	private UILabel  des;
	[HideInInspector]
	public UISprite piece;
	[HideInInspector]
	public UISprite piece2;
	private UISprite mark;

	private UILabel  btnLName;
	private GameObject btnL;

	private UILabel  btnRName;
	private GameObject btnR;

	/// <summary>
	/// Unique ID of the shown item. It stays -1 until a caller assigns it.
	/// </summary>
	[HideInInspector]
	public long onlyID = -1;
	
	/// <inheritdoc/>
	protected override void OnInit()
	{
		base.OnInit();
		
		icon 	= this.transform.FindChild("Icon").GetComponent<UISprite>();
		quality	= this.transform.FindChild("Quality").GetComponent<UISprite>();
		name		= Utils.GetChild<UILabel>(this.transform, "Name");
		num		= Utils.GetChild<UILabel>(this.transform, "Num");
		des		= Utils.GetChild<UILabel>(this.transform, "Des");

		// Neither piece sprite is hidden here, so each keeps the prefab's visibility until its
		// setter runs.
		piece		= Utils.GetChild<UISprite>(this.transform, "Piece");
		piece2	= Utils.GetChild<UISprite>(this.transform, "Piece2");
		mark		= Utils.GetChild<UISprite>(this.transform, "Mark");

		btnLName = Utils.GetChild<UILabel>(this.transform, "BtnL/Name");
		btnL 		= Utils.GetChildObj(this.transform, "BtnL");
		btnRName = Utils.GetChild<UILabel>(this.transform, "BtnR/Name");
		btnR		= Utils.GetChildObj(this.transform, "BtnR");
	}

	public string Icon
	{
		set
		{
			if(string.IsNullOrEmpty(value))
			{
				icon.enabled = false;
			}
			else
			{
				icon.enabled = true;
				this.Parent.DAtlas.SetSprite(icon, value);
			}
		}
	}
	
	public string Quality
	{
		set
		{
			if(string.IsNullOrEmpty(value))
			{
				quality.enabled = false;
			}
			else
			{
				quality.enabled = true;
				this.Parent.DAtlas.SetSprite(quality, value);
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
	
	public string Num
	{
		set
		{
			if(num)
			{
				num.text = value;
			}
		}
	}
	
	public string Des
	{
		set
		{
			if(des)
			{
				des.text = value;
			}
		}
	}
	
	/// <summary>
	/// A null or empty value hides the sprite. Any other value enables it and loads that sprite
	/// name from the parent's DAtlas, so Parent must be set. Piece2 follows the same rule.
	/// </summary>
	public string Piece
	{
		set
		{
			if(!piece)
			{
				return;
			}
			
			if(string.IsNullOrEmpty(value))
			{
				piece.enabled = false;
			}
			else
			{
				piece.enabled = true;
				this.Parent.DAtlas.SetSprite(piece, value);
			}
		}
	}

	public string Piece2
	{
		set
		{
			if(!piece2)
			{
				return;
			}
			
			if(string.IsNullOrEmpty(value))
			{
				piece2.enabled = false;
			}
			else
			{
				piece2.enabled = true;
				this.Parent.DAtlas.SetSprite(piece2, value);
			}
		}
	}

	public bool Mark
	{
		set
		{
			if(mark)
			{
				mark.enabled = value;
			}
		}
	}
	
	public string BtnLName
	{
		set
		{
			if(btnLName)
			{
				btnLName.text = value;
			}
		}
	}
	public GameObject BtnL
	{
		get{return btnL;}
	}
	
	public string BtnRName
	{
		set
		{
			if(btnRName)
			{
				btnRName.text = value;
			}
		}
	}
	public GameObject BtnR
	{
		get{return btnR;}
	}

	public UISprite GetIcon()
	{
		return icon;
	}
}
