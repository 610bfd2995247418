using Xunit;

/// <summary>
/// The goddess jobs: the hub (from the main bar's task button), her info and advancement, talents.
/// The hub jobs that change the goddess run on the account "goddess"; the talent jobs leave the
/// seed's talents as they were.
/// </summary>
public class GoddessTests : JobTests
{
    /// <summary>
    /// Logs in, opens the task shortcut from the main bar, its task "Daily guide", and on the daily
    /// guide's task page the go button of the goddess task "Visit the goddess".
    /// </summary>
    static void Hub(string user)
    {
        Home(user);
        Start.Run("click btnTask");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UITaskShortCut));
        Start.Run("click Objs/Btn");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIDayGuide));
        Start.Run("click UIDayGuide/Tab/Task");
        string row = null;
        StepUntil(() => (row = GoddessTask()) != null);
        Start.Run("click " + row + "/Objs/Btn");
        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIBeauty));
    }

    /// <summary>The daily guide's row of the task "Visit the goddess", once it is shown.</summary>
    static string GoddessTask()
    {
        for (int i = 0; Shows("UIDayGuide/Task/Tasks/Grid/" + i); i++)
        {
            if ((Shown("UIDayGuide/Task/Tasks/Grid/" + i + "/Objs/Name") ?? "").EndsWith("Visit the goddess"))
            {
                return "UIDayGuide/Task/Tasks/Grid/" + i;
            }
        }
        return null;
    }

    /// <summary>Turns to the next goddess with the arrow until one in battle (or not) is shown.</summary>
    static void Turn(bool inBattle)
    {
        Start.Run("click Right/Jiantou");
        if (BeautySystem.Instance.CurrentInBattle != inBattle)
        {
            Start.Run("click Right/Jiantou");
        }
    }

    /// <summary>How many of the toy (the Music Box, goods 103004) the client's bag holds.</summary>
    static int Toys()
    {
        BagGoods toy = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Prop).Find(g => g.ID == 103004);
        return toy == null ? 0 : toy.count;
    }

    [Fact]
    public void HubSendsAGoddessToBattleShowsThePrayerBuysFlirtsAndGivesAToy()
    {
        Hub("goddess");
        Turn(false);
        string name = Text("Detail/Name");
        Assert.False(Shows("Detail/Favor"));

        Start.Run("click BtnBattle");
        StepUntil(() => Shows("Detail/Favor"));
        Assert.Equal(name, Text("Detail/Name"));

        Start.Run("click BtnPray");
        Assert.Equal("Pray 3 days in a row for a reward", Text("Pray/Des"));
        // the 30/7 answer's two days prayed (the view's hearts are all shown before it)
        Assert.True(Shows("Days/0/Heart") && Shows("Days/1/Heart"));
        Assert.False(Shows("Days/2/Heart"));

        Start.Run("click Cultivate/Hearts");
        Assert.Equal("Flirts left: 0", Text("FlirtMenu/Header/lblCount"));
        Start.Run("click btnBuy");
        Start.Run("click UITipDialog0/panel/dialog/left");
        StepUntil(() => Text("FlirtMenu/Header/lblCount") == "Flirts left: 10");

        Assert.Equal("Music Box", Text("btnToy"));
        int toys = Toys();
        Start.Run("click btnToy");
        Assert.Equal("A toy a goddess likes.", Text("UIDetail/Show/Detail"));
        StepUntil(() => Toys() == toys - 1);
        // the Music Box's feeling (GoodsList EffectValue 10) on the 40 she had
        StepUntil(() => Text("Feeling/lblFeeling") == "50");
    }

    [Fact]
    public void InfoShowsTheHaremLevelAndAFlowerAdvancesTheGoddess()
    {
        Hub("goddess");
        Turn(true);
        Start.Run("click BtnInfo");
        Assert.Equal("10", Text("UIBeautyInfo/Add/Lev"));
        Assert.Equal("10", Text("UIBeautyInfo/Add/Speed"));
        Start.Run("click UIBeautyInfo/BtnClose");

        Start.Run("click Flowers");
        Assert.Equal("10000", Text("OfferMenu/Options/0/lblGold"));
        int gold = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold;
        Start.Run("click OfferMenu/Options/0/spFlower");

        StepUntil(() => UIManager.Instance().IsOpen(WinID.UIBeautyUpgrade));
        Assert.Equal("Level 10: speed 10, attack +2%, defence +2%", Text("Info/Before"));
        Assert.Equal("Level 11: speed 11, attack +3%, defence +3%", Text("Info/After"));
        Assert.Equal("Favor:0/1100", Text("Detail/Favor"));
        // the rose and the gold the offer menu showed are spent
        StepUntil(() => Text("Flower/Label") == "19" && MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold == gold - 10000);
    }

    /// <summary>Opens the seed goddess's talent node of level 10.</summary>
    static void TalentNode()
    {
        Hub("seed");
        Turn(true);
        Start.Run("click TopRight/GameObject/Talent");
        Assert.Equal("10", Text("View/Talent0/Lv"));
        Start.Run("click View/Talent0");
        Assert.True(UIManager.Instance().IsOpen(WinID.UITalentUpgrade));
    }

    [Fact]
    public void TalentsAreResetAndOneIsLearned()
    {
        TalentNode();
        Assert.Equal("1", Text("Slot0/Lv"));
        Start.Run("click Reset");
        Start.Run("click UITipDialog0/panel/dialog/left");
        StepUntil(() => Shows("Slot0/Learn"));
        Assert.Equal("Talent points left: 1", Text("Remain"));

        Start.Run("click Slot0/Learn");
        StepUntil(() => Shows("Slot0/Lv"));
        Assert.Equal("1", Text("Slot0/Lv"));
        Assert.Equal("Talent points left: 0", Text("Remain"));
    }

    [Fact]
    public void RaisingATalentWithoutTalentPointsSaysSo()
    {
        TalentNode();
        Start.Run("click Upgrade");
        StepUntil(() => Shows("UITipText/panel/content") && Text("UITipText/panel/content") == "Not enough talent points");
    }
}
