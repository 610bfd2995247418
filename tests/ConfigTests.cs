using System.Collections.Generic;
using Xunit;

// The config tables and texts as the game reads them from src/Resources/Config.
public class ConfigTests
{
    [Fact]
    public void TaskRowLoadsItsTargetRewardsAndName()
    {
        var task = new Task();
        task.iTaskId_ = 2;

        Assert.Equal(new[] { 2, 0, 1 }, task.Taget);
        Assert.Equal(new List<int[]> { new[] { 600001, 300 }, new[] { 100011, 1 } }, task.Reward);
        Assert.Equal("UIHero", task.ToUI);
        Assert.Equal("Train a hero", Config.Instance.GetTextById(task.NameID));
    }

    [Fact]
    public void PriceLadderIsFoundByPriceIdAndPurchaseOrdinal()
    {
        Assert.Equal(30, Config.Instance.GetColumn<int>(Config.Table.Price, 133, 2, PID.Price, 0));
        // Past its last step the ladder keeps the top price.
        Assert.Equal(60, Config.Instance.GetColumn<int>(Config.Table.Price, 133, 40, PID.Price, 0));
        Assert.Equal(-1, Config.Instance.GetColumn<int>(Config.Table.Price, 999, 0, PID.Price, -1));
    }

    [Fact]
    public void TextWithArgumentsIsFormatted()
    {
        Assert.Equal("Costs 30 diamonds", Config.GetLanguageWithArgs(16016, 30));
    }

    [Fact]
    public void BannedWordIsCaughtAndMasked()
    {
        Assert.True(Config.instance.ContainIllegalString("the Admin"));
        Assert.False(Config.instance.ContainIllegalString(Config.Instance.GetRandomName()));

        string text = "you idiot, IDIOT";
        Assert.True(Config.instance.ContainAndReplaceIllegalString(ref text));
        Assert.Equal("you *****, *****", text);
    }
}
