/// <summary>
/// 请求列表类
/// </summary>
public class CPlayer : System.IComparable
{
    public int iLeagueId_;
    public int iTemplateId_;
    public string strLeagueName_;
    public int iLeagueLV_;
    public int iLeagueLoginTime_;
    public int iQuality_;
    public int reqTime;
    public int passTime;
    public int leagueIcon;
    public CPlayer()
    {
    }

    /// <summary>
    /// Does not read a logout time, so iLeagueLoginTime_ keeps its default of 0.
    /// </summary>
    public CPlayer(HeroEraProto.ReqInfoProp proLeague)
    {
        iLeagueId_ = proLeague.league_id;
        reqTime = proLeague.req_time;
        passTime = proLeague.pass_time;
        iTemplateId_ = proLeague.template_id;
        strLeagueName_ = proLeague.league_name;
        iLeagueLV_ = proLeague.league_lvl;
        iQuality_ = proLeague.quality;
        leagueIcon = proLeague.league_icon;
    }

    /// <summary>
    /// Returns 1 for any argument, null or another CPlayer included, so none of the fields affect
    /// ordering.
    /// </summary>
    public int CompareTo(object obj)
    {
        //与外面的好友区分开来 统一排前面
        return 1;
    }

    public QualityType GetQualityType()
    {
        // Red regardless of iQuality_.
        return QualityType.Red;
    }
}
