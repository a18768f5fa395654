/*
 * Collects path strings for prefabs, effects, audio clips and config tables, each built by joining
 * a folder prefix with a file name.
 */
using Newtonsoft.Json;
using UnityEngine;
using FairyGUI;

public class ResPath {
    public ResPath() {
    }
    /// <summary>
    /// Static field initializers run in declaration order, so each folder prefix must stay above
    /// the fields that append to it. If it were moved below them, it would still be null when they
    /// run, and the joined paths would lose their folder.
    /// </summary>
    public static readonly string prefabsPath = "Prefabs/";
    public static readonly string tuoluoPath = prefabsPath + "tuoluo/tuoluo";
    public static readonly string bossPath = prefabsPath + "tuoluo/";
    /// <summary>
    /// Resolves to Prefabs/tuoluo/s, under the same folder as bossPath.
    /// </summary>
    public static readonly string boss_Shou = bossPath+"s";
    public static readonly string effectPath = "Effect/";
    /// <summary>
    /// 拖尾特效
    /// </summary>
    public static readonly string boss_tuowei = effectPath+"boss_tuowei";
    public static readonly string boss_siwang = effectPath + "boss_siwang";
    public static readonly string shengli = effectPath + "shengli";
    public static readonly string boss_da = effectPath + "boss_da";
    public static readonly string baoxiang = effectPath + "baoxiang";
    public static readonly string hecheng = effectPath + "hecheng";
    /// <summary>
    /// 合成提示框特效
    /// </summary>
    public static readonly string hengcheng_tishi = effectPath + "hengcheng_tishi";
    public static readonly string jinbihuishou = effectPath + "jinbihuishou";
    public static readonly string pengzhuang_huohua = effectPath + "pengzhuang_huohua";
    /// <summary>
    /// 从左向右的拖尾特效
    /// </summary>
    public static readonly string wofang_tuowei = effectPath + "wofang_tuowei";
    public static readonly string audiosPath = "Audios/";
    public static readonly string clip_tlzj = audiosPath+"tlzj";
    public static readonly string clip_boss_da = audiosPath+"boss_da";
    public static readonly string clip_boss_s = audiosPath ;
    #region 配置表

    /// <summary>
    /// Config table paths are the Configs/ folder plus a table name, with no file extension.
    /// </summary>
    public static readonly string configsPath = "Configs/";
    public static readonly string tuoluobasePath = configsPath + "TuoLuoBase";
    public static readonly string taskdataPath = configsPath + "TaskData";
    public static readonly string bossdataPath = configsPath + "BossBase";
    public static readonly string guidedataPath = configsPath + "GuideBase";
    #endregion

}
