/*
 * Wraps one icon cell of a window list. OnInit caches child widgets found by path, and write-only
 * properties push text, sprites and visibility into them. Icon and Quality are required children
 * that are looked up with FindChild and dereferenced directly, so a prefab lacking them fails in
 * OnInit. Every other child is optional, and its setter does nothing when the child is absent.
 * Sprite setters use the parent's DAtlas, so OnInit must have run and Parent must be set.
 */
using UnityEngine;
using Logic;

public class GoodsIconItem : WinItem
{
	private UISprite icon;
	private UISprite quality;
	private UILabel  name;
	private UILabel  num;
	private UILabel  des;

	private UILabel  info;
	private UISprite piece;
	private UISprite mark;

	private UILabel  btnLName;
	private GameObject btnL;

	private UILabel  btnRName;
	private GameObject btnR;

	private UISprite	done;
	private UISprite	unDone;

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

		info 		= Utils.GetChild<UILabel>(this.transform,  "Info");
		piece 	= Utils.GetChild<UISprite>(this.transform, "Piece");
		if(piece)
		{
			// The piece sprite starts hidden, and only a non-empty Piece value shows it.
			piece.enabled = false;
		}
		mark		= Utils.GetChild<UISprite>(this.transform, "Mark");

		btnLName = Utils.GetChild<UILabel>(this.transform, "BtnL/Name");
		btnL 		= Utils.GetChildObj(this.transform, "BtnL");
		btnRName = Utils.GetChild<UILabel>(this.transform, "BtnR/Name");
		btnR		= Utils.GetChildObj(this.transform, "BtnR");

		done		= Utils.GetChild<UISprite>(this.transform, "State/Done");
		unDone	= Utils.GetChild<UISprite>(this.transform, "State/UnDone");
	}
	
	public UISprite GetIcon{get{return this.icon;}}
	public string Icon
	{
		// A null or empty value hides the icon instead of loading a sprite. Quality and Piece
		// follow the same rule.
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

	public string Info
	{
		set
		{
			if(info)
			{
				info.text = value;
			}
		}
	}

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

	public bool Done
	{
		set
		{
			if(done)
			{
				done.enabled = value;
			}
		}
	}
	public bool UnDone
	{
		set
		{
			if(unDone)
			{
				unDone.enabled = value;
			}
		}
	}
}
