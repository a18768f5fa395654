/*
 * Row classes that hold config tables, with public fields only so a JSON reader can fill them by
 * field name. DataJsonRoot has one list for each row type, and each list is named after the class
 * it holds.
 */
using System.Collections.Generic;

/// <summary>
/// 策划配置表: the rows of Resources/Configs/*.json, each file a DataJsonRoot holding one table.
/// </summary>
public class JsonConfigs
{
    public class TuoLuoBase
    {
        public int ID;
        public int Income;
        public int Gold;
        public float BeiLv;
        public int Diamond;
        public float Attack;
    }

    public class TaskData
    {
        public int ID;
        public string Des;
        public string Icon;
        public int Count;
        public int RewardNumber;
    }

    public class BossBase
    {
        public int ID;
        public string Name;
        public string TuoLuoShou;
        public float Blood;
    }

    public class GuideBase
    {
        public int ID;
        public string Data;
    }

    /// <summary>
    /// A file gives rows only to the list under its table's name, so only that list has content.
    /// </summary>
    public class DataJsonRoot
    {
        public List<JsonConfigs.TuoLuoBase> TuoLuoBase;
        public List<JsonConfigs.TaskData> TaskData;
        public List<JsonConfigs.BossBase> BossBase;
        public List<JsonConfigs.GuideBase> GuideBase;
    }
}
