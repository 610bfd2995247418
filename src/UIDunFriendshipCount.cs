/*
 * Shows the friendship gained from a battle helper after a dungeon win and, when the helper is a
 * stranger, offers to send a friend request. The data comes from the current friend battle held by
 * BattleHelperData. Most exit paths go through QuitCountFriend, which drops that record and opens
 * the reward window that matches the selected dungeon's type.
 */
using UnityEngine;

public class UIDunFriendshipCount : UIWin
{
    UILabel lblCur;
    UILabel lblGet;

    GameObject addFriend;
    HelpItem helpItemScript;
    BattleHelper friendBattle;

    GameObject bntClose;

	protected override void OnInit()
	{
        base.OnInit();
        InitItem();
    }

    private void InitItem()
    {
        GameObject itemObj = CUtilityFunction.GetGameObjectFindChild(gameObject, "panel/countFriendDot/HelpItem");
        helpItemScript = itemObj.GetComponent<HelpItem>();

        lblGet = CUtilityFunction.GetUILabelFindChild(gameObject, "panel/countFriendDot/lbl_get");
        lblCur = CUtilityFunction.GetUILabelFindChild(gameObject, "panel/countFriendDot/lbl_cur");

        addFriend = CUtilityFunction.GetGameObjectFindChild(gameObject, "panel/countFriendDot/AddFriend");
        GameObject ok = CUtilityFunction.GetGameObjectFindChild(addFriend, "btn_ok");
        // The guide is advanced before the cooldown check, so it moves on even when the cooldown
        // rejects the click.
        UIEventListener.Get(ok).onClick = delegate(GameObject go)
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
            if (!Utils.CheckCDWithGray(go)) return;

            // friendBattle is set by SetUIInfo. Without it, the window closes without dropping the
            // helper record or opening a reward window.
            if (friendBattle == null)
            {
                Main.LogError("no friend battle data !!!!!!!!!!!!!");
                UIManager.Instance().CloseWindow(this);
                return;
            }

            // A full friend list shows tip 37009 and skips the request.
            if (MonoSingleton<FriendDataManager>.Instance().IsFriendListFull())
            {
                UITipManager.Instance().ShowTip(37009);
                QuitCountFriend();
                return;
            }          


            
            // No request is sent to someone who is already a friend or already has a pending
            // application.
            if(MonoSingleton<FriendDataManager>.instance.IsFriend(friendBattle.leagueID)
                || MonoSingleton<FriendDataManager>.instance.IsInApplyFriend(friendBattle.leagueID))
            {
                QuitCountFriend();
                return;
            }    

            MonoSingleton<FriendDataManager>.Instance().RequstInviteFriend(friendBattle.leagueID);

            QuitCountFriend();

        };
        GameObject cancel = CUtilityFunction.GetGameObjectFindChild(addFriend, "btn_cancel");
        UIEventListener.Get(cancel).onClick = delegate(GameObject go)
        {
            QuitCountFriend();
        };

        bntClose = transform.Find("panel/btnClose").gameObject;
        UIEventListener.Get(bntClose).onClick = delegate(GameObject go)
        {
            QuitCountFriend();
        };
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        SetUIInfo();
    }

    void QuitCountFriend()
    {
        // Normal dungeons continue to the win window and elite ones to the card-flip reward
        // window. Any other dungeon type opens nothing here.
        MonoSingleton<BattleHelperData>.Instance().DeleteCurFriendBattle();
        DunType dunType = MonoSingleton<DunData>.instance.GetDunType(MapScene.selDunID);
        if (dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            UIManager.Instance().OpenWindow(WinID.UIDunWin);
        }
        else if (dunType == DunType.EN_EACT_ELITE_COPY)
        {
            UIManager.Instance().OpenWindow(WinID.UIDunEliteReward);
        }
    }

    public void SetUIInfo()
    {
        friendBattle = MonoSingleton<BattleHelperData>.Instance().GetCurFriendBattle();
        if (friendBattle == null)
        {
            Main.LogError("no friend battle data!");
            UIManager.Instance().CloseWindow(this);
            QuitCountFriend();
            return;
        }

        helpItemScript.SetItemInfo(friendBattle);
        // The add-friend block replaces the close button only for a helper with relationLevel 1
        // who is neither a friend nor already applied to. Otherwise only the close button is
        // shown.
        if (friendBattle.relationLevel == 1 && 
            !MonoSingleton<FriendDataManager>.instance.IsFriend(friendBattle.leagueID)
            && !MonoSingleton<FriendDataManager>.instance.IsInApplyFriend(friendBattle.leagueID))
        {
            MonoSingleton<GuideMgr>.instance.GuideFriendAdd();
            addFriend.SetActive(true);
            bntClose.SetActive(false);
        }
        else
        {
            addFriend.SetActive(false);
            bntClose.SetActive(true);
        }

        lblGet.text = Config.Instance.GetTextById(18125) + ":" + friendBattle.friendShip;
        // The limit is the FriendValueLimit column for the player's VIP level, with a default of
        // 0.
        int friendShipLimit = Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.vip_level, PID.FriendValueLimit, 0);

        if (MonoSingleton<FriendDataManager>.Instance().FriendShip < friendShipLimit)
        {
            lblCur.text = Config.Instance.GetTextById(18126) + ":" + MonoSingleton<FriendDataManager>.Instance().FriendShip;
        }
        else
        {
            // At or above the limit, text 18135 is appended in brackets. With a limit of 0, any
            // non-negative friendship value gets the suffix.
            string str = "(" + Config.Instance.GetTextById(18135) + ")";
            lblCur.text = Config.Instance.GetTextById(18126) + ":" + MonoSingleton<FriendDataManager>.Instance().FriendShip + str;
        }
    }
}
