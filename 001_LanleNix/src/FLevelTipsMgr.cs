/*
 * Shows level tips configured in the inspector and answers boss blood bar lookups. Awake stores
 * the singleton, groups TipsInfos by trigger type and subscribes to three dispatcher events. A tip
 * trigger event or an in-level event is matched against the group of its type, and every matching
 * tip is shown by a coroutine after its delay. A boss-died event skips the tip table and shows a
 * formatted kill message unless the boss is listed in NotShowDiedBossID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Inspector pair mapping a boss npc id to its number of blood bars, read by FindBossBloodNum.
/// </summary>
[System.Serializable]
public class BossBloodNum
{
    public int npcId = 0;
    public int bloodNum = 0;
}

/// <summary>
/// Inspector pair mapping a boss npc id to a blood bar index, read by FindBossBloodIndex.
/// </summary>
[System.Serializable]
public class BossBloodIndex
{
    public int npcId = 0;
    public int bloodIdx = 0;
}

public class FLevelTipsMgr : MonoBehaviour, IEventListener
{
    [Tooltip("不显示最后一击的bossID")]
    public int[] NotShowDiedBossID;
    [Tooltip("关卡提示信息")]
    public FLevelTipsInfo[] TipsInfos;
    [Tooltip("Boss血条提示数目")]
    public BossBloodNum[] BossBloodNums;
    [Tooltip("Boss血条信息")]
    public BossBloodIndex[] BossBloodIndexs;
    
    /// <summary>
    /// Built once in Awake; the lists keep inspector order and shrink as trigger-once tips fire.
    /// </summary>
    private Dictionary<FLevelTipsInfo.TriggerType, List<FLevelTipsInfo>> triggerDict;        // 触发字典
    private static FLevelTipsMgr instance = null;

    public static FLevelTipsMgr Instance
    {
        get 
        {
            return instance;
        }
    }

	// Use this for initialization
    void Awake()
    {
        // The last instance to wake becomes the singleton.
        instance = this;
        this.triggerDict = new Dictionary<FLevelTipsInfo.TriggerType, List<FLevelTipsInfo>>();
        if (null == TipsInfos || TipsInfos.Length == 0)
        {
            // With no tips configured it still subscribes, so boss-died messages keep working.
            AttachEvent();
            return;
        }
        for (int i = 0, length = TipsInfos.Length; i < length; i++ )
        {
            FLevelTipsInfo tipsInfo = TipsInfos[i];
            FLevelTipsInfo.TriggerType triggerType = tipsInfo.Trigger;
            List<FLevelTipsInfo> tipsInfoList = null;
            if (this.triggerDict.ContainsKey(triggerType))
            {
                tipsInfoList = this.triggerDict[triggerType];
            }
            else
            {
                tipsInfoList = new List<FLevelTipsInfo>();
                this.triggerDict.Add(triggerType, tipsInfoList);
            }
            tipsInfoList.Add(tipsInfo);
        }
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch(key)
        {
            case GameLogicEventDefs.EVENT_TRIGGER_LEVEL_TIPS:
                this.HandleTriggerTips(param1 as IFLevelTipsTrigger);
                break;
            case GameLogicEventDefs.TaskLevel_InLevelEvent:
                InLevelEvent eventResult = param1 as InLevelEvent;
                if (eventResult == null)
                {
                    break;
                }
                // Wraps the event id in a trigger so in-level events follow the same matching path
                // as other tips.
                this.HandleTriggerTips(new FLevelTipsTriggerByInLevelEvent() { InLevelEventID = eventResult.eventID });
                break;
            case GameLogicEventDefs.EVENT_TRIGGER_LEVEL_BOSS_DIED_TIPS:
                FLevelTipsTriggerBossDied tipInfo = param1 as FLevelTipsTriggerBossDied;
                if (tipInfo == null)
                {
                    return false;
                }
                if (null != this.NotShowDiedBossID && this.NotShowDiedBossID.Length != 0)
                {
                    for (int i = 0, length = this.NotShowDiedBossID.Length; i < length; i++)
                    {
                        if(this.NotShowDiedBossID[i] == tipInfo.BossID)
                        {
                            return false;
                        }
                    }
                }
                // Pop message 240 is the format string; the killer name fills slot 0 and the score
                // fills slot 1, and the message shows for 2 seconds.
                string message = string.Format(FTableMgr.Instance.GetPopMsgStr(240), tipInfo.Killer, tipInfo.Score);
                FPlayerController.Instance.MyHUD.LevelipsPanel.PlayShow(message, 2, false);
                break;
            default:
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_TRIGGER_LEVEL_TIPS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_TRIGGER_LEVEL_BOSS_DIED_TIPS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.TaskLevel_InLevelEvent);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_TRIGGER_LEVEL_TIPS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_TRIGGER_LEVEL_BOSS_DIED_TIPS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.TaskLevel_InLevelEvent);
    }

    /// <summary>
    /// 处理提示的触发
    /// </summary>
    /// <param name="tipsTrigger"></param>
    private void HandleTriggerTips(IFLevelTipsTrigger tipsTrigger)
    {
        if(null == tipsTrigger)
        {
            FFileLogger.LogError("FLevelTipsMgr::HandleTriggerTips\tGameLogicEventDefs.EVENT_TRIGGER_LEVEL_TIPS (param1 as IFLevelTipsTrigger == null)");
            return;
        }

        if(null == this.triggerDict)
        {
            FFileLogger.LogError("FLevelTipsMgr::HandleTriggerTips\tGameLogicEventDefs.EVENT_TRIGGER_LEVEL_TIPS (null == triggerDict)");
            return;
        }

        FLevelTipsInfo.TriggerType triggerType = tipsTrigger.GeTriggerType();
        if(!this.triggerDict.ContainsKey(triggerType))
        {
            return;
        }

        List<FLevelTipsInfo> tipsInfoList = this.triggerDict[triggerType];
        if(null == tipsInfoList || tipsInfoList.Count == 0)
        {
            return;
        }
        
        // Walking backwards lets trigger-once tips be removed from the list without skipping the
        // entry after them.
        for(int i = tipsInfoList.Count - 1; i > -1; i--)
        {
            FLevelTipsInfo tipsInfo = tipsInfoList[i];
            if(null ==  tipsInfo)
            {
                continue;
            }

            // Every match fires, so two tips with the same key both show, each in its own
            // coroutine.
            if(tipsTrigger.IsTrigger(tipsInfo))
            {
                if (tipsInfo.IsTriggerOnce)
                {
                    tipsInfoList.Remove(tipsInfo);
                }
                StartCoroutine(ShowLevelTips(tipsInfo));
            }
        }
    }

    IEnumerator ShowLevelTips(FLevelTipsInfo tipsInfo)
    {
        // Audio needs both an AudioSource on this object and a clip on the tip; only then is
        // random ambient sound paused for delay plus show time.
        bool isPlayAudio = null != this.audio && null != tipsInfo.Audio;
        if (isPlayAudio)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(TeamPVEDefs.TeamPVE_GameLevel_PauseLevelEventSound, tipsInfo.Delay + tipsInfo.ShowTime, null);
        }

        // Delays of 0.01 seconds or less skip the wait.
        if (tipsInfo.Delay > 0.01)
        {
            yield return new WaitForSeconds(tipsInfo.Delay);
        }
        // Polls each frame until the player controller, its HUD and the level tips panel all
        // exist, so tips fired during level load are not lost.
        while((null == FPlayerController.Instance || (null == FPlayerController.Instance.MyHUD  || null == FPlayerController.Instance.MyHUD.LevelipsPanel)))
        {
            yield return new WaitForEndOfFrame();
        }

        switch (tipsInfo.ShowType)
        {
            case FLevelTipsInfo.TipsType.Message:
                if (!string.IsNullOrEmpty(tipsInfo.Tips))
                {
                    FPlayerController.Instance.MyHUD.LevelipsPanel.PlayShow(FTableMgr.Instance.TryGetTranslation(tipsInfo.Tips), tipsInfo.ShowTime, false);
                }

                if (isPlayAudio)
                {
                    this.audio.PlayOneShot(tipsInfo.Audio);
                }
                break;
            case FLevelTipsInfo.TipsType.Warning:
                // Warning tips ignore Tips and Audio and show the HUD's boss-coming countdown.
                FPlayerController.Instance.MyHUD.countDown.ShowBossComming();
                break;
            default:
                break;
        }



        // Any pending restore from an earlier tip is cancelled. With audio, the weapon volume
        // drops to 0.1 and is restored after ShowTime; otherwise it is restored at once.
        this.CancelInvoke("RecoveryVolume");
        if (isPlayAudio)
        {

            FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_WeaponVolume_Change, 0.1f, null);
            this.Invoke("RecoveryVolume", tipsInfo.ShowTime);
        }
        else
        {
            RecoveryVolume();
        }
    }

    void RecoveryVolume()
    {
      FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_WeaponVolume_Change, 1.0f, null);
    }

    public int FindBossBloodNum(int npcId)
    {
        // Returns the first matching entry's count, or 0 when the npc id is not listed.
        for (int i = 0; i < BossBloodNums.Length; ++i)
        {
            if (BossBloodNums[i].npcId == npcId)
            {
                return BossBloodNums[i].bloodNum;
            }
        }
        return 0;
    }

    public int FindBossBloodIndex(int npcId)
    {
        for (int i = 0; i < BossBloodIndexs.Length; ++i)
        {
            if (BossBloodIndexs[i].npcId == npcId)
            {
                return BossBloodIndexs[i].bloodIdx;
            }
        }
        // -1 marks an npc id with no blood bar index entry.
        return -1;
    }
}
