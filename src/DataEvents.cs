/*
 * Holds the shared string keys. The Data_ names are PlayerPrefs keys that DataManager and the
 * panels read and write. The Event_ names are Messenger event names that tie a rewarded-ad request
 * to its completion handler. Names ending in an underscore are prefixes, joined to a number to
 * form one key per item.
 */
using UnityEngine;


public class DataEvents   {
    //拖螺的数据
    public static string Data_TL_ = "Data_TL_";
    public static string Data_TL_Fire_ = "Data_TL_Fire_";
    //目前最大拖螺
    public static string Data_Tl_Merge_Max = "Data_Tl_Merge_Max";

    //购买的数量
    public static string Data_buy_gold_ = "Data_buy_gold_";
    /// <summary>
    /// Data_buy_gold_ is joined to a tuoluo ID (1001 to 1021) to keep one gold-purchase count per
    /// ID.
    /// </summary>
    public static string Data_buy_diamond_ = "Data_buy_diamond_";
    public static string Data_buy_ads_ = "Data_buy_ads_";
    //总的金币
    public static string Data_Totol_Gold = "Data_Totol_Gold";
    //总的钻石
    public static string Data_Totol_Diamond = "Data_Totol_Diamond";
   
    //boss数据
    public static string Data_boss_level = "Data_boss_level";
    public static string Data_boss_blood = "Data_boss_blood";

    //boss后奖励的钻石
    public static string Data_boss_box_diamond = "Data_boss_box_diamond";

    //离线时间
    public static string Data_player_offline_time = "Data_player_offline_time";
    //拖螺收益
    public static string Data_shouyi_money = "Data_shouyi_money";

    //每日任务
    public static string Data_today_task_hc = "Data_today_task_hc";
    /// <summary>
    /// Both daily task keys hold a "state#progress" string, and state 2 marks the reward as
    /// claimed.
    /// </summary>
    public static string Data_today_task_ads = "Data_today_task_ads";
    //积分赛
    public static string Data_today_level_ = "Data_today_level_";
    //每日登陆时间倒计时
    public static string Data_login_time0 = "Data_login_time0";


    //声音震动
    public static string Data_audio_state = "Data_audio_state";
    public static string Data_vitate_state = "Data_vitate_state";


    /**
     * 事件部分
     * **/
    public static string Event_IsFire = "Event_IsFire";

    //请求广告
    public static string Event_ads_merge = "Event_ads_merge";
    /// <summary>
    /// Each ad event name goes both to AdsManager.GameShowReward and to Messenger.AddListener, so
    /// the name alone decides which handler runs for that ad.
    /// </summary>
    public static string Event_ads_Offline = "Event_ads_Offline";
    public static string Event_ads_shop_gold = "Event_ads_shop_gold";
    public static string Event_ads_shop_diamond = "Event_ads_shop_diamond";
    public static string Event_ads_shop_item = "Event_ads_shop_item";
    public static string Event_ads_upgrade = "Event_ads_upgrade";
    public static string Event_ads_buy_tuoluo= "Event_ads_buy_tuoluo";//充值拖螺 ecpm

}
