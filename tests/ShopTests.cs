using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests
{
    [Fact]
    public void ClickBuysAChargeOnlyWhenUnlockedAndCovered()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        var button = new GameObject("BuySlowmo");
        BuyPowerup buy = button.AddComponent<BuyPowerup>();
        buy.powerup = SelectedPowerup.SLOWMO;
        buy.ability = SelectedAbility.NONE;
        buy.cost = 120;

        PlayerPrefs.SetInt("coins", 500);
        button.SendMessage("OnClick");
        Assert.False(PlayerPrefs.HasKey("SlowmoCount"));
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));

        PlayerPrefs.SetInt("SlowmoLevel", 1);
        button.SendMessage("OnClick");
        button.SendMessage("OnClick");
        Assert.Equal(2, PlayerPrefs.GetInt("SlowmoCount"));
        Assert.Equal(260, PlayerPrefs.GetInt("coins"));

        PlayerPrefs.SetInt("coins", 100);
        button.SendMessage("OnClick");
        Assert.Equal(2, PlayerPrefs.GetInt("SlowmoCount"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
    }
}
