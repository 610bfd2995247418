/// <summary>
/// 仇敌数据类
/// </summary>
public class CEnemy : System.IComparable
{
    public int iLeagueId_;
    public int iTemplateId_;
    public string strLeagueName_;
    public int iLeagueLV_;
    public int iLeagueLoginTime_;
    public int iQuality_;
    /// <summary>
    /// Hatred value. CompareTo sorts on it, highest first, before it looks at login time.
    /// </summary>
    public int iEnemyValue_;
    /// <summary>
    /// CanVenge compares this against the manager's revenge limit.
    /// </summary>
    public int iRevengeNum_;
    public int leagueIcon;
    public CEnemy()
    {
    }

    public CEnemy(HeroEraProto.EnemyInfoProp proLeague)
    {
        iLeagueId_ = proLeague.league_id;
        iTemplateId_ = proLeague.template_id;
        strLeagueName_ = proLeague.league_name;
        iLeagueLV_ = proLeague.league_lvl;
        iQuality_ = proLeague.quality;
        iEnemyValue_ = proLeague.enemy_val;
        iRevengeNum_ = proLeague.revenge_num;
        iLeagueLoginTime_ = proLeague.logout_time;
        leagueIcon = proLeague.league_icon;
    }

    /// <summary>
    /// Uses the same merge rule as the other data classes. Each numeric field, enemy value and
    /// revenge count included, takes the proto value only when it is non-zero and differs from
    /// enemyInfo's. As a result, a revenge count that comes back as 0 in the proto leaves the old
    /// count in place. The name always comes from enemyInfo, which must not be null.
    /// </summary>
    public CEnemy(HeroEraProto.EnemyInfoProp proLeague, CEnemy enemyInfo)
    {
        iLeagueId_ = proLeague.league_id;
        iTemplateId_ = proLeague.template_id != enemyInfo.iTemplateId_ && proLeague.template_id != 0 ? proLeague.template_id : enemyInfo.iTemplateId_;
        strLeagueName_ = enemyInfo.strLeagueName_;
        iQuality_ = proLeague.quality != enemyInfo.iQuality_ && proLeague.quality != 0 ? proLeague.quality : enemyInfo.iQuality_;
        iLeagueLV_ = proLeague.league_lvl != enemyInfo.iLeagueLV_ && proLeague.league_lvl != 0 ? proLeague.league_lvl : enemyInfo.iLeagueLV_;
        iEnemyValue_ = proLeague.enemy_val != enemyInfo.iEnemyValue_ && proLeague.enemy_val != 0 ? proLeague.enemy_val : enemyInfo.iEnemyValue_;
        iRevengeNum_ = proLeague.revenge_num != enemyInfo.iRevengeNum_ && proLeague.revenge_num != 0 ? proLeague.revenge_num : enemyInfo.iRevengeNum_;
        iLeagueLoginTime_ = proLeague.logout_time != enemyInfo.iLeagueLoginTime_ && proLeague.logout_time != 0 ? proLeague.logout_time : enemyInfo.iLeagueLoginTime_;
        leagueIcon = proLeague.league_icon == 0 ? enemyInfo.leagueIcon : proLeague.league_icon;
    }

    /// <summary>
    /// Entries for which IsOverOneWeek is true go last and compare equal among themselves. The rest
    /// are ordered by iEnemyValue_, highest first. Only when enemy values are equal does the order
    /// fall to login time (-1 first, then ascending), then descending level, then ascending id. For
    /// example, values 50 and 20 put the 50 first even if its login time is larger. A null or
    /// non-CEnemy argument sorts after this one, and any failure is rethrown as a plain
    /// System.Exception.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            CEnemy info = obj as CEnemy;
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

            if (info.iEnemyValue_ == iEnemyValue_)
            {
                // 仇恨值一样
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
            else
            {
                // EnemyValue大的排在前面
                return info.iEnemyValue_.CompareTo(iEnemyValue_);
            }
        }
        catch (System.Exception ex)
        {

            throw new System.Exception(ex.Message);
        }
    }

    // 仇人仇恨类型
    public EEnemyHatredType GetEnemyHatredState()
    {
        // Returns the first hatred tier for every enemy; iEnemyValue_ is not consulted.
        return EEnemyHatredType.EN_ENEMY_HATRED_FIRST;
    }

    // 是否可报复
    public bool CanVenge()
    {
        // The limit is read from FriendDataManager on every call rather than stored on the enemy.
        int iLimit = MonoSingleton<FriendDataManager>.Instance().GetRevengeLimit();

        // True only while iRevengeNum_ is below the limit. With a limit of 3, counts 0 to 2 allow
        // revenge and 3 or more do not.
        return iRevengeNum_ >= iLimit ? false : true;
    }

    public QualityType GetQualityType()
    {
        // Red regardless of iQuality_.
        return QualityType.Red;
    }
}
