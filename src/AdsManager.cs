/*
 * Wraps the FancyMob SDK for the game. Awake stores the singleton and starts SDK initialization,
 * and the init callback shows the splash ad only when the ads service is enabled. Rewarded videos
 * go through GameShowReward, which remembers an event name. On a successful result, the completion
 * callback bumps the daily ad-task counter in PlayerPrefs and broadcasts that name through
 * Messenger. The other ad methods check availability first and only log when an ad is not ready,
 * and the analytics methods forward custom events only while analytics is enabled.
 */
using Fancy.Mob;
using Fancy.Mob.Internal.Ads;
using UnityEngine;

/// <summary>
/// 广告管理示例 - 演示如何使用新的多实例广告API
/// </summary>
public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake with no duplicate check, so the last AdsManager to wake is the one referenced.
    /// </summary>
    public static AdsManager Instance;

    /// <summary>
    /// A second GameShowReward before the first video finishes overwrites this, so the earlier
    /// completion broadcasts the newer name.
    /// </summary>
    string event_reward;
    private void Awake()
    {
        Instance = this;

        // 初始化SDK
        FancyMob.Init(OnFancyMobInitialized);

    }

    /// <summary>
    /// 展示激励视频
    /// </summary>
    /// <param name="event_str">回调event</param>
    public void GameShowReward(string event_str)
    {
        // Stored before showing because the result arrives later, in OnRewardedVideoComplete.
        event_reward = event_str;

        UI_ShowRewardedVideo();
    }

    // ==================== 激励视频 ====================

    /// <summary>
    /// 展示激励视频广告
    /// </summary>
    public void UI_ShowRewardedVideo()
    {

            // 方式1：通过配置自动展示
            if (FancyMob.IsRewardedVdieoAdAvailable(0))
            {
                // Ad slot 0 is both checked and shown, and the callback receives whether the
                // reward was earned.
                FancyMob.ShowRewardedVideoAd(0, OnRewardedVideoComplete);
             }
            else
            {
                Debug.Log("广告不可用");
                // Of all the ad formats, only a missing rewarded video also shows a tip to the
                // player through MainPanel.
                MainPanel.Instace.OnSendTipBoxUI("广告未加载");
            }

      
    }

  

    // ==================== 插屏广告 ====================

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void UI_ShowIntersitial()
    {

        if (FancyMob.IsInterstitialAdAvailable())
        {
            FancyMob.ShowInterstitialAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // ==================== 全屏视频 ====================

    /// <summary>
    /// 展示全屏视频广告（开屏）
    /// </summary>
    public void UI_ShowFullscreenVideo()
    {

        if (FancyMob.IsFullscreenVideoAdAvailable())
        {
            FancyMob.ShowFullscreenVideoAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // ==================== Banner广告 ====================

    /// <summary>
    /// 展示Banner广告
    /// </summary>
    public void UI_ShowBanner()
    {

        if (FancyMob.IsBannerAdAvailable())
        {
            // 方式1：通过配置自动展示
            FancyMob.ShowBannerAd(true);

        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    /// <summary>
    /// 隐藏Banner广告
    /// </summary>
    public void UI_HideBanner()
    {

        // Hiding is gated on the same availability check as showing, so the hide call is skipped,
        // with only a log, whenever IsBannerAdAvailable returns false.
        if (FancyMob.IsBannerAdAvailable())
        {
            FancyMob.HideBannerAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // ==================== 开屏广告 ====================

    /// <summary>
    /// 展示开屏广告
    /// </summary>
    public void UI_ShowSplash()
    {

        if (FancyMob.IsSplashAdAvailable())
        {
            // Shown with a null callback, so nothing in this class reacts to the splash closing.
            FancyMob.ShowSplashAd(null, true);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // ==================== 统计功能 ====================

    /// <summary>
    /// 发送测试事件
    /// </summary>
    public void UI_SendTestEvent()
    {

        if (FancyMob.IsAnalyticsEnabled())
        {
            FancyMob.TrackCustomEvent("test_event");
        }
        else
        {
            Debug.Log("统计不可用");
        }
    }

    /// <summary>
    /// 发送游戏胜利事件
    /// </summary>
    public void Game_SendTestEvent(string test_event)
    {

        if (FancyMob.IsAnalyticsEnabled())
        {
            Debug.Log("<color=red>统计事件========0=============</color>" + test_event);
            FancyMob.TrackCustomEvent(test_event);
        }
        else
        {
            Debug.Log("统计不可用=======");
        }
    }
    /// <summary>
    /// Overload that passes a second string along with the event name to TrackCustomEvent.
    /// </summary>
    public void Game_SendTestEvent(string test_event, string ent)
    {

        if (FancyMob.IsAnalyticsEnabled())
        {

            Debug.Log("<color=red>统计事件=========1============</color>" + test_event);
            FancyMob.TrackCustomEvent(test_event, ent);
        }
        else
        {
            Debug.Log("统计不可用=======");
        }
    }

    // ==================== 回调函数 ====================

    /// <summary>
    /// 激励视频完成回调
    /// </summary>
    /// <param name="success">是否成功</param>
    private void OnRewardedVideoComplete(bool success)
    {
        Debug.Log("[激励]广告完成，领取奖励结果: " + success);
        if (!success) return;
      
        // Each completed video counts toward the daily ad task, kept as "state#count".
        string[] task_splits = PlayerPrefs.GetString(DataEvents.Data_today_task_ads).Split('#');
        // Example: "1#2" becomes "1#3", with the first field kept as is. The stored value needs a
        // '#' followed by an integer, otherwise the index or the parse throws and the broadcast
        // below does not run.
        PlayerPrefs.SetString(DataEvents.Data_today_task_ads, task_splits[0] + "#" + (int.Parse(task_splits[1]) + 1));
        // Only a completed video broadcasts the event, and listeners receive no result flag.
        Messenger.Broadcast(event_reward);

    }

    

    /// <summary>
    /// 检查服务器配置
    /// </summary>
    private void CheckServerConfig()
    {
        // Runs as a coroutine on this component, so it stops if the GameObject is destroyed or
        // deactivated before the response arrives.
        StartCoroutine(AdsServerConfig.CheckServerConfig(OnServerConfigResponse));
    }

    /// <summary>
    /// 服务器配置响应回调
    /// </summary>
    /// <param name="response">配置响应</param>
    private void OnServerConfigResponse(ConfigResponse response)
    {
        if (response != null)
        {
            UnityEngine.JsonUtility.ToJson(response);
        }
    }

    /// <summary>
    /// SDK初始化完成回调
    /// </summary>
    private void OnFancyMobInitialized()
    {

        // Reached only from the Init callback, so the splash is attempted once per SDK
        // initialization.
        if (!FancyMob.IsAdsServiceEnabled())
        {
            Debug.LogWarning("广告服务未开启");
            return;
        }

        // 展示开屏
        UI_ShowSplash();

    }
}
