using System;
using UnityEngine;
using tdrStruct;

/// <summary>
/// One buff on one target (a pawn or a weapon), made from its ResBuffCfg record. The buff manager
/// adds it (Add, once per layer), ticks it every frame, counts its time down and removes it
/// (Remove). A buff the server sent waits for the server to end it. A buff made here is reported
/// to the server when added and when removed.
/// </summary>
public class FBuffBase
{
    public int buffID;
    protected ResBuffCfg buffCfg;
    protected object buffTarget;
    protected object buffSrc;
    protected object buffTriggerTarget;
    protected bool bNetBuff;
    protected float deltaValue;
    protected float deltaChangeValue;
    protected int buffLayers = 1;
    protected int ticks;
    public BuffState state = BuffState.BUFF_STATE_INI;
    private int buffLeftTime;
    private FBuffSrcInfo buffSrcInfo;
    private ValueType deltaValueType;

    public FBuffBase()
    {
    }

    public bool BNetBuff { get { return bNetBuff; } set { bNetBuff = value; } }
    public FBuffSrcInfo BuffSrcInfo { get { return buffSrcInfo; } set { buffSrcInfo = value; } }
    public float DeltaValue { get { return deltaValue; } set { deltaValue = value; } }
    public ValueType DeltaValueType { get { return deltaValueType; } set { deltaValueType = value; } }
    public int BuffLayers { get { return buffLayers; } set { buffLayers = value; } }
    /// <summary>
    /// Milliseconds left; the buff manager removes the buff when it reaches 0.
    /// </summary>
    public int BuffLeftTime { get { return buffLeftTime; } set { buffLeftTime = value; } }

    public int BuffMaxLayers { get { return buffCfg != null ? Mathf.Max(1, buffCfg.iMaxLayer) : 1; } }
    public int BuffType { get { return buffCfg != null ? buffCfg.iType : 0; } }
    public int BuffSubType { get { return buffCfg != null ? buffCfg.iSubType : 0; } }
    public int BuffStackType { get { return buffCfg != null ? buffCfg.iStackType : 0; } }
    public BuffDependences Dependences { get { return buffCfg != null ? buffCfg.stDependences : null; } }

    /// <summary>
    /// The target type the buff class declares with BuffTypeAttribute, else the one its
    /// record names.
    /// </summary>
    public int BuffTargetType
    {
        get
        {
            BuffTypeAttribute attr = (BuffTypeAttribute)Attribute.GetCustomAttribute(GetType(), typeof(BuffTypeAttribute));
            if (attr != null)
            {
                return (int)attr.targetType;
            }
            return buffCfg != null ? buffCfg.iTargetType : 0;
        }
    }

    /// <summary>
    /// Loads the record; the buff starts with one layer and its whole time (iCDTime, in
    /// milliseconds).
    /// </summary>
    public void Initialize(int id, float dataChange)
    {
        buffID = id;
        deltaChangeValue = dataChange;
        buffCfg = FTableMgr.Instance.buffCfgTable.FindRecord(id);
        buffLayers = 1;
        ticks = 0;
        state = BuffState.BUFF_STATE_INI;
        buffLeftTime = buffCfg != null ? buffCfg.iCDTime : 0;
    }

    public object GetBuffTarget() { return buffTarget; }
    public void SetBuffTarget(object target) { buffTarget = target; }
    public object GetBuffSrc() { return buffSrc; }
    public void SetBuffSrc(object src) { buffSrc = src; }
    public object GetBuffTriggerTarget() { return buffTriggerTarget; }
    public void SetBuffTriggerTarget(object target) { buffTriggerTarget = target; }

    public bool IsStackable()
    {
        return buffLayers < BuffMaxLayers;
    }

    /// <summary>
    /// A ratio is a share of baseValue; any other value is taken as it is. The change the buff
    /// was applied with is added to the value first.
    /// </summary>
    public float GetModifyValue(float baseValue, float value, ValueType valueType, float changeValue)
    {
        if (valueType == ValueType.VALUE_TYPE_RATIO)
        {
            return baseValue * (value + changeValue);
        }
        return value + changeValue;
    }

    /// <summary>
    /// Runs for each layer added. A buff made here is reported to the server.
    /// </summary>
    public virtual void Add()
    {
        if (!bNetBuff)
        {
            SendToServer(true);
        }
        Enable();
    }

    public virtual void Remove()
    {
        state = BuffState.BUFF_STATE_DISABLE;
        if (!bNetBuff)
        {
            SendToServer(false);
        }
    }

    /// <summary>
    /// An enabled buff from the server does not count down: it waits for the server to end it.
    /// </summary>
    public virtual void Enable()
    {
        state = bNetBuff ? BuffState.E_BS_WAITING_SERVER_MSG : BuffState.BUFF_STATE_ENABLE;
    }

    public virtual void Disable()
    {
        state = BuffState.BUFF_STATE_DISABLE;
    }

    public virtual void Tick()
    {
    }

    /// <summary>
    /// The buff is applied again: its time starts over, and a buff the server now owns waits
    /// for it.
    /// </summary>
    public virtual void Reset()
    {
        buffLeftTime = buffCfg != null ? buffCfg.iCDTime : 0;
        if (state != BuffState.BUFF_STATE_DISABLE)
        {
            Enable();
        }
    }

    /// <summary>
    /// Periodic effects run only while the buff is on.
    /// </summary>
    protected bool NeedTick()
    {
        return buffCfg != null && buffCfg.iPeriod > 0
            && (state == BuffState.BUFF_STATE_ENABLE || state == BuffState.E_BS_WAITING_SERVER_MSG);
    }

    public virtual void OnDependence()
    {
    }

    /// <summary>
    /// Tells the buff displays that the buff on its target was refreshed.
    /// </summary>
    public virtual void OnAddNotify()
    {
        BuffDataMsg msg = new BuffDataMsg();
        msg.buffID = buffID;
        msg.buffTargetType = BuffTargetType;
        msg.source = buffSrc;
        msg.bNetBuff = bNetBuff;
        msg.targetList.Add(buffTarget);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BUFF_Update, msg, buffSrcInfo);
    }

    public virtual bool IsInvincibleBuff() { return false; }
    public virtual bool IsBuffTargetInvincible() { return false; }
    public virtual bool IsLocalPlayerBuff() { return false; }
    public virtual bool IsAmmoBuff() { return false; }
    public virtual bool IsBuffTargetHasAmmoBuff() { return false; }

    private void SendToServer(bool isAdd)
    {
        if (FBuffMgr.Instance == null)
        {
            return;
        }
        protocol.BuffSrcType srcType = buffSrcInfo != null ? buffSrcInfo.buffSrcType : protocol.BuffSrcType.BuffSrc_Executor;
        int srcId = buffSrcInfo != null ? buffSrcInfo.buffSrcId : 0;
        ushort casterId = buffSrcInfo != null ? buffSrcInfo.casterId : (ushort)0;
        FBuffMgr.Instance.SendBuffToServer(buffSrc, buffTarget, buffID, deltaChangeValue, isAdd, srcType, srcId, casterId);
    }
}
