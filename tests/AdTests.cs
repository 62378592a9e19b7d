/*
 * Checks the ad components through the calls they write to the console log that SceneTest
 * captures. One test opens and closes an AdRotator panel six times to watch it cycle through its
 * five sources. Another checks the one-minute cooldown between interstitial shows. The last checks
 * a SmatoEnabler panel that loads its ad on activation and hides it on deactivation. Native
 * sources leave no call in the log, so they are checked by which child object is active.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    /// <summary>
    /// Counts non-overlapping matches in the whole captured log; escaping stops the dots and
    /// parentheses in a logged call from acting as regex syntax.
    /// </summary>
    int Count(string logged)
    {
        return Regex.Matches(Log, Regex.Escape(logged)).Count;
    }

    [Fact]
    public void AdPanelShowsTheFiveSourcesInTurn()
    {
        GameObject ads = new GameObject("ads");
        ads.AddComponent<FacebookAd>();
        ads.AddComponent<SmaatoAd>();
        ads.AddComponent<MyTargetAd>();
        GameObject panel = Inactive("panel");
        AdRotator rotator = panel.AddComponent<AdRotator>();
        rotator.FbNative = Inactive("fb native");
        rotator.PubNative = Inactive("pub native");
        // One frame is played before the panel first opens so the components added above have run
        // their Start.
        Frame();

        // Six openings cover the five-step cycle and the wrap back to the start: openings 0 and 5
        // both expect initAd, 1 the interstitial, 2 and 3 the two native views and 4 the load
        // call.
        for (int i = 0; i < 6; i++)
        {
            // Slicing the log from this length keeps only what this one opening and closing wrote.
            int seen = Log.Length;
            panel.SetActive(true);
            string opened = Log.Substring(seen);
            Assert.Equal(i % 5 == 0, opened.Contains("com.example.game.MyTargetPlugin.initAd()"));
            Assert.Equal(i == 1, opened.Contains("InterstitialAd.Show"));
            Assert.Equal(i == 2, rotator.FbNative.activeSelf);
            Assert.Equal(i == 3, rotator.PubNative.activeSelf);
            Assert.Equal(i == 4, opened.Contains("com.example.game.SmaatoPlugin.load()"));
            panel.SetActive(false);
            Assert.False(rotator.FbNative.activeSelf || rotator.PubNative.activeSelf);
            Assert.Equal(i == 4, Log.Substring(seen).Contains("com.example.game.SmaatoPlugin.hide()"));
        }
    }

    [Fact]
    public void InterstitialShowsAndThenCoolsDownForAMinute()
    {
        Make<FacebookAd>();
        Frame();
        Dispatch("showAd");
        Assert.Equal(1, Count("InterstitialAd.Show"));
        // The cooldown counts from the show at the first dispatch, so this dispatch and the one 59
        // seconds later show nothing. After 2 more seconds (61 in all), the next dispatch shows.
        Dispatch("showAdCooldown");
        Frame(59);
        Dispatch("showAdCooldown");
        Assert.Equal(1, Count("InterstitialAd.Show"));
        Frame(2);
        Dispatch("showAdCooldown");
        Assert.Equal(2, Count("InterstitialAd.Show"));
    }

    [Fact]
    public void SmaatoPanelShowsAndHidesTheSmaatoAd()
    {
        Make<SmaatoAd>();
        // The panel is active as the scene loads, before any Start has run.
        GameObject panel = new GameObject("smaato panel");
        // The object is already active, so adding the component enables it at once, and the
        // instance setup and first load are logged before any frame is played.
        panel.AddComponent<SmatoEnabler>();
        Assert.Contains("com.example.game.SmaatoPlugin.getInstance(http://203.0.113.10/troll.html, 240, 360, 0, 1, 0)", Log);
        Assert.Equal(1, Count("com.example.game.SmaatoPlugin.load()"));
        Frame();
        panel.SetActive(false);
        Assert.Equal(1, Count("com.example.game.SmaatoPlugin.hide()"));
        panel.SetActive(true);
        Assert.Equal(2, Count("com.example.game.SmaatoPlugin.load()"));
    }
}
