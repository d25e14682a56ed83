/*
 * Client-side handlers for timed activities that arrive as ActivityCfg, each specializing
 * FIDIPActiveBase for one kind of activity. Many handlers, after base.OnAdd, walk listAct and
 * index every arg under a key built from its iCon1/iCon2 fields in dicActKey (key → iActivityID),
 * often with a parallel dicLevelArg (key → arg) that reward or value lookups read. Their
 * CheckActiveState resolves a key to its activity. If dicAct no longer holds that activity, it
 * drops the key, calls UpdateState and checks again before deferring to CheckCommonState with the
 * server time. The two PK handlers instead group activities by a type read from their args and
 * prune expired ones, a few mainly override GetValue or UpdateState, and some add nothing to the
 * base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

/// <summary>
/// 活动临时但要求高响应度：新手累计充值奖励
/// </summary>
public class FActiveNewerTotalRechargeReward : FIDIPActiveBase
{
    /// <summary>
    /// Adds nothing to the base creation step apart from reporting success; the key index is built
    /// in OnAdd.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Indexes every arg of every activity in listAct by its iCon1, mapping it to the owning
    /// activity's ID. The whole list is rescanned on each call, and a key already present is never
    /// overwritten, so if two activities both list iCon1 = 5, key 5 points at whichever comes first
    /// in listAct.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (!dicActKey.ContainsKey(actArgInfo.iCon1))
                {
                    dicActKey.Add(actArgInfo.iCon1, fact.cfg.iActivityID);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns whether the activity registered for key obj passes CheckCommonState at the current
    /// server time; a key that was never registered gives false.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            // The key points at an activity that dicAct no longer holds. The stale key is dropped
            // and UpdateState runs, and the check proceeds only if both the key and the activity
            // are present again afterwards; otherwise it returns false instead of reaching the
            // dicAct lookup below.
            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Removes the first arg of the owning activity whose iCon1 equals argKey and drops its key, so
    /// later CheckActiveState calls for that key return false. A missing key, activity or arg list
    /// leaves everything unchanged, and if no arg matches, the key stays mapped.
    /// </summary>
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
            return;

        int key = dicActKey[argKey];
        if (!dicAct.ContainsKey(key))
            return;

        FIdipAct actBase = dicAct[key];
        if (null == actBase.args)
            return;

        // Only the first matching arg is removed; the break ends the scan right after RemoveAt
        // shifts the remaining args down.
        for (int i = 0; i < actBase.args.Count; i++)
        {
            if (argKey == actBase.args[i].iCon1)
            {
                actBase.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                break;
            }
        }
    }
}


/// <summary>
/// 活动临时但要求高响应度：充值返利活动
/// </summary>
public class FActivePayReward : FIDIPActiveBase
{
    public override bool OnCreate(ActivityCfg net)
    {
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Same indexing as the recharge-total handler: each arg goes under its iCon1, and the first
    /// activity listing a given iCon1 keeps the key.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (!dicActKey.ContainsKey(actArgInfo.iCon1))
                {
                    dicActKey.Add(actArgInfo.iCon1, fact.cfg.iActivityID);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Key lookup with the same stale-key recovery: if the mapped activity has left dicAct, the key
    /// is dropped, UpdateState runs, and the result is false unless both come back.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Removes the first arg whose iCon1 equals argKey, together with its key mapping; a missing
    /// key, activity or arg list is a no-op.
    /// </summary>
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
            return;

        int key = dicActKey[argKey];
        if (!dicAct.ContainsKey(key))
            return;

        FIdipAct actBase = dicAct[key];
        if (null == actBase.args)
            return;

        for (int i = 0; i < actBase.args.Count; i++)
        {
            if (argKey == actBase.args[i].iCon1)
            {
                actBase.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                break;
            }
        }
    }
}


/// <summary>
/// 活动临时但要求高响应度：在线时长
/// </summary>
public class FActiveOnlineReward : FIDIPActiveBase
{
    public override bool OnCreate(ActivityCfg net)
    {
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Indexes args by iCon1 with first-wins behaviour, so activities later in listAct cannot take
    /// over a key that is already mapped.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (!dicActKey.ContainsKey(actArgInfo.iCon1))
                {
                    dicActKey.Add(actArgInfo.iCon1, fact.cfg.iActivityID);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Resolves obj through dicActKey and then CheckCommonState; an unknown key, or a stale one
    /// that UpdateState does not restore, returns false.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Drops the first arg with iCon1 equal to argKey from its activity and removes the key;
    /// nothing changes if no arg matches.
    /// </summary>
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
            return;

        int key = dicActKey[argKey];
        if (!dicAct.ContainsKey(key))
            return;

        FIdipAct actBase = dicAct[key];
        if (null == actBase.args)
            return;

        for (int i = 0; i < actBase.args.Count; i++)
        {
            if (argKey == actBase.args[i].iCon1)
            {
                actBase.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                break;
            }
        }
    }
}


/// <summary>
/// 活动临时但要求高响应度：由精英关卡通关决定
/// </summary>
public class FActivePassLevel : FIDIPActiveBase
{
    /// <summary>
    /// Maps the same keys as dicActKey to the arg that created them, so reward amounts can be read
    /// per key; entries are added and removed together with dicActKey.
    /// </summary>
    public Dictionary<int, protocol.ActivityArgInfo> dicLevelArg = new Dictionary<int, protocol.ActivityArgInfo>();

    /// <summary>
    /// Clears the per-key arg map before the base creation step, so args from an earlier
    /// configuration do not linger.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        dicLevelArg.Clear();
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Keys by iCon2 instead of iCon1. Both maps are written only when the key is new, so the first
    /// arg seen for an iCon2 supplies both the activity ID and the reward values; for example, args
    /// with iCon2 = 1001 in two activities leave 1001 mapped to the first activity and its arg.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (!dicActKey.ContainsKey(actArgInfo.iCon2))
                {
                    dicActKey.Add(actArgInfo.iCon2, fact.cfg.iActivityID);
                    dicLevelArg.Add(actArgInfo.iCon2, actArgInfo);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Clears the arg map after base teardown, so no reward data outlives the activity set.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        dicLevelArg.Clear();
    }

    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            // Stale key: it is removed from both maps to keep them in step, then the lookup is
            // retried after UpdateState.
            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                dicLevelArg.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Returns the iDiamond of the arg registered for obj, and falls back to the base result when
    /// no arg is recorded or the stored arg is null.
    /// </summary>
    public override int GetAwardDiamond(int obj)
    {
        if (dicLevelArg.ContainsKey(obj))
        {
            protocol.ActivityArgInfo actArgInfo = dicLevelArg[obj];
            if (null != actArgInfo)
            {
                return actArgInfo.iDiamond;
            }
        }
        return base.GetAwardDiamond(obj);
    }

    /// <summary>
    /// Same lookup as GetAwardDiamond, returning the arg's iMoney, with the base result as
    /// fallback.
    /// </summary>
    public override int GetAwardGold(int obj)
    {
        if (dicLevelArg.ContainsKey(obj))
        {
            protocol.ActivityArgInfo actArgInfo = dicLevelArg[obj];
            if (null != actArgInfo)
            {
                return actArgInfo.iMoney;
            }
        }
        return base.GetAwardGold(obj);
    }
}

/// <summary>
/// 活动临时但要求高响应度：：由关卡挑战次数决定
/// </summary>
public class FActiveChlgPassLevel : FIDIPActiveBase
{
    /// <summary>
    /// Per-key arg map kept in step with dicActKey for the reward lookups below.
    /// </summary>
    public Dictionary<int, protocol.ActivityArgInfo> dicLevelArg = new Dictionary<int, protocol.ActivityArgInfo>();

    /// <summary>
    /// Empties the arg map before the base creation step.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        dicLevelArg.Clear();
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Picks the key scheme from the state of function 36. When CheckFuncLock or CheckFuncForbid
    /// reports true, each arg is keyed by iCon1 * 3; otherwise it is keyed by iCon1 itself. With
    /// iCon1 = 5 the key is 15 in the first case and 5 in the second, so callers must query with
    /// the matching scheme. The scheme is read per call, and keys already added are not rewritten
    /// if that state changes.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
        {
            for (int i = 0; i < listAct.Count; i++)
            {
                fact = listAct[i];
                for (int j = 0; j < fact.args.Count; j++)
                {
                    actArgInfo = fact.args[j];
                    if (!dicActKey.ContainsKey(actArgInfo.iCon1*3))
                    {
                        dicActKey.Add(actArgInfo.iCon1*3, fact.cfg.iActivityID);
                        dicLevelArg.Add(actArgInfo.iCon1*3, actArgInfo);
                    }
                }
            }
        }else
        {
            for (int i = 0; i < listAct.Count; i++)
            {
                fact = listAct[i];
                for (int j = 0; j < fact.args.Count; j++)
                {
                    actArgInfo = fact.args[j];
                    if (!dicActKey.ContainsKey(actArgInfo.iCon1))
                    {
                        dicActKey.Add(actArgInfo.iCon1, fact.cfg.iActivityID);
                        dicLevelArg.Add(actArgInfo.iCon1, actArgInfo);
                    }
                }
            }
        }
        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicLevelArg.Clear();
    }

    /// <summary>
    /// Resolves obj through the keys built by OnAdd (multiplied or not) and checks the activity's
    /// common state at server time.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            // Stale key: it is dropped from both dicActKey and dicLevelArg before UpdateState gets
            // a chance to restore it.
            if (!dicAct.ContainsKey(key))
            {
                dicActKey.Remove(obj);
                dicLevelArg.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Returns the iDiamond stored for the key, or the base value when the key is absent or maps to
    /// null.
    /// </summary>
    public override int GetAwardDiamond(int obj)
    {
        if (dicLevelArg.ContainsKey(obj))
        {
            protocol.ActivityArgInfo actArgInfo = dicLevelArg[obj];
            if (null != actArgInfo)
            {
                return actArgInfo.iDiamond;
            }
        }
        return base.GetAwardDiamond(obj);
    }

    /// <summary>
    /// Returns the iMoney stored for the key, or the base value otherwise.
    /// </summary>
    public override int GetAwardGold(int obj)
    {
        if (dicLevelArg.ContainsKey(obj))
        {
            protocol.ActivityArgInfo actArgInfo = dicLevelArg[obj];
            if (null != actArgInfo)
            {
                return actArgInfo.iMoney;
            }
        }
        return base.GetAwardGold(obj);
    }
}

/// <summary>
/// 活动临时但要求高响应度：精英关卡1-1-3成就
/// </summary>
public class FActiveGetThreeStars : FActivePassLevel
{
}

/// <summary>
/// 活动临时但要求高响应度：参赛次数
/// </summary>
public class FActiveJoinPK : FIDIPActiveBase
{
    /// <summary>
    /// Activities grouped by type, in the order they were added; GetActArgListByType reads this.
    /// </summary>
    public Dictionary<int, List<FIdipAct>> dicTypeAct = new Dictionary<int, List<FIdipAct>>();
    /// <summary>
    /// Per-type map from activity ID to activity, used as a membership check so that an activity
    /// appears in dicTypeAct at most once per type.
    /// </summary>
    public Dictionary<int, Dictionary<int, FIdipAct>> dicidipAct = new Dictionary<int, Dictionary<int, FIdipAct>>();


    /// <summary>
    /// Empties both type indexes before the base creation step.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        dicTypeAct.Clear();
        dicidipAct.Clear();
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Gives each activity in listAct a type equal to the iCon2 of its first arg with a nonzero
    /// iCon1, then files it under that type in both indexes. For example, args (iCon1 0, iCon2 7)
    /// followed by (3, 2) give type 2, not 7. Activities that are null, that have no args, whose
    /// args all have iCon1 = 0, or whose chosen iCon2 is -1 are skipped.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            if (null == fact || null==fact.args)
                continue;

            int type = -1;
            for (int j = 0; j < fact.args.Count; j++)
            {
                if(null != fact.args && fact.args[j].iCon1 != 0)
                {
                    type = fact.args[j].iCon2;
                    break;
                }
            }
            if (-1 == type)
                continue;
        
            // Existing type: the ID check stops repeated OnAdd calls, which rescan all of listAct,
            // from listing the same activity twice.
            if (dicTypeAct.ContainsKey(type))
            {
                if(!dicidipAct[type].ContainsKey(fact.id))
                {
                    dicidipAct[type].Add(fact.id, fact);
                    dicTypeAct[type].Add(fact);
                }
            }else
            {
                // New type: both indexes are created together, so dicidipAct[type] exists whenever
                // dicTypeAct has the type, which the branch above relies on.
                dicidipAct.Add(type, new Dictionary<int, FIdipAct>());
                dicidipAct[type].Add(fact.id, fact);
                dicTypeAct.Add(type, new List<FIdipAct>());
                dicTypeAct[type].Add(fact);
            }
        }
        return true;
    }

    /// <summary>
    /// Clears both type indexes after base teardown.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        dicidipAct.Clear();
        dicTypeAct.Clear();
    }

    /// <summary>
    /// Returns true if any activity in listAct passes CheckCommonState; obj is ignored. An empty
    /// listAct gives false. Activities whose end time is strictly before now first trigger
    /// UpdateState and, when they have args, are removed from the type indexes.
    /// </summary>
    public override bool CheckActiveState(int obj = 0)
    {
        uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;
        if (listAct.Count <= 0)
            return false;

        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            // Expired activities are dropped from the per-type indexes. The type is found the same
            // way OnAdd picks it (the iCon2 of the first arg with a nonzero iCon1).
            if (fact.cfg.dwEndTimeStamp < nowSrvTime)
            {
                // UpdateState is called once for each expired activity found in this pass, not
                // once per CheckActiveState call.
                UpdateState(nowSrvTime);
                if (null != fact.args && fact.args.Count > 0)
                {
                    int type = -1;
                    for (int j = 0; j < fact.args.Count; j++)
                        if (fact.args[j].iCon1 != 0) { type = fact.args[j].iCon2; break; }
                    // If no arg has a nonzero iCon1, type stays -1, and since OnAdd never files
                    // anything under -1 the removal does nothing.
                    RemoveActByType(type, fact.id);
                }
            }
        }
        // The second pass decides the result over all of listAct, including activities just
        // removed from the type indexes.
        for (int i = 0; i < listAct.Count; i++)
        {
            if (CheckCommonState(listAct[i].cfg, nowSrvTime))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Removes activity actId from both indexes for the given type; a missing type, a null entry or
    /// an absent ID leaves them unchanged. Only the first list entry with that ID is removed, which
    /// is the only entry OnAdd can have added.
    /// </summary>
    private void RemoveActByType(int type, int actId)
    {
        if (dicidipAct.ContainsKey(type) && null != dicidipAct[type])
        {
            dicidipAct[type].Remove(actId);
        }

        if (!dicTypeAct.ContainsKey(type))
            return;
        // This local list shadows the inherited listAct; only the per-type list is edited here.
        List<FIdipAct> listAct = dicTypeAct[type];
        if (null == listAct)
            return;
        int actIndex = -1;
        for (int i = 0; i < listAct.Count; i++)
            if (listAct[i].id == actId)
            {
                actIndex = i;
                break;
            }
        if (-1 != actIndex)
        {
            dicTypeAct[type].RemoveAt(actIndex);
        }
    }

    /// <summary>
    /// 获取某种类型的活动条目
    /// </summary>
    public List<protocol.ActivityArgInfo> GetActArgListByType(int type1, int type2 =-1)
    {
        // Builds the result in a fixed order: type1 entries, then type2 entries when type2 is not
        // -1, then type-0 entries last. For example, GetActArgListByType(3) returns the unclaimed
        // args of type-3 activities followed by those of type-0 activities. Each AddArgByType call
        // appends to the same list and returns it.
        List<protocol.ActivityArgInfo> actArgList = new List<ActivityArgInfo>();
        actArgList = AddArgByType(actArgList, type1);
        if(-1 != type2)
            actArgList = AddArgByType(actArgList, type2);
        actArgList = AddArgByType(actArgList, 0);
        return actArgList;
    }

    /// <summary>
    /// Appends each arg of each activity filed under the type, skipping args whose iCon1 and iCon2
    /// are both zero and args for which idipActiveMgr.CheckAwardIsGetted reports the award taken
    /// for that activity ID and condition pair. An unknown type adds nothing.
    /// </summary>
    private List<protocol.ActivityArgInfo> AddArgByType(List<protocol.ActivityArgInfo> actArgList, int type)
    {
        if (dicTypeAct.ContainsKey(type))
        {
            List<FIdipAct> actList = dicTypeAct[type];
            if (null != actList && 0 < actList.Count)
            {
                for (int i = 0; i < actList.Count; i++)
                {
                    List<protocol.ActivityArgInfo> argList = actList[i].args;
                    for (int j = 0; j < argList.Count; j++)
                    {
                        if (argList[j].iCon1 == 0 && argList[j].iCon2 == 0)
                            continue;

                        // The award check runs on every call, so the list reflects claims made
                        // after the indexes were built.
                        if (FGameRoot.Instance.idipActiveMgr.CheckAwardIsGetted(actList[i].id, argList[j].iCon1, argList[j].iCon2))
                            continue;
                        actArgList.Add(argList[j]);
                    }
                }
            }
        }
        return actArgList;
    }
}

/// <summary>
/// 活动临时但要求高响应度：获胜次数
/// </summary>
public class FActivePKWin : FIDIPActiveBase
{
    /// <summary>
    /// Activities grouped by type in insertion order, as in the join-count handler.
    /// </summary>
    public Dictionary<int, List<FIdipAct>> dicTypeAct = new Dictionary<int, List<FIdipAct>>();
    /// <summary>
    /// Per-type ID membership map that keeps each activity from being listed twice under one type.
    /// </summary>
    public Dictionary<int, Dictionary<int, FIdipAct>> dicidipAct = new Dictionary<int, Dictionary<int, FIdipAct>>();


    public override bool OnCreate(ActivityCfg net)
    {
        dicTypeAct.Clear();
        dicidipAct.Clear();
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Same type assignment as the join-count handler: the type is the iCon2 of the first arg with
    /// nonzero iCon1, and activities without such an arg, or with type -1, are skipped.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            if (null == fact || null == fact.args)
                continue;

            int type = -1;
            for (int j = 0; j < fact.args.Count; j++)
            {
                if (null != fact.args && fact.args[j].iCon1 != 0)
                {
                    type = fact.args[j].iCon2;
                    break;
                }
            }
            if (-1 == type)
                continue;

            if (dicTypeAct.ContainsKey(type))
            {
                if (!dicidipAct[type].ContainsKey(fact.id))
                {
                    dicidipAct[type].Add(fact.id, fact);
                    dicTypeAct[type].Add(fact);
                }
            }
            else
            {
                dicidipAct.Add(type, new Dictionary<int, FIdipAct>());
                dicidipAct[type].Add(fact.id, fact);
                dicTypeAct.Add(type, new List<FIdipAct>());
                dicTypeAct[type].Add(fact);
            }
        }
        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicidipAct.Clear();
        dicTypeAct.Clear();
    }

    /// <summary>
    /// Prunes expired activities from the type indexes, calling UpdateState for each one, then
    /// returns true if any activity in listAct passes CheckCommonState; obj is unused.
    /// </summary>
    public override bool CheckActiveState(int obj = 0)
    {
        uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;
        if (listAct.Count <= 0)
            return false;

        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            if (fact.cfg.dwEndTimeStamp < nowSrvTime)
            {
                UpdateState(nowSrvTime);
                if (null != fact.args && fact.args.Count > 0)
                {
                    // Same expiry cleanup as FActiveJoinPK: the type is found as OnAdd picks it.
                    int type = -1;
                    for (int j = 0; j < fact.args.Count; j++)
                        if (fact.args[j].iCon1 != 0) { type = fact.args[j].iCon2; break; }
                    RemoveActByType(type, fact.id);
                }
            }
        }
        for (int i = 0; i < listAct.Count; i++)
        {
            if (CheckCommonState(listAct[i].cfg, nowSrvTime))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Removes actId from the type's ID map and its first matching list entry; absent types or IDs
    /// change nothing.
    /// </summary>
    private void RemoveActByType(int type, int actId)
    {
        if (dicidipAct.ContainsKey(type) && null != dicidipAct[type])
        {
            dicidipAct[type].Remove(actId);
        }

        if (!dicTypeAct.ContainsKey(type))
            return;
        List<FIdipAct> listAct = dicTypeAct[type];
        if (null == listAct)
            return;
        int actIndex = -1;
        for (int i = 0; i < listAct.Count; i++)
            if (listAct[i].id == actId)
            {
                actIndex = i;
                break;
            }
        if (-1 != actIndex)
        {
            dicTypeAct[type].RemoveAt(actIndex);
        }
    }

    /// <summary>
    /// 获取某种类型的活动条目
    /// </summary>
    public List<protocol.ActivityArgInfo> GetActArgListByType(int type1, int type2 = -1)
    {
        // Collects unclaimed args for type1, then type2 if it is not -1, then type 0, always in
        // that order.
        List<protocol.ActivityArgInfo> actArgList = new List<ActivityArgInfo>();
        actArgList = AddArgByType(actArgList, type1);
        if (-1 != type2)
            actArgList = AddArgByType(actArgList, type2);
        actArgList = AddArgByType(actArgList, 0);
        return actArgList;
    }

    /// <summary>
    /// Adds args of the type's activities, except those with both conditions zero or whose award
    /// CheckAwardIsGetted reports as taken.
    /// </summary>
    private List<protocol.ActivityArgInfo> AddArgByType(List<protocol.ActivityArgInfo> actArgList, int type)
    {
        if (dicTypeAct.ContainsKey(type))
        {
            List<FIdipAct> actList = dicTypeAct[type];
            if (null != actList && 0 < actList.Count)
            {
                for (int i = 0; i < actList.Count; i++)
                {
                    List<protocol.ActivityArgInfo> argList = actList[i].args;
                    for (int j = 0; j < argList.Count; j++)
                    {
                        if (argList[j].iCon1 == 0 && argList[j].iCon2 == 0)
                            continue;

                        if (FGameRoot.Instance.idipActiveMgr.CheckAwardIsGetted(actList[i].id, argList[j].iCon1, argList[j].iCon2))
                            continue;
                        actArgList.Add(argList[j]);
                    }
                }
            }
        }
        return actArgList;
    }
}

/// <summary>
/// 活动临时但要求高响应度：经验加成
/// </summary>
public class FActiveLevelDoubleExp : FIDIPActiveBase
{

}

/// <summary>
/// 活动临时但要求高响应度：挑战赛积分x倍活动
/// </summary>
public class FActiveChlgScoreAdd : FIDIPActiveBase
{
    /// <summary>
    /// Returns the iCon2 of the first configured arg of the first activity in listAct, boxed as an
    /// int; obj is ignored. With no activity, a zero iArgListCount or an empty astArgList, the
    /// result is a boxed 0, so callers always receive an int.
    /// </summary>
    public override object GetValue(int obj)
    {
        if (listAct.Count > 0)
        {
            ActivityCfg cfg = listAct[0].cfg;
            if (cfg.iArgListCount > 0 && cfg.astArgList.Length > 0)
            {
                return cfg.astArgList[0].iCon2;
            }
        }
        return 0;
    }
}

/// <summary>
/// 活动临时但要求高响应度：金币加成
/// </summary>
public class FActiveNormalGoldAdd : FIDIPActiveBase
{
    /// <summary>
    /// Key → arg map whose iCon2 GetValue returns; kept in step with dicActKey.
    /// </summary>
    public Dictionary<int, protocol.ActivityArgInfo> dicLevelArg = new Dictionary<int, protocol.ActivityArgInfo>();

    /// <summary>
    /// Clears the arg map and then indexes through this class's OnAdd, which itself calls
    /// base.OnAdd, instead of calling base.OnCreate.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        dicLevelArg.Clear();
        OnAdd(net);
        return true;
    }

    /// <summary>
    /// An arg with iCon1 = 0 is registered under both keys 1 and 2, each only if still free; any
    /// other arg goes under its own iCon1 if free. Order in listAct therefore decides who owns keys
    /// 1 and 2. A zero arg seen first takes both, so a later arg with iCon1 = 1 is ignored, while
    /// an earlier iCon1 = 1 arg keeps key 1 and the zero arg fills only key 2.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (0 == actArgInfo.iCon1)
                {
                    if (!dicActKey.ContainsKey(1))
                    {
                        dicActKey.Add(1, fact.cfg.iActivityID);
                        dicLevelArg.Add(1, actArgInfo);
                    }
                    if(!dicActKey.ContainsKey(2))
                    {
                        dicActKey.Add(2, fact.cfg.iActivityID);
                        dicLevelArg.Add(2, actArgInfo);
                    }
                }
                else if (!dicActKey.ContainsKey(actArgInfo.iCon1))
                {
                    dicActKey.Add(actArgInfo.iCon1, fact.cfg.iActivityID);
                    dicLevelArg.Add(actArgInfo.iCon1, actArgInfo);
                }
            }

        }
        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicLevelArg.Clear();
    }

    /// <summary>
    /// Looks up the activity for key obj (including the shared keys 1 and 2) and checks its common
    /// state.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                // Stale key: it is removed from both maps before UpdateState and the recheck.
                dicActKey.Remove(obj);
                dicLevelArg.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Returns the iCon2 of the arg registered under obj as a boxed int, or a boxed 0 when obj has
    /// no entry; activity timing is not consulted here, unlike CheckActiveState.
    /// </summary>
    public override object GetValue(int obj)
    {
        if (dicLevelArg.ContainsKey(obj))
        {
            return dicLevelArg[obj].iCon2;
        }
        return 0;
    }

}

/// <summary>
/// 活动临时但要求高响应度：pvp积分x倍活动
/// </summary>
public class FActivePVPScoreAdd : FIDIPActiveBase
{
    /// <summary>
    /// Returns the iCon2 of the first arg of the first activity as a boxed int, and a boxed 0 when
    /// there is no activity or no arg; obj is ignored.
    /// </summary>
    public override object GetValue(int obj)
    {
        if (listAct.Count > 0)
        {
            ActivityCfg cfg = listAct[0].cfg;
            if (cfg.iArgListCount > 0 && cfg.astArgList.Length > 0)
            {
                return cfg.astArgList[0].iCon2;
            }
        }
        return 0;
    }
}

/// <summary>
/// 活动临时但要求高响应度：自由移动PVP开启
/// </summary>
public class FActiveFreeMovePVPOpen : FIDIPActiveBase
{

}

/// <summary>
/// 活动临时但要求高响应度：道具入袋
/// </summary>
public class FActiveActPropBag : FIDIPActiveBase
{
    /// <summary>
    /// Written only in OnAdd, where existing entries are overwritten instead of re-added, so
    /// repeated OnAdd calls do not fail on duplicate keys.
    /// </summary>
    public Dictionary<int, protocol.ActivityArgInfo> dicFreeFlag = new Dictionary<int,ActivityArgInfo>();
    /// <summary>
    /// The first arg seen for an iCon1 claims the key and its dicFreeFlag entry; a later arg with
    /// the same iCon1 takes over both only when its iCon2 is 1, so among several such args the last
    /// one wins. For example, (iCon1 8, iCon2 0) in activity A followed by (8, 1) in B leaves key 8
    /// on B with B's arg, and the reverse order also keeps B. This override returns false.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (!dicActKey.ContainsKey(actArgInfo.iCon1))
                {
                    dicActKey.Add(actArgInfo.iCon1, fact.cfg.iActivityID);
                    // The ContainsKey branch covers entries still in dicFreeFlag after their key
                    // has left dicActKey, for instance through CheckActiveState, which removes
                    // only the dicActKey entry.
                    if(dicFreeFlag.ContainsKey(actArgInfo.iCon1))
                    {
                        dicFreeFlag[actArgInfo.iCon1] = actArgInfo;
                    }else
                    {
                        dicFreeFlag.Add(actArgInfo.iCon1, actArgInfo);
                    }
                }else
                {
                    //如果有相同的活动ID，记录iFreeflag=1的信息
                    if(1 == actArgInfo.iCon2)
                    {
                        dicActKey[actArgInfo.iCon1] = fact.cfg.iActivityID;
                        if(dicFreeFlag.ContainsKey(actArgInfo.iCon1))
                        {
                            dicFreeFlag[actArgInfo.iCon1] = actArgInfo;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Resolves obj to its activity and checks its common state, with the usual stale-key recovery
    /// through UpdateState.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                // Only dicActKey loses the stale key; dicFreeFlag keeps its arg.
                dicActKey.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Returns the arg recorded for key obj, or null when there is none; it does not check whether
    /// the activity is still active.
    /// </summary>
    public override ActivityArgInfo GetActivityInfo(int obj = 0)
    {
        if (dicFreeFlag.ContainsKey(obj))
            return dicFreeFlag[obj];

        return null;
    }
}

/// <summary>
/// 活动临时但要求高响应度：联系PVE关闭
/// </summary>
public class FActiveMultiPVEClose : FIDIPActiveBase
{

}

/// <summary>
/// 活动临时但要求高响应度：联系PVE奖励变化
/// </summary>
public class FActiveMultiPVEReward : FIDIPActiveBase
{
    /// <summary>
    /// Composite key → arg map, filled and trimmed together with dicActKey.
    /// </summary>
    public Dictionary<int, protocol.ActivityArgInfo> dicLevelArg = new Dictionary<int, protocol.ActivityArgInfo>();

    /// <summary>
    /// Clears the arg map before the base creation step.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        dicLevelArg.Clear();
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Each arg is keyed by iCon1 + iCon2 * 10000; for example, iCon1 3 and iCon2 2 give 20003.
    /// Keys stay distinct per pair while iCon1 is in 0–9999. The first arg per key supplies both
    /// the activity ID and the stored arg.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        int key = 0;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                key = actArgInfo.iCon1 + actArgInfo.iCon2 * 10000;
                if (!dicActKey.ContainsKey(key))
                {
                    dicActKey.Add(key, fact.cfg.iActivityID);
                    dicLevelArg.Add(key, actArgInfo);
                }
            }
        }
        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicLevelArg.Clear();
    }

    /// <summary>
    /// obj 0 asks whether any activity in listAct passes CheckCommonState, without touching the key
    /// maps. Other values follow the usual key lookup, so callers must build obj with the same
    /// iCon1 + iCon2 * 10000 formula. An arg with both fields 0 is indexed under key 0, but only
    /// GetActivityInfo can reach it.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if(0 == obj)
        {
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;
            for(int i=0; i<listAct.Count; ++i)
            {
                if(CheckCommonState(listAct[i].cfg, nowSrvTime))
                {
                    return true;
                }
            }
            return false;
        }

        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                // Stale key: it is dropped from both maps before UpdateState and the recheck.
                dicActKey.Remove(obj);
                dicLevelArg.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Returns the stored arg for a composite key, or null when none is recorded.
    /// </summary>
    public override protocol.ActivityArgInfo GetActivityInfo(int obj = 0)
    {
        if (dicLevelArg.ContainsKey(obj))
        {
            return dicLevelArg[obj];
        }

        return null;
    }
}

/// <summary>
/// 活动临时但要求高响应度：联系PVE积分活动
/// </summary>
public class FActiveMultiPVEScore : FIDIPActiveBase
{
    /// <summary>
    /// Summed key → arg map, kept in step with dicActKey.
    /// </summary>
    public Dictionary<int, protocol.ActivityArgInfo> dicLevelArg = new Dictionary<int, protocol.ActivityArgInfo>();

    /// <summary>
    /// Distinct positive iCon2 values from the indexed args, kept in ascending order.
    /// </summary>
    public List<int> listScore = new List<int>();
    /// <summary>
    /// Set of iCon2 values already in listScore (key equals value), used to avoid duplicates.
    /// </summary>
    public Dictionary<int, int> dicScore = new Dictionary<int, int>();
    /// <summary>
    /// Clears the arg map and both score collections before the base creation step.
    /// </summary>
    public override bool OnCreate(ActivityCfg net)
    {
        dicLevelArg.Clear();
        listScore.Clear();
        dicScore.Clear();

        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Skips args whose iCon2 is zero or negative. Others are keyed by iCon1 + iCon2 with the first
    /// arg per key winning, and their iCon2 is added once to listScore, which is re-sorted after
    /// each insertion. For example, args (0, 100), (5, 100), (0, 200) give keys 100, 105 and 200
    /// and listScore [100, 200]. Pairs with equal sums, such as (1, 100) and (2, 99), share key
    /// 101, so only the first is stored.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo actArgInfo = null;
        FIdipAct fact = null;
        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];
            for (int j = 0; j < fact.args.Count; j++)
            {
                actArgInfo = fact.args[j];
                if (0 >= actArgInfo.iCon2)
                    continue;

                int key = actArgInfo.iCon1 + actArgInfo.iCon2;
                if (!dicActKey.ContainsKey(key))
                {
                    dicActKey.Add(key, fact.cfg.iActivityID);
                    dicLevelArg.Add(key, actArgInfo);
                }

                if(!dicScore.ContainsKey(actArgInfo.iCon2))
                {
                    listScore.Add(actArgInfo.iCon2);
                    dicScore.Add(actArgInfo.iCon2, actArgInfo.iCon2);

                    listScore.Sort(CompareScoreFunc);
                }
            }
        }
        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicLevelArg.Clear();
        listScore.Clear();
        dicScore.Clear();
    }

    /// <summary>
    /// Ascending comparer: returns 1 when a is greater, -1 when a is smaller, 0 when they are
    /// equal.
    /// </summary>
    static int CompareScoreFunc(int a, int b)
    {
        if (b < a)
        {
            return 1;
        }
        else if (b > a)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// Forms the lookup key the way OnAdd sums it, except that when obj2 alone is already a key,
    /// that key is used and obj1 is dropped. For example, (5, 100) resolves to key 100 while 100 is
    /// registered, and to 105 otherwise.
    /// </summary>
    public override bool CheckActiveState(int obj1, int obj2)
    {
        if (dicActKey.ContainsKey(obj2))
        {
            obj1 = 0;
        }
        obj1 += obj2;
    
        if (dicActKey.ContainsKey(obj1))
        {
            FIdipAct fact = null;
            int key = dicActKey[obj1];
            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

            if (!dicAct.ContainsKey(key))
            {
                // Stale key: it is removed from both maps; listScore and dicScore keep their
                // values.
                dicActKey.Remove(obj1);
                dicLevelArg.Remove(obj1);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj1) || !dicAct.ContainsKey(key))
                    return false;
            }

            fact = dicAct[key];
            return CheckCommonState(fact.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Applies the same key rule as CheckActiveState(obj1, obj2) and returns the stored arg, or
    /// null; activity timing is not checked.
    /// </summary>
    public override protocol.ActivityArgInfo GetActivityInfo(int obj1 = 0, int obj2 = 0)
    {
        if (dicActKey.ContainsKey(obj2))
        {
            obj1 = 0;
        }
        obj1 += obj2;

        if (dicLevelArg.ContainsKey(obj1))
        {
            return dicLevelArg[obj1];
        }

        return null;
    }

}


/// <summary>
/// 多人战役赛活动
/// </summary>
public class FActiveJoinMttGame : FIDIPActiveBase
{
    /// <summary>
    /// 活动期间可以参加的战役赛level列表
    /// </summary>
    public List<ActivityArgInfo> enableList = new List<ActivityArgInfo>();

    /// <summary>
    /// Clears enableList after base teardown.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        enableList.Clear();
    }

    /// <summary>
    /// Runs the base update, then rebuilds enableList from scratch from every arg with a nonzero
    /// iCon2 in each activity whose begin time is strictly before nowSrvTime. An activity that
    /// begins exactly at nowSrvTime contributes nothing until a later update. Only the begin time
    /// is checked in this loop; which activities remain in listAct depends on base.UpdateState,
    /// which runs first.
    /// </summary>
    public override void UpdateState(uint nowSrvTime)
    {
        base.UpdateState(nowSrvTime);
        enableList.Clear();
        FIdipAct fact = null;

        for (int i = 0; i < listAct.Count; i++)
        {
            fact = listAct[i];

            if (null != fact.cfg && fact.cfg.dwBeginTimeStamp < nowSrvTime)
            {
                for (int j = 0; j < fact.args.Count; j++)
                {
                    if (0 != fact.args[j].iCon2)
                    {
                        enableList.Add(fact.args[j]);
                    }
                }

            }

        }
    }

}

/// <summary>
/// 特殊掉落活动
/// </summary>
public class FActiveSpecialDrop : FIDIPActiveBase
{

}
