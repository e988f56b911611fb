/*
 * Covers RootData's file cache, store links and ad calls, and AdManager's banner and interstitial
 * handling. Private AdManager fields are read by reflection to see which ad object is current. The
 * cache test writes a texture and two flags to files and clears the memory cache to force a file
 * read. It then expects DeleteCache to remove both. The ad tests show a banner by name, replace an
 * interstitial after it is shown, and count how often ShowAdsModal shows one.
 */
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ServiceTests : TestBase
{
    static byte[] Png(int width, int height)
    {
        // Only the bytes at indices 19 and 23 change. Each takes the low byte of a size, so sizes
        // above 255 wrap.
        byte[] data = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 0, 0, 0, 0, 0 };
        data[19] = (byte)width;
        data[23] = (byte)height;
        return data;
    }

    [Fact]
    public void CacheKeepsTexturesAndFlagsInFilesUntilDeleted()
    {
        RootData data = RootData.instance;
        Texture2D texture = new Texture2D(0, 0);
        texture.LoadImage(Png(3, 2));
        data.SetCacheTexture("dog.png", texture);
        // Emptying the memory cache makes the next read load from the file, so a different texture
        // object comes back.
        data.m_dicTextureCache.Clear();

        Texture read = data.GetCacheTexture("dog.png");
        Assert.NotSame(texture, read);
        Assert.Equal(new int[] { 3, 2 }, new int[] { read.width, read.height });
        Assert.Null(data.GetCacheTexture("cat.png"));

        data.SaveFileStream("first_run");
        data.SaveFileStream("tutorial");
        // Deleting one flag file leaves the others in place.
        data.deleteFileStream("tutorial");
        Assert.True(data.hasFileStream("first_run"));
        Assert.False(data.hasFileStream("tutorial"));

        data.DeleteCache();
        Assert.False(data.hasFileStream("first_run"));
        Assert.Null(data.GetCacheTexture("dog.png"));
    }

    [Fact]
    public void StoreLinksOpenTheMarketPages()
    {
        RootData.instance.GoPickDogMarket();
        RootData.instance.GoDerbyMarket();
        // The OpenURL lines are read back from the captured console log.
        Assert.Contains("OpenURL: market://details?id=com.fenvenix.pickdog" + System.Environment.NewLine, Log);
        Assert.Contains("OpenURL: market://details?id=com.welvabex.derbyvegas" + System.Environment.NewLine, Log);
    }

    static T Field<T>(string name)
    {
        return (T)typeof(AdManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AdManager.instance);
    }

    [Fact]
    public void BannerShowsAndHidesOnAndroidOnly()
    {
        AdManager.instance.requestBannerView();
        AdManager.instance.showBanner("gameplay");
        Assert.True(Field<BannerView>("bannerView_gameplay").isShowing);
        Assert.True(AdManager.instance.isEnabledBannerView_gameplay);

        // An empty name hides the gameplay banner and clears its flag.
        AdManager.instance.showBanner("");
        Assert.False(Field<BannerView>("bannerView_gameplay").isShowing);
        Assert.False(AdManager.instance.isEnabledBannerView_gameplay);

        // Once the platform is not Android, showBanner leaves the banner hidden and the flag
        // false.
        Application.platform = RuntimePlatform.WindowsEditor;
        AdManager.instance.showBanner("gameplay");
        Assert.False(Field<BannerView>("bannerView_gameplay").isShowing);
        Assert.False(AdManager.instance.isEnabledBannerView_gameplay);
    }

    [Fact]
    public void InterstitialIsShownThenReplacedAfterItCloses()
    {
        AdManager.instance.requestInterstitialView();
        InterstitialAd first = Field<InterstitialAd>("interstitalView");

        AdManager.instance.ShowInterstitial(1f);
        // One step is run after showing the ad. After it, the shown ad is destroyed and a new,
        // loaded ad is stored.
        Engine.Step();

        InterstitialAd next = Field<InterstitialAd>("interstitalView");
        Assert.Equal(1, first.timesShown);
        Assert.True(first.isDestroyed);
        Assert.NotSame(first, next);
        Assert.True(next.IsLoaded());
    }

    static int Shows(int percent, int calls)
    {
        GameDefine.ADS_PERSENT = percent;
        int shows = 0;
        for (int i = 0; i < calls; i++)
        {
            InterstitialAd before = Field<InterstitialAd>("interstitalView");
            RootData.instance.ShowAdsModal();
            Engine.Step();
            // Shows are counted on the ad that was current before the call, because a shown ad is
            // replaced.
            shows += before.timesShown;
        }
        return shows;
    }

    [Fact]
    public void AdsModalShowsTheInterstitialWithThePercentageAsChance()
    {
        AdManager.instance.requestInterstitialView();
        int percent = GameDefine.ADS_PERSENT;
        try
        {
            Assert.Equal(0, Shows(0, 200));
            Assert.Equal(20, Shows(100, 20));
            UnityEngine.Random.InitState(7);
            // With seed 7 and 75 percent, 400 calls should give about 300 shows, and the range 260
            // to 340 allows for chance.
            Assert.InRange(Shows(75, 400), 260, 340);
        }
        finally
        {
            // ADS_PERSENT is static, so it is restored for later tests even when an assertion
            // fails.
            GameDefine.ADS_PERSENT = percent;
        }
    }
}
