/*
 * Abstract base for a task whose ResTaskDesc record is set through InitWith. Its properties are
 * derived from that record: validity, whether it is a win or fail condition (iCondType 1 or 2),
 * and cached desc and score strings. Each property treats a null record as false or empty.
 * IsComplete and RegisterToManager are left for subclasses to fill in.
 */
using System;
using UnityEngine;
using tdrStruct;

/// <summary>
/// very basic task class
/// </summary>
public abstract class FTask
{
    public delegate void EventHandler(FTaskTarget t);

    public ResTaskDesc conf;

    protected String desc;
    protected String score;

    protected FTask()
    {
	}

    /// <summary>
    /// 注册到FTaskManager
    /// </summary>
    public virtual void RegisterToManager()
    {
        
    }

    /// <summary>
    /// 当前目标是否已完成
    /// </summary>
    public virtual bool IsComplete
    {
        get { return false; }
    }

    /// <summary>
    /// 是否把此目标是为胜利条件
    /// </summary>
    public bool AsWinCond
    {
        get 
        {
            if (conf == null) return false;
            return conf.iCondType == 1; 
        }
    }

    /// <summary>
    /// 是否把此目标视为失败条件;
    /// </summary>
    public virtual bool AsFailCond
    {
        get
        {
            if (conf == null) return false;
            return conf.iCondType == 2;
        }
    }

    public virtual void InitWith(ResTaskDesc c)
    {
        conf = c;
    }

    public bool IsValid
    {
        get
        {
            if (conf == null)
            {
                return false;
            }

            // A record with iType 0 counts as invalid.
            return conf.iType != 0;
        }
    }

    public virtual string Desc
    {
        get
        {
            if (desc != null)
                return desc;

            if (conf == null)
            {
                desc = String.Empty;
                return desc;
            }

            // The record's description bytes act as a format string with iParam1 as {0}. The
            // result is cached, so later changes to conf are not reflected.
            String c_desc = FTableMgr.BytesToString(ref conf.szDesc);
            desc = String.Format(c_desc, conf.iParam1);
            return desc;
        }
    }

    public virtual string Score
    {
        get
        {
            if (score != null)
                return score;

            if (conf == null)
            {
                score = String.Empty;
                return score;
            }

            // An empty result from before completion is not cached, and later reads check
            // again.
            if (!IsComplete)
            {
                return String.Empty;
            }

            // Example: an iScore of 30 gives "+30", and the string is cached once the task is
            // complete.
            score = String.Format("+{0}", conf.iScore);
            return score;
        }
    }

    public virtual void PrintDebugInfo()
    {
        FFileLogger.Log("Name:" + GetType().Name);
    }
}
