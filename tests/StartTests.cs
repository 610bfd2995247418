/*
 * Each test drives the running client through the shared JobTests helpers: it clicks objects by
 * their scene path, steps the engine until a condition holds, then checks the open windows, the
 * PlayerPrefs the login saves, and manager state.
 */
using UnityEngine;
using Xunit;

/// <summary>The jobs from the program's start: pick a server, log in, the home screen.</summary>
public class StartTests : JobTests
{
    [Fact]
    public void NoticeThenServerListAndTheLocalServerIsPicked()
    {
        Start.Run("click BtnClose");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIServer));
        Start.Run("click btnSelectArea");
        Assert.Equal("Normal", Text("all/grid/1/State"));

        // Picking entry 1 in the list is what stores index 1 under the "Server" key checked below.
        Start.Run("click all/grid/1");

        Assert.Equal("内网", Text("Bottom/enter/current/label"));
        Assert.Equal(1, PlayerPrefs.GetInt("Server"));
        Assert.Equal("127.0.0.1", MonoSingleton<CNetworkManager>.instance.LastServer.IP);
    }

    [Fact]
    public void NewAccountLogsInIsSavedAndGoesOnToCreateItsRole()
    {
        LogIn("newcomer");

        StepUntil(() => UISceneLoading.Instance != null && UISceneLoading.Instance.Display);
        Assert.False(UIManager.Instance().IsOpen(WinID.UIServer));
        Assert.Equal("newcomer", PlayerPrefs.GetString("name"));
        // A new account has no role yet, so the login sets the flag that leads on to role
        // creation.
        Assert.True(LoginScene.SelectCharacter);
    }

    [Fact]
    public void SeedAccountReachesTheHomeScreenAndAgainAfterReLogin()
    {
        Home();
        Assert.Equal(StageType.MainUI, Main.instance.CurStage);
        Assert.Equal("Seed", Text("UILeague/Info/Name/LeagueName"));
        Assert.Equal("1", Text("UILeague/Info/LeagueLevel"));
        Assert.Equal("10000", Text("UILeague/Gold/Golds"));

        // the saved account and server: a second login is one click
        Main.ReLogin();
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
        Start.Run("click BtnClose");
        Start.Run("click btnEnter");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome));
        Assert.Equal("Seed", Text("UILeague/Info/Name/LeagueName"));
    }
}
