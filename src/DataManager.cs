/*
 * Keeps the game's persistent state in PlayerPrefs and the design tables loaded from JSON, and
 * gives the panels static helpers over both. OnInitData must run first: it seeds defaults for
 * missing keys, loads the four config tables, seeds purchase counters and caches the summed
 * income, and that last step needs the tables already loaded. Later calls read and update the same
 * keys: gold as a BigInteger string, diamonds as an int, and each of the twelve merge slots as a
 * "#"-separated string whose first field is the level. Config IDs are the level plus 1000, so
 * level 1 is ID 1001.
 */
using MoreMountains.NiceVibrations;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using static JsonConfigs;

public class DataManager {
    //拖螺最多级
    public static int TUOLUO_MAX_LEVEL = 21;
    //拖螺收益的Chase时间
    public static float JUMP_MONEY_TIME = 10;
    //拖螺最大合成容量
    public static int MERGE_MAX_POS = 12;
    //拖螺发射最多个数
    public static int FIRE_NUMBER = 5;
    //拖螺自动合成时间
    public static float AUTO_MERGE_TIME = 60;
    //自动合成所用钻石数量
    public static int AUTO_BUY_DIAMOND = 10;
    //boss死亡产生的钻石
    public static int BOSS_DIE_DIAMOND = 1;

    public static int SHOW_FULL_ADS_TIME = 60;


    //读取策划JSON数据
    public static Dictionary<int, JsonConfigs.TuoLuoBase> cfg_tuoluobase = new Dictionary<int, JsonConfigs.TuoLuoBase>();
    public static Dictionary<int, TaskData> cfg_taskdata = new Dictionary<int, TaskData>();
    public static Dictionary<int, BossBase> cfg_bossdata = new Dictionary<int, BossBase>();
    public static Dictionary<int, GuideBase> cfg_guidedata = new Dictionary<int, GuideBase>();



    //初始化 JSON数据
    public static void OnInitData()
    {
        //初始化存储数据
        TuoLuoBaseData();
        //初始化JSON数据
        OnJsonInit();

        //初始化购买次数
        OnBuyNumberInit();

        //获得收益
        OnGetAllIcome();
    }


    //初始化数据
    public static void TuoLuoBaseData()
    {
        // A slot gets a key only if it is missing, so saved slots survive. Slot 0 starts with a
        // level-1 tuoluo and the rest start at level 0, which OnGetAllIcome treats as empty.
        for (int i = 0; i < MERGE_MAX_POS; i++)
        {
            //第一位，默认第一
            if (!PlayerPrefs.HasKey(DataEvents.Data_TL_ + i))
            {
                if (i == 0)
                {
                    PlayerPrefs.SetString(DataEvents.Data_TL_ + i, 1 + "#" + 0);
                }
                else
                {
                    PlayerPrefs.SetString(DataEvents.Data_TL_ + i, 0 + "#" + 0);
                }
            }
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_Tl_Merge_Max))
        {
            PlayerPrefs.SetInt(DataEvents.Data_Tl_Merge_Max, 1);
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_Totol_Gold))
        {
            // Gold is stored as a string so that OnChangeGold can parse it as a BigInteger beyond
            // int range.
            PlayerPrefs.SetString(DataEvents.Data_Totol_Gold, "200");
        }
        //钻石
        if (!PlayerPrefs.HasKey(DataEvents.Data_Totol_Diamond))
        {
            PlayerPrefs.SetInt(DataEvents.Data_Totol_Diamond, 0);
        }
        //Boss
        if (!PlayerPrefs.HasKey(DataEvents.Data_boss_level))
        {
            PlayerPrefs.SetInt(DataEvents.Data_boss_level, 1);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_boss_blood))
        {
            PlayerPrefs.SetFloat(DataEvents.Data_boss_blood, 0);
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_boss_box_diamond))
        {
            PlayerPrefs.SetInt(DataEvents.Data_boss_box_diamond, 0);
        }
        //拖螺
        if (!PlayerPrefs.HasKey(DataEvents.Data_player_offline_time))
        {
            PlayerPrefs.SetString(DataEvents.Data_player_offline_time, TimeManger.OnAtGameTime().ToString());
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_shouyi_money))
        {
            PlayerPrefs.SetString(DataEvents.Data_shouyi_money, "0");
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_login_time0))
        {
            PlayerPrefs.SetString(DataEvents.Data_login_time0, TimeManger.OnGetActionTime().ToString());
        }

        //每日任务
        if (!PlayerPrefs.HasKey(DataEvents.Data_today_task_hc))
        {
            PlayerPrefs.SetString(DataEvents.Data_today_task_hc, "0#0");
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_today_task_ads))
        {
            PlayerPrefs.SetString(DataEvents.Data_today_task_ads, "0#0");
        }
        // This runs only after both task keys and the login time are seeded, because
        // OnTodayUpdateTask parses Data_login_time0 and may overwrite the task keys.
        OnTodayUpdateTask();

        //积分赛
        for (int i = 1; i <= 2000; i++)
        {
            // Creates 2000 score-race keys for levels 5, 10, 15 … 10000 (i * 5), each set to
            // "0#0". RankUI scans the same range.
            if (!PlayerPrefs.HasKey(DataEvents.Data_today_level_ + i * 5))
            {
                PlayerPrefs.SetString(DataEvents.Data_today_level_ + i * 5, "0#0");
            }
        }


        //音效音乐
        if (!PlayerPrefs.HasKey(DataEvents.Data_audio_state))
        {
            PlayerPrefs.SetInt(DataEvents.Data_audio_state, 1);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_vitate_state))
        {
            PlayerPrefs.SetInt(DataEvents.Data_vitate_state, 1);
        }

    }

    //每日任务更新
    private static void OnTodayUpdateTask()
    {
        //如果 当前时间大于了 data_login_time0
        long _date = long.Parse(PlayerPrefs.GetString(DataEvents.Data_login_time0));
        // Once the action time is past the saved one, both daily tasks go back to "0#0" and the
        // saved time is replaced. The next reset then waits until OnGetActionTime exceeds the
        // newly saved value.
        if (TimeManger.OnGetActionTime() > _date)
        {
            PlayerPrefs.SetString(DataEvents.Data_today_task_hc, "0#0");
            PlayerPrefs.SetString(DataEvents.Data_today_task_ads, "0#0");
            PlayerPrefs.SetString(DataEvents.Data_login_time0, TimeManger.OnGetActionTime().ToString());
        }
    }


    //获得总收益
    public static int OnGetAllIcome()
    {
        int _income = 0;
        for (int i = 0; i < MERGE_MAX_POS; i++)
        {
            string[] str = PlayerPrefs.GetString(DataEvents.Data_TL_ + i).Split('#');
            // Adds the config Income of every slot whose level is above 0, looking up ID level +
            // 1000. For example, slots at levels 1 and 3 add cfg_tuoluobase[1001].Income and
            // cfg_tuoluobase[1003].Income. Every saved level must exist in the config.
            if (int.Parse(str[0]) > 0)
            {
                _income += cfg_tuoluobase[int.Parse(str[0]) + 1000].Income;
            }
        }

        // A board with no tuoluo (sum 0) still gives a floor income of 10. The result is also
        // cached in Data_shouyi_money as a string.
        _income = _income == 0 ? 10 : _income;
        PlayerPrefs.SetString(DataEvents.Data_shouyi_money, _income.ToString());
        return _income;
    }

    //检查是否离线
    public static bool IsCheckOpenOffline()
    {
        System.Numerics.BigInteger _gold = TimeManger.DateStringFromNow(PlayerPrefs.GetString(DataEvents.Data_player_offline_time));
        // TimeManger.DateStringFromNow turns the saved offline time into a gold amount. Only a
        // positive amount opens the offline panel, which reads it from OfflineUI.total_gold. The
        // saved time is then reset to now, so the next check measures from here.
        if (_gold > 0)
        {
            OfflineUI.total_gold = _gold;
            PlayerPrefs.SetString(DataEvents.Data_player_offline_time, TimeManger.OnAtGameTime().ToString());
            return true;
        }
        else
        {
            return false;
        }
    }

    //更新离线时间
    public static void OnUpdateOfflineTime()
    {
        if (PlayerPrefs.HasKey(DataEvents.Data_player_offline_time))
        {
            PlayerPrefs.SetString(DataEvents.Data_player_offline_time, TimeManger.OnAtGameTime().ToString());
        }
    }


    //获得商店看视频对应的 金币
    public static int OnAddShopGold()
    {
        //当前合成的最大数
        int _tuoluoId = GetMergeMax() + 1000 - 4;

        // The reward is priced from the tuoluo four levels below the best merged one, with ID 1001
        // as the floor. Max level 7 gives 1003; max level 3 gives 999, which falls back to 1001.
        if (_tuoluoId >= 1001)
        {
            return OnGetTuoLuoBuyGold(_tuoluoId);
        }
        else
        {
            return OnGetTuoLuoBuyGold(1001);
        }
    }
    //更改 金币 数据
    public static string OnChangeGold(System.Numerics.BigInteger gold)
    {
        // Adds a signed amount to the stored gold and writes the total back. Passing 0 is how the
        // panels read the balance, and it rewrites the unchanged value.
        System.Numerics.BigInteger _gold = System.Numerics.BigInteger.Parse(PlayerPrefs.GetString(DataEvents.Data_Totol_Gold)) + gold;
        PlayerPrefs.SetString(DataEvents.Data_Totol_Gold, _gold.ToString());
        return _gold.ToString();
    }

    //更改 钻石 数据
    public static int OnChangeDiamond(int diamond)
    {
        // Works the same way for diamonds as an int: a negative amount spends, 0 reads, and the
        // new total is returned.
        int _diamond = PlayerPrefs.GetInt(DataEvents.Data_Totol_Diamond) + diamond;
        PlayerPrefs.SetInt(DataEvents.Data_Totol_Diamond, _diamond);
        return _diamond;
    }

    //获得目前合成的最大值
    public static int GetMergeMax()
    {
        return PlayerPrefs.GetInt(DataEvents.Data_Tl_Merge_Max);
    }

    //初始化购买次数
    public static void OnBuyNumberInit()
    {
        // Seeds a zero purchase count for IDs 1001 through 1000 + TUOLUO_MAX_LEVEL and leaves
        // existing counts alone.
        for (int i = 1001; i <= 1000 + TUOLUO_MAX_LEVEL; i++)
        {
            if (!PlayerPrefs.HasKey(DataEvents.Data_buy_gold_ + i))
            {
                PlayerPrefs.SetInt(DataEvents.Data_buy_gold_ + i, 0);
            }
        }
    }

    public static int OnGetFreeTuoLuoId()
    {
        // Unity's integer Random.Range excludes the upper bound, so this returns 1002, 1003 or
        // 1004 (levels 2 to 4).
        return Random.Range(1002, 1005);
    }


    //更新购买次数
    public static void OnUpdateTuoLuoBuyNumber(int tuoluoid)
    {
        // Raises the per-ID count that OnGetTuoLuoBuyGold uses as its exponent, so each gold
        // purchase lifts the next price.
        int _number = (PlayerPrefs.GetInt(DataEvents.Data_buy_gold_ + tuoluoid)) + 1;
        PlayerPrefs.SetInt(DataEvents.Data_buy_gold_ + tuoluoid, _number);

        Debug.Log(tuoluoid + " number buy = " + PlayerPrefs.GetInt(DataEvents.Data_buy_gold_ + tuoluoid));
    }

    //获得拖螺的商店金币
    public static int OnGetTuoLuoBuyGold(int tuoluoid)
    {
        int _number = (PlayerPrefs.GetInt(DataEvents.Data_buy_gold_ + tuoluoid));
        // Price = Gold * BeiLv^count, truncated to int. For example, Gold 100 and BeiLv 1.2 after
        // two purchases give 100 * 1.44 = 144.
        return (int)(DataManager.cfg_tuoluobase[tuoluoid].Gold * Mathf.Pow(DataManager.cfg_tuoluobase[tuoluoid].BeiLv, _number));
    }
    /// <summary>
    /// 获得 Boss 总血量
    /// </summary>
    /// <returns></returns>
    public static float OnGetBossTotalBlood(int level)
    {
        // Levels up to 1000 read the boss table directly and must exist in it. Above 1000, the
        // level-1000 blood grows by 5% per level, so level 1002 gives Blood * 1.1025.
        if (level > 1000)
        {
            return DataManager.cfg_bossdata[1000].Blood * Mathf.Pow(1.05f, level - 1000);
        }
        else
        {
            return DataManager.cfg_bossdata[level].Blood;
        }
    }

    public static void OnVibrate()
    {
        // Vibrates only while the flag that SetPanel stores is 1.
        if(PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            MMVibrationManager.Vibrate(); 
        }
    }



    /// <summary>
    /// 初始化JSON数据
    /// </summary>
    private static void OnJsonInit()
    {

        // Each of the four resources is deserialized as a DataJsonRoot, and only the list matching
        // its table is read. A repeated ID, or a second call, throws from Dictionary.Add.
        string data = Resources.Load(ResPath.tuoluobasePath).ToString();
        if (data != null)
        {
            DataJsonRoot jsondata = JsonConvert.DeserializeObject<DataJsonRoot>(data);
            foreach (JsonConfigs.TuoLuoBase item in jsondata.TuoLuoBase)
            {
                DataManager.cfg_tuoluobase.Add(item.ID, item);
            }
        }

        string data2 = Resources.Load(ResPath.taskdataPath).ToString();
        if (data2 != null)
        {
            DataJsonRoot jsondata = JsonConvert.DeserializeObject<DataJsonRoot>(data2);
            foreach (TaskData item in jsondata.TaskData)
            {
                DataManager.cfg_taskdata.Add(item.ID, item);
            }
        }

        string data3 = Resources.Load(ResPath.bossdataPath).ToString();
        if (data3 != null)
        {
            DataJsonRoot jsondata = JsonConvert.DeserializeObject<DataJsonRoot>(data3);
            foreach (BossBase item in jsondata.BossBase)
            {
                DataManager.cfg_bossdata.Add(item.ID, item);
            }
        }


        string data4 = Resources.Load(ResPath.guidedataPath).ToString();
        if (data4 != null)
        {
            DataJsonRoot jsondata = JsonConvert.DeserializeObject<DataJsonRoot>(data4);
            foreach (GuideBase item in jsondata.GuideBase)
            {
                DataManager.cfg_guidedata.Add(item.ID, item);
            }
        }
    }


}
