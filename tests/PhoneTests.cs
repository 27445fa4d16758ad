using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The app store and the ads through receiveObj, the phone stand-in and UnityAdsManager.
public class PhoneTests
{
    static string OpenStore(string brand, List<string> apps, float seconds = 1f, bool keepPrefs = false)
    {
        Play.Fresh(1, 1, keepPrefs);
        Phone.Brand = brand;
        Phone.InstalledApps = apps;
        var log = Play.Logged(() =>
        {
            Host.Run(0.1f); // receiveObj asks for the brand and app list at Start; the answer comes a frame later
            MenuManager.Instance.OpenSite("");
            Host.Run(seconds);
        });
        Play.NoErrors();
        return log;
    }

    [Fact]
    public void OpenSiteTriesTheBrandsStoreThenScansThenGivesNotice()
    {
        // The brand's own store, remembered for next time.
        Assert.Contains("Phone: opening com.xiaomi.market", OpenStore("XIAOMI", new() { "com.xiaomi.market" }));
        Assert.Equal("com.xiaomi.market", PlayerPrefs.GetString("AppStoreName"));

        // An unknown brand: the installed stores are asked one a second, known ones first.
        var log = OpenStore("Nokia", new() { "com.other.store", "com.tencent.android.qqdownloader" }, 2.5f);
        Assert.Contains("Phone: opening com.tencent.android.qqdownloader", log);
        Assert.Equal("com.tencent.android.qqdownloader", PlayerPrefs.GetString("AppStoreName"));

        // The brand's store is missing: the scan finds another one a second later.
        log = OpenStore("Huawei", new() { "com.other.store" }, 2.5f);
        Assert.Contains("Phone: opening com.other.store", log);

        // No store at all: a notice.
        log = OpenStore("Nokia", new(), 2f);
        Assert.DoesNotContain("Phone: opening", log);
        Assert.Equal("没有找到应用商店，请先安装。", PanelReward.Instance.txt_com.text);
        Assert.Equal(Vector3.one, PanelReward.Instance._panelReward.transform.localScale);
    }

    [Fact]
    public void OpenSiteTriesTheRememberedStoreFirst()
    {
        OpenStore("Xiaomi", new() { "com.xiaomi.market", "com.huawei.appmarket" });
        // A later launch on the same save, on a phone whose brand has its own store installed.
        var log = OpenStore("Huawei", new() { "com.xiaomi.market", "com.huawei.appmarket" }, keepPrefs: true);
        Assert.Contains("Phone: opening com.xiaomi.market", log);
        Assert.DoesNotContain("Phone: opening com.huawei.appmarket", log);
    }

    static (int rewards, int fails) Rewarded(string ending)
    {
        Phone.NextAd = ending;
        int rewards = 0, fails = 0;
        UnityAdsManager.instance.ShowRewardedVideo(() => rewards++, () => fails++);
        Host.Run(0.1f);
        return (rewards, fails);
    }

    [Fact]
    public void RewardOnlyForACompletedVideo()
    {
        Play.Fresh();
        Assert.Equal((1, 0), Rewarded("complete"));
        Assert.Equal((0, 1), Rewarded("skip"));
        Assert.Equal((0, 1), Rewarded("fail"));
        Assert.False(receiveObj.Instance._panelAdLoading.activeSelf);

        int closed = 0;
        foreach (var ending in new[] { "complete", "skip" })
        {
            Phone.NextAd = ending;
            UnityAdsManager.instance.ShowInterstitialAd(() => closed++);
            Host.Run(0.1f);
        }
        Assert.Equal(2, closed);
        Play.NoErrors();
    }

    [Fact]
    public void WHADCallBackTurnsACloseWithoutVideoCompleteIntoSkipped()
    {
        Play.Fresh();
        int rewards = 0, fails = 0;
        UnityAdsManager.instance.ShowRewardedVideo(() => rewards++, () => fails++);
        receiveObj.Instance.WHADCallBack("Reward$Show");
        receiveObj.Instance.WHADCallBack("Reward$Close");
        Assert.Equal((0, 1), (rewards, fails));

        // A completion from an earlier ad does not count once the next one shows.
        UnityAdsManager.instance.ShowRewardedVideo(() => rewards++, () => fails++);
        receiveObj.Instance.WHADCallBack("Reward$VideoComplete");
        receiveObj.Instance.WHADCallBack("Reward$Close");
        Assert.Equal(1, rewards);
        receiveObj.Instance.WHADCallBack("Reward$Show");
        Assert.Equal("", receiveObj.Instance.LastFinish);
    }
}
