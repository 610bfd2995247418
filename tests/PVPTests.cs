using Xunit;

/// <summary>
/// The PVP jobs from the home screen: the hub, the arena (list, records, rewards, a bought attempt
/// and a challenge up to the battle's start), the series, the cup, the title and its shop, the
/// rankings. The server stand-in keeps its state for the whole run: the arena test spends the one
/// attempt it buys, so the seed's arena has none left before and after it.
/// </summary>
public class PVPTests : JobTests
{
    static CPlayerDataManger Player
    {
        get { return MonoSingleton<CPlayerDataManger>.instance; }
    }

    /// <summary>The text of the visible label NAME, or null while there is none.</summary>
    static string Shown(string name)
    {
        try
        {
            return Text(name);
        }
        catch (System.ArgumentException)
        {
            return null;
        }
    }

    /// <summary>Opens the PVP hub from the main bar and waits for its top three.</summary>
    static void Hub()
    {
        Home();
        Start.Run("click Buttons/UIPVP");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIPVP) && Text("rankList/play0/labelname") == "Nightfall");
    }

    /// <summary>Opens the arena from the hub and waits for its list.</summary>
    static void Arena()
    {
        Hub();
        Start.Run("click Tab/Rank");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabRank) && Text("myRank/Rankcount") == "11");
    }

    [Fact]
    public void HubShowsTheTitleAndTheArenaTopThree()
    {
        Hub();

        Assert.Equal("[49da23]Squire", Text("militaryrank/labelmilitary"));
        Assert.Equal("Ironwolf", Text("rankList/play1/labelname"));
        Assert.Equal("12", Text("rankList/play1/labelranking"));
        Assert.Equal("Crimson", Text("rankList/play2/labelname"));
    }

    [Fact]
    public void ArenaListsTheRivalsAndTheRecords()
    {
        Arena();

        Assert.Equal("Ironwolf", Text("Grid/2002/Objs/Name"));
        Assert.Equal("8", Text("Grid/2002/Objs/Rank"));
        Assert.Equal("2", Text("TopLeft/wincount"));
        Assert.Throws<System.ArgumentException>(() => Start.Find("Grid/1"));

        Start.Run("click Bottom/BtnFightRecord");
        StepUntil(() => (Shown("htmlEngine/part0") ?? "").EndsWith("Nightfall beat you. Rank 10 to 11."));
    }

    [Fact]
    public void ArenaBuysAnAttemptAndTheChallengeGoesToTheBattle()
    {
        Arena();
        Start.Run("click TopLeft/Btn1");
        Assert.Equal("Buy a challenge? (0/1) Costs 20 diamonds.", Text("UITipDialog0/panel/content"));
        Start.Run("click dialog/left");
        StepUntil(() => Text("TopLeft/Note") == "1");
        int title = Player.leagueBasicInfo.title;

        Start.Run("click Grid/2002");

        // won: 10 exploits, and the arena closes for the battle scene "810001"
        StepUntil(() => Player.leagueBasicInfo.title == title + 10 && !UIManager.Instance().IsOpen(WinID.UITabRank));
        Assert.Equal(title, MonoSingleton<PVPDataManager>.instance.lastExploit);
    }

    [Fact]
    public void ArenaChallengeWithNoAttemptsLeftShowsTheGamesTip()
    {
        Arena();
        Assert.Equal("0", Text("TopLeft/Note"));

        Start.Run("click Grid/2002");

        StepUntil(() => Shown("UITipText/panel/content") == "No challenges left");
        Assert.True(UIManager.Instance().IsOpen(WinID.UITabRank));
    }

    [Fact]
    public void ArenaDailyAndStreakRewardsAreClaimed()
    {
        Arena();
        int gold = Player.leagueBasicInfo.gold;
        int diamond = Player.leagueBasicInfo.diamond;

        // yesterday's rank 11: the Arenadaily row of rank 11
        Start.Run("click TopLeft/dayreward");
        Assert.Equal("+2000", Text("UIGoods/Goods/Grid/0/Objs/Count"));
        Start.Run("click BtnSure");
        StepUntil(() => Shown("UITipText/panel/content") == "Claimed");
        Assert.Equal(gold + 2000, Player.leagueBasicInfo.gold);
        Assert.Equal(diamond + 20, Player.leagueBasicInfo.diamond);
        Assert.Equal(HeroEraProto.GetStatus.get_status_Had_Get, MonoSingleton<PVPDataManager>.instance.arenaReturn.award_status_1);

        // the chest of 3 wins in a row
        Wait(30);
        Start.Run("click TopRight/Reward1");
        Start.Run("click BtnSure");
        StepUntil(() => Player.leagueBasicInfo.gold == gold + 3000);
        Assert.Equal(HeroEraProto.GetStatus.get_status_Had_Get, MonoSingleton<PVPDataManager>.instance.arenaReturn.win_3_flag);
    }
}
