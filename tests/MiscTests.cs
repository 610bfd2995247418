using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Entry, settings, GM commands and the rest: the start notice page, the activation code, the ban
/// and the anti-addiction timer, buying gold and energy from the bar, the "more" menu, logs, help
/// windows, tips and the marquee, clocks and analytics.
/// </summary>
public class MiscTests : JobTests
{
    /// <summary>The floating tip's text.</summary>
    static string Tip()
    {
        return Text("UITipText/panel/content");
    }

    [Fact]
    public void StartNoticeShowsThePageTheSettingsName()
    {
        UniWebView view = Object.FindObjectsOfType<UniWebView>().Single();

        StepUntil(() => view.Text != null);

        Assert.True(view.Shown);
        Assert.Contains("Welcome! The servers are open.", view.Text);
        Start.Run("click BtnClose");
        Assert.False(view.Shown);
        Assert.True(UIManager.Instance().IsOpen(WinID.UIServer));
    }

    [Fact]
    public void ActivationCodeAsTheServerAsksActivatesTheAccount()
    {
        LogIn("invited");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIActive));

        // the sure button is switched on by the typed keys (UIActive.cs:34), for 13 characters only
        Start.Run("type View/input ABCDEFGHJKLM");
        Assert.False(Start.Find("View/btnSure").collider.enabled);
        Start.Run("type View/input ABCDEFGHJKLMN");
        Start.Run("click View/btnSure");

        StepUntil(() => !UIManager.Instance().IsOpen(WinID.UIActive) && Shows("UITipText/panel/content"));
        Assert.Equal("The account is activated", Tip());
        // back to the login level: the notice opens again
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
    }

    [Fact]
    public void AnEmptyActivationCodeIsNotSent()
    {
        LogIn("invited2");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIActive));
        Assert.Equal("Enter the activation code", Text("View/input/label"));

        // the sure button is switched off: an answer would bring a tip
        Start.Run("click View/btnSure");
        Wait(90);

        Assert.False(Shows("UITipText/panel/content"));
        Assert.True(UIManager.Instance().IsOpen(WinID.UIActive));
    }

    [Fact]
    public void BannedAccountSeesTheEndOfItsBanAgainAtItsSecondLogin()
    {
        LogIn("banned");
        StepUntil(() => Shows("UITipDialog0/panel/content"));
        Assert.Equal("2027-01-01 00:00", Text("UITipDialog0/panel/content"));

        Start.Run("click UITipDialog0/panel/dialog/mid");

        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIHome));

        // the login window is built afresh after the re-login, so the ban check runs again
        Start.Run("click BtnClose");
        Start.Run("click btnEnter");

        StepUntil(() => Shows("UITipDialog0/panel/content"));
        Assert.Equal("2027-01-01 00:00", Text("UITipDialog0/panel/content"));
    }

    [Fact]
    public void AntiAddictionTimerHalvesRewardsAfterThreeHours()
    {
        LogIn("minor");

        StepUntil(() => MonoSingleton<CPlayerDataManger>.instance.ProduceRate == 0.5f);
        StepUntil(() => Shows("UITipText/panel/content") && Tip() == "Over 3 hours of play: rewards are halved.");
    }

    [Fact]
    public void GoldAndEnergyFromTheBarAskTheShop()
    {
        Home("misc");
        StepUntil(() => ShopDataManager.instance.GetShopIDByID(600001) != 0);
        int gold = int.Parse(Text("UILeague/Gold/Golds"));

        Start.Run("click UILeague/Gold");
        Assert.Equal("[ffffff]Gold", Text("UIBuy/Icon/Name"));
        Assert.Equal("20", Text("UIBuy/Price/Price"));
        Start.Run("click UIBuy/BtnSure");
        // the answer (26/6) closes the window and the bar rolls to the gold bought: BuyGold's 1000 at level 1
        StepUntil(() => !UIManager.Instance().IsOpen(WinID.UIBuy));
        StepUntil(() => Text("UILeague/Gold/Golds") == (gold + 1000).ToString());

        Start.Run("click UILeague/Vigor");
        Assert.Equal("[ffffff]Energy", Text("UIBuy/Icon/Name"));
    }

    [Fact]
    public void GmCommandsAddGoldAndDiamondsToTheBar()
    {
        Home("misc");
        int gold = int.Parse(Text("UILeague/Gold/Golds")), diamonds = int.Parse(Text("UILeague/Diamond/Diamonds"));
        Start.Run("click UIMain/Panel/btnGM");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIGM));

        Start.Run("click Btns/Grid/2");
        Start.Run("type InputValue 500");
        Start.Run("click BtnSend");
        StepUntil(() => Text("UILeague/Gold/Golds") == (gold + 500).ToString());

        Wait(100);
        Start.Run("click Btns/Grid/3");
        Start.Run("type InputValue 50");
        Start.Run("click BtnSend");
        StepUntil(() => Text("UILeague/Diamond/Diamonds") == (diamonds + 50).ToString());
    }

    /// <summary>Opens the "more" menu as its spot on the home scene does when tapped (UIHome.cs:123), then clicks NAME.</summary>
    static void Menu(string name)
    {
        UIManager.Instance().CloseAll();
        UIManager.Instance().OpenWindow(WinID.UIGuide);
        Start.Run("click UIGuide/" + name);
    }

    [Fact]
    public void MoreMenuOpensHeroMapCreditsNoticesAndRankings()
    {
        Home();
        UIManager.Instance().OpenWindow(WinID.UIGuide);
        Assert.Equal(new[] { "Download resources", "Hero map", "Rankings", "Notices", "Official site", "Credits", "Sound", "Log in again" },
            new[] { "0", "1", "2", "3", "5", "6", "7", "8" }.Select(b => Text("UIGuide/" + b + "/Label")));

        Menu("1");
        Assert.Equal("Knight", Text("UIHeroMap/Hero/Grid/0/Objs/heroName"));
        Menu("6");
        Assert.Equal("Credits", Text("UICredits/drag_panel/grid/item00"));
        Menu("3");
        Assert.Equal("Welcome to the game. Have fun!", Text("UINotice/NoticesRoot/Content/Label_Content"));
        Menu("2");
        Assert.True(UIManager.Instance().IsOpen(WinID.UITop));
    }

    [Fact]
    public void SoundSwitchesAreSavedAndComeBackWithTheLogin()
    {
        Home("misc");
        Menu("7");
        Assert.True(Shows("UISound/btnSound/ON"));

        Start.Run("click UISound/btnSound");

        Assert.True(Shows("UISound/btnSound/OFF"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Main.audio.mute);
        // whatever this device keeps, the server's setting (23/2) comes with the next login
        PlayerPrefs.SetInt("Sound", 1);
        Wait(10);
        Main.ReLogin();
        Assert.True(HelperDataManager.instance.SoundOn);
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
        Start.Run("click BtnClose");
        Start.Run("click btnEnter");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome));
        Assert.False(HelperDataManager.instance.SoundOn);
        Assert.True(HelperDataManager.instance.MusicOn);
    }

    [Fact]
    public void LogOutFromTheMenuAndLogInAgain()
    {
        Home();
        Menu("8");
        Assert.Equal("Log in again?", Text("UITipDialog0/panel/content"));

        Start.Run("click UITipDialog0/panel/dialog/left");

        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIHome));
        Assert.Equal(StageType.Login, Main.instance.CurStage);
    }

    [Fact]
    public void LogWindowOpensWithTheGestureAndShowsTheLog()
    {
        Home("misc");
        // the eight-then-nine-touch gesture ends here (LogManager.StateStep2)
        LogManager.instance.Invoke();
        Assert.True(UIManager.Instance().IsOpen(WinID.UIShowLog));

        Start.Run("click UIMain/Panel/btnGM");
        Start.Run("click Btns/Grid/8");
        Start.Run("type InputValue 10");
        Start.Run("click BtnSend");

        Assert.Contains("Send Msg:CMD_MAINSYSTEM---20.", Text("UIShowLog/Panel/text"));
        LogManager.instance.Invoke();
        Assert.False(UIManager.Instance().IsOpen(WinID.UIShowLog));
    }

    [Fact]
    public void HelpWindowsFromTheWindowsThatCallThem()
    {
        Home();
        // the activities' spot is on the home scene: opened as its tap does (UIGoods opens from the PVP rewards)
        // past the cooldown of UIHome's own login-reward request, which the window sends again
        Wait(300);
        UIManager.Instance().OpenWindow(WinID.UIActInfo, null, UIActType.LandRwd);
        StepUntil(() => Shows("LandRwd/BtnExplain"));
        Start.Run("click LandRwd/BtnExplain");
        Assert.Equal("Ends 2035/12/30. Rank 20 to 2.", Text("UIExplain/Info"));
    }

    [Fact]
    public void ServerTipAndMarqueeLine()
    {
        Home("news");

        StepUntil(() => Shows("UITipText/panel/content") && Tip() == "Energy is full");
        StepUntil(() => Shown("UIMain/Panel/ad_module/context/Label") == "Double gold in every dungeon this weekend!");
    }

    [Fact]
    public void ClocksCountFromTheServersTime()
    {
        // as a new program has it: no clock from an earlier login
        typeof(TimeMgr).GetProperty("Instance").SetValue(null, null);
        Home();
        double now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        Assert.InRange(TimeMgr.Instance.CurrentServerSecond, now - 5, now + 5);
        // the server's open time, which this machine's clock does not give
        Assert.InRange(TimeMgr.Instance.OpenServerTime, 1, now);
        Assert.InRange(TimeMgr.Instance.GameStartPassLength, 0, 30);
        // the game clock runs eight hours ahead of the server's epoch seconds, its day starts at its midnight
        Assert.InRange(CGameTimer.instance.GameCurTime, now + 28800 - 5, now + 28800 + 5);
        Assert.Equal(0, (CGameTimer.instance.gameCurDayZeroTime) % 86400);
    }

    [Fact]
    public void AnalyticsEventsAreRecordedAndTheirPostFails()
    {
        Umeng.Analytics.Calls.Clear();
        Home();
        Assert.Contains("Event(" + GameCounter.LoginOK + ")", Umeng.Analytics.Calls);

        // as a guide's first step counts it (GuideTemplate.cs:88)
        StatisticalDataManager.instance.StatisticalData("GUIDEBegin_GuideBattle1", 1);

        Assert.Contains("Event(guide_battle1_begin)", Umeng.Analytics.Calls);
        Assert.Equal(1, StatisticalDataManager.instance.dataDic["guide_battle1_begin"]);
        List<string> log = Logged(() =>
        {
            StatisticalDataManager.instance.StartCoroutineSendData();
            StepUntil(() => StatisticalDataManager.instance.dataDic.Count == 0);
        });
        Assert.Contains(log, s => s.StartsWith("SendDataError:"));
    }
}
