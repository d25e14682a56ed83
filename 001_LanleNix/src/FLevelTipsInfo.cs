/*
 * Serializable description of one level tip: how it is shown, which trigger fires it and the key
 * values the trigger must match, plus timing and audio.
 */
using UnityEngine;

[System.Serializable]
public class FLevelTipsInfo
{
    public enum TipsType
    {
        Message,        // 使用信息提示
        Warning,        // 使用警示
    }

    public enum TriggerType
    {
        BossSpawn,
        SpawnWaveBegin,
        SubLevelStart,
        SubLevelEnd,
        InLevelEvent,
        BossDied,
    }

    [Tooltip("显示类型")]
    public TipsType ShowType;
    [Tooltip("触发事件")]
    public TriggerType Trigger;
    [Tooltip("提示文本")]
    public string Tips;
    [Tooltip("音频")]
    public AudioClip Audio;
    [Tooltip("显示时间")]
    public float ShowTime;
    [Tooltip("延迟时间")]
    public float Delay;
    [Tooltip("是否只触发一次")]
    public bool IsTriggerOnce = true;

    /// <summary>
    /// Key fields default to -1; the trigger classes compare only the fields of the chosen trigger,
    /// and compare them exactly.
    /// </summary>
    [Tooltip("波次")]
    public int Wave = -1;
    [Tooltip("Boss的ID")]
    public int BossID =  -1;
    [Tooltip("子关卡")]
    public int Level = -1;
    [Tooltip("关卡内事件")]
    public int LevelEventID = -1;
}
