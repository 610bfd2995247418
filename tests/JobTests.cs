using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// What every job test does: the server stand-in answers on 127.0.0.1:6001 (started once, in this
/// process), the host's part creates "Main" on a new device and the test types and clicks with the
/// host's own commands (Start.Run), as the README's run does.
/// </summary>
[Collection("Engine")]
public abstract class JobTests : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    static JobTests()
    {
        new Thread(() => GameServer.Main(new string[0])) { IsBackground = true }.Start();
        SpinWait.SpinUntil(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == 6001), 10000);
    }

    protected JobTests()
    {
        EngineLoop.Reset();
        // each test starts from the players of player.txt, and the client's tip throttle as a new program has it
        GameServer.Seed();
        UITipManager.previousTipId = 0;
        UITipManager.dialogCount = 0;
        typeof(UITipText).GetField("currentTipCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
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

    /// <summary>Runs frames until done holds (at most 1500: the server stand-in answers in real time), then asserts it.</summary>
    protected static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 1500 && !done(); i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    /// <summary>The log lines written while act runs (the client logs each message it sends).</summary>
    protected static System.Collections.Generic.List<string> Logged(Action act)
    {
        System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
        Application.RegisterLogCallback((text, stack, type) => log.Add(text));
        try
        {
            act();
        }
        finally
        {
            Application.RegisterLogCallback(null);
        }
        return log;
    }

    /// <summary>Lets n frames pass, as the host's "wait n" does.</summary>
    protected static void Wait(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Step();
            Thread.Sleep(5);
        }
    }

    /// <summary>The text of the visible label NAME (a name or the end of a path).</summary>
    protected static string Text(string name)
    {
        return Start.Find(name).GetComponent<UILabel>().text;
    }

    /// <summary>Whether an active object NAME is shown.</summary>
    protected static bool Shows(string name)
    {
        try
        {
            return Start.Find(name) != null;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    /// <summary>The text of the label NAME, or null while none is shown.</summary>
    protected static string Shown(string name)
    {
        return Shows(name) ? Text(name) : null;
    }

    /// <summary>Closes the notice, picks the local server and logs in.</summary>
    protected static void LogIn(string user)
    {
        Start.Run("click BtnClose");
        Start.Run("click btnSelectArea");
        Start.Run("click all/grid/1");
        Start.Run("type user " + user);
        Start.Run("type pwd secret");
        Start.Run("click btnEnter");
    }

    /// <summary>Logs in with the account user (the seed by default) and waits for the home screen.</summary>
    protected static void Home(string user = "seed")
    {
        LogIn(user);
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome));
    }
}
