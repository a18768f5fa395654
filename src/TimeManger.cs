/*
 * Gives time helpers built on Unix-epoch seconds. The offline helpers read the local clock and
 * convert the epoch to local time so the difference tracks wall time, while the countdown helpers
 * use UTC. The offline flow stores a shifted current time in PlayerPrefs. It later turns a saved
 * seconds string back into elapsed time and pays income through tiered per-second rates. A
 * two-level dictionary whose indexer creates inner maps on demand is defined alongside.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using System.Numerics;

public static class TimeManger {
    public static void OnResetOfflineTime() {
        TimeSpan times = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(
                          new DateTime(1970, 1, 1));
        // Adds 300 seconds to the saved stamp. OnAtGameTime returns the same shifted value without
        // storing it.
        long timeT = (long)times.TotalSeconds+300;
        PlayerPrefs.SetString(DataEvents.Data_player_offline_time, timeT.ToString());

    }
    public static long OnAtGameTime() {
        TimeSpan times = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(
                          new DateTime(1970, 1, 1));
        return (long)times.TotalSeconds+300;
    }

    /// <summary>
    /// 获取当天的时间零点时间
    /// </summary>
    /// <returns></returns>
    public static long OnGetActionTime() {
        // Date drops the time of day, so the result is the current day's local midnight in epoch
        // seconds.
        TimeSpan times = DateTime.Now.Date - TimeZone.CurrentTimeZone.ToLocalTime(
                                                new DateTime(1970, 1, 1));
        return (long)times.TotalSeconds;
    }

    public static BigInteger DateStringFromNow(string dt) {
        //1000 0000 1个0  秒
        DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(
                          new DateTime(1970, 1, 1));

        // Appending seven zeros multiplies the seconds by ten million, turning them into TimeSpan
        // ticks of 100 nanoseconds. A non-numeric or overlong string makes long.Parse throw.
        long lTime = long.Parse(dt + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime targetDt = origin.Add(toNow);
        TimeSpan times = DateTime.Now - targetDt;
        // Elapsed time is capped at one day, 86400 seconds. A saved time in the future gives a
        // negative count, which falls through to return 0.
        int totalSeconds = ((int)times.TotalSeconds >60*60*24) ?60 * 60 * 24: (int)times.TotalSeconds;
        Debug.Log(totalSeconds + " <color=red> data_shouyi_money   收益==  </color> " + PlayerPrefs.GetString(DataEvents.Data_shouyi_money));
        if (totalSeconds > 120) {
            var money = BigInteger.Parse(PlayerPrefs.GetString(DataEvents.Data_shouyi_money));
            return OnChangeMoney(totalSeconds ,money);
        }
        return 0;
    }

    /// <summary>
    /// Returns syMoney times the total paid seconds. Integer division drops leftover seconds, so
    /// 179 seconds counts as 2 minutes.
    /// </summary>
    public static BigInteger OnChangeMoney(int totalSeconds, BigInteger syMoney){
         //总约分钟
        int totalMinute=totalSeconds/60;
        Debug.Log("<color=red>totalMinute = </color>" + totalMinute);
        //如果大于1天就按一天的算
        totalMinute=(totalMinute>24*60)?24*60:totalMinute;
        //每分钟奖励金币
        BigInteger totalMoney=0;
        // The checks run from the highest band down. Each one pays for the minutes inside its band
        // and then lowers totalMinute to that band's start, so the next check pays its full band.
        // Rates per second are 0.20 for the first hour, 0.10 for the second, 0.05 for hours three
        // and four, and 0.01 beyond that, each truncated to an int before multiplying. For 150
        // minutes: 90, then 360, then 720, so 1170 times syMoney.
        if(totalMinute>8*60&&totalMinute<=24*60){
            totalMoney+=syMoney*(int)((totalMinute-8*60)*60*0.010f);
            totalMinute=8*60;
        }
        if(totalMinute>7*60&&totalMinute<=8*60){
            totalMoney+=syMoney*(int)((totalMinute-7*60)*60*0.010f);
            totalMinute=7*60;
        }
        if(totalMinute>(6)*60&&totalMinute<=7*60){
            totalMoney+=syMoney*(int)((totalMinute-6*60)*60*0.010f);
            totalMinute=6*60;
        }
        if(totalMinute>(5)*60&&totalMinute<=6*60){
            totalMoney+=syMoney*(int)((totalMinute-5*60)*60*0.010f);
            totalMinute=5*60;
        }
        if(totalMinute>(4)*60&&totalMinute<=5*60){
            totalMoney+=syMoney*(int)((totalMinute-4*60)*60*0.010f);
            totalMinute=4*60;
        }
        if(totalMinute>3*60&&totalMinute<=4*60){
            totalMoney+=syMoney*(int)((totalMinute-3*60)*60*0.0500f);
            totalMinute=3*60;
        }
        if(totalMinute>2*60&&totalMinute<=3*60){
            totalMoney+=syMoney*(int)((totalMinute-2*60)*60*0.050f);
            totalMinute=2*60;
        }
        if(totalMinute>1*60&&totalMinute<=2*60){
            totalMoney+=syMoney*(int)((totalMinute-1*60)*60*0.10f);
            totalMinute=1*60;
        }
        if(totalMinute>0&&totalMinute<=1*60){
            totalMoney+=syMoney*(int)(totalMinute*60*0.20f);
        }
        return totalMoney;
    }


    /// <summary>
    /// 倒计时
    /// </summary>
    /// <param name="seconds">Seconds.</param>
    public static string OnDaoJiShi(int seconds) {
        // The difference is about the given seconds. A positive result is formatted as a countdown
        // in hh:mm:ss style; otherwise an empty string is returned.
        int temp = (int)(GetLiftTimes(seconds) - GetTimeStamp());
        if (temp > 0) {
            return " " + parseTimeSeconds(temp, 0);
        }
        return string.Empty;
    }
    /// <summary>
    /// 取得当前系统时间戳
    /// </summary>
    /// <returns></returns>
    public static double GetTimeStamp() {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return ts.TotalSeconds;
    }
    /// <summary>
    /// 截止时间的时间戳
    /// </summary>
    /// <param name="seconds">结束时间到现在的秒数</param>
    /// <returns></returns>
    public static double GetLiftTimes(int seconds) {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return ts.TotalSeconds + seconds;
    }

    /// <summary>
    /// 获取当前是星期几
    /// </summary>
    /// <returns></returns>
    public static int GetWeekDay() {
        // DayOfWeek numbers Sunday as 0 through Saturday as 6.
        return (int)DateTime.Now.DayOfWeek;
    }

    /// <summary>
    /// 计时器
    /// </summary>
    /// <returns>The time seconds.</returns>
    /// <param name="t">T.</param>
    /// <param name="type">Type.</param>
    public static string parseTimeSeconds(int t, int type) {
        string text = "";

        int hh, mm, ss, dd;
        // Type 0 folds days into hours, so 90061 seconds gives 25:01:01, while any other type
        // gives 1day1hour1minute. Under an hour both types give mm:ss, and under a minute both
        // give 00:ss.
        if (t >= 3600 * 24) {//天
            dd = System.Convert.ToInt16(t / (24 * 3600));
            hh = System.Convert.ToInt16((t % (24 * 3600)) / 3600);
            mm = System.Convert.ToInt16((t % ((24 * 3600)) % 3600) / 60);
            ss = System.Convert.ToInt16(t % ((24 * 3600)) % 3600 % 60);

            if (type == 0) {
                text = (hh + dd * 24).ToString("00") + ":" + mm.ToString("00") + ":" + ss.ToString("00");
            } else {
                text = "" + (dd) + "day" + (hh) + "hour" + (mm) + "minute";
            }

        } else
        if (t >= 3600) {//时
            hh = System.Convert.ToInt16(t / 3600);
            mm = System.Convert.ToInt16(t % 3600 / 60);
            ss = System.Convert.ToInt16(t % 3600 % 60);

            if (type == 0) {
                text = hh.ToString("00") + ":" + mm.ToString("00") + ":" + ss.ToString("00");
            } else {
                text = "" + (hh) + "hour" + (mm) + "minute";
            }

        } else if (t >= 60) {//分
            mm = System.Convert.ToInt16(t / 60);
            ss = System.Convert.ToInt16(t % 60);
            text = mm.ToString("00") + ":" + ss.ToString("00");
        } else {//秒
            ss = System.Convert.ToInt16(t);
            text = "00:" + ss.ToString("00");
        }
        return text;
    }

}
//多字段分离减少检索对比系列
public class MultiKeyDictionary<T1, T2, T3>:Dictionary<T1, Dictionary<T2, T3>> {

    /// <summary>
    /// Hides the base indexer: reading a missing outer key adds an empty inner dictionary and
    /// returns it, so a lookup also inserts. Through a base Dictionary reference, the base indexer
    /// is used instead.
    /// </summary>
    new public Dictionary<T2, T3> this[T1 key] {
        get {
            if (!this.ContainsKey(key))
                this.Add(key, new Dictionary<T2, T3>());
            Dictionary<T2, T3> dict;
            this.TryGetValue(key, out dict);
            return dict;
        }

    }
    public bool ContainsKey(T1 key1, T2 key2) {
        Dictionary<T2, T3> dict;
        this.TryGetValue(key1, out dict);
        // TryGetValue leaves dict null for a missing outer key, so this answers false without
        // adding one, unlike the indexer.
        if (dict == null) return false;
        return dict.ContainsKey(key2);
    }

}
