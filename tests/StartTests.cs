using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs from the program's start: the host's part creates "Main" and types and clicks with its
/// own commands, the server stand-in answers on 127.0.0.1:6001, as the README's run does.
/// </summary>
[Collection("Engine")]
public class StartTests : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    static StartTests()
    {
        new Thread(() => GameServer.Main(new string[0])) { IsBackground = true }.Start();
        SpinWait.SpinUntil(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == 6001), 10000);
    }

    public StartTests()
    {
        EngineLoop.Reset();
        // A new player on a new device: no saved account or server.
        PlayerPrefs.FolderPath = prefs;
        LoginScene.SelectCharacter = false;
        new GameObject("Main", typeof(Main));
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
    }

    public void Dispose()
    {
        // as a quit does: the handlers and the message cooldowns go with the program
        MonoSingleton<CNetworkManager>.instance.UnInit();
        MonoSingleton<CNetworkManager>.instance.Disconnect();
        EngineLoop.Reset();
        if (Directory.Exists(prefs))
        {
            Directory.Delete(prefs, true);
        }
    }

    static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    static string Text(string name)
    {
        return Start.Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>Closes the notice, picks the local server and logs in.</summary>
    static void LogIn(string user)
    {
        Start.Run("click BtnClose");
        Start.Run("click btnSelectArea");
        Start.Run("click all/grid/1");
        Start.Run("type user " + user);
        Start.Run("type pwd secret");
        Start.Run("click btnEnter");
    }

    [Fact]
    public void NoticeThenServerListAndTheLocalServerIsPicked()
    {
        Start.Run("click BtnClose");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIServer));
        Start.Run("click btnSelectArea");
        Assert.Equal("Normal", Text("all/grid/1/State"));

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
        Assert.True(LoginScene.SelectCharacter);
    }

    [Fact]
    public void SeedAccountReachesTheHomeScreenAndAgainAfterReLogin()
    {
        LogIn("seed");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome));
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
