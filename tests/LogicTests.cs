/*
 * Unit tests for the string-based big-number arithmetic, the version check, time formatting and
 * item pricing, run without the Play harness. The assembly attribute turns off xUnit's parallel
 * runs for the whole test assembly, because tests here and in the ad scenarios change static game
 * state such as AnnouncementManager.Net_version and GameDataController fields.
 */
using System.Text;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BigNumCalculateTests
{
    /// <summary>
    /// Each helper builds a fresh BigNumCalculate and fresh StringBuilders, so neither the error
    /// flag nor any change to the operands can carry between assertions.
    /// </summary>
    static string Add(string a, string b) { return new BigNumCalculate().Addition(new StringBuilder(a), new StringBuilder(b)).ToString(); }
    static string Sub(string a, string b) { return new BigNumCalculate().Subtraction(new StringBuilder(a), new StringBuilder(b)).ToString(); }
    static string Mul(string a, string b) { return new BigNumCalculate().Multiplication(new StringBuilder(a), new StringBuilder(b)).ToString(); }
    static string Div(string a, string b) { return new BigNumCalculate().Division(new StringBuilder(a), new StringBuilder(b)).ToString(); }

    [Fact]
    public void AdditionCarriesIntoANewLeadingDigit()
    {
        Assert.Equal("102", Add("95", "7"));
        // Twenty-one nines plus one carries through every digit into a 22-digit result.
        Assert.Equal("1000000000000000000000", Add("999999999999999999999", "1"));
    }

    [Fact]
    public void AdditionWithMixedSignsSubtractsMagnitudes()
    {
        // Mixed signs subtract the smaller magnitude from the larger and keep the larger one's
        // sign: 5 + -8 gives -3. Equal magnitudes give a plain 0, not -0.
        Assert.Equal("-3", Add("5", "-8"));
        Assert.Equal("3", Add("-5", "8"));
        Assert.Equal("-13", Add("-5", "-8"));
        Assert.Equal("0", Add("-5", "5"));
    }

    [Fact]
    public void SubtractionGoesNegativeWhenTheSubtrahendIsLarger()
    {
        Assert.Equal("-900", Sub("100", "1000"));
        Assert.Equal("1099", Sub("1000", "-99"));
        Assert.Equal("0", Sub("42", "42"));
    }

    [Fact]
    public void MultiplicationFollowsTheSigns()
    {
        Assert.Equal("408", Mul("12", "34"));
        Assert.Equal("-408", Mul("-12", "34"));
        Assert.Equal("408", Mul("-12", "-34"));
        Assert.Equal("0", Mul("-12", "0"));
    }

    [Fact]
    public void LongDivisionDropsTheRemainder()
    {
        Assert.Equal("3", Div("17", "5"));
        Assert.Equal("123456789", Div("1234567890000", "10000"));
        // Quotients are truncated toward zero: -17 / 4 gives -4, not -5.
        Assert.Equal("-4", Div("-17", "4"));
        Assert.Equal("0", Div("3", "7"));
    }

    [Fact]
    public void ZeroDivisorGivesAMessageAndSetsTheErrorFlag()
    {
        BigNumCalculate cal = new BigNumCalculate();
        // A divisor of all zeros, here 000, returns the message text in place of a number and
        // leaves tag_error set on the instance.
        Assert.Equal("除数不能为0", cal.Division(new StringBuilder("10"), new StringBuilder("000")).ToString());
        Assert.True(cal.tag_error);
    }
}

public class PublicToolsTests
{
    [Theory]
    [InlineData("1.2.3", "1.2.4", true)]
    [InlineData("1.2.3", "2.0.0", true)]
    [InlineData("1.2.3", "1.2.3", false)]
    [InlineData("1.2.3", "1.1.9", false)]
    [InlineData("1.2.3", "0.9.9", false)]
    public void CheckVersionIsTrueOnlyForANewerNetworkVersion(string local, string net, bool expected)
    {
        // Net_version is static, so the saved value is put back in finally for the next case.
        string saved = AnnouncementManager.Net_version;
        AnnouncementManager.Net_version = net;
        try
        {
            // The result is true only when the network version is greater; equal, lower-minor and
            // lower-major versions all give false.
            Assert.Equal(expected, PublicTools.CheckVersion(local));
        }
        finally
        {
            AnnouncementManager.Net_version = saved;
        }
    }
}

public class TimeAndItemTests
{
    [Fact]
    public void TranslateTimeFormatRoundsToWholeSeconds()
    {
        // 3725.6 rounds to 3726 seconds, which is one hour, two minutes and six seconds; a full
        // day gains a day prefix.
        Assert.Equal("01:02:06", TimeTool.TranslateTimeFormat(3725.6f));
        Assert.Equal("1.00:00:00", TimeTool.TranslateTimeFormat(86400f));
    }

    [Fact]
    public void ItemPriceIsDrawnBelowTheMaximum()
    {
        ItemData item = new ItemData();
        item.price_min = 10;
        item.price_max = 12;
        for (int i = 0; i < 200; i++)
        {
            item.CalculateCurrentPrice();
            // With min 10 and max 12, only 10 or 11 appear over 200 draws, so the maximum is
            // excluded.
            Assert.InRange(item.GetCurrentPrice(), 10, 11);
        }
    }

    [Fact]
    public void PriceMultipliersCompoundOnTheCurrentPrice()
    {
        ItemData item = new ItemData();
        item.price_min = 100;
        item.price_max = 100;
        item.CalculateCurrentPrice();
        item.CalculatePriceByX(1.5f);
        item.CalculatePriceByX(2f);
        // Multipliers apply to the current price in turn: 100 × 1.5 = 150, then × 2 = 300.
        Assert.Equal(300, item.GetCurrentPrice());
    }
}
