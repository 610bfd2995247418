/*
 * Keeps the PVP battle log as formatted text lines. The list is capped at CacheCount, dropping the
 * oldest line first, and is rendered through NGUIHTML while the window is open. AcceptContent
 * clears the list if the window is closed and then appends, so a closed window only ever holds the
 * newest entry. Append maps rank 0 to 5001 (unranked), chooses a language format by whether the
 * rank stayed the same, fell or rose, and by the challenge and win flags.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using cm;

public class UIPVPRecord : UIWin
{
    /// <summary>
    /// Filled lazily by Instance through UIManager.SafeGetUI.
    /// </summary>
    static UIPVPRecord instance;

    public NGUIHTML htmlEngine;
    public GameObject Close;
    /// <summary>
    /// Maximum number of kept lines; only its initial value matches the list's preallocated
    /// capacity kCapcity.
    /// </summary>
    public int CacheCount = 10;
    public List<string> cacheStringList = new List<string>(kCapcity);
    const int kCapcity = 10;

    public static UIPVPRecord Instance
    {
        get
        {
            if (instance == null)
                instance = UIManager.SafeGetUI<UIPVPRecord>();
            return instance;
        }
    }

    protected override void OnInit()
    {
        Close = transform.FindChild("Center/BtnClose").gameObject;
        UIEventListener.Get(Close).onClick = (obj) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    /// <summary>
    /// 此方法解析并接受数据
    /// </summary>
    public void AcceptContent(int time, string league_name, bool challenge, int rank_before, int rank_now, bool win_flag)
    {
        // A closed window drops its history, so only entries received while open build up.
        if (!this.IsOpen())
            cacheStringList.Clear();
        Append(time, league_name, challenge, rank_before, rank_now, win_flag);
    }

    /// <summary>
    /// 向日志后追加纪录
    /// </summary>
    public void Append(int time, string league_name, bool challenge, int rank_before, int rank_now, bool win_flag)
    {
        //5001表示未上榜
        if (rank_before == 0)
            rank_before = 5001;
        if (rank_now == 0)
            rank_now = 5001;

        //若达到指定容量则移除靠前的记录
        if (cacheStringList.Count == CacheCount)
        {
            // Removes one line per append, so the count never goes above CacheCount as long as it
            // starts at or below it.
            cacheStringList.RemoveAt(0);
        }

        string timestr = TimeMgr.GetTime(time).ToShortTimeString();

        //是否是排名不变的情况（当本人已经是前五时, 挑战第五名的排名不会改变）
        if (rank_before == rank_now)
        {
            // Same-rank case: challenge with win uses 18674, challenge with loss 18670, defence
            // with win 18673, defence with loss 18675.
            string rank_before_str = GetRankStr(rank_before);
            int formartid = challenge ? 18670 : 18673;
            if (challenge)
            {
                if (win_flag)
                    formartid = 18674;
                else
                    formartid = 18670;
            }
            else
            {
                if (win_flag)
                    formartid = 18673;
                else
                    formartid = 18675;
            }
            cacheStringList.Add(Config.GetLanguageWithArgs(formartid, timestr, league_name, rank_before_str));
        }
        //有排名变化的情况
        else if (rank_before < rank_now)
        {
            // A larger number means a lower place, for example 3 to 7 after losing a defence.
            int formartid = challenge ? 18672 : 18672;
            string rank_before_str = GetRankStr(rank_before);
            string rank_now_str = GetRankStr(rank_now);
            cacheStringList.Add(Config.GetLanguageWithArgs(formartid, timestr, league_name, rank_before_str, rank_now_str));
        }
        else
        {
            // The rank number fell, meaning a better place, for example 5001 to 120 shows the
            // "outside 5000" text and then "120".
            int formartid = challenge ? 18671 : 18771;
            string rank_before_str = GetRankStr(rank_before);
            string rank_now_str = GetRankStr(rank_now);
            cacheStringList.Add(Config.GetLanguageWithArgs(formartid, timestr, league_name, rank_before_str, rank_now_str));
        }

        //ui已被关闭
        if (!this.IsOpen())
            return;

        // 拼界面上显示的字符串
        StringBuilder sb = new StringBuilder(cacheStringList.Count);
        // Lines are joined with no separator, so each formatted string must carry its own line
        // breaks or markup.
        foreach (string content in cacheStringList)
        {
            sb.AppendFormat("{0}", content);
        }
        htmlEngine.html = sb.ToString();
    }

    /// <summary>
    /// Turns 5001, the value Append uses for unranked, into a fixed text; any other rank is shown
    /// as its number.
    /// </summary>
    private string GetRankStr(int rank)
    {
        string result = string.Empty;

        if (rank == 5001)
        {
            result = "5000以外";
        }
        else
        {
            result = rank.ToString();
        }

        return result;
    }
}
