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
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabRank) && Shown("Grid/2001/Objs/Name") == "Nightfall");
    }

    [Fact]
    public void HubShowsTheTitleAndTheArenaTopThree()
    {
        Hub();

        int level = Player.leagueBasicInfo.title_level;
        Assert.EndsWith(Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, level, PID.NameID)), Text("militaryrank/labelmilitary"));
        Assert.Equal("Ironwolf", Text("rankList/play1/labelname"));
        Assert.Equal("12", Text("rankList/play1/labelranking"));
        Assert.Equal("Crimson", Text("rankList/play2/labelname"));
    }

    [Fact]
    public void ArenaListsTheRivalsAndTheRecords()
    {
        Arena();

        // the player's own entry (rank 11, or 10 once the challenge below has won) is not a rival
        Assert.Equal("1", Text("Grid/2001/Objs/Rank"));
        Assert.Equal("Ironwolf", Text("Grid/2002/Objs/Name"));
        Assert.Equal(MonoSingleton<PVPDataManager>.instance.arenaReturn.win_num.ToString(), Text("TopLeft/wincount"));
        Assert.Throws<System.ArgumentException>(() => Start.Find("Grid/1"));

        Start.Run("click Bottom/BtnFightRecord");
        StepUntil(() => (Shown("htmlEngine/part0") ?? "").Contains("Nightfall beat you. Rank 10 to 11."));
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

        Start.Run("click Grid/2004");

        // won: 10 exploits; the battle scene "810001" is missing, so the code's own branch ends the fight
        // and opens the result window over the arena
        StepUntil(() => Player.leagueBasicInfo.title == title + 10 && UIManager.Instance().IsOpen(WinID.UIPVPFinsh));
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
        StepUntil(() => MonoSingleton<PVPDataManager>.instance.arenaReturn.win_3_flag == HeroEraProto.GetStatus.get_status_Had_Get);
        Assert.Equal(gold + 3000, Player.leagueBasicInfo.gold);
    }

    [Fact]
    public void SeriesRewardRefreshAndAFightUpToTheBattle()
    {
        Hub();
        Start.Run("click Tab/Series");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabSeries) && Shown("Grid/2011/Objs/Name") == "Ashlord");
        Assert.Equal("3", Text("TopLeft/yesterdaykill"));
        int gold = Player.leagueBasicInfo.gold;

        // yesterday's 3 kills: the Beheaded row 3
        Start.Run("click TopRight/Reward1");
        Assert.Equal("+1500", Text("UIGoods/Goods/Grid/0/Objs/Count"));
        Start.Run("click BtnSure");
        StepUntil(() => Shown("UITipText/panel/content") == "Claimed");
        Assert.Equal(gold + 1500, Player.leagueBasicInfo.gold);

        Start.Run("click TopRight/Btn1");
        Start.Run("click dialog/left");
        StepUntil(() => Shown("UITipText/panel/content") == "Purchase done");

        // 28/8 answered, the battle is made; its scene "810001" is missing: the code's own branch ends
        // the fight as lost and reopens the list
        Start.Run("click Grid/2011");
        StepUntil(() => Battle.IsInstance);
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabSeries) && !Battle.IsBattling);
    }

    [Fact]
    public void ALostSeriesFightMarksItsRivalWhoCanNotBeFoughtAgain()
    {
        Hub();
        Start.Run("click Tab/Series");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabSeries) && Shown("Grid/2011/Objs/Name") == "Ashlord");
        Start.Run("click Grid/2011");
        StepUntil(() => Battle.IsInstance);
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabSeries) && !Battle.IsBattling);

        // the list is not fetched again within ten minutes: the row itself shows the loss and, past
        // the request's 1.5 s, a tap sends no second fight (28/8)
        Assert.Equal("PVPshibai", Start.Find("Grid/2011/Objs/Do/BG").GetComponent<UISprite>().spriteName);
        Wait(60);
        System.Collections.Generic.List<string> sent = Logged(() =>
        {
            Start.Run("click Grid/2011");
            Wait(30);
        });
        Assert.DoesNotContain(sent, s => s.Contains("CMD_ROOT_PVP---8."));
    }

    [Fact]
    public void CupChestInspirationAndAFightUpToTheBattle()
    {
        Hub();
        Start.Run("click Tab/Cup");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabCup) && Shown("Items1/Grid/0/Objs/Name") == "Copperguard");
        int gold = Player.leagueBasicInfo.gold;
        int diamond = Player.leagueBasicInfo.diamond;

        // the copper chest: Strength row 1
        Start.Run("click Reward0");
        Assert.Equal("+500", Text("UIGoods/Goods/Grid/0/Objs/Count"));
        Start.Run("click BtnSure");
        StepUntil(() => Player.leagueBasicInfo.gold == gold + 500);

        Start.Run("click TopLeft/Btn1");
        Start.Run("click dialog/left");
        StepUntil(() => Text("TopLeft/Note") == "1/1");
        Assert.Equal(diamond - 20, Player.leagueBasicInfo.diamond);

        // as the series: the battle is made for 28/13's answer and ends at once
        Start.Run("click Items1/Grid/0");
        StepUntil(() => Battle.IsInstance);
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITabCup) && !Battle.IsBattling);
    }

    [Fact]
    public void NobilityRewardAndUpgrade()
    {
        Hub();
        Start.Run("click pvplobby/militaryrank");
        Assert.Equal("[49da23]Squire", Text("CurrentLevelInfo/Name/label"));
        Assert.Equal("[3cc6f1]Knight", Text("NextLevelInfo/Name/label"));
        int gold = Player.leagueBasicInfo.gold;

        // the Squire's daily reward: 1000 gold and 10 diamonds
        Start.Run("click Reward/BntGetReward");
        StepUntil(() => Text("Reward/BntGetReward/label") == "Claimed");
        Assert.Equal(gold + 1000, Player.leagueBasicInfo.gold);

        // Knight needs 500 exploits and 2000 gold
        Start.Run("click NextLevelInfo/BntUpgrade");
        StepUntil(() => Text("CurrentLevelInfo/Name/label") == "[3cc6f1]Knight");
        Assert.Equal(2, Player.leagueBasicInfo.title_level);
        Assert.Equal(gold - 1000, Player.leagueBasicInfo.gold);
    }

    [Fact]
    public void PvpShopExchangesAGoodForCoinsAndRefreshes()
    {
        Hub();
        Start.Run("click militaryrank/BntShop");
        Assert.Equal("Small EXP Potion", Text("ItemList/Item1/Name"));
        int coins = MonoSingleton<NobilityData>.instance.conquerCoin;
        Assert.Equal(coins.ToString(), Text("NeedConquerCoin/num"));

        Start.Run("click Item1/BtnL");
        StepUntil(() => Text("NeedConquerCoin/num") == (coins - 50).ToString());
        Assert.Equal(NobilityData.GoodsState.GS_GETTED, MonoSingleton<NobilityData>.instance.listGoodsData[0].state);

        Start.Run("click Bottom/BntRefresh");
        StepUntil(() => MonoSingleton<NobilityData>.instance.listGoodsData[0].state == NobilityData.GoodsState.GS_NOT_GETTED);
    }

    [Fact]
    public void RankingsOfTheArenaFromTheArenaAndAllThreeFromTheGuide()
    {
        Arena();
        Start.Run("click TopLeft/btnRank");
        StepUntil(() => Shown("Power/Current/2/Objs/Name") == "Seed");
        Assert.Equal("My rank:3", Text("UITop/Me"));
        Assert.Throws<System.ArgumentException>(() => Start.Find("Tab/Grade"));
        Start.Run("click UITop/Close");

        // the guide's menu, as a tap on the home scene's guide object opens it (UIHome.cs:118)
        UIManager.Instance().OpenWindow(WinID.UIGuide);
        Start.Run("click UIGuide/2");
        Start.Run("click Tab/Grade");
        StepUntil(() => Shown("Grade/Current/1/Objs/Name") == "Ironwolf");
        Assert.Equal("My rank:3", Text("UITop/Me"));
        Start.Run("click Tab/Beauty");
        StepUntil(() => Shown("Beauty/Current/1/Objs/Name") == "Seed");
        Assert.Equal("My rank:2", Text("UITop/Me"));
    }
}
