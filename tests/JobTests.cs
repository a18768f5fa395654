/*
 * Runs the whole game end to end. Each Fact calls Game.Play, which starts the host, feeds it wait,
 * click, drag, key and screen commands with an optional starting PlayerPrefs save, and returns the
 * printed screen dumps, the standard-error log and the save left on disk. Every dump starts with
 * the MainUI line, so splitting the output on "MainUI (0,0" gives the first dump at index 1, the
 * next at 2, and so on. Line on the whole output reads the latest line printed for a path. Slots
 * are saved as Data_TL_0 to Data_TL_11, with the top's level before the '#'.
 */
using System.Linq;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Twelve slots each holding a level-3 top, so no slot is free: {"Data_TL_0":"3#0", …
    /// "Data_TL_11":"3#0"}.
    /// </summary>
    static readonly string FullSlots = "{" + string.Join(",", Enumerable.Range(0, 12).Select(i => $"\"Data_TL_{i}\":\"3#0\"")) + "}";
    /// <summary>
    /// Drag from slot 0 to (540,700) on the 1080 by 1920 stub screen; the tests use it to fling
    /// slot 0's top into the arena.
    /// </summary>
    const string Fling = "click 540,1000; drag Data_TL_0 540,700";

    [Fact]
    public void StartShowsANewGame()
    {
        var g = Game.Play("wait 3; screen");
        Assert.Contains("title=1", g.Screen.Line("merger_list/Data_TL_0"));
        for (int i = 1; i < 12; i++) Assert.Contains("title=0", g.Screen.Line("merger_list/Data_TL_" + i));
        Assert.Contains("title=200", g.Screen.Line("btn_gold"));
        Assert.Contains("title=0", g.Screen.Line("btn_diamond"));
        Assert.Contains("text=1", g.Screen.Line("txt_level"));
        Assert.Contains("scene boss1(Clone)", g.Screen);
        Assert.Contains("AudioSource play bgm", g.Log);
    }

    [Fact]
    public void BuyFillsTheFirstEmptySlotAndRaisesThePrice()
    {
        var g = Game.Play("wait 1; click btn_buy; screen; click btn_buy; screen");
        // First dump, after one buy: gold falls from 200 to 100, so the first top costs 100, and
        // the price then reads 110.
        var first = g.Screen.Split("MainUI (0,0")[1];
        Assert.Contains("title=1", first.Line("Data_TL_1"));
        Assert.Contains("title=100", first.Line("btn_gold"));
        Assert.Contains("title=110", first.Line("btn_buy"));
        Assert.NotEqual("", first.Line("btn_buy/ads"));
        // In the final dump slot 2 is filled, yet gold is still 100 and a rewarded video is
        // logged, so the second buy, priced 110, went through the ad.
        Assert.Contains("title=1", g.Screen.Line("Data_TL_2"));
        Assert.Contains("title=100", g.Screen.Line("btn_gold"));
        Assert.Contains("Ads: show rewarded video", g.Log);
    }

    [Fact]
    public void DraggingEqualTopsTogetherMerges()
    {
        var g = Game.Play("wait 1; click btn_buy; drag Data_TL_1 Data_TL_0; wait 1; screen");
        Assert.Contains("title=2", g.Screen.Line("Data_TL_0"));
        Assert.Contains("title=0", g.Screen.Line("Data_TL_1"));
        Assert.Equal(2, (int)g.Save["Data_Tl_Merge_Max"]);
        // Merging two level-1 tops saves merge max 2 and counts one merge for the daily task. In
        // these task values the number after '#' is progress, and the one before goes 0, then 1
        // when claimable, then 2 when claimed.
        Assert.Equal("0#1", (string)g.Save["Data_today_task_hc"]);
    }

    [Fact]
    public void DraggingOntoDeleteSellsForHalfTheGold()
    {
        // Gold goes from 200 to 250, so the level-1 top sells for 50, half of the 100 it costs.
        var g = Game.Play("wait 1; drag Data_TL_0 btn_del; wait 0.5; screen");
        Assert.Contains("title=0", g.Screen.Line("Data_TL_0"));
        Assert.Contains("title=250", g.Screen.Line("btn_gold"));
    }

    [Fact]
    public void DraggingIntoTheArenaFlingsATopAndBurnsTheSlot()
    {
        // Dump 1 comes 1.5 s after the fling (clone in the scene, slot 0 burning, 200 + 20 gold);
        // dump 2, ten seconds on, has neither the clone nor the fire.
        var g = Game.Play($"wait 1; {Fling}; wait 1.5; screen; wait 10; screen");
        var first = g.Screen.Split("MainUI (0,0")[1];
        Assert.Contains("scene tuoluo1(Clone)", first);
        Assert.NotEqual("", first.Line("Data_TL_0/fire"));
        Assert.Contains("title=220", first.Line("btn_gold"));
        var later = g.Screen.Split("MainUI (0,0")[2];
        Assert.DoesNotContain("tuoluo1(Clone)", later);
        Assert.Equal("", later.Line("Data_TL_0/fire"));
    }

    [Fact]
    public void BossLosesBloodDiesAndComesBackAtTheNextLevel()
    {
        // A level-21 top, which no longer merges, is flung at a boss of level 5; one second later
        // the boss is gone and the box holds 1.
        var g = Game.Play($"wait 3; key K; wait 0.2; {Fling}; wait 1; screen; wait 15; screen",
            "{\"Data_TL_0\":\"21#0\",\"Data_boss_level\":5}");
        Assert.Contains("Animator boss2(Clone) play", g.Log);
        Assert.Contains("AudioSource play boss_da", g.Log);
        var dead = g.Screen.Split("MainUI (0,0")[1];
        Assert.DoesNotContain("scene boss", dead);
        Assert.Contains("title=1", dead.Line("btn_box"));
        Assert.Contains("scene boss", g.Screen.Split("MainUI (0,0")[2]);
        Assert.True((int)g.Save["Data_boss_level"] >= 6);
        Assert.Equal("1#1", (string)g.Save["Data_today_level_5"]);
    }

    [Fact]
    public void BossBoxGivesItsDiamondsOrTwiceAfterAnAd()
    {
        // Three boxed diamonds: a plain claim pays 3 and empties the saved box, while the ad
        // claim, in a fresh run from the same save, pays 6.
        const string save = "{\"Data_boss_box_diamond\":3}";
        var plain = Game.Play("wait 1; click btn_box; wait 0.5; click btn_get; wait 2; screen", save);
        Assert.Contains("title=3", plain.Screen.Line("btn_diamond"));
        Assert.Equal(0, (int)plain.Save["Data_boss_box_diamond"]);
        var ad = Game.Play("wait 1; click btn_box; wait 0.5; click btn_ads; wait 2; screen", save);
        Assert.Contains("title=6", ad.Screen.Line("btn_diamond"));
    }

    [Fact]
    public void ShopRowsFollowTheMergeMaxAndSell()
    {
        var g = Game.Play("wait 1; click btn_shop; wait 1; screen; click list_shop/5/btn_buy; click list_shop/4/btn_buy; click btn_gold_free; click btn_diamond_free; wait 0.5; screen",
            "{\"Data_Tl_Merge_Max\":9,\"Data_Totol_Diamond\":100,\"Data_TL_0\":\"0#0\"}");
        var rows = g.Screen.Split("MainUI (0,0")[1];
        Assert.Contains("c_state=1", rows.Line("list_shop/3"));
        Assert.Contains("c_state=0", rows.Line("list_shop/4"));
        Assert.Contains("c_state=2", rows.Line("list_shop/5"));
        Assert.Contains("c_state=3", rows.Line("list_shop/6"));
        Assert.Contains("icon=ui://Res_Common/null", rows.Line("list_shop/20/icon"));
        Assert.Contains("title=2.3k", rows.Line("btn_gold_free"));
        // Row 5 puts a level-6 top into slot 0, which is saved empty as 0#0. Gold ends at 200 +
        // 2300 free = 2500, shown cut as 2.5k.
        Assert.Contains("title=6", g.Screen.Line("Data_TL_0"));
        Assert.Matches("title=[234]", g.Screen.Line("Data_TL_1"));
        Assert.Contains("title=80", g.Screen.Line("ShopUI/Main/btn_diamond"));
        Assert.Contains("title=2.5k", g.Screen.Line("ShopUI/Main/btn_gold"));
    }

    [Fact]
    public void AutoMergeRunsForAMinuteForTenDiamonds()
    {
        // Ten diamonds, a second level-1 top in slot 1 and all three guide flags already set.
        // Three seconds into the run the two tops have merged in slot 0 and the countdown shows 50
        // to 59 s.
        var g = Game.Play("wait 1; click btn_auto; wait 0.5; screen; click btn_speed; wait 3; screen; wait 60; click btn_auto; wait 0.5; screen",
            "{\"Data_Totol_Diamond\":10,\"Data_TL_1\":\"1#0\",\"Data_guide_buy1\":1,\"Data_guide_merge1\":1,\"Data_guide_darg1\":1}");
        var screens = g.Screen.Split("MainUI (0,0");
        Assert.DoesNotContain("disabled", screens[1].Line("btn_speed"));
        Assert.Contains("title=2", screens[2].Line("Data_TL_0"));
        Assert.Matches("title=5[0-9]s", screens[2].Line("btn_auto"));
        Assert.Contains("scene tuoluo", screens[2]);
        Assert.Contains("title=0", screens[2].Line("MainUI/Main/btn_diamond"));
        Assert.Contains("disabled", screens[3].Line("btn_speed"));
    }

    [Fact]
    public void SettingsTurnMusicAndVibrationOffAndCopyTheId()
    {
        // Both runs share this folder, so the second starts from the saved settings: music stays
        // paused, and a fling still pays 20 gold without vibrating.
        var dir = System.IO.Directory.CreateTempSubdirectory().FullName;
        var g = Game.Play("wait 1; click btn_set; click btn_audio; click btn_vitate; click btn_copy; wait 0.1; screen", dir: dir);
        Assert.Contains("selected", g.Screen.Line("btn_audio"));
        Assert.Contains("AudioSource pause bgm", g.Log);
        Assert.Contains("Clipboard: 12345678", g.Log);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(g.Log, "UI sound: Button").Count);
        Assert.Contains("text=复制成功", g.Screen.Line("title"));
        Assert.Equal(0, (int)g.Save["Data_vitate_state"]);
        var again = Game.Play($"wait 1; {Fling}; wait 2; screen", dir: dir);
        Assert.Contains("AudioSource pause bgm", again.Log);
        Assert.Contains("title=220", again.Screen.Line("btn_gold"));
        Assert.DoesNotContain("Vibration: vibrate", again.Log);
    }

    [Fact]
    public void TasksShowProgressAndPayTheirClaims()
    {
        var g = Game.Play("wait 1; click btn_shop; click btn_gold_free; click btn_gold_free; click btn_gold_free; click btn_gold_free; click btn_gold_free; click btn_close; click btn_rank; wait 0.6; screen; click list_rank/1/btn_get; click list_rank/0/btn_get; click list_rank/2/btn_get; wait 0.2; screen",
            "{\"Data_today_task_hc\":\"0#3\",\"Data_today_level_5\":\"1#1\"}");
        var before = g.Screen.Split("MainUI (0,0")[1];
        Assert.Contains("text=(5/5)", before.Line("list_rank/1/txt_bar"));
        Assert.DoesNotContain("disabled", before.Line("list_rank/1/btn_get"));
        Assert.Contains("text=(3/5)", before.Line("list_rank/0/txt_bar"));
        Assert.Contains("disabled", before.Line("list_rank/0/btn_get"));
        Assert.Contains("text=5", before.Line("list_rank/2/txt_level"));
        Assert.Contains("title=15", g.Screen.Line("RankUI/Main/btn_diamond"));
        Assert.Equal("2#1", (string)g.Save["Data_today_level_5"]);
        Assert.Equal("2#5", (string)g.Save["Data_today_task_ads"]);
        var nextDay = Game.Play("wait 1", "{\"Data_login_time0\":\"0\",\"Data_today_task_hc\":\"2#5\"}");
        Assert.Equal("0#0", (string)nextDay.Save["Data_today_task_hc"]);
    }

    [Fact]
    public void OfflineEarningsArePaidOnceOrTwiceAfterAnAd()
    {
        string save = $"{{\"Data_player_offline_time\":\"{TimeManger.OnAtGameTime() - 3900}\"}}";
        var g = Game.Play("wait 1; screen; click btn_get; wait 0.1; screen", save);
        // The save puts the offline time 3900 s (65 min) before now. The panel offers 2880; a
        // plain claim gives 200 + 2880 = 3080, shown as 3.0k, and the ad gives 200 + 2 × 2880 =
        // 5960, shown as 5.9k.
        Assert.Contains("text=2880", g.Screen.Split("MainUI (0,0")[1].Line("OfflineUI/Main/txt_gold"));
        Assert.Contains("title=3.0k", g.Screen.Line("btn_gold"));
        Assert.Contains("text=成功领取", g.Screen.Line("title"));
        var ad = Game.Play("wait 1; click btn_ads; wait 0.1; screen", save);
        Assert.Contains("title=5.9k", ad.Screen.Line("btn_gold"));
    }

    [Fact]
    public void UpgradeOfferRaisesTheTopAfterAnAd()
    {
        // With 1000 gold, a buy after 61 s brings the upgrade offer; its ad turns slot 1 into
        // level 2, and backing out of a second offer leaves no UpgradeUI in dump 3.
        var g = Game.Play("wait 61; click btn_buy; wait 0.5; screen; click UpgradeUI/Main/btn_ads; wait 0.5; screen; wait 61; click btn_buy; click UpgradeUI/Main/btn_back; wait 0.5; screen", "{\"Data_Totol_Gold\":\"1000\"}");
        var offer = g.Screen.Split("MainUI (0,0")[1];
        Assert.Contains("title=1", offer.Line("btn_down"));
        Assert.Contains("title=2", offer.Line("btn_up"));
        Assert.Contains("title=2", g.Screen.Line("Data_TL_1"));
        Assert.Contains("Ads: show full-screen video", g.Log);
        Assert.DoesNotContain("UpgradeUI", g.Screen.Split("MainUI (0,0")[3]);
    }

    [Fact]
    public void GuideWalksThroughBuyMergeBattleAndAuto()
    {
        // A fresh game: the hand pointers guide buy, merge and fling in turn and are gone after
        // the fling, with each step saving its guide flag.
        var g = Game.Play($"wait 1; screen; click btn_buy; wait 0.5; screen; drag Data_TL_1 Data_TL_0; wait 1; screen; {Fling}; wait 0.5; screen");
        var screens = g.Screen.Split("MainUI (0,0");
        Assert.NotEqual("", screens[1].Line("Main/up_hand"));
        Assert.NotEqual("", screens[2].Line("hand"));
        Assert.NotEqual("", screens[3].Line("hand"));
        Assert.Equal("", screens[4].Line("hand"));
        Assert.Equal(1, (int)g.Save["Data_guide_buy1"]);
        Assert.Equal(1, (int)g.Save["Data_guide_merge1"]);
        Assert.Equal(1, (int)g.Save["Data_guide_darg1"]);
        var auto = Game.Play("wait 1; screen; click btn_auto", "{\"Data_Tl_Merge_Max\":5,\"Data_guide_buy1\":1,\"Data_guide_merge1\":1,\"Data_guide_darg1\":1}");
        Assert.NotEqual("", auto.Screen.Line("Main/right_hand"));
        Assert.Equal(1, (int)auto.Save["Data_guide_auto1"]);
        var twice = Game.Play("wait 1; click btn_buy; wait 0.5; click btn_buy; wait 0.5");
        Assert.False(twice.Save.ContainsKey("Data_guide_darg1"));
    }

    [Fact]
    public void TipShowsAndGoesAwayByItself()
    {
        var g = Game.Play("wait 1; click btn_buy; screen; wait 2; screen", FullSlots);
        var screens = g.Screen.Split("MainUI (0,0");
        Assert.Contains("text=位置已满", screens[1].Line("title"));
        Assert.DoesNotContain("位置已满", screens[2]);
    }

    [Fact]
    public void ReviewLinkOpensTheReviewPage()
    {
        Assert.Contains("Application.OpenURL https://", Game.Play("wait 1; click btn_url").Log);
    }

    [Fact]
    public void StartShowsTheSplashAndLogsTheTopTable()
    {
        var log = Game.Play("wait 1").Log;
        Assert.Contains("Ads: show splash", log);
        Assert.Contains("tuoluobase===", log);
        Assert.Contains("1021   +", log);
    }

    [Fact]
    public void DragOutcomesMoveSwapAndStopAtTheTopLevel()
    {
        // Traced: slot 1 (level 3) onto slot 0 (level 2) swaps them; slot 3 onto slot 2, both 21,
        // changes nothing; slot 0, now 3, onto the empty slot 5 moves it. That gives 0, 2, 21, 21,
        // 0, 3, with merge max still 1.
        var g = Game.Play("wait 1; drag Data_TL_1 Data_TL_0; drag Data_TL_3 Data_TL_2; drag Data_TL_0 Data_TL_5; wait 1; screen",
            "{\"Data_TL_0\":\"2#0\",\"Data_TL_1\":\"3#0\",\"Data_TL_2\":\"21#0\",\"Data_TL_3\":\"21#0\"}");
        string[] levels = { "0", "2", "21", "21", "0", "3" };
        // The trailing space stops title=2 from matching title=21.
        for (int i = 0; i < levels.Length; i++) Assert.Contains($"title={levels[i]} ", g.Screen.Line("Data_TL_" + i));
        Assert.Equal("3#0", (string)g.Save["Data_TL_5"]);
        Assert.Equal(1, (int)g.Save["Data_Tl_Merge_Max"]);
        var burning = Game.Play($"wait 1; {Fling}; wait 1; drag Data_TL_1 Data_TL_0; wait 0.5", "{\"Data_TL_0\":\"2#0\",\"Data_TL_1\":\"3#0\"}");
        Assert.Equal("3#0", (string)burning.Save["Data_TL_0"]);
        Assert.Equal("2#0", (string)burning.Save["Data_TL_1"]);
    }

    [Fact]
    public void PopupsOpenAboveOneMaskEachAndCloseWithIt()
    {
        // Opening the shop from the auto panel replaces that panel; the first dump has one
        // MaskPanel and a top-level ShopUI/Main line, and closing the shop removes both.
        var g = Game.Play("wait 1; click btn_auto; wait 0.5; click btn_diamond; wait 0.5; screen; click btn_close; wait 0.5; screen");
        var screens = g.Screen.Split("MainUI (0,0");
        Assert.Single(screens[1].Split('\n'), l => l.StartsWith("MaskPanel ("));
        Assert.Contains("\nShopUI/Main (", screens[1]);
        Assert.DoesNotContain("AutoUI", screens[1]);
        Assert.DoesNotContain("MaskPanel", screens[2]);
        Assert.DoesNotContain("ShopUI", screens[2]);
    }
}
