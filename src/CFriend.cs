/// <summary>
/// Holds one friend's data, built from a HeroEraProto.FriendInfoProp either fresh or merged over an
/// earlier CFriend, and ranks friends through IComparable. Gift counters (given, already fetched,
/// fetchable) come from the FriendDataManager singleton by league id. Both constructors pull them,
/// and IsVitalityGetable pulls them again on every call, so sorting itself refreshes them.
/// CompareTo puts friends for which the manager's IsOverOneWeek is true last, then friends with a
/// fetchable gift first, then orders by favour, login time, level and id. GetQualityType maps a
/// favour tier to a colour, and IsOnlineToday checks whether the stored logout time is less than 24
/// hours old.
/// </summary>
public class CFriend : System.IComparable
{
    public int iLeagueId_;
    public string strLeagueName_;
    public int iLeagueLV_;
    public int iLeagueLoginTime_;
    public int iTemplateId_;
    public int iQuality_;
    public int iCommand_;
    public int iLevel_;
    public int iHeroMaxLevel_;
    public string strHeroName_;
    // 这边的nobility ID是标识物，还要去到城镇表里去取配置表数据
    // 爵位类型请前往data/default/rank_title_type.txt表中局 type值查 
    // 爵位名称请前往data/default/rank_title.txt表中录name值查 	
    // 爵位等级请前往data/default/rank_title.txt表中录lvl值查 	
    // 爵位声望累计进度上限请前往data/default/rank_title_type.txt表中局 max_value值查 
    // 爵位所需声望源请前往data/default/rank_title.txt表中录need_value值查 	
    // 爵位声望赠送请前往data/default/rank_title.txt表中录like_value值查 	
    // 爵位技能描述请前往data/default/rank_title.txt表中录des值查  	
    public int nobilityID;
    /// <summary>
    /// Favour level from like_lvl. It is the main sort key after the week check and the gift check,
    /// highest first.
    /// </summary>
    public int iFavour_;
    /// <summary>
    /// Refreshed from FriendDataManager in both constructors and never copied from an earlier
    /// CFriend.
    /// </summary>
    public int iPresentNum_;
    /// <summary>
    /// Along with iAcceptNum_, it is overwritten each time IsVitalityGetable runs, including during
    /// a sort.
    /// </summary>
    public int iFetchNum_;
    public int iAcceptNum_;
    public bool isInvited;
    public int leagueIcon;
    public CFriend()
    {
    }

    public CFriend(HeroEraProto.FriendInfoProp proLeague)
    {
        iLeagueId_ = proLeague.league_id;
        iFavour_ = proLeague.like_lvl;
        iTemplateId_ = proLeague.template_id;
        strLeagueName_ = proLeague.league_name;
        iQuality_ = proLeague.quality;
        iLevel_ = proLeague.level;
        iLeagueLV_ = proLeague.league_lvl;
        iLeagueLoginTime_ = proLeague.logout_time;
        nobilityID = proLeague.title_lvl;
        leagueIcon = proLeague.league_icon;
        iPresentNum_ = MonoSingleton<FriendDataManager>.Instance().GetPresentNum(iLeagueId_);
        iFetchNum_ = MonoSingleton<FriendDataManager>.Instance().GetHadFetchNum(iLeagueId_);
        iAcceptNum_ = MonoSingleton<FriendDataManager>.Instance().GetCanFetchNum(iLeagueId_);
    }

    /// <summary>
    /// Numeric fields take the proto value only when it is non-zero and differs from friendInfo's;
    /// otherwise the old value stays. The name is always kept from friendInfo, which must not be
    /// null. The gift counters are fetched fresh from the manager rather than copied.
    /// </summary>
    public CFriend(HeroEraProto.FriendInfoProp proLeague, CFriend friendInfo)
    {
        iLeagueId_ = proLeague.league_id;
        iFavour_ = proLeague.like_lvl != friendInfo.iFavour_ && proLeague.like_lvl != 0 ? proLeague.like_lvl : friendInfo.iFavour_;
        iTemplateId_ = proLeague.template_id != friendInfo.iTemplateId_ && proLeague.template_id != 0 ? proLeague.template_id : friendInfo.iTemplateId_;
        strLeagueName_ = friendInfo.strLeagueName_;
        iQuality_ = proLeague.quality != friendInfo.iQuality_ && proLeague.quality != 0 ? proLeague.quality : friendInfo.iQuality_;
        iLeagueLV_ = proLeague.league_lvl != friendInfo.iLeagueLV_ && proLeague.league_lvl != 0 ? proLeague.league_lvl : friendInfo.iLeagueLV_;
        iLeagueLoginTime_ = proLeague.logout_time != friendInfo.iLeagueLoginTime_ && proLeague.logout_time != 0 ? proLeague.logout_time : friendInfo.iLeagueLoginTime_;
        iLevel_ = proLeague.level != friendInfo.iLevel_ && proLeague.level != 0 ? proLeague.level : friendInfo.iLevel_;
        // Does not fall back to friendInfo.nobilityID: a proto value of 0 becomes 1 and any other
        // value is used as is. The single-argument constructor, by contrast, stores 0 unchanged.
        nobilityID = proLeague.title_lvl == 0 ? 1 : proLeague.title_lvl; //爵位协议问题不带默认话 差错还是设置默认为1吧
        leagueIcon = proLeague.league_icon == 0 ? friendInfo.leagueIcon : proLeague.league_icon;
        iPresentNum_ = MonoSingleton<FriendDataManager>.Instance().GetPresentNum(iLeagueId_);
        iFetchNum_ = MonoSingleton<FriendDataManager>.Instance().GetHadFetchNum(iLeagueId_);
        iAcceptNum_ = MonoSingleton<FriendDataManager>.Instance().GetCanFetchNum(iLeagueId_);
    }

    /// <summary>
    /// Two friends that both have a fetchable gift compare equal, with no further keys. Within
    /// equal favour, a login time of -1 sorts first and equal times fall to level (descending) and
    /// then id (ascending). Unlike CBlackList and CEnemy, the larger login time goes first. A null
    /// or non-CFriend argument sorts after this one, and any failure is rethrown as a plain
    /// System.Exception.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            CFriend info = obj as CFriend;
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
                return -1; //排在前面
            }
            //特殊处理赠送值可领取的情况
            if (IsVitalityGetable())
            {
                if (info.IsVitalityGetable())
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (info.IsVitalityGetable())
                {
                    return 1;
                }
            }

            if (info.iFavour_ == iFavour_)
            {
                // 好友度等级一样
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
                    // 登录时间大的排在前面
                    return info.iLeagueLoginTime_.CompareTo(iLeagueLoginTime_);
                }
            }
            else
            {
                // 好友度大的排在前面
                return info.iFavour_.CompareTo(iFavour_);
            }
        }
        catch (System.Exception ex)
        {

            throw new System.Exception(ex.Message);
        }
    }

    // 英雄领取类型好友赠送值能否领取
    public bool IsVitalityGetable()
    {
        iFetchNum_ = MonoSingleton<FriendDataManager>.Instance().GetHadFetchNum(iLeagueId_);
        iAcceptNum_ = MonoSingleton<FriendDataManager>.Instance().GetCanFetchNum(iLeagueId_);
        // Example: 1 fetched of 2 fetchable gives true, 2 of 2 gives false, and 0 fetchable always
        // gives false.
        return (iFetchNum_ < iAcceptNum_ && iAcceptNum_ > 0);
    }

    /// <summary>
    /// Maps the argument, not this friend's iFavour_. NONE gives Red, while ZERO and any unlisted
    /// value give Green.
    /// </summary>
    public QualityType GetQualityType(EFriendFavourType type)
    {
        switch (type)
        {
            case EFriendFavourType.EN_FRIEND_FAVOUR_FIRST:
                return QualityType.Green;
            case EFriendFavourType.EN_FRIEND_FAVOUR_SECOND:
                return QualityType.Blue;
            case EFriendFavourType.EN_FRIEND_FAVOUR_THIRD:
                return QualityType.Purple;
            case EFriendFavourType.EN_FRIEND_FAVOUR_FOURTH:
                return QualityType.Orange;
            case EFriendFavourType.EN_FRIEND_FAVOUR_FIFTH:
                return QualityType.Red;
            case EFriendFavourType.NONE:
                return QualityType.Red;
            case EFriendFavourType.EN_FRIEND_FAVOUR_ZERO:
            default:
                return QualityType.Green;
        }
    }

    public bool IsOnlineToday()
    {
        // The stored logout time multiplied by 60, compared below against a count of seconds.
        long offDateMinute = (long)(iLeagueLoginTime_ * 60);
        // Seconds between the 1970-01-01 date parsed as a DateTime and DateTime.Now, computed from
        // the difference of their tick counts.
        long DateMinute = (System.DateTime.Now.Ticks - System.DateTime.Parse("1970-01-01 00:00:00").Ticks) / System.TimeSpan.TicksPerSecond;
        // The difference is divided by 60 here and by 60 again on the next line before being
        // compared with 24.
        int DValueMinute = (int)(DateMinute - offDateMinute) / 60;
        // The elapsed minutes are divided by 60, so DHour is the number of whole hours.
        int DHour = DValueMinute / 60;

        // Example: a difference of 90,000 gives 1,500 and then 25, so false; 80,000 gives 1,333
        // and then 22, so true.
        return !(DHour >= 24);
    }
}
