/*
 * Checks buying through the stub store against the handler that the game's start registers. Paid
 * packs add SaveMe, and No Ads sets pro and removes the ads, which still holds after a new start.
 * Unpaid and unknown purchases grant nothing.
 */
using Soomla.Store;
using Soomla.Store.Example;
using Xunit;

public class StoreTests : GameTest
{
    // The handler that the game's start made: the only one listening.
    private static ExampleEventHandler Handler()
    {
        // Single fails if a second handler were listening; the delegate's Target is the handler
        // object.
        return (ExampleEventHandler)Assert.Single(StoreEvents.OnItemPurchased.GetInvocationList()).Target;
    }

    [Fact]
    public void PaidPurchasesRewardThePlayerAndNoAdsRemovesTheAds()
    {
        Scene.Build(AdList(""));
        Play(1);
        ExampleEventHandler handler = Handler();
        // A click opens an ad before No Ads is bought, so the empty click later shows the
        // purchase's effect.
        Assert.NotEmpty(ClickFirstVisibleAd());
        Billing.Paid = true;

        StoreInventory.BuyItem(MGBAssets.IAP_5_SAVE_ME_PACK);
        Assert.Equal(5, handler.SaveMe());
        StoreInventory.BuyItem(MGBAssets.IAP_15_SAVE_ME_PACK);
        Assert.Equal(20, handler.SaveMe());
        StoreInventory.BuyItem(MGBAssets.IAP_150_SAVE_ME_PACK);
        // 5, then 15 and 150 more: 5, 20, then 170.
        Assert.Equal(170, handler.SaveMe());
        Assert.False(handler.Pro());
        StoreInventory.BuyItem(MGBAssets.IAP_NO_ADDS);
        Assert.True(handler.Pro());
        Assert.False(Ads.enabled);
        Assert.Empty(ClickFirstVisibleAd());

        NewStart();
        Assert.Equal(170, GameSettings.Instance.SaveMe());
        Assert.True(GameSettings.Instance.Pro());
        Scene.Build(AdList(""));
        // No printed output: the ads are already off when frames begin.
        Assert.Equal("", Play(2));
        Assert.Empty(ClickFirstVisibleAd());
    }

    [Fact]
    public void UnpaidAndUnknownPurchasesGrantNothingAndStillFinish()
    {
        Scene.Build(MissingList);
        Play(1);
        ExampleEventHandler handler = Handler();

        StoreInventory.BuyItem(MGBAssets.IAP_5_SAVE_ME_PACK);
        StoreInventory.BuyItem(MGBAssets.IAP_NO_ADDS);
        StoreInventory.BuyItem("unknown");
        Assert.Equal(0, handler.SaveMe());
        Assert.False(handler.Pro());
        Assert.True(Ads.enabled);

        // Both paths end in PurchaseFinished, which turns the ads off for a player who is pro.
        GameSettings.Instance.SetPro();
        StoreInventory.BuyItem(MGBAssets.IAP_5_SAVE_ME_PACK);
        Assert.False(Ads.enabled);
        // Turned back on so the unknown item's path is seen to turn them off itself.
        Ads.enabled = true;
        StoreInventory.BuyItem("unknown");
        Assert.False(Ads.enabled);
        Assert.Equal(0, handler.SaveMe());
    }
}
