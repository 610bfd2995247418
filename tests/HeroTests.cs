/*
 * Drives the client's hero, team and summon screens through Start.Run clicks and checks the result
 * in two places: the labels on screen and the HeroDataManager singleton. Each test logs in as
 * "heroes", opens the hero list or the summon window, and acts. It then polls with StepUntil until
 * the server's answer has reached the client's state. Row finds a hero's row by its name and level
 * label, so tests do not depend on list order. Heroes are otherwise checked by the numeric ids
 * passed to GetHero. Repeated requests are spaced with Wait so the client's cooldowns let them
 * through.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The hero and team jobs from the home screen, with the seed heroes (stubs/GameServer/player.txt,
/// "heroes and team") on the account "heroes", which no other area's tests change; each test finds
/// its own hero's row by name and level, as the server keeps one player for all these tests.
/// </summary>
public class HeroTests : JobTests
{
    /// <summary>
    /// Reads the singleton on every access instead of caching it, because each test's constructor
    /// creates a new Main object.
    /// </summary>
    static HeroDataManager Heroes
    {
        get { return MonoSingleton<HeroDataManager>.instance; }
    }

    /// <summary>The path of the visible row of LIST whose name holds NAME and whose level starts with LEVEL.</summary>
    static string Row(string list, string name, string level = "")
    {
        // Scans only slots 0 to 4 of the list's Current page, so a hero further down the list is
        // never found.
        for (int i = 0; i < 5; i++)
        {
            string row = list + "/Current/" + i + "/Objs/";
            // Text throws ArgumentException when Start.Find finds no label, so an empty or missing
            // slot is skipped instead of failing the search.
            try
            {
                // An omitted level is "", and every string starts with "", so any level matches.
                // The trailing slash keeps levels apart: "Level:20/100" does not start with
                // "Level:2/".
                if (Text(row + "Name").Contains(name) && Text(row + "Level").StartsWith(level))
                {
                    return row;
                }
            }
            catch (ArgumentException)
            {
            }
        }
        // The failure message lists every hero's name and level from the client's HeroList, to
        // show what the rows could have held.
        throw new ArgumentException("no row " + name + " " + level + " in " + list + ": " + string.Join(", ", Heroes.HeroList.ConvertAll(h => h.name + ((Hero)h).lev)));
    }

    static void OpenHeroes()
    {
        // Home returns only after the home screen is open, so the hero button exists when it is
        // clicked.
        Home("heroes");
        Start.Run("click Buttons/UIHero");
        Assert.True(UIManager.Instance().IsOpen(WinID.UIHero));
    }

    [Fact]
    public void HeroListThenOneHerosDetailsAndIntroduction()
    {
        OpenHeroes();
        // The count label is built from the client's own hero list against a fixed capacity of
        // 100.
        Assert.Equal("Owned:" + Heroes.HeroList.Count + "/100", Text("UIHero/Bottom/Count"));
        Assert.Equal("[0000ff]In the team", Text(Row("UIHero/Heros", "Knight") + "Info"));

        // "Level:20/" selects the level-20 Ranger and not the level-2 one, which also starts with
        // "Level:2".
        Start.Run("click " + Row("UIHero/Heros", "Ranger", "Level:20/") + "Icon");

        Assert.True(UIManager.Instance().IsOpen(WinID.UIHeroShow));
        Assert.Contains("Ranger", Text("UIHeroShow/Property/Name"));
        Assert.Equal("Level：20", Text("UIHeroShow/Property/Level"));
        Start.Run("click UIHeroShow/BtnIntroduce");
        Assert.Contains("Ranger", Text("UIHeroIntroduce/Show/Name"));

        // the device's back key closes the top window (UIManager.LateUpdate)
        Start.Run("back");
        // One frame is needed because the back key is handled during a frame update, not by the
        // Run call itself.
        Wait(1);
        Assert.False(UIManager.Instance().IsOpen(WinID.UIHeroIntroduce));
        Assert.True(UIManager.Instance().IsOpen(WinID.UIHeroShow));
    }

    [Fact]
    public void FeedingAHeroRaisesItsLevelAndTheFedHeroGoes()
    {
        OpenHeroes();
        // BtnR on a hero row opens the panel whose Upgrade part holds the feeding controls.
        Start.Run("click " + Row("UIHero/Heros", "Ranger", "Level:2/") + "BtnR");
        Start.Run("click Upgrade/BtnAdd");
        // Removing "/Objs/" turns the label path into the row's own path, so the click selects the
        // Sorceress as the hero to feed.
        Start.Run("click " + Row("UISale/MergeHeros", "Sorceress", "Level:4/").Replace("/Objs/", ""));
        Start.Run("click UISale/Bottom/BtnSure");
        // The label previews the exp the chosen hero gives before anything is sent.
        Assert.Equal("Exp gained: 200", Text("Upgrade/AddExp"));

        Start.Run("click Upgrade/BtnUpgrade");

        // the Ranger's level as the client keeps it after 16/2 (the window's label previews 3 before the request)
        StepUntil(() => Heroes.GetHero(3).lev == 3);
        // The hero that was fed is removed from the client's list once the answer arrives.
        Assert.Null(Heroes.GetHero(4));
    }

    [Fact]
    public void FeedingWithoutALevelFillsTheBarFromEmpty()
    {
        OpenHeroes();
        Start.Run("click " + Row("UIHero/Heros", "Sentinel", "Level:5/") + "BtnR");
        Start.Run("click Upgrade/BtnAdd");
        Start.Run("click " + Row("UISale/MergeHeros", "Sorceress", "Level:4/").Replace("/Objs/", ""));
        Start.Run("click UISale/Bottom/BtnSure");

        Start.Run("click Upgrade/BtnUpgrade");

        // 200 of the 500 exp level 5 takes: the bar runs from 0 to 0.4, the level stays 5
        StepUntil(() => Heroes.GetHero(6).exp == 200);
        // The compare is exact, 200 / 500 = 0.4, and StepUntil keeps stepping until the bar
        // settles on that value.
        StepUntil(() => Start.Find("Upgrade/BarRate").GetComponent<UISlider>().sliderValue == 0.4f);
        Assert.Equal("5", Text("Upgrade/Level"));
    }

    [Fact]
    public void EvolvingAHeroRaisesItsQuality()
    {
        OpenHeroes();
        Start.Run("click " + Row("UIHero/Heros", "Ranger", "Level:20/") + "BtnR");
        // The quality is read before evolving, because the expected label is this value plus one.
        int quality = Heroes.GetHero(5).QualityPerformance;
        Assert.Equal("+" + quality, Text("Evolve/EvolveInfo/LQuality"));

        Start.Run("click Evolve/BtnEvolve");

        StepUntil(() => Text("Evolve/EvolveInfo/LQuality") == "+" + (quality + 1));
    }

    [Fact]
    public void DismissingAHeroTurnsItIntoSouls()
    {
        OpenHeroes();
        // The generic soul count is saved first, so the gain from dismissing the Sentinel can be
        // measured as exactly 5.
        int souls = Soul.genericSoulCount;
        Start.Run("click UIHero/Top/BtnSpilt");
        Assert.Equal("Dismiss", Text(Row("UIHeroDepot/ResolveHero", "Sentinel") + "Btn/Lbl"));
        // A hero in the team shows "In the team" on its button instead of "Dismiss".
        Assert.Equal("In the team", Text(Row("UIHeroDepot/ResolveHero", "Knight") + "Btn/Lbl"));

        Start.Run("click " + Row("UIHeroDepot/ResolveHero", "Sentinel") + "Btn");

        StepUntil(() => Heroes.GetHero(6) == null);
        StepUntil(() => Soul.genericSoulCount == souls + 5);
        // Row throws once no visible slot holds the dismissed Sentinel.
        Assert.Throws<ArgumentException>(() => Row("UIHeroDepot/ResolveHero", "Sentinel"));
    }

    [Fact]
    public void LockingAHero()
    {
        OpenHeroes();
        Start.Run("click " + Row("UIHero/Heros", "Ranger", "Level:20/") + "Icon");
        Assert.Equal("Lock", Text("UIHeroShow/BtnLock/Label"));

        Start.Run("click UIHeroShow/BtnLock");

        StepUntil(() => Text("UIHeroShow/BtnLock/Label") == "Unlock");
        Assert.True(Heroes.GetHero(5).locked);
    }

    [Fact]
    public void LearningAHerosFurySkill()
    {
        OpenHeroes();
        Start.Run("click " + Row("UIHero/Heros", "Ranger", "Level:20/") + "Icon");
        // The first skill slot of the show window opens the fury skill window for this hero.
        Start.Run("click UIHeroShow/Skills/0");
        Assert.Equal("Scrolls:1/1", Text("UIFurySkill/Skills/Grid/Item/Num"));
        Assert.Equal("Learn", Text("UIFurySkill/Skills/Grid/Item/BtnL/Name"));

        Start.Run("click UIFurySkill/Skills/Grid/Item/BtnL");

        StepUntil(() => Text("UIFurySkill/Skills/Grid/Item/BtnL/Name") == "Learnt");
        Assert.True(Heroes.GetHero(5).finalSkillActive);
    }

    [Fact]
    public void AHerosRelationsListTheHeroesTheyNeed()
    {
        OpenHeroes();
        Start.Run("click " + Row("UIHero/Heros", "Knight") + "Icon");

        // The third skill slot opens the relation window, which lists the heroes the relation
        // needs.
        Start.Run("click UIHeroShow/Skills/2");

        Assert.Equal("Comrades", Text("UIHeroRelation/RelationInfo/name"));
        Assert.Equal("Knight", Text("NeedItems/Grid/Item1/name"));
        Assert.Equal("Sorceress", Text("NeedItems/Grid/Item2/name"));
    }

    [Fact]
    public void PlacingAHeroInTheTeamAndTakingItOut()
    {
        OpenHeroes();
        Start.Run("click " + Row("UIHero/Heros", "Ranger", "Level:20/") + "BtnR");
        Start.Run("click UIHeroUE/BtnClose");
        Assert.True(UIManager.Instance().IsOpen(WinID.UITeam));
        // An empty team slot shows an empty level label.
        Assert.Equal("", Text("TeamIcons/Current/2/Objs/Level"));

        Start.Run("click TeamIcons/Current/2");
        Assert.Equal("Join", Text(Row("UITeamChange/UIPage", "Ranger", "Level:20/") + "BtnBattle/Label"));
        Start.Run("click " + Row("UITeamChange/UIPage", "Ranger", "Level:20/") + "BtnBattle");
        StepUntil(() => Text("TeamIcons/Current/2/Objs/Level") == "Lv:20");
        Assert.False(UIManager.Instance().IsOpen(WinID.UITeamChange));

        // a row's button takes one tap in 2 s (Utils.CheckCDTime)
        Wait(61);
        Start.Run("click TeamIcons/Current/3");
        // Slot 3 holds the Knight as captain. Tapping the Ranger's button again from this page
        // takes it out of slot 2.
        Assert.Equal("Captain", Text(Row("UITeamChange/UIPage", "Knight") + "BtnBattle/Label"));
        Start.Run("click " + Row("UITeamChange/UIPage", "Ranger", "Level:20/") + "BtnBattle");
        StepUntil(() => Text("TeamIcons/Current/2/Objs/Level") == "");
        // Hero id 5 is the one checked here, matching the hero whose lock and skill state the
        // other tests read.
        Assert.False(MonoSingleton<FormationDataManager>.instance.OnFormation(5));
    }

    /// <summary>
    /// The summon window opens from the task shortcut (README), which first waits for the world
    /// map (19/1, the dungeons' answer); here it is opened as the shortcut opens it.
    /// </summary>
    static void OpenSummon()
    {
        Home("heroes");
        // The window is opened directly with the diamond summon type, as the shortcut opens it.
        UIManager.Instance().OpenWindow(WinID.UIHeroSummon, null, HeroSummon.Diamond);
        Assert.True(UIManager.Instance().IsOpen(WinID.UIHeroSummon));
    }

    [Fact]
    public void SummoningWithGoldThenOnceFreeWithDiamonds()
    {
        OpenSummon();
        int heroes = Heroes.HeroList.Count;
        int gold = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold;
        int diamond = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond;
        // Before any diamond summon, the single diamond summon is shown as free.
        Assert.Equal("Free", Text("Panel/Bottom/oneDiaCost"));

        Start.Run("click Bottom/btnOneGold");
        StepUntil(() => Heroes.HeroList.Count == heroes + 1);
        // One gold summon costs 1000 gold, and the client's gold is polled until it drops by that
        // amount.
        StepUntil(() => MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold == gold - 1000);
        Assert.Equal("Summons:" + Heroes.SummonCount, Text("Panel/TopRight/summonLabel"));
        // the new hero's showcase holds the input lock until the next tap (Utils.cs:257)
        StepUntil(() => Utils.Instance.actionTouch != null);
        Assert.NotNull(Main.instance.transform.Find("SeqGetHeroFirst(Clone)"));
        // Tapping the waiting overlay ends the showcase and releases the input lock.
        Start.Run("click MsgWaiting");
        StepUntil(() => Main.instance.transform.Find("SeqGetHeroFirst(Clone)") == null);
        Assert.False(Shows("MsgWaiting"));

        // the same request goes once in 1.5 s (MessageCD)
        Wait(46);
        Start.Run("click Bottom/btnDOne");
        StepUntil(() => Heroes.HeroList.Count == heroes + 2);
        StepUntil(() => Text("Panel/Bottom/oneDiaCost") == "100Diamond");
        // The free summon leaves the diamonds unchanged. Afterwards the label shows the paid
        // price.
        Assert.Equal(diamond, MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond);
    }

    [Fact]
    public void SummoningWithFriendshipPoints()
    {
        OpenSummon();
        int heroes = Heroes.HeroList.Count;
        int points = MonoSingleton<FriendDataManager>.instance.FriendShip;

        // Ticking the friendship box makes btnOne spend friendship points, 10 per summon.
        Start.Run("click Use/FriendShipCheck");
        Start.Run("click Bottom/btnOne");

        StepUntil(() => Heroes.HeroList.Count == heroes + 1);
        StepUntil(() => MonoSingleton<FriendDataManager>.instance.FriendShip == points - 10);
    }

    [Fact]
    public void ExchangingSummonPointsForAHeroAndASoul()
    {
        OpenSummon();
        Start.Run("click Panel/TopRight/btnExchange");
        int points = Heroes.SummonCount;
        int heroes = Heroes.HeroList.Count;
        // The label shows that this hero costs 10 summon points.
        Assert.Equal("10", Text("Content/Hero/Grid/400021/Num"));

        Start.Run("click Content/Hero/Grid/400021/btn");

        StepUntil(() => Heroes.HeroList.Count == heroes + 1);
        StepUntil(() => Heroes.SummonCount == points - 10);
        // the points come (23/15) before the answer that shows the tip
        StepUntil(() => Shown("UITipText/panel/content") == "Exchanged");

        // the same request goes once in 1.5 s (MessageCD)
        Wait(46);
        Start.Run("click UIHeroExchange/Tab/Derbris");
        Start.Run("click Content/Derbris/Grid/500011/btn");
        StepUntil(() => MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Soul).Exists(g => g.ID == 500011));
        // The second exchange also costs 10, so the total is 20 below the starting points.
        Assert.Equal(points - 20, Heroes.SummonCount);
    }

    [Fact]
    public void PreviewOfTheHeroesASummonMayGive()
    {
        OpenSummon();

        Start.Run("click Panel/TopRight/btnPreView");

        Assert.Equal("[ffffff]Ranger", Text("UIHeroPreView/HeroPreviewItem/Grid/400031/Objs/heroName"));
    }

    [Fact]
    public void SummoningTenTimesWithTooLittleDiamondSaysSo()
    {
        OpenSummon();
        int heroes = Heroes.HeroList.Count;

        Start.Run("click Bottom/btnTen");

        Assert.Equal("Not enough diamonds. Recharge?", Text("UITipDialog0/panel/content"));
        // A few frames give any answer time to arrive, and the hero count must still be unchanged.
        Wait(5);
        Assert.Equal(heroes, Heroes.HeroList.Count);
    }
}
