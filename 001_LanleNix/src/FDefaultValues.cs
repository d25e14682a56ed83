/*
 * Loads FTableMgr's defaultValues records into a dictionary keyed by each record's key string, and
 * serves string, int and float lookups from it. The lazily created singleton fills the dictionary
 * on first access through InstanceInit. Init can be called again to rebuild the dictionary from
 * the current table. Each record keeps all three typed values, and the getter a caller picks
 * decides which one is read.
 */
using System;
using System.Collections.Generic;
using protocol;

public class FDefaultValues
{

    private Dictionary<string, Item> items = new Dictionary<string, Item>();

    /// 定义内部项结构
    private struct Item
    {
        public int Type;
        public string StrValue;
        public int IntValue;
        public float FloatValue;
    }

    private static FDefaultValues mInstance = null;
    public static FDefaultValues Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FDefaultValues();
                mInstance.InstanceInit();
            }
            return mInstance;
        }
    }

    public void InstanceInit()
    {
        Init();
    }

    /// 读表初始化
    public void Init()
    {
        // Clearing first means a repeated Init replaces the contents rather than merging with
        // them.
        items.Clear();
        for (int i = 0; i < FTableMgr.Instance.defaultValues.Count; i++)
        {
            var data = FTableMgr.Instance.defaultValues.GetRecord(i);
            Item item;
            item.Type = data.iType;
            item.IntValue = data.iIntValue;
            item.FloatValue = data.fFloatValue;
            item.StrValue = FTableMgr.BytesToString(ref data.szStrValue);
            string key = FTableMgr.BytesToString(ref data.szKey);
            // When a key repeats, the first record is kept and each later one is only logged.
            if (items.ContainsKey(key))
            {
                FFileLogger.LogError("默认值表有重复键值：" + key + "  请检查并修复");
            }
            else
            {
                items.Add(key, item);
            }
        }
    }

    /// 获取默认字符串数据
    public string GetString(string key)
    {
        if (items.ContainsKey(key))
            return items[key].StrValue;
        return null;
    }

    /// 获取默认整型数据
    public int GetInt(string key)
    {
        // A missing key gives null, 0 or 0.0 from the getters, which a caller cannot tell apart
        // from a stored empty or zero value.
        if (items.ContainsKey(key))
            return items[key].IntValue;
        return 0;
    }

    /// 获取默认浮点数据
    public float GetFloat(string key)
    {
        if (items.ContainsKey(key))
            return items[key].FloatValue;
        return 0;
    }
}
