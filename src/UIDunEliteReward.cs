/*
 * Runs the elite-dungeon reward screen, where the player flips face-down cards for diamonds.
 * OnOpen clears the flip counter and reward list in CDungeonFinishDataManager, fills all six card
 * faces from its poker list, then plays a cloned sequencer animation whose end enables clicking. A
 * click turns the card's name into an index, checks the VIP allowance and diamonds, remembers the
 * index and sends an open request. The reply event rewrites that card with the server's item,
 * plays its flip clip and, once the clip has played, updates the tip and shows OK.
 * isCanClickReward gates clicks across these asynchronous steps.
 */
using HeroEraProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using ConfigEnum;

public class UIDunEliteReward : UIWin
{
	/// <summary>
	/// Number of card slots. The card children must be named "1" through this value, and the poker
	/// list must hold exactly this many entries, or SetCardItems fills none of the faces.
	/// </summary>
	private const int MaxRewardNum = 6;
	
	private GameObject goBtnOK;
	private GameObject goRewards;
	/// <summary>
	/// Gate for card clicks. It is false during the intro animation and while an open request waits
	/// for its reply, and becomes true once either finishes.
	/// </summary>
	private bool isCanClickReward;
	/// <summary>
	/// Slot chosen by the last accepted click, kept so the asynchronous reply knows which card to
	/// turn. Clicks are blocked while a request is out, so it cannot change before the reply
	/// arrives.
	/// </summary>
	private int currentFlipCardIndex;
	private UILabel labelTip;
	private UILabel labelAvailableCardNum;
	private GameObject[] rewardsItem = new GameObject[MaxRewardNum];
		
	
	protected override void OnInit()
	{
		base.OnInit();
		InitItem();
		// Paired with the removal in OnDestroy, so replies stop reaching a destroyed window.
		CSystemEventManager.AddListener(ESystemEventType.EN_DUNGEON_SUC_OPEN_POKER_RETURN_EVENT,OnOpenCardSucCallBack);
	}

	private void OnDestroy()
	{
		CSystemEventManager.RemoveListener(ESystemEventType.EN_DUNGEON_SUC_OPEN_POKER_RETURN_EVENT,OnOpenCardSucCallBack);
	}

	private void InitItem()
	{
		goBtnOK = transform.Find("panel/BtnOk").gameObject;
		UIEventListener.Get(goBtnOK).onClick = OnOK;
		
		goRewards = transform.Find("panel/Rewards").gameObject;
		for(int i=0;i<MaxRewardNum;++i)
		{
			// Children are looked up by the names "1".."6", and OnClickCard parses the same names
			// back into indexes 0..5.
			rewardsItem[i] = goRewards.transform.Find((i+1).ToString()).gameObject;
			UIEventListener.Get(rewardsItem[i].gameObject).onClick = OnClickCard;
			// Cards start at zero scale, so they stay invisible until their scale is changed.
			rewardsItem[i].transform.localScale = Vector3.zero;
		}
		labelTip = transform.Find("panel/tip").GetComponent<UILabel>();
		goRewards.SetActive(false);
		
		labelAvailableCardNum = transform.Find("panel/tipNum").GetComponent<UILabel>();
	}
		
	protected override void OnOpen (object[] args)
	{
		base.OnOpen (args);
		// OK stays hidden until an open reply arrives, so the player cannot leave before a flip
		// attempt.
		goBtnOK.SetActive(false);
    	// Per-visit state lives in the shared manager and is reset here. The counter is
    	// incremented after each successful flip.
    	MonoSingleton<CDungeonFinishDataManager>.Instance().currentOpenPokerTimes_ = 0;    			
    	MonoSingleton<CDungeonFinishDataManager>.Instance().listRewardItems.Clear();
		// Faces are filled before the animation starts, so the cards have content when they
		// appear.
		SetCardItems();
		PlayCardAnim();
		
		labelAvailableCardNum.text = GetAvailableCardTip();
	}
	
	private string GetAvailableCardTip()
	{
		int level = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.vip_level;
		// Reads the RewardLimit column of the VipPrivileges row for the player's VIP level, with
		// -1 as the default argument. The value fills the placeholder of text 37125.
		int rewardLimit = Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, level, PID.RewardLimit, -1);
	    return string.Format(Config.instance.GetTextById(37125),rewardLimit);
	}
	
	void ShowOneCard(int index, int id, int count)
	{
		// The face parts are re-enabled first. If the item id is unknown the method stops after
		// this, leaving the previous face content and the collider unchanged.
		rewardsItem[index].transform.Find("Front/icon").GetComponent<UISprite>().gameObject.SetActive(true);
		rewardsItem[index].transform.Find("Front/quality").GetComponent<UISprite>().gameObject.SetActive(true);
		rewardsItem[index].transform.Find("Front/name").GetComponent<UILabel>().gameObject.SetActive(true);
		rewardsItem[index].transform.Find("Front/count").GetComponent<UILabel>().gameObject.SetActive(true);
		rewardsItem[index].transform.Find("Front/cover").gameObject.SetActive(true);
		
		BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(id);
		if(goods == null)
		{
            Debug.LogError("wrong goods id");
			return;
		}
		
		DAtlas.SetSprite(rewardsItem[index].transform.Find("Front/icon").GetComponent<UISprite>(), goods.icon);
		rewardsItem[index].transform.Find("Front/quality").GetComponent<UISprite>().spriteName = BagGoods.GetIconOfQualityType(goods.qualityType);
		rewardsItem[index].transform.Find("Front/name").GetComponent<UILabel>().text = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
		rewardsItem[index].transform.Find("Front/count").GetComponent<UILabel>().text = count.ToString(); 
		
		if(goods.goodsType == BagGoodsType.Soul)
		{
			rewardsItem[index].transform.Find("Front/cover").gameObject.SetActive(true);
			rewardsItem[index].transform.Find("Front/cover").GetComponent<UISprite>().spriteName = "ui_common_soul";
		}
		else if(goods.goodsType == BagGoodsType.Piece)
		{
			rewardsItem[index].transform.Find("Front/cover").gameObject.SetActive(true);
			rewardsItem[index].transform.Find("Front/cover").GetComponent<UISprite>().spriteName = "ui_common_piece";
		}
		else
		{
			rewardsItem[index].transform.Find("Front/cover").gameObject.SetActive(false);
		}
		
        // Disabling the collider stops this card from being clicked again once it has been turned.
        rewardsItem[index].collider.enabled = false;
	}

    void OnOK(GameObject go)
    {
        MonoSingleton<CDungeonFinishDataManager>.instance.currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_BATTLE_NORMAL_WIN_TYPE;
        // Leaving resets the show type to the normal win and hands over to the normal win window.
        UIManager.Instance().CloseWindow(this);
        UIManager.Instance().OpenWindow(WinID.UIDunWin);
    }
	
	private void PlayCardAnim()
	{
		Transform animRes = transform.Find("Seq");
		// A clone is played and the template under "Seq" is hidden, so the template itself is
		// never animated. The clone is destroyed when playback ends.
		Transform goAnim = Instantiate(animRes) as Transform;
		animRes.gameObject.SetActive(false);
		goAnim.gameObject.SetActive(true);
		USSequencer seq = goAnim.GetComponent<USSequencer>();
		
		// Without a sequencer the method returns before making the rewards visible and before
		// touching the click gate.
		if(seq == null)
			return;
		
		goRewards.SetActive(true);
		isCanClickReward = false;
		
		seq.PlaybackFinished = delegate() {
			UnityEngine.Object.Destroy(goAnim.gameObject);
			isCanClickReward = true;
		};
		seq.Play();
	}
	
	private void SetCardItems()
	{
		List<PokerItem> rewards = MonoSingleton<CDungeonFinishDataManager>.Instance().rewordPokerGoodsList_;
		// Any count other than six logs an error, and no face or collider is set.
		if(rewards.Count != MaxRewardNum)
		{
			Debug.LogError("wrong reward num");
			return;
		}
		
		for(int i=0; i<MaxRewardNum; ++i)
		{
			BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(rewards[i].item_id);
			// An unknown item id skips that slot, leaving its face and collider as they were.
			if(goods == null)
				continue;
			
			DAtlas.SetSprite(rewardsItem[i].transform.Find("Front/icon").GetComponent<UISprite>(), goods.icon);
			rewardsItem[i].transform.Find("Front/quality").GetComponent<UISprite>().spriteName = BagGoods.GetIconOfQualityType(goods.qualityType);
			rewardsItem[i].transform.Find("Front/name").GetComponent<UILabel>().text = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
			rewardsItem[i].transform.Find("Front/count").GetComponent<UILabel>().text = rewards[i].num.ToString(); 
			
			if(goods.goodsType == BagGoodsType.Soul)
			{
				rewardsItem[i].transform.Find("Front/cover").gameObject.SetActive(true);
				rewardsItem[i].transform.Find("Front/cover").GetComponent<UISprite>().spriteName = "ui_common_soul";
			}
			else if(goods.goodsType == BagGoodsType.Piece)
			{
				rewardsItem[i].transform.Find("Front/cover").gameObject.SetActive(true);
				rewardsItem[i].transform.Find("Front/cover").GetComponent<UISprite>().spriteName = "ui_common_piece";
			}
			else
			{
				rewardsItem[i].transform.Find("Front/cover").gameObject.SetActive(false);
			}
			
			// Every filled card becomes clickable, undoing any collider disable from an earlier
			// turn.
			rewardsItem[i].collider.enabled = true;
		}
		labelTip.text = Config.Instance.GetTextById(18116);		
	}
	
	private void OnClickCard(GameObject go)
	{
        if (!isCanClickReward)
            return;
		int index;
		// The clicked object's name is the slot number counted from 1. For example, "3" becomes
		// index 2 after the decrement.
		if(!int.TryParse(go.name, out index))
		{
            Debug.LogError("wrong index");
			return;
		}
		index --;
		
		if(index < 0 || index >= MaxRewardNum)
		{
            Debug.LogError("wrong index");
			return;
		}
		
		//判断VIP是否还可以以钻石翻牌
		if(!(CDungeonFinishDataManager.Instance().JudgeCurrentVipCanOpenPokerReward()))
			return;
		
		DrawLottery(index);
	}

	void DrawLottery(int index)
	{
		// Compares the current diamonds with the price of the next flip. With too few diamonds,
		// tip 15009 is shown and no request is sent.
		if(MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond >= 
			MonoSingleton<CDungeonFinishDataManager>.Instance().GetVipOpenPokerHaveDiamondPrice())
		{
			currentFlipCardIndex = index;
        	// If the request goes out, clicks stay blocked until OnOpenCardSucCallBack re-enables
        	// them. If it is not sent, clicking stays allowed.
        	isCanClickReward = !MonoSingleton<CDungeonFinishDataManager>.Instance().SendToServerOpenPokerRequest();
		}
		else
		{
			UITipManager.Instance().ShowTip(15009);
		}
	}
	
	void OnOpenCardSucCallBack(object obj)
	{
        // The event payload is cast without a check, so only an OpenAPokerReturn may be raised
        // with this event type.
        OpenAPokerReturn ret = (OpenAPokerReturn)obj;
		// A failed reply flips nothing; clicks are allowed again and OK is shown so the window can be left.
		if(ret.retcode != 0)
		{
			goBtnOK.SetActive(true);
			isCanClickReward = true;
			return;
		}

		// 如果没有可以开的牌，则不做任何回复
		if(ret.item == null)
		{
			goBtnOK.SetActive(true);
			isCanClickReward = true;
			return;
		}
		
		// Runs once the flip clip has finished. It counts the flip, then shows either the price of
		// the next flip (text 18117) or text 18038 when the VIP allowance is used up. Finally it
		// reveals OK and re-enables clicks.
		VoidCallback CurExecuteProcessFinished = delegate() 
		{
	        MonoSingleton<CDungeonFinishDataManager>.Instance().currentOpenPokerTimes_++;
	        if (MonoSingleton<CDungeonFinishDataManager>.Instance().JudgeCurrentVipCanOpenPokerReward())
	        {
	            labelTip.text = string.Format(Config.Instance.GetTextById(18117), MonoSingleton<CDungeonFinishDataManager>.Instance().GetVipOpenPokerHaveDiamondPrice());
	        }
	        else
	        {
	            labelTip.text = Config.Instance.GetTextById(18038);
	        }
	        goBtnOK.SetActive(true);
	        isCanClickReward = true;
		};
		// 表示是翻牌以后的情况
		MonoSingleton<CDungeonFinishDataManager>.Instance().prizeType_ = EBattleElitePrizeType.EN_PRIZE_AFTER;
		CSystemEventManager.Invoke(ESystemEventType.EN_DUNGEON_OPEN_POKER_STATE, null);
		// The turned card shows the server's item, replacing what SetCardItems put on that face,
		// and the item id is recorded in the manager's reward list.
		ShowOneCard(currentFlipCardIndex, ret.item.item_id, ret.item.num);
    	MonoSingleton<CDungeonFinishDataManager>.Instance().listRewardItems.Add(ret.item.item_id);
    	
    	Animation anim = rewardsItem[currentFlipCardIndex].GetComponent<Animation>();
    	AnimationClip clip = anim.GetClip("Ka_Front");
    	anim.Play(clip.name, PlayMode.StopAll);
		// Delaying by the clip length keeps clicks blocked until the flip animation has played
		// out.
		Utils.Instance.DelayCall(clip.length, CurExecuteProcessFinished);
	}
}
