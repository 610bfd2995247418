/*
 * Wraps a list cell with the icon at its root and quality, piece, name and count under an Objs
 * child. Every child is required, and no setter checks for null. ShowOthers toggles the whole Objs
 * group at once.
 */
using UnityEngine;
using Logic;

public class GoodsItem : WinItem
{
	private UISprite icon;
	private UISprite quality;
	private UILabel  name;
	private UILabel  count;
	private UISprite piece;
	private Transform objs;

	/// <inheritdoc/>
	protected override void OnInit()
	{
		base.OnInit();
		
		icon = this.transform.FindChild("Icon").GetComponent<UISprite>();

		objs = this.transform.FindChild("Objs");

		quality = objs.FindChild("Quality").GetComponent<UISprite>();
		piece = objs.FindChild("Piece").GetComponent<UISprite>();
		name = objs.FindChild("Name").GetComponent<UILabel>();
		count  = objs.FindChild("Count").GetComponent<UILabel>();
	}
	
	public string Icon
	{
		set
		{
			this.Parent.DAtlas.SetSprite(icon, value);
		}
	}
	public string Quality
	{
		set
		{
			// Sets the sprite name directly instead of going through the parent atlas as Icon and
			// Piece do.
			quality.spriteName = value;
		}
	}
	public string Name
	{
		set
		{
			name.text = value;
		}
	}
	public string Count
	{
		set
		{
			count.text = value;
		}
	}
	public string Piece
	{
		set
		{
			this.Parent.DAtlas.SetSprite(piece, value);
		}
	}
	public bool ShowPiece
	{
		set
		{
			piece.enabled = value;
		}
	}
	public bool ShowOthers
	{
		set
		{
			objs.gameObject.SetActive(value);
		}
	}
}
