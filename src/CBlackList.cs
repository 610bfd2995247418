/// <summary>
/// 黑名单数据类
/// </summary>
public class CBlackList : System.IComparable
{
    /// <summary>
    /// Identifies the entry; the merge constructor always takes it from the proto, and CompareTo
    /// uses it as the last tie-break, smallest id first.
    /// </summary>
    public int iLeagueId_;
    public int iTemplateId_;
    public string strLeagueName_;
    public int iLeagueLV_;
    /// <summary>
    /// Holds the proto's logout_time. CompareTo treats -1 as a special value that sorts ahead of
    /// every other login time.
    /// </summary>
    public int iLeagueLoginTime_;
    public int iQuality_;
    public int leagueIcon;
    public CBlackList()
    {
    }

    public CBlackList(HeroEraProto.BlackInfoProp proLeague)
    {
        iLeagueId_ = proLeague.league_id;
        iTemplateId_ = proLeague.template_id;
        strLeagueName_ = proLeague.league_name;
        iLeagueLV_ = proLeague.league_lvl;
        iQuality_ = proLeague.quality;
        iLeagueLoginTime_ = proLeague.logout_time;
        leagueIcon = proLeague.league_icon;
    }

    /// <summary>
    /// Merges an update over an existing entry. Each numeric field takes the proto value only when
    /// it is non-zero and differs from blackInfo's; otherwise the old value stays, so a zero in the
    /// proto reads as "unchanged". For example, proto quality 0 over an old quality of 3 keeps 3,
    /// while 5 replaces it. The name always comes from blackInfo, which must not be null.
    /// </summary>
    public CBlackList(HeroEraProto.BlackInfoProp proLeague, CBlackList blackInfo)
    {
        iLeagueId_ = proLeague.league_id;
        iTemplateId_ = proLeague.template_id != blackInfo.iTemplateId_ && proLeague.template_id != 0 ? proLeague.template_id : blackInfo.iTemplateId_;
        strLeagueName_ = blackInfo.strLeagueName_;
        iQuality_ = proLeague.quality != blackInfo.iQuality_ && proLeague.quality != 0 ? proLeague.quality : blackInfo.iQuality_;
        iLeagueLV_ = proLeague.league_lvl != blackInfo.iLeagueLV_ && proLeague.league_lvl != 0 ? proLeague.league_lvl : blackInfo.iLeagueLV_;
        iLeagueLoginTime_ = proLeague.logout_time != blackInfo.iLeagueLoginTime_ && proLeague.logout_time != 0 ? proLeague.logout_time : blackInfo.iLeagueLoginTime_;
        // Only zero counts as missing here, so any non-zero icon from the proto is used.
        leagueIcon = proLeague.league_icon == 0 ? blackInfo.leagueIcon : proLeague.league_icon;
    }

    /// <summary>
    /// Orders entries in tiers. Entries for which the manager's IsOverOneWeek is true go last, and
    /// two of them compare equal with no further tie-break. After that, a login time of -1 sorts
    /// first, then ascending login time, then descending level, then ascending id. A null or
    /// non-CBlackList argument sorts after this one. Any failure is rethrown as a plain
    /// System.Exception that keeps only the message.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            CBlackList info = obj as CBlackList;
            if (info == null)
            {
                // 排在前面
                return -1;
            }
            //一周以上的好友永远排在最后
            if (MonoSingleton<FriendDataManager>.instance.IsOverOneWeek(iLeagueLoginTime_))
            {
                if (MonoSingleton<FriendDataManager>.instance.IsOverOneWeek(info.iLeagueLoginTime_))
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (MonoSingleton<FriendDataManager>.instance.IsOverOneWeek(info.iLeagueLoginTime_))
            {
                return -1;//排在前面
            }

            if (iLeagueLoginTime_ == -1)
            {
                if (info.iLeagueLoginTime_ == -1)
                {
                    return 0;
                }
                else
                {
                    // 排在前面
                    return -1;
                }
            }
            else if (info.iLeagueLoginTime_ == -1)
            {
                return 1;
            }
            else if (info.iLeagueLoginTime_ == iLeagueLoginTime_)
            {
                if (info.iLeagueLV_ == iLeagueLV_)
                {
                    // 上次登录时间一样，军衔战功等级也一样小排前面
                    return iLeagueId_.CompareTo(info.iLeagueId_);
                }
                else
                {
                    // 登录时间一样，等级大的排在前面
                    return info.iLeagueLV_.CompareTo(iLeagueLV_);
                }
            }
            else
            {
                // 登录时间小的排在前面
                return iLeagueLoginTime_.CompareTo(info.iLeagueLoginTime_);
            }
        }
        catch (System.Exception ex)
        {

            throw new System.Exception(ex.Message);
        }
    }

    public QualityType GetQualityType()
    {
        // Returns Red whatever iQuality_ holds.
        return QualityType.Red;
    }
}
