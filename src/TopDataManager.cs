/*
 * Caches three league rankings (level, beauty and power) that arrive as server messages 14/1, 14/2
 * and 14/3, together with the player's own league rank in each. Init registers the handlers. Each
 * request method sends only until its first reply, because the handler clears its flag, so later
 * calls reuse the cached list. Each handler replaces its list, looks for the own league by name,
 * stores its 1-based rank or 0 if absent, and raises that ranking's update event.
 */
using System.Collections.Generic;
using Sellelio.Unity.Net.Client;
using UnityEngine;
using HeroEraProto;

public class TopDataManager : MonoSingleton<TopDataManager>
{

    /// <summary>
    /// 联盟等级排行
    /// </summary>
    private int levPos = 0;
    private List<RankLev> levInfo = new List<RankLev>();
    /// <summary>
    /// Stays true until the first level-ranking reply, after which LeagueLevReq sends nothing more.
    /// </summary>
    private bool levReq = true;

    /// <summary>
    /// 美女排行
    /// </summary>
    private int beautyPos = 0;
    private List<RankMeiren> beautyInfo = new List<RankMeiren>();
    private bool beautyReq = true;
    /// <summary>
    /// 战力排行
    /// </summary>
    private int powerPos = 0;
    private List<RankErena> powerInfo = new List<RankErena>();
    private bool powerReq = true;

    /// <summary>
    /// Field initializers run when the singleton is constructed, so the league name is read once,
    /// then, and later renames are not seen.
    /// </summary>
    string myName = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_name;

    protected override void Init()
    {
        base.Init();
        //联盟等级排行
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(14, 1, LeagueLev, -1f, null);
        //美女排行
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(14, 2, LeagueBeauty, -1f, null);
        //战力排行
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(14, 3, LeaguePower, -1f, null);
    }
    #region 联盟等级排行

    /// <summary>
    /// 联盟等级集合
    /// </summary>
    public List<RankLev> LevInfo
    {
        get { return levInfo; }
    }

    /// <summary>
    /// 本盟等级排名
    /// </summary>
    public int LevPos
    {
        get { return levPos; }
    }

    void LeagueLev(ProtobufCommand comm)
    {
         Send_RankLev_List_ToC proto =  (Send_RankLev_List_ToC)comm.Object;
         if (proto != null)
         {
             // The list reference is replaced with the proto's list, not copied into the old one.
             levInfo = proto.elem;
             levReq = false;
             int _pos = 0;
             // The scan stops at the first match; if the own league sits at index 2, the position
             // is 3, and with no match it stays 0.
             for (int i = 0; i < levInfo.Count; i++)
             {
                 _pos = MyPosition(levInfo[i].league_name, i);
                 if (_pos>0)
                 {
                     break;
                 }
             }
             levPos = _pos;
             CSystemEventManager.Invoke(ESystemEventType.EN_Grade_Update);
         }
    }

    /// <summary>
    /// 联盟等级请求
    /// </summary>
    public void LeagueLevReq()
    {
        if (levReq)
        {
            // The request has no body; the reply comes back through the handler registered in
            // Init.
            CNetworkManager.Instance().SendMessage(14, 1, null, default(cmd.CmdMainType), 10f, null);
        }
    }

    #endregion

    #region 美女排行

    /// <summary>
    /// 美女集合
    /// </summary>
    public List<RankMeiren> BeautyInfo
    {
        get { return beautyInfo; }
    }

    /// <summary>
    /// 本盟美女排行
    /// </summary>
    public int BeautyPos
    {
        get { return beautyPos; }
    }

    void LeagueBeauty(ProtobufCommand comm)
    {
        Send_Meiren_List_ToC proto = (Send_Meiren_List_ToC)comm.Object;
        if (proto != null)
        {
            // Same steps as the level handler, for the beauty ranking.
            beautyInfo = proto.elem;
            beautyReq = false;
            int _pos = 0;
            for (int i = 0; i < beautyInfo.Count; i++)
            {
                _pos = MyPosition(beautyInfo[i].league_name, i);
                if (_pos > 0)
                {
                    break;
                }
            }
            beautyPos = _pos;
            CSystemEventManager.Invoke(ESystemEventType.EN_Beauty_Update);
        }
    }

    /// <summary>
    /// 联盟美女请求
    /// </summary>
    public void LeagueBeautyReq()
    {
        if (beautyReq)
        {
            CNetworkManager.Instance().SendMessage(14, 2, null, default(cmd.CmdMainType), 10f, null);
        }
    }

    #endregion

    #region 战力排行

    /// <summary>
    /// 战力集合
    /// </summary>
    public List<RankErena> PowerInfo
    {
        get { return powerInfo; }
    }

    /// <summary>
    /// 本盟战力排行
    /// </summary>
    public int PowerPos
    {
        get { return powerPos; }
    }

    void LeaguePower(ProtobufCommand comm)
    {
        Send_Arena_List_ToC proto = (Send_Arena_List_ToC)comm.Object;
        if (proto != null)
        {
            // Same steps as the level handler, for the power ranking.
            powerInfo = proto.elem;
            powerReq = false;
            int _pos = 0;
            for (int i = 0; i < powerInfo.Count; i++)
            {
                _pos = MyPosition(powerInfo[i].league_name, i);
                if (_pos > 0)
                {
                    break;
                }
            }
            powerPos = _pos;
            CSystemEventManager.Invoke(ESystemEventType.EN_Power_Update);
        }
    }

    /// <summary>
    /// 联盟战斗力请求
    /// </summary>
    public void LeaguePowerReq()
    {
        if (powerReq)
        {
            CNetworkManager.Instance().SendMessage(14, 3, null, default(cmd.CmdMainType), 10f, null);
        }
    }

    #endregion
    /// <summary>
    /// 判断是否本盟
    /// </summary>
    /// <param name="leagueName"></param>
    /// <returns></returns>
    private int MyPosition(string leagueName, int index)
    {
        // string.Equals(string) is an ordinal, case-sensitive match.
        if (myName.Equals(leagueName))
        {
            // Adding 1 makes ranks 1-based, which leaves 0 free to mean "not in the list".
            return index + 1;
        }
        return 0;
    }
}
