using Xunit;

// The config tables and texts as the game reads them from src/Resources/Config.
public class ConfigTests
{
    [Fact]
    public void PriceLadderIsFoundByPriceIdAndPurchaseOrdinal()
    {
        Assert.Equal(30, Config.Instance.GetColumn<int>(Config.Table.Price, 133, 2, PID.Price, 0));
        // Past its last step the ladder keeps the top price.
        Assert.Equal(60, Config.Instance.GetColumn<int>(Config.Table.Price, 133, 40, PID.Price, 0));
        Assert.Equal(-1, Config.Instance.GetColumn<int>(Config.Table.Price, 999, 0, PID.Price, -1));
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
