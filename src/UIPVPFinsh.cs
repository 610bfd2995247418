/*
 * Result window after a ranked PVP battle. OnOpen takes a UITabRank.PVPFinshData and writes four
 * lines: win or lose against the enemy name, the change in title value, the win count, and the
 * player's rank. Replay re-runs the stored battle through VPVP.FightRank; this window closes when
 * the scene is ready and the window stack is rebuilt when the replay ends.
 */
using UnityEngine;
using System;

public class UIPVPFinsh : UIWin
{
    private HeroEraProto.ArenaChallengeReturn battleCopyData;
    private string enemyName;
    UILabel lbl_1, lbl_2, lbl_3, lbl_4;
    GameObject btnReplay, btnOK;
    bool isWin;
    int leagueId;
    int winNum;
    int myRank;
    UITabRank.PVPFinshData data;

    protected override void OnInit()
    {
        base.OnInit();

        InitItem();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Without arguments the labels keep whatever text they had from the previous open.
        if (args.Length < 1)
        {
            return;
        }
        data = (UITabRank.PVPFinshData)args[0];
        battleCopyData = data.challengReturn;
        enemyName = data.enemyName;
        leagueId = data.leagueId;
        winNum = data.winNum;
        myRank = data.rank;


        // Wraps the enemy name in NGUI colour tags: yellow for the name, then a light gold (248,
        // 207, 115) for the text that follows it in the format string.
        string temp = "[" + NGUITools.EncodeColor(Color.yellow) + "]" + enemyName + "[" + NGUITools.EncodeColor(new Color(248f / 255f, 207f / 255f, 115f / 255f)) + "]";
        // Text 36975 is used when the winner's league id is not the player's, 36976 when it is.
        if (battleCopyData.win_league_id != leagueId)
        {
            lbl_1.text = string.Format(Config.instance.GetTextById(36975), temp);
        }
        else
        {
            lbl_1.text = string.Format(Config.instance.GetTextById(36976), temp);
        }

        // Shows the current title value minus PVPDataManager.lastExploit, which is the gain from
        // this battle.
        lbl_2.text = string.Format(Config.instance.GetTextById(36977), MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title - MonoSingleton<PVPDataManager>.instance.lastExploit);
        lbl_3.text = string.Format(Config.instance.GetTextById(36979), winNum);
        string t = GetMyRank(myRank);
        lbl_4.text = string.Format(Config.instance.GetTextById(36978), t);
    }

    private void InitItem()
    {
        Transform trans = transform.FindChild("panel");

        lbl_1 = trans.FindChild("lbl_1").GetComponent<UILabel>();
        lbl_2 = trans.FindChild("lbl_2").GetComponent<UILabel>();
        lbl_3 = trans.FindChild("lbl_3").GetComponent<UILabel>();
        lbl_4 = trans.FindChild("lbl_4").GetComponent<UILabel>();

        btnReplay = trans.FindChild("btn_replay").gameObject;
        btnOK = trans.FindChild("btn_ok").gameObject;

        UIEventListener.Get(btnReplay).onClick = BtnReplayOnClick;
        UIEventListener.Get(btnOK).onClick = BtnOKOnClick;
    }

    private void BtnReplayOnClick(GameObject go)
    {
        // When the replay ends, reopens main, league, the rank tab and this window, in that order,
        // so the result shows above the others.
        VPVP.FightRank(battleCopyData, Battle.Type.PVPRank, leagueId, string.Empty, scene =>
        {
            UIManager.Instance().CloseWindow(WinID.UIPVPFinsh);
        }, delegate (BattleResultData ret)
        {
            UIMain ui = UIManager.Instance().OpenWindow(WinID.UIMain) as UIMain;
            UILeague pvp = UIManager.Instance().OpenWindow(WinID.UILeague) as UILeague;
            UIManager.Instance().OpenWindow(WinID.UITabRank);
            UIManager.Instance().OpenWindow(WinID.UIPVPFinsh);
        }
        );
    }

    private void BtnOKOnClick(GameObject go)
    {
        UIManager.Instance().CloseWindow(this, null, true);
    }

    /// <summary>
    /// Ranks above 5000 get a fixed "not ranked" text; 5001 shows that text, while 12 shows "12".
    /// </summary>
    private string GetMyRank(int ranking)
    {
        if (ranking > 5000)
        {
            return "未进排名";
        }
        else
        {
            return ranking.ToString();
        }
    }
}
