using System;
using System.Collections.Generic;
using HeroEraProto;
using UnityEngine;
using Xunit;

/// <summary>
/// Dungeons, the battle, its playback and the guide. The world map is the engine scene MainScene
/// (not in this build): where a job starts on the map, the test runs the map's own line and goes on
/// with the host's commands from there.
/// </summary>
public class BattleTests : JobTests
{
    /// <summary>From the home screen: the world map's data (19/1), then what MapScene.OpenZone runs for zone 1.</summary>
    static void ZoneBar()
    {
        Home();
        Start.Run("click UIDun");
        bool zone = false;
        MonoSingleton<DunData>.instance.RequestZoneMapData(1, () => zone = true);
        StepUntil(() => zone);
        UIManager.Instance().OpenWindow(WinID.UIDunBar);
    }

    /// <summary>The zone bar, then what MapScene.EnterDun opens for stage 10101 picked on the zone map.</summary>
    static void StageConfirm()
    {
        ZoneBar();
        MapScene.selDunID = 10101;
        MapScene.selRouteID = 1;
        UIManager.Instance().OpenWindow(WinID.UIBattleStartConfirm);
    }

    [Fact]
    public void ZoneBarShowsTheZoneStarsAndOpensTheRandomDungeon()
    {
        ZoneBar();
        // the zone's stars, of those the next chest needs
        Assert.StartsWith("3/", Text("UIDunBar/Panel/TreasureBox/normalTip"));

        Start.Run("click ButtonAct");

        Assert.True(UIManager.Instance().IsOpen(WinID.UIRandomCopy));
        Assert.Equal("Opens in 1 h", Text("UIRandomCopy/Desc"));
        Assert.Equal("+2", Text("UIRandomCopy/Goods/0/Num"));
    }

    [Fact]
    public void ZoneStarChestIsClaimed()
    {
        ZoneBar();
        Start.Run("click Panel/TreasureBox/box");
        Assert.Equal("3/3", Text("UITreasureBox/Normal/Box/0/tip"));

        Start.Run("click Normal/Box/0");
        Assert.Equal("Stars 3/3", Text("UIGoods/Top/Tips"));
        Start.Run("click BtnSure");

        StepUntil(() => Text("UITreasureBox/Normal/Box/0/tip") == "Claimed");
    }

    [Fact]
    public void RandomDungeonEntersItsStageBattleAsFarAsThePath()
    {
        ZoneBar();
        Start.Run("click ButtonAct");

        Start.Run("click BtnRight");

        StepUntil(() => Battle.IsBattling && Battle.IsRunning());
        Assert.Equal(10101, Battle.Instance.DunID);
        Assert.Equal(Battle.Type.Normal, Battle.Instance.BattleType);
        Assert.True(UIManager.Instance().IsOpen(WinID.UIBattleInterface));
        Assert.Equal(100, Battle.Instance.GetEntity(0, CampType.camp_type_My_Army).MaxHp);
        Assert.Null(Battle.Instance.Path);
    }

    [Fact]
    public void TooLittleEnergyForTheStageShowsTheGamesTip()
    {
        ZoneBar();
        Start.Run("click ButtonAct");
        // the energy spent on earlier stages (the stage costs 6)
        MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.pve_energy = 5;

        Start.Run("click BtnRight");

        Assert.Equal("Not enough energy. Buy more?", Text("UITipDialog0/panel/content"));
        // the stage is not entered: frames later the window is still open and no battle has started
        Wait(60);
        Assert.True(UIManager.Instance().IsOpen(WinID.UIRandomCopy));
        Assert.False(Battle.IsBattling);
    }

    [Fact]
    public void StageConfirmSweepsAThreeStarStageOnce()
    {
        StageConfirm();
        Wait(90); // the sweep's cooldown (24/1), asked 2 s after the home screen, has come
        Assert.Equal("Forest Road", Text("UIBattleStartConfirm/dunInfo/DunName"));
        Assert.Equal("Energy6", Text("UIBattleStartConfirm/dunInfo/Energy"));

        Start.Run("click btnNowPass/btn");

        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIDunPassFight));
        Assert.StartsWith("Sweep [00FF00]", Text("UIDunPassFight/topTip"));
        // the sweep's gold and prestige
        Assert.Contains(":100 ", Text("UIDunPassFight/topTip"));
        Assert.EndsWith(":10", Text("UIDunPassFight/topTip"));
    }

    [Fact]
    public void StageConfirmTeamOpensTheHelperTeamWindow()
    {
        StageConfirm();

        Start.Run("click UIBattleStartConfirm/battleTeam");

        Assert.True(UIManager.Instance().IsOpen(WinID.UIBattleStartFriends));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIBattleStartConfirm));
        Assert.Equal("Forest Road", Text("UIBattleStartFriends/dunInfo/DunName"));
    }

    [Fact]
    public void StartingTheBattleFromTheHelperTeamWindowLeavesNoConfirmOpen()
    {
        StageConfirm();
        Start.Run("click UIBattleStartConfirm/battleTeam");

        Start.Run("click UIBattleStartFriends/start_battle_btn/btnStart");

        Assert.False(UIManager.Instance().IsOpen(WinID.UIBattleStartFriends));
        Assert.False(UIManager.Instance().IsOpen(WinID.UIBattleStartConfirm));
    }

    [Fact]
    public void ArenaChallengeFightPlaysToItsEnd()
    {
        Home();
        ArenaChallengeReturn fight = new ArenaChallengeReturn { win_league_id = 1 };
        PVPCampProp mine = new PVPCampProp { camp_id = CampType.camp_type_My_Army };
        mine.unit.Add(new PVPUnitProp { template_id = 1, quality = 1, gird_id = 1, hp = 100 });
        PVPCampProp rival = new PVPCampProp { camp_id = CampType.camp_type_Enemy };
        rival.unit.Add(new PVPUnitProp { template_id = 2, quality = 1, gird_id = 1, hp = 100 });
        fight.camp.Add(mine);
        fight.camp.Add(rival);
        WarData hit = new WarData { camp_id = 1, old_grid_id = 1, new_grid_id = 1, skill_id = 101 };
        SkillEffectData target = new SkillEffectData { camp_id = 2, gird_id = 1 };
        target.effect.Add(new EffectData { id = 1, skill_effect_type = 1, value = 100, cur_hp = 0 });
        hit.data.Add(target);
        fight.data.Add(hit);
        Entity struck = null;

        // as UITabRank.Fight does with the challenge's reply
        VPVP.FightRank(fight, Battle.Type.PVPRank, 2, "Rival", scene => struck = Battle.Instance.GetEntity(1, CampType.camp_type_Enemy), null);

        StepUntil(() => struck != null && struck.CurHp == 0);
        StepUntil(() => !Battle.IsBattling);
        Assert.True(struck.IsDead);
    }

    [Fact]
    public void OpeningShowcaseReplaysItsRecordToTheEnd()
    {
        Home();
        bool done = false;

        // as UIServer does for a new account
        MonoSingleton<BattleVideo>.instance.PreviewAll(() => done = true);

        StepUntil(() => Battle.IsInstance && Battle.Instance.BattleType == Battle.Type.Video);
        // the record Story1: its level and its one wave's strike
        BattleVideo video = MonoSingleton<BattleVideo>.instance;
        Assert.Equal(10101, video.baseData.sceneID);
        Assert.Equal(300, Assert.Single(video.arrayBattleData[0].listWarData).listWarDetail[0].listWarEffect[0].value);
        StepUntil(() => done);
        Assert.False(Battle.IsInstance);
    }

    [Fact]
    public void GuideKeepsItsStepsAndMakesItsSpotlightAndSkipButtonAtLogin()
    {
        List<string> sent = Logged(() => Home());

        // a new player's two empty step words go back to the server (23/10)
        Assert.Contains(sent, s => s.Contains("MAINSYSTEM---10."));
        Transform focus = MonoSingleton<GuideMgr>.instance.transform.Find("GuideFocus(Clone)");
        Assert.Same(focus.GetComponent<ScreenFocus>(), ScreenFocus.Instance);
        Assert.False(focus.gameObject.activeSelf);
        Transform skip = UIManager.Instance().transform.Find("UISkipGuide(Clone)/BtnSkip");
        Assert.False(skip.gameObject.activeSelf);

        // the next login keeps the steps 23/9 brings back
        Main.ReLogin();
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UINoticeHTML));
        Start.Run("click BtnClose");
        Start.Run("click btnEnter");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIHome));
        Assert.Equal(new List<int> { 0, 0 }, typeof(GuideMgr).GetField("guideSteps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MonoSingleton<GuideMgr>.instance));
    }
}
