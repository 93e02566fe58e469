/*
 * Checks that a shop click buys a slow-motion charge only while the item is unlocked and the coins
 * cover its cost.
 */
using Xunit;
using static SceneRun;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests
{
    [Fact]
    public void ClickBuysAChargeOnlyWhenUnlockedAndCovered()
    {
        // From 250 coins, three clicks buy two charges and leave 50, so each costs 100; after the
        // prefs are cleared the item is locked and the click buys nothing.
        string o = Game("send Shop Toggle; send BuySlowmo OnClick; send BuySlowmo OnClick; send BuySlowmo OnClick; prefs; "
            + "set Debug ClearPlayerPrefs.clear true; frames 1; set Debug ClearPlayerPrefs.resetCoins true; frames 1; send BuySlowmo OnClick; prefs", ("coins", 250));
        Assert.Equal(new[] { "2" }, Values(o, "SlowmoCount"));
        Assert.Equal(new[] { "50", "10000" }, Values(o, "coins"));
    }
}
