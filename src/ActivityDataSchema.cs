using UnityEngine;

/// <summary>领取在线有礼返回状态
/// 
/// </summary>
public enum ActOnlineRwdType
{
    /// <summary>没有到领奖时间
    /// 
    /// </summary>
    NOT_FETCH_TIME,
    /// <summary>可以领取
    /// 
    /// </summary>
    CAN_FETCH,
    /// <summary>领取了所有
    /// 
    /// </summary>
    FINISH_FETCH
}

/// <summary>领取每日连续签到返回状态
/// 
/// </summary>
public enum ActSignState
{
    /// <summary>奖励发放成功
    /// 
    /// </summary>
    SIGN,
    /// <summary>奖励发放失败
    /// 
    /// </summary>
    ADD,
    /// <summary>已领取
    /// 
    /// </summary>
    ALREADY
}

/// <summary>每日签到状态
/// 
/// </summary>
public enum ActSignType
{
    /// <summary>未签到，可以签到
    /// 
    /// </summary>
    INVALID = -1,
    /// <summary>未签到
    /// 
    /// </summary>
    NOT_SIGN,
    /// <summary>已签到
    /// 
    /// </summary>
    ALREADY_SIGN
}

/// <summary>活动在线领取状态
///
/// </summary>
public enum ActFetchType
{
    /// <summary>不可领取
    /// 
    /// </summary>
    NO_FETCH = 0,
    /// <summary>可领取
    /// 
    /// </summary>
    CAN_FETCH = 1,
    /// <summary>已领取
    /// 
    /// </summary>
    ALREADY_FETCH = 2,
    /// <summary>已过期
    /// 
    /// </summary>
    OUT_DATE_FETCH = 3
}

/// <summary>连续签到奖励领取类型
/// 
/// </summary>
public enum ActEveryDayRwdType
{
    /// <summary>无效领取
    /// 
    /// </summary>
    INVALID = -1,
    /// <summary>5天签到奖励
    /// 
    /// </summary>
    FIVE_DAY,
    /// <summary>10天签到奖励
    /// 
    /// </summary>
    TEN_DAY,
    /// <summary>21天签到奖励
    /// 
    /// </summary>
    TWENTY_ONE_DAY,
    /// <summary>领取全勤奖
    /// 
    /// </summary>
    FULL_MONTH
}

/// <summary>祈福分段类型
/// 
/// </summary>
public enum ActPrayRange
{
    /// <summary>1到2次祈福
    /// 
    /// </summary>
    BEGIN = 1,
    /// <summary>2到3次祈福
    /// 
    /// </summary>
    END = 3,
}
