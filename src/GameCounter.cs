/*
 * Static wrapper that forwards game analytics calls to the Umeng SDK. Begin starts the SDK session
 * from the fields of the scene's GameCounter component. The Event, EventBegin/EventEnd, Pay, Buy,
 * level, user and Bonus wrappers pass their arguments straight through, and most of them also
 * write a line through Main.Log. Most wrappers return silently while no GameCounter has run Awake,
 * so those calls are dropped, not queued. The static readonly strings are the event ids that
 * callers pass to Event. The nested enums are cast by number onto Umeng's GA enums.
 */
using UnityEngine;
using System.Collections.Generic;
using Umeng;
public class GameCounter : MonoBehaviour
{
    public string AppId = string.Empty;
    /// <summary>
    /// Begin overwrites this with uMengChannel before starting the SDK, so a value set here is
    /// replaced whenever Begin runs.
    /// </summary>
    public string AppKey = "YOUR_UMENG_APP_KEY";
    /// <summary>
    /// Passed as the channel id argument when Begin starts the SDK.
    /// </summary>
    public string Channel = string.Empty;
    /// <summary>
    /// Begin copies this into AppKey, so this is the value the SDK actually receives as its app
    /// key.
    /// </summary>
    public string uMengChannel = string.Empty;

    /// <summary>
    /// Stays null until some GameCounter runs Awake, and the static wrappers test it as their
    /// on/off switch.
    /// </summary>
    public static GameCounter Instance { get; private set; }

    void Awake()
    {
        // Replaces any earlier instance without a check, so if several GameCounter components
        // exist, the last one to wake supplies the fields Begin reads.
        Instance = this;
    }

    /// <summary>
    /// 重启友盟
    /// </summary>
    public static void Begin()
    {
        // Begin must come after Awake; if it is called earlier, the SDK is never started by this
        // call.
        if (null == Instance)
            return;

        Main.Log("GA begin");

        // Android忽略Appid
        Instance.AppKey = Instance.uMengChannel;

        // Calling Begin again restarts the SDK with whatever values the fields hold at that
        // moment.
        Analytics.StartWithAppKeyAndChannelId(Instance.AppKey, Instance.Channel);
    }

    /// <summary>
    /// The SDK receives the string value, not the field name. For example, LoginOK reports
    /// "LoginSucceed" and LoginEnterClick reports "LonginEnterClick" exactly as spelled, so reports
    /// must be matched against these values.
    /// </summary>
    public static readonly string LoginEnterClick = "LonginEnterClick"; //登录页面能够点击进入游戏
    public static readonly string LoginOK = "LoginSucceed";              //当天登录成功
    public static readonly string LoginFail = "LoginFail";                //当天登录失败
    public static readonly string CreateButtonClick = "CreateButtonClick";  //点击创建角色界面的"创建角色，走进古代"按钮
    public static readonly string CreateRoleOK = "CreateRoleSucceed";         //角色成功创建
    public static readonly string CreateRoleFail = "CreateRoleFail";            //角色创建失败
    public static readonly string SkipGuide = "SkipGuide";                   //跳转任务引导
    public static readonly string Chat = "Chat";                            //聊天
    public static readonly string LoadRes = "LoadRes";                      //中性加载资源进度
    public static readonly string ChargeEnter = "EnterChargePage";          //打开充值页面
    public static readonly string BuyClick = "BuyClick";                    //点击道具的购
    public static readonly string BuyOK = "BuyOK";                          //买成功
    public static readonly string BuyFail = "BuyFail";                      //买失败
    public static readonly string ChargeClick = "ChargeClick";              //点击充值的充值按钮 IOS已透传参数过
    public static readonly string ChargeOK = "ChargeOK";                    //充值成功
    public static readonly string ChargeFail = "ChargeFail";                 //充值失败

    /// <summary>
    /// These ids follow the same rule as the ones above: for example, UIEquipmentOnClick sends
    /// "UIEquipment".
    /// </summary>
    public static readonly string UIChatOnClick = "UIChatOnClick";
    public static readonly string ActSeventDayLonin = "ActSeventDayLonin";
    public static readonly string ActOnlineReward = "ActOnlineReward";
    public static readonly string ActEveryDaySign = "ActEveryDaySign";
    public static readonly string ActTopRwd = "ActTopRwd";
    public static readonly string ActLandRwd = "ActLandRwd";
    public static readonly string ActClassRwd = "ActClassRwd";
    public static readonly string ActWelfareOfWorld = "ActWelfareOfWorld";

    public static readonly string UIEquipmentOnClick = "UIEquipment"; 
    public static readonly string UIPVPOnClick = "UIPVP";
    public static readonly string UIHeroOnClick = "UIHeroOnClick";
    public static readonly string UIDunOnClick = "UIDunOnClick";
    public static readonly string UIMainPage = "UIMainPage";
    public static readonly string UILoading = "UILoading";
    public static readonly string UIHomeOnClick = "UIHomeOnClick";
    public static readonly string UIFirstChargeOnClick = "UIFirstChargeOnClick";
    public static readonly string FirstCharge = "FirstCharge";

    public static readonly string UIBagOnclick ="UIBagOnclick";
    public static readonly string UIActOnClick = "UIActOnClick";
    public static readonly string UITaskOnClick = "UITaskOnClick";
    public static readonly string UIFriendOnClick = "UIFriendOnClick";
    public static readonly string UIEmailOnClick = "UIEmailOnClick";
    public static readonly string UIHeroSummonOnClick = "UIHeroSummonOnClick";
    public static readonly string HeroSummonSuccess = "HeroSummonSuccess";
    public static readonly string HeroSummonFail = "HeroSummonFail";
    public static readonly string UIShopOnClick = "UIShopOnClick"; 
    public static readonly string BtnBackOnClick = "BtnBackOnClick";
    public static readonly string GameExit = "GameExit";

    /// <summary>
    /// Plain event with only an id. The log text joins "GA Event" and the id with no separator, so
    /// Chat logs as "GA EventChat".
    /// </summary>
    public static void Event(string eventId)
    {
        if (null == Instance)
            return;

        Main.Log("GA Event" + eventId);

        Analytics.Event(eventId);
    }

    /// <summary>
    /// Sends the id together with a string-to-string attribute map, which goes to the SDK
    /// unchanged.
    /// </summary>
    public static void Event(string eventId, Dictionary<string, string> attributes)
    {
        if (null == Instance)
            return;

        Main.Log("GA Event" + eventId);

        Analytics.Event(eventId, attributes);
    }

    /// <summary>
    /// Sends the id together with a single label string.
    /// </summary>
    public static void Event(string eventId, string label)
    {
        if (null == Instance)
            return;

        Main.Log("GA Event" + eventId);

        Analytics.Event(eventId, label);
    }

    /// <summary>
    /// 自定义事件执行开始
    /// </summary>
    public static void EventBegin(string eventId)
    {
        if (null == Instance)
            return;

        // Same concatenation as Event: the id follows "GA EventBegin" with no space.
        Main.Log("GA EventBegin" + eventId);

        Analytics.EventBegin(eventId);
    }

    /// <summary>
    /// 自定义事件执行结束。和EventBegin一起使用
    /// </summary>
    public static void EventEnd(string eventId)
    {
        if (null == Instance)
            return;

        Main.Log("GA EventEnd" + eventId);

        // The id must be the same string passed to EventBegin for the two calls to pair up.
        Analytics.EventEnd(eventId);
    }

    /// <summary>
    /// 是否打印调试log
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public static void SetLogEnabled(bool value)
    {
        if (null == Instance)
            return;

        // Writes no Main.Log line; it only switches the SDK's own logging.
        Analytics.SetLogEnabled(value);
    }

    /// <summary>
    /// 游戏充值金额统计
    /// </summary>
    /// <param name="cash">现金数目.</param>
    /// <param name="source">支付渠道.</param>
    /// <param name="coin">虚拟币数目.</param>
    public static void Pay(double cash, PaySource source, double coin)
    {
        if (null == Instance)
            return;

        // The cast keeps the numeric value, so 支付宝 = 2 reaches Umeng as its PaySource 2. The log
        // line comes after the SDK call, so it is skipped if that call throws.
        Umeng.GA.Pay(cash, (Umeng.GA.PaySource)source, coin);
        Main.Log(string.Format("GA Pay: cash={0}, source={1}, coin={2}", cash, source, coin));
    }

    /// <summary>
    /// 游戏内购买统计(充值统计，单机游戏消费统计接口)
    /// </summary>
    /// <param name="item">购买的商品名称.</param>
    /// <param name="amount">购买商品的数量.</param>
    /// <param name="price">购买商品的单价.</param>
    public static void Buy(string item, int amount, double price)
    {
        if (null == Instance)
            return;

        // Item name, count and unit price go to the SDK as given, and the log line follows the
        // call.
        Umeng.GA.Buy(item, amount, price);
        Main.Log(string.Format("GA Buy: item={0}, amount={1}, price={2}", item, amount, price));
    }

    //关卡统计基础数据

    /// <summary>
    /// 开始关卡统计任务
    /// </summary>
    /// <param name="level">关卡名字.</param>
    public static void StartLevel(string level)
    {
        // Use the same level string here and in FinishLevel or FailLevel so the SDK can pair the
        // start with its outcome.
        Umeng.GA.StartLevel(level);
        Main.Log(string.Format("GA StartLevel: {0}", level));
    }

    /// <summary>
    /// 完成游戏关卡
    /// </summary>
    /// <param name="level">关卡名字.</param>
    public static void FinishLevel(string level)
    {
        if (null == Instance)
            return;

        Umeng.GA.FinishLevel(level);
        Main.Log(string.Format("GA FinishLevel: {0}", level));
    }

    /// <summary>
    /// 未能完成游戏关卡
    /// </summary>
    /// <param name="level">关卡名字.</param>
    public static void FailLevel(string level)
    {
        if (null == Instance)
            return;

        // Unlike FinishLevel, this logs before calling the SDK.
        Main.Log(string.Format("GA FailLevel: {0}", level));

        Umeng.GA.FailLevel(level);
    }

    //用户统计基础数据

    /// <summary>
    /// 设定游戏当前账户所拥有的等级 统计玩家基础信息 
    /// </summary>
    /// <param name="level">游戏内玩家账户所拥有的等级.</param>
    public static void SetUserLevel(string level)
    {
        if (null == Instance)
            return;

        Umeng.GA.SetUserLevel(level);
        Main.Log(string.Format("GA SetUserLevel: {0}", level));
    }

    /// <summary>
    /// 设定玩家用户信息
    /// </summary>
    /// <param name="userId">用户ID.</param>
    /// <param name="gender">性别.</param>
    /// <param name="age">年龄.</param>
    /// <param name="platform">平台.</param>
    public static void SetUserInfo(string userId, Gender gender, int age, string platform)
    {
        if (null == Instance)
            return;

        // Gender is cast by number (Unknown 0, Male 1, Female 2), and nothing is logged.
        Umeng.GA.SetUserInfo(userId, (Umeng.GA.Gender)gender, age, platform);
    }

    /// <summary>
    /// 用户在游戏中获得虚拟币的统计接口:用于记录玩家通过游戏的活动获得虚拟币的情况 虚拟币获得统计
    /// </summary>
    /// <param name="item">道具名称.</param>
    /// <param name="amount">数目.</param>
    /// <param name="price">道具单价.</param>
    /// <param name="source">虚拟币来源.必传</param>
    public static void Bonus(string item, int amount, double price, BonusSource source)
    {
        if (null == Instance)
            return;

        // Item form of Bonus; source is cast by number onto Umeng's BonusSource, and nothing is
        // logged.
        Umeng.GA.Bonus(item, amount, price, (Umeng.GA.BonusSource)source);
    }

    public static void Bonus(double coin, BonusSource source)
    {
        if (null == Instance)
            return;

        // Coin-only form of Bonus: it takes an amount of virtual currency and a source, with no
        // item.
        Umeng.GA.Bonus(coin, (Umeng.GA.BonusSource)source);
    }

    /// <summary>
    /// 支付平台来源.
    /// </summary>
    public enum PaySource
    {
        /// <summary>
        /// These numbers are what Umeng receives after the cast in Pay. Source9 to Source20 give
        /// names to the remaining numbers up to 20, so any of them can be passed.
        /// </summary>
        AppStore = 1,
        支付宝 = 2,
        网银 = 3,
        财付通 = 4,
        移动 = 5,
        联通 = 6,
        电信 = 7,
        Paypal = 8,
        Source9 = 9,
        Source10 = 10,
        Source11 = 11,
        Source12 = 12,
        Source13 = 13,
        Source14 = 14,
        Source15 = 15,
        Source16 = 16,
        Source17 = 17,
        Source18 = 18,
        Source19 = 19,
        Source20 = 20
    };

    /// <summary>
    /// 充值渠道来源
    /// </summary>
    public enum BonusSource
    {
        /// <summary>
        /// Cast by number in both Bonus overloads. Source4 to Source10 name the numbers after the
        /// three named sources.
        /// </summary>
        玩家赠送 = 1,
        开发商赠送 = 2,
        游戏奖励 = 3,
        Source4 = 4,
        Source5 = 5,
        Source6 = 6,
        Source7 = 7,
        Source8 = 8,
        Source9 = 9,
        Source10 = 10
    };

    /// <summary>
    /// 设定游戏账户的性别 玩家用户信息
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values are cast directly onto Umeng's Gender in SetUserInfo.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
