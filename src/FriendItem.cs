/*
 * Binds one friend-list row to its NGUI widgets and exposes write-only properties that push values
 * into them. OnInit must run first. It locates every widget under the "Objs" child, and it
 * registers the root, the icon and each button it finds with RegDraggableButton. Icon, Name and
 * the three icon sprites are looked up with Transform.Find and used directly, so those children
 * must exist. The other widgets come from Utils.GetChild or Utils.GetChildObj, and several setters
 * skip null widgets, so a prefab may leave those out. Callers fill a row by setting properties,
 * and they get the button GameObjects from the Get methods to attach their own click handling.
 */
using UnityEngine;

public class FriendItem : DragItem
{
	#region widgets
	private UISprite			icon;		// 头像
	private UISprite			quality;	// 品质
	private UISprite			profession;	// 职业
	private UILabel			name;		// 名字
    
	private UILabel			leagueID;		// 联盟ID
	private UILabel			loginTime;		// 最後登录时间

	private UISprite          vitality;   // 是否精力旺盛
    private UISprite          nobility;   // 贵族Icon
	private UILabel			desc;		// 描述
	private UILabel			level;		// 等级
	private UILabel			qualitylevel;	// 品阶
	private UILabel			relation;		// 关系
	private UILabel			friendShip;	// 友情

	private UILabel favour;		// 好感度
	
	private GameObject		buttonL;	// 按钮 左
	private UILabel			lblBtnL;	// 按钮文字
	private GameObject		buttonR;	// 按钮 右
	private UILabel			lblBtnR;	// 按钮文字
	private GameObject btnLook;	// 查看 按钮
	private GameObject btnDel;	// 删除 按钮

	private UISprite leagueIcon;	// 联盟图标
	#endregion

	#region interface
	public string Icon
	{
		// An empty or null name hides the sprite instead of clearing it. A non-empty name
		// re-enables it, so one item can switch between showing and hiding an icon.
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				icon.enabled = false;
			}
			else
			{
				icon.enabled = true;
				icon.spriteName = value;
			}
		}
	}
		
	public string Quality
	{
		set 
		{ 
			if (string.IsNullOrEmpty(value))
			{
				quality.enabled = false;
			}
			else
			{
				quality.enabled = true;
				quality.spriteName = value;
			}
		}
	}
	
	public string Profession
	{
		set 
		{ 
			if (string.IsNullOrEmpty(value))
			{
				profession.enabled = false;
			}
			else
			{
				profession.enabled = true;
				profession.spriteName = value;
			}
		}
	}

	public string Name
	{
		// There is no null check here. This relies on OnInit having found the required "Name"
		// child.
		set { name.text = value; }
	}

	public string LeagueID
	{
		set { Utils.SetLabel(leagueID, value); }
	}
	public string LoginTime
	{
		set { Utils.SetLabel(loginTime, value); }
	}

	public bool Vitality
	{
		// The widget is optional. Unity's bool conversion is false for a missing or destroyed
		// component, so the assignment is skipped.
		set { if (vitality) {vitality.enabled = value;} }
	}

    public string Nobility
    {
        set
        {
            // Two checks apply: the sprite may be absent from the prefab, and an empty value hides
            // it, as Icon does.
            if (nobility)
            {
                if (string.IsNullOrEmpty(value))
                {
                    nobility.enabled = false;
                }
                else
                {
                    nobility.enabled = true;
                    nobility.spriteName = value;
                }
            }
        }
    }

	public string Desc
	{
		set { Utils.SetLabel(desc, value); }
	}
	public void SetDesc(string text, Color color)
	{
		// Unlike Desc, this sets the colour as well as the text, and it does nothing if the label
		// was not found.
		if ( desc )
		{
			desc.text = text;
			desc.color = color;
		}
	}
	public string Level
	{
		set { Utils.SetLabel(level, value); }
	}
	public string Qualitylevel
	{
		set { Utils.SetLabel(qualitylevel, value); }
	}
	public string Relation
	{
		set { Utils.SetLabel(relation, value); }
	}
	public string FriendShip
	{
		set { Utils.SetLabel(friendShip, value); }
	}
	public string Favour
	{
		set { Utils.SetLabel(favour, value); }
	}
	public string ButtonL
	{
		set 
		{
			if ( lblBtnL )
			{
				lblBtnL.text = value;
			}
		}
	}
	/// <summary>
	/// This can return null when the prefab has no "BtnL" child, so callers should check before
	/// adding handlers.
	/// </summary>
	public GameObject GetButtonL()
	{
		return buttonL;
	}
	public string ButtonR
	{
		set 
		{
			if ( lblBtnR )
			{
				lblBtnR.text = value;
			}
		}
	}
	public GameObject GetButtonR()
	{
		return buttonR;
	}
	public GameObject GetBtnLook()
	{
		return btnLook;
	}
	public GameObject GetBtnDel()
	{
		return btnDel;
	}
	public string LeagueIcon
	{
		set
		{
			// Only the sprite name changes. The sprite is never enabled or disabled here, so an
			// empty value still leaves it enabled.
			if (leagueIcon == null)
			{
				return;
			}
			leagueIcon.spriteName = value;
		}
	}
	#endregion
	
	#region override
	override protected void OnInit() {
		base.OnInit();

		RegDraggableButton(gameObject);

		// Every later lookup is relative to "Objs". If that child is missing, the next Find
		// throws.
		Transform kTrans = transform.Find("Objs");

		GameObject goIcon = kTrans.Find("Icon").gameObject;
		RegDraggableButton(goIcon);

		// These four paths are dereferenced immediately, so a missing child throws here during
		// initialisation.
		icon		= kTrans.Find("Icon/BG").GetComponent<UISprite>();
		profession = kTrans.Find("Icon/Class").GetComponent<UISprite>();
		quality		= kTrans.Find("Icon/Quality").GetComponent<UISprite>();
		name		= kTrans.Find("Name").GetComponent<UILabel>();

		leagueID 	= Utils.GetChild<UILabel>(kTrans, "ID");
		loginTime 	= Utils.GetChild<UILabel>(kTrans, "LoginTime");

		vitality	= Utils.GetChild<UISprite>(kTrans, "Vitality");
        nobility    = Utils.GetChild<UISprite>(kTrans, "nobilityIcon");
		desc		= Utils.GetChild<UILabel>(kTrans, "Desc");
		
		level		= Utils.GetChild<UILabel>(kTrans, "Level");		
		qualitylevel = Utils.GetChild<UILabel>(kTrans, "QLevel");
		favour		= Utils.GetChild<UILabel>(kTrans, "Favour");
		
		relation	= Utils.GetChild<UILabel>(kTrans, "Relation");
		friendShip	= Utils.GetChild<UILabel>(kTrans, "FriendShip");
		
		leagueIcon = Utils.GetChild<UISprite>(kTrans, "LeagueIcon");
		
		buttonL = Utils.GetChildObj(kTrans, "BtnL");
		// Each button is optional. Its label is taken from the first UILabel beneath it, and it is
		// registered as draggable only when it exists.
		if ( buttonL )
		{
			lblBtnL = buttonL.GetComponentInChildren<UILabel>();
			RegDraggableButton(buttonL);
		}
		
		buttonR = Utils.GetChildObj(kTrans, "BtnR");
		if ( buttonR )
		{
			lblBtnR = buttonR.GetComponentInChildren<UILabel>();
			RegDraggableButton(buttonR);
		}
		
		btnLook = Utils.GetChildObj(kTrans, "BtnLook");
		if ( btnLook )
		{
			RegDraggableButton(btnLook);
		}

		btnDel = Utils.GetChildObj(kTrans, "BtnDel");
		if ( btnDel )
		{
			RegDraggableButton(btnDel);
		}
	}
	#endregion
}
