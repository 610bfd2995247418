/*
 * Player info popup opened with a player ID and name, offering buttons to send a friend request,
 * view the player's formation or add them to the black list. Every button first passes a
 * two-second check through Utils.CheckCDWithGray. A friend request to a black-listed player first
 * asks to remove the player from the black list. When the resulting black-list deletion event
 * arrives while the window is active, the popup sends the invite through Applay.
 */
using UnityEngine;

public class UIPlayerInfo : UIWin
{
    private UILabel name;
    private GameObject btnApply;
    private GameObject btnFormation;
    private GameObject btnEnemy;
    int ID;
    string playerName;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();

        // This listener completes the friend request that waits on a black-list removal. It is
        // removed again in OnDestroy.
        CSystemEventManager.AddListener(ESystemEventType.EN_DELETE_LEAGUE, new Callback<object>(OnLeagueDelete));
    }

    void OnLeagueDelete(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            HeroEraProto.DeleteReturn del = (HeroEraProto.DeleteReturn)obj;
            // Only black-list deletions continue into a friend request, which uses the league ID
            // from the event.
            if (del != null && del.del_type == HeroEraProto.FriendType.FRIEND_TYPE_BLACK)
            {
                Applay(del.league_id);
            }
        }
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_DELETE_LEAGUE, new Callback<object>(OnLeagueDelete));
    }

    private void InitItem()
    {
        name = transform.FindChild("name").GetComponent<UILabel>();

        GameObject btnClose = transform.FindChild("btnClose").gameObject;
        btnApply = transform.FindChild("btnApply").gameObject;
        btnFormation = transform.FindChild("btnFormation").gameObject;
        btnEnemy = transform.FindChild("btnEnemy").gameObject;

        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIPlayerInfo, null);
        };

        UIEventListener.Get(btnApply).onClick = OnClickButtonEvent;
        UIEventListener.Get(btnFormation).onClick = OnClickButtonEvent;
        UIEventListener.Get(btnEnemy).onClick = OnClickButtonEvent;
    }

    void OnClickButtonEvent(GameObject go)
    {
        if (!Utils.CheckCDWithGray(go, 2f, false))
        {
            return;
        }
        // Buttons are told apart by GameObject name, so the three button objects need distinct
        // names.
        if (go.name == btnApply.name)
        {
            if (FriendDataManager.Instance().GetBlackInfo(ID) != null)
            {
                UITipManager.Instance().ShowTip(19016, (bool isSure) =>
                {
                    if (isSure)
                    {
                        FriendDataManager.Instance().RequstDeleteLeague(HeroEraProto.FriendType.FRIEND_TYPE_BLACK, ID);
                    }
                }, null, null, null, 3F);
            }
            else
            {
                Applay(ID);
            }
        }
        else if (go.name == btnFormation.name)
        {
            FriendDataManager.instance.ReqFormation(ID, playerName, info =>
            {
                // The button's cooldown ends as soon as the formation data arrives, before the
                // hero window opens.
                Utils.StopCDWithGray(go);
                UIManager.Instance().OpenWindow(WinID.UIFriendHero, null, info);
            });
        }
        else if (go.name == btnEnemy.name)
        {
            UITipManager.Instance().ShowTip(19018, isSure =>
            {
                if (!isSure) return;
                FriendDataManager.Instance().RequstAddBlackList(ID);
            }, null, null, null, 3F, playerName);
        }
    }

    private void Applay(int ID)
    {
        // Checks run in order: full friend list, request already sent, already a friend. Each
        // shows its own tip and stops, and only a player who passes all three gets an invite and a
        // confirmation tip.
        if (FriendDataManager.Instance().IsFriendListFull())
        {
            UITipManager.Instance().ShowTip(37009, null, null, null, null, 3F);
            return;
        }

        if (FriendDataManager.instance.IsInApplyFriend(ID))
        {
            UITipManager.Instance().ShowTip(1624, null, null, null, null, 3F);
            return;
        }

        if (FriendDataManager.instance.IsFriend(ID))
        {
            UITipManager.Instance().ShowTip(1602, null, null, null, null, 3F);
            return;
        }

        FriendDataManager.Instance().RequstInviteFriend(ID);
        UITipManager.Instance().ShowTip(19005, null, null, null, null, 3F);
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Expects args[0] to be the player ID as an int and args[1] the name. With fewer
        // arguments, the window keeps the previous player's values.
        if (args == null || args.Length < 2)
        {
            return;
        }
        ID = (int)args[0];
        playerName = args[1] as string;
        name.text = playerName;
    }
}
