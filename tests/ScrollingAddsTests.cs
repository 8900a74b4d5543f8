/*
 * Checks the ad banner through saved files, PlayerPrefs and clicks. A first start saves each ad
 * that downloads. A later start with an unreachable list shows the ads saved before, and one click
 * opens only the ad under it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ScrollingAddsTests : GameTest
{
    // A later start: the ads an earlier start saved, and an ad list that cannot be reached.
    private void StartWithSavedAds(int count)
    {
        for (int i = 1; i <= count; i++)
        {
            File.WriteAllBytes(Path.Combine(saved, "ad" + i + ".png"), new byte[] { (byte)i });
            PlayerPrefs.SetString("image" + i, "ad" + i + ".png");
        }
        PlayerPrefs.SetInt("ImagesCount", count);
        PlayerPrefs.Save();
        // Forgetting the prefs just written makes the game read them back from the file, as a
        // later start would.
        NewStart();
        Scene.Build(MissingList);
    }

    [Fact]
    public void FirstStartSavesEachListedAdThatDownloadsAndLogsNoException()
    {
        // Besides the two good ads, the list has a line with no comma, a name stepping out of the
        // folder, and an image that cannot be read; none of these may be saved.
        Scene.Build(AdList("http://adhost.example/onefield\nhttp://adhost.example/../escape,file:///escape.png\nhttp://adhost.example/broken," + MissingList + "\n"));

        string output = Play(2);

        Assert.DoesNotContain("Exception", output);
        Assert.Equal("one", File.ReadAllText(Path.Combine(saved, "one.png")));
        Assert.Equal("two", File.ReadAllText(Path.Combine(saved, "two.png")));
        Assert.False(File.Exists(Path.Combine(root, "escape.png")));
        Assert.False(File.Exists(Path.Combine(saved, "broken.png")));
        NewStart();
        Assert.Equal(2, PlayerPrefs.GetInt("ImagesCount"));
        Assert.Equal(new[] { "one.png", "two.png" }, new[] { PlayerPrefs.GetString("image1"), PlayerPrefs.GetString("image2") });
    }

    [Fact]
    public void LaterStartShowsTheSavedAdsAndAClickOpensOnlyTheAdUnderIt()
    {
        StartWithSavedAds(3);

        Assert.Empty(ClickAt(Screen.width / 2, 10));
        Assert.Equal(new[] { "http://adhost.example/ad2" }, ClickFirstVisibleAd());
    }

    [Fact]
    public void TheFirstVisibleSlotShowsEveryAdInTurn()
    {
        StartWithSavedAds(3);
        // With these times, the six quarter-second frames of a turn last 1.5 s, one rest plus one
        // transition, so each turn moves the banner on by one ad.
        Ads.screenTime = 1f;
        Ads.transitionTime = 0.5f;
        List<string> shown = new List<string>();

        for (int turn = 0; turn < 4; turn++)
        {
            shown.AddRange(ClickFirstVisibleAd());
            Play(6);
        }

        // After ad3 the order wraps back to ad1.
        Assert.Equal(new[] { "http://adhost.example/ad2", "http://adhost.example/ad3", "http://adhost.example/ad1", "http://adhost.example/ad2" }, shown);
    }
}
