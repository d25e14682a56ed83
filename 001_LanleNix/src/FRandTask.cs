/*
 * Models one random task. FRandTask pairs a table config row with the server's task record and
 * derives two flags from that record: state for finished and award for reward claimed. OnCreate
 * stores the config and then calls SetNetData, which stores the record and recomputes the flags;
 * the flags change only there. The subclasses differ only in OnGoto: the PVE ones send the player
 * to the level in cfg.iParam0, and the challenge ones go through FRandTaskMgr.OnGotoChlg.
 */
using tsf4g_tdr_csharp;

public class FRandTask
{
    public protocol.OneTask net;
    public tdrStruct.ResRandTaskCfg cfg;
    /// <summary>
    /// True once the task counts as finished, whether or not its reward has been claimed.
    /// </summary>
    public bool state;
    /// <summary>
    /// True only when the server reports the reward as taken, and in that case state is true as
    /// well.
    /// </summary>
    public bool award;

    protected int finishNum;
    public bool gotoFlag = true;

    public FRandTask()
    {
    }

    /// <summary>
    /// net must not be null, because CheckIsComplete reads its fields right away.
    /// </summary>
    public virtual void OnCreate(tdrStruct.ResRandTaskCfg cfg, protocol.OneTask net)
    {
        this.cfg = cfg;
        SetNetData(net);
    }

    public virtual void SetNetData(protocol.OneTask net)
    {
        this.net = net;
        CheckIsComplete();
    }

    public virtual void OnDestroy()
    {
        net = null;
        cfg = null;
    }

    public virtual string GetDesc()
    {
        // Logs and returns an empty string when cfg is null, so callers never get null here.
        if (cfg == null)
        {
            FFileLogger.LogError("FRandTask.GetDesc cfg is null");
            return string.Empty;
        }
        return FTableMgr.BytesToString(ref cfg.szContent);
    }

    public virtual string GetStateDesc()
    {
        // Every task returns the same table message here, whatever its flags.
        return FTableMgr.Instance.GetPopMsgStr(207);
    }

    /// <summary>
    /// Does nothing by default; subclasses override it to navigate.
    /// </summary>
    public virtual void OnGoto()
    { }

    protected virtual void CheckIsComplete()
    {
        // The claimed flag is checked first, so a claimed task reads as finished even if its
        // progress is short. Otherwise progress at or past the total, or the server's complete
        // flag, marks it finished but unclaimed. Progress 5 of 5 gives state true and award false;
        // 3 of 5 with no flags set gives both false.
        if (this.net.chGetAwardFlag > 0)
        {
            state = true;
            award = true;
        }
        else if (this.net.iProgresssNum >= this.net.iTotalNum || this.net.chIsComplete > 0)
        {
            state = true;
            award = false;
        }
        else
        {
            state = false;
            award = false;
        }
    }

}

public class FRandTaskPveKillAll : FRandTask 
{
    public FRandTaskPveKillAll()
    {
    }

    /// <summary>
    /// cfg.iParam0 is used as the level id; a value of 0 makes OnGotoLevel open level select at the
    /// highest passed level.
    /// </summary>
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(cfg.iParam0);
    }
};

public class FRandTaskPveKillGoal : FRandTask
{
    public FRandTaskPveKillGoal()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(cfg.iParam0);
    }
};

public class FRandTaskPveTimeLimit : FRandTask
{
    public FRandTaskPveTimeLimit()
    {
    }
    
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(cfg.iParam0);
    }
};

public class FRandTaskPveHeadShoot : FRandTask
{
    public FRandTaskPveHeadShoot()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(cfg.iParam0);
    }
};

public class FRandTaskPveMultiKill : FRandTask
{
    public FRandTaskPveMultiKill()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(this.cfg.iParam0);
    }
};

public class FRandTaskPveVehicleExplosion : FRandTask
{
    public FRandTaskPveVehicleExplosion()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(this.cfg.iParam0);
    }
};

public class FRandTaskPveJustUseWeapon : FRandTask
{
    public FRandTaskPveJustUseWeapon()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(this.cfg.iParam0);
    }
};

public class FRandTaskPveBolldRatioLimit : FRandTask
{
    public FRandTaskPveBolldRatioLimit()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(this.cfg.iParam0);
    }
};

public class FRandTaskPveUseItems : FRandTask
{
    public FRandTaskPveUseItems()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(this.cfg.iParam0); 
    }
};

public class FRandTaskPveWithoutLans : FRandTask
{
    public FRandTaskPveWithoutLans()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoLevel(this.cfg.iParam0);
    }
};


public class FRandTaskChlgLevelPass : FRandTask
{
    public FRandTaskChlgLevelPass()
    {
    }

    /// <summary>
    /// Challenge tasks pass no parameters, and all of them go through the same OnGotoChlg checks.
    /// </summary>
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgTimeLimit : FRandTask
{
    public FRandTaskChlgTimeLimit()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgKillGoal : FRandTask
{
    public FRandTaskChlgKillGoal()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgUseItems : FRandTask
{
    public FRandTaskChlgUseItems()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgMultiKill : FRandTask
{
    public FRandTaskChlgMultiKill()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgHeadShoot : FRandTask
{
    public FRandTaskChlgHeadShoot()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgWithoutLans : FRandTask
{
    public FRandTaskChlgWithoutLans()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};

public class FRandTaskChlgScore : FRandTask
{
    public FRandTaskChlgScore()
    {
    }

    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoChlg();
    }
};
