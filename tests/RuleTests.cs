/*
 * Unit checks that run in-process against the game's static helpers: gold formatting, offline
 * earning bands, time strings, the two-key dictionary, the Messenger event table, the ads wrapper
 * and the helper that clears listeners. Several tests touch process-wide state: the static
 * Messenger table, PlayerPrefs, the static rewarded-video flag and Console's error writer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void GoldNumbersAreCutToOneDecimalAboveStrictThresholds()
    {
        Assert.Equal("1000", MathChange.OnChangeGlodNumber("1000"));
        Assert.Equal("1.2k", MathChange.OnChangeGlodNumber("1299"));
        Assert.Equal("12.3k", MathChange.OnChangeGlodNumber("12345"));
        // Values are cut, not rounded (1299 is 1.2k), and thresholds are strict: exactly a million
        // stays 1000.0k, so the larger cases add a trailing 1 to pass each bound.
        Assert.Equal("1000.0k", MathChange.OnChangeGlodNumber("1000000"));
        Assert.Equal("1.5m", MathChange.OnChangeGlodNumber("1500000"));
        Assert.Equal("2.0b", MathChange.OnChangeGlodNumber("2000000001"));
        Assert.Equal("3.0t", MathChange.OnChangeGlodNumber("3000000000001"));
        Assert.Equal("1.0aa", MathChange.OnChangeGlodNumber("1" + new string('0', 14) + "1"));
        Assert.Equal("1.0ab", MathChange.OnChangeGlodNumber("1" + new string('0', 17) + "1"));
        Assert.Equal("1.0ac", MathChange.OnChangeGlodNumber("1" + new string('0', 20) + "1"));
        Assert.Equal("1.0ad", MathChange.OnChangeGlodNumber("1" + new string('0', 23) + "1"));
        Assert.Equal("1.2ae", MathChange.OnChangeGlodNumber("12" + new string('0', 26)));
        // 10^31 shows as 999.9ae, not 10000.0ae.
        Assert.Equal("999.9ae", MathChange.OnChangeGlodNumber("1" + new string('0', 31)));
        Assert.Equal("-5000", MathChange.OnChangeGlodNumber("-5000"));
    }

    [Fact]
    public void OfflineMoneyPaysTheTimeBandsUpToOneDay()
    {
        // With the second argument at 1, the first hour pays 720 and the next half hour 180 more;
        // at 3 the fifth hour adds 3 × 36; time past 24 h adds nothing, and under a minute pays 0.
        Assert.Equal(720, TimeManger.OnChangeMoney(60 * 60, 1));
        Assert.Equal(900, TimeManger.OnChangeMoney(90 * 60, 1));
        Assert.Equal(TimeManger.OnChangeMoney(4 * 3600, 3) + 3 * 36, TimeManger.OnChangeMoney(5 * 3600, 3));
        Assert.Equal(TimeManger.OnChangeMoney(24 * 3600, 2), TimeManger.OnChangeMoney(30 * 3600, 2));
        Assert.Equal(0, TimeManger.OnChangeMoney(59, 10));
    }

    [Fact]
    public void TimeStringsCountdownDayStartAndWeekday()
    {
        // Mode 0 gives hours past 24 (90061 s is 25:01:01) and MM:SS under an hour; mode 1 spells
        // out days, hours and minutes without seconds, and also falls back to MM:SS under an hour.
        Assert.Equal("25:01:01", TimeManger.parseTimeSeconds(90061, 0));
        Assert.Equal("1day1hour1minute", TimeManger.parseTimeSeconds(90061, 1));
        Assert.Equal("01:01:01", TimeManger.parseTimeSeconds(3661, 0));
        Assert.Equal("1hour1minute", TimeManger.parseTimeSeconds(3661, 1));
        Assert.Equal("01:05", TimeManger.parseTimeSeconds(65, 1));
        Assert.Equal("00:07", TimeManger.parseTimeSeconds(7, 0));
        // Two answers are accepted because the result may land on either second.
        Assert.Contains(TimeManger.OnDaoJiShi(100), new[] { " 01:39", " 01:40" });
        Assert.Equal("", TimeManger.OnDaoJiShi(0));
        Assert.Equal(new DateTimeOffset(DateTime.Now.Date).ToUnixTimeSeconds(), TimeManger.OnGetActionTime());
        Assert.Equal((int)DateTime.Now.DayOfWeek, TimeManger.GetWeekDay());
    }

    [Fact]
    public void MultiKeyDictionaryAddsAnInnerTableOnRead()
    {
        var d = new MultiKeyDictionary<string, int, string>();
        Assert.False(d.ContainsKey("a", 1));
        d["a"][1] = "x";
        Assert.True(d.ContainsKey("a", 1));
        Assert.False(d.ContainsKey("a", 2));
    }

    [Fact]
    public void MessengerAddsRemovesAndBroadcasts()
    {
        int calls = 0;
        Callback one = () => calls++, two = () => calls += 10;
        Messenger.Broadcast("rule_none");
        Messenger.AddListener("rule_test", one);
        Messenger.AddListener("rule_test", two);
        Messenger.Broadcast("rule_test");
        Messenger.RemoveListener("rule_test", two);
        Messenger.Broadcast("rule_test");
        Messenger.RemoveListener("rule_test", one);
        Assert.False(Messenger.eventTable.ContainsKey("rule_test"));
        Messenger.Broadcast("rule_test");
        // Totals: 1 + 10 on the first broadcast, 1 on the second and none on the rest, giving 12.
        Assert.Equal(12, calls);
    }

    [Fact]
    public void AdsManagerShowsEveryAdAndReportsRewardsAndEvents()
    {
        var log = new System.IO.StringWriter();
        // Output to standard error, which the stub Debug uses, is captured here; the change lasts
        // for the rest of the test process.
        Console.SetError(log);
        PlayerPrefs.SetString(DataEvents.Data_today_task_ads, "0#0");
        int rewards = 0;
        Messenger.AddListener("ads_rule", () => rewards++);
        var ads = new GameObject().AddComponent<AdsManager>();
        ads.GameShowReward("ads_rule");
        // The second reward runs with the flag false and fires nothing, hence 1 reward and one
        // counted ad ("0#1"). The flag is set back to true because it is static.
        Fancy.Mob.FancyMob.RewardedVideoWatched = false;
        ads.GameShowReward("ads_rule");
        Fancy.Mob.FancyMob.RewardedVideoWatched = true;
        ads.UI_ShowIntersitial();
        ads.UI_ShowFullscreenVideo();
        ads.UI_ShowBanner();
        ads.UI_HideBanner();
        ads.UI_SendTestEvent();
        ads.Game_SendTestEvent("win", "5");
        Assert.Equal(1, rewards);
        Assert.Equal("0#1", PlayerPrefs.GetString(DataEvents.Data_today_task_ads));
        foreach (var shown in new[] { "splash", "interstitial", "full-screen video", "banner True", "hide banner", "Analytics: test_event", "Analytics: win 5" })
            Assert.Contains(shown, log.ToString());
    }

    [Fact]
    public void MessengerHelperClearsTheListenersWhenDisabled()
    {
        var helper = new GameObject().AddComponent<MessengerHelper>();
        Messenger.AddListener("cleanup_rule", () => { });
        UnityEngine.Object.Destroy(helper.gameObject);
        Player.Step();
        // The step lets the destroy take effect; the helper must then clear the whole shared
        // table, not only this listener.
        Assert.Empty(Messenger.eventTable);
    }
}
