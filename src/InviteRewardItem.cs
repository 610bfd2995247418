/*
 * Shows one invite-reward row: its description, reward icon, a progress label, and either a claim
 * button or a status sprite. Setting ConfigData redraws the row at once. So OnInit must already
 * have found the widgets, and Parent must be set, because the icons go through Parent.DAtlas.
 * UIInvite meets this by calling Init and Open(this) before assigning ConfigData. A click on the
 * claim button asks InviteDataManager for the reward, and the row swaps to its claimed look only
 * when the server reports success.
 */
using UnityEngine;

public class InviteRewardItem : WinItem {
	
	private UISprite 		icon;//类型头图标
	private UISprite 		quality;//类型头图标 背景图，品阶图
	private GameObject	btnReward = null;//领取按钮
	private UILabel		contextLabel;//邀请文字描述
	private UILabel		progressLabel;//进度描述
	private UISprite		sprite_Done = null;
	
	private InviteConfigData configData;
	
	public UISprite GetIcon { get { return icon; } } 

	public string Icon
	{
		set
		{
			if (string.IsNullOrEmpty (value))
			{
				icon.enabled = false;
			}
			else
			{
				icon.enabled = true;
				// The sprite is set through the parent window's atlas helper rather than directly,
				// so Parent must be set first.
				Parent.DAtlas.SetSprite(icon,value);
			}
		}
	}
	
	public string Quality
	{
		set
		{
			if (string.IsNullOrEmpty (value))
			{
				quality.enabled = false;
			}
			else
			{
				quality.enabled = true;
				Parent.DAtlas.SetSprite(quality, value);
			}
		}
	}

	public InviteConfigData ConfigData
	{
		get
		{
			return configData;
		}
		set
		{
			configData = value;
			// Any assignment triggers a full redraw, including assigning the same row again.
			ShowData();
		}
	}

	#region interface override
	override protected void OnInit() {
		base.OnInit();
		icon 		= transform.FindChild ("Objs/Icon/BG").GetComponent<UISprite>();
		quality 	= transform.FindChild ("Objs/Icon/Quality").GetComponent<UISprite>();
		btnReward 	= transform.FindChild ("Objs/Button_Draw").gameObject;
		contextLabel = transform.FindChild("Objs/Label_Invite").GetComponent<UILabel>();
		progressLabel = transform.FindChild("Objs/Label_Progress").GetComponent<UILabel>();
		sprite_Done = transform.FindChild("Objs/Sprite_Done").GetComponent<UISprite>();
		
		// configData is read at click time, so the handler uses whichever row was assigned last.
		UIEventListener.Get(btnReward).onClick = delegate(GameObject go)
		{
			Utils.CheckCDWithGray(btnReward, 2.0f);
			MonoSingleton<InviteDataManager>.Instance().GetReward(
				configData.type,configData.index, 
				()=>
			  	{
					// This runs only on a successful claim. After a failure, the button stays
					// visible, so the player can try again.
					NGUITools.SetActive(btnReward, false);
					NGUITools.SetActive(sprite_Done.gameObject, true);
					sprite_Done.spriteName = "yiwancheng";
				});
		};
	}
	#endregion
	
	private void ShowData()
	{
		contextLabel.text = Config.instance.GetTextById(configData.descId);
		SetGoods(configData.Reward);
		// param1 is the target unless it is 0, in which case param2 is used. For example, param1 0
		// and param2 10 gives a target of 10.
		if(configData.param1 != 0)
		{
			showItemContent(configData.param1);
		}
		else
		{
			showItemContent(configData.param2);
		}
	}
	
	private void showItemContent(int param)
	{
		progressLabel.text = string.Format("进度{0}/{1}",configData.Num,param);
		// There are three states. With Num 3 and target 5, the label reads 3/5 and the in-progress
		// sprite shows. With Num 5 and isRreard 0, the claim button shows. With Num 5 and a
		// nonzero isRreard, the claimed sprite shows.
		if(configData.Num >= param)
		{
			if(configData.isRreard == 0)
			{
				NGUITools.SetActive(btnReward, true);
				NGUITools.SetActive(sprite_Done.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(btnReward, false);
				NGUITools.SetActive(sprite_Done.gameObject, true);
				sprite_Done.spriteName = "yiwancheng";
			}
		}
		else
		{
			NGUITools.SetActive(btnReward, false);
			NGUITools.SetActive(sprite_Done.gameObject, true);
			sprite_Done.spriteName = "jinxingzhong";
		}
	}
	
	// 设置装备信息
	private void SetGoods(int goodsID)
	{
		
		SpecialDataType goodsType = MonoSingleton<BagDataManager>.instance.GetSpecialDataGoodsTypeByID(goodsID);
		
		string iconName = null;
		string qualityName = null;
		
		BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
		
		// If the goods ID cannot be created, the method returns early. The icon and quality keep
		// their previous state, and no detail listener is added.
		if (goods == null)
		{
			return;
		}
		
		iconName = goods.icon;
		qualityName = BagGoods.GetIconOfQualityType(goods.qualityType);
		
		Icon = iconName;
		Quality = qualityName;
		
		// 绑定查看装备信息事件
		UIDetail.AddListener(gameObject, delegate()
		                     {
			return goods.GetInfo();
		});
	}

}
