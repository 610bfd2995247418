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

    /// <summary>The home screen of the account "misc", a copy of the seed whose figures the jobs here may change.</summary>
    static void MiscHome()
    {
        LogIn("misc");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome));
    }

    static bool Shows(string name)
    {
        try
        {
            return Start.Find(name) != null;
        }
        catch (System.ArgumentException)
        {
            return false;
        }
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

        Start.Run("type View/input ABCDEFGHJKLMN");
        Start.Run("click View/btnSure");

        StepUntil(() => !UIManager.Instance().IsOpen(WinID.UIActive) && Shows("UITipText/panel/content"));
        Assert.Equal("The account is activated", Tip());
        // back to the login level: the notice opens again
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
    }

    [Fact]
    public void EmptyActivationCodeGetsTheGamesMessage()
    {
        LogIn("invited2");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIActive));
        Assert.Equal("Enter the activation code", Text("View/input/label"));

        Start.Run("click View/btnSure");

        StepUntil(() => Shows("UITipText/panel/content"));
        Assert.Equal("Enter a gift code", Tip());
        Assert.True(UIManager.Instance().IsOpen(WinID.UIActive));
    }

    [Fact]
    public void BannedAccountSeesTheEndOfItsBanThenLogsInAgain()
    {
        LogIn("banned");
        StepUntil(() => Shows("UITipDialog0/panel/content"));
        Assert.Equal("2027-01-01 00:00", Text("UITipDialog0/panel/content"));

        Start.Run("click UITipDialog0/panel/dialog/mid");

        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIHome));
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
        MiscHome();
        StepUntil(() => ShopDataManager.instance.GetShopIDByID(600001) != 0);
        List<string> sent = new List<string>();
        Application.RegisterLogCallback((text, stack, type) => sent.Add(text));

        Start.Run("click UILeague/Gold");
        Assert.Equal("[ffffff]Gold", Text("UIBuy/Icon/Name"));
        Assert.Equal("20", Text("UIBuy/Price/Price"));
        Start.Run("click UIBuy/BtnSure");
        Assert.Contains(sent, s => s.Contains("Send Msg:CMD_ROOT_SHOP---5."));

        Start.Run("click UIBuy/BtnCancle");
        Start.Run("click UILeague/Vigor");
        Assert.Equal("[ffffff]Energy", Text("UIBuy/Icon/Name"));
        Application.RegisterLogCallback(null);
    }

    [Fact]
    public void GmCommandsAddGoldAndDiamondsToTheBar()
    {
        MiscHome();
        Start.Run("click UIMain/Panel/btnGM");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIGM));

        Start.Run("click Btns/Grid/2");
        Start.Run("type InputValue 500");
        Start.Run("click BtnSend");
        StepUntil(() => Text("UILeague/Gold/Golds") == "10500");

        Wait(100);
        Start.Run("click Btns/Grid/3");
        Start.Run("type InputValue 50");
        Start.Run("click BtnSend");
        StepUntil(() => Text("UILeague/Diamond/Diamonds") == "150");
    }
}
