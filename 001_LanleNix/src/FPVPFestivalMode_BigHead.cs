/*
 * Grows a killer's head with each kill and adds that layer's buff. EnterGame must run first, since
 * it loads the layer table that kills and syncs read by record key 1, 2, 3 and so on. A per-pawn
 * dictionary holds each pawn's current layer: kills raise it by one, reborn removes it after
 * resetting the head scale, and a full status sync rebuilds it from the server's layer values,
 * reapplying scale and every layer's buff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FPVPFestivalMode_BigHead : FPVPFestivalModeBase
{
    /// <summary>
    /// Layer records keyed by layer number from 1; its Count is also the highest layer a kill can
    /// reach.
    /// </summary>
    private RecordTable<tdrStruct.ResBigHeadModeCfg> _bigHeadModeCfg;
    /// <summary>
    /// Current layer per pawn. A pawn absent from the map is at layer 0 with normal head scale.
    /// </summary>
    private Dictionary<FPawn, int> _bigHeadLayerDict = new Dictionary<FPawn, int>();

    public FPVPFestivalMode_BigHead()
    {
    }

    public override void EnterGame()
    {
        _bigHeadModeCfg = RecordTable<tdrStruct.ResBigHeadModeCfg>.LoadTable<tdrStruct.ResBigHeadModeCfg>("ResBigHeadModeCfg", 4);
    }

    public override void OnKillRole(FPawn victim, FPawn killer)
    {
        if (null == victim || null == killer)
        {
            FDebug.LogError("OnKillRole failed, killer=" + killer + ",victim=" + victim);
            return;
        }

        // Only killers of this pawn type can receive the layer buff; other killers are ignored and
        // their layer stays unchanged.
        FRefinablePawn fpawn = (killer as FRefinablePawn);
        if (null == fpawn)
        {
            return;
        }

        Transform anchor = killer.GetHeadTransform();
        if (null == anchor)
        {
            return;
        }

        int layer = 0;
        bool isContainsFpawn = _bigHeadLayerDict.ContainsKey(killer);
        if (isContainsFpawn)
        {
            layer = _bigHeadLayerDict[killer];
        }

        // Caps growth at the table size: with 3 records, a killer already at layer 3 gets no more
        // scale or buff.
        if (layer >= _bigHeadModeCfg.Count)
        {
            return;
        }

        layer++;

        tdrStruct.ResBigHeadModeCfg bigHeadModeCfg = _bigHeadModeCfg.FindRecord(layer);
        if ((null == bigHeadModeCfg))
        {
            return;
        }

        // Scale comes from the current layer's record alone, not a running product: fAddHeadScale
        // 0.5 gives 1.5 on every axis.
        float headScale = 1 + bigHeadModeCfg.fAddHeadScale;
        anchor.localScale = new Vector3(headScale, headScale, headScale);

        // Each kill adds only this layer's buff; the buffs of lower layers were added by the
        // earlier kills.
        fpawn.AddPawnBuff(bigHeadModeCfg.iBuffID);

        // The layer is stored only after the record was found, so a missing record leaves the
        // pawn's layer as it was.
        if (isContainsFpawn)
        {
            _bigHeadLayerDict[killer] = layer;
        }
        else
        {
            _bigHeadLayerDict.Add(killer, layer);
        }
    }

    public override void OnDied(FPawn victim, FPawn killer)
    {
        if (null == victim)
        {
            return;
        }

        // The layer entry is kept through death; only OnReborn removes it and resets the head
        // scale.
        if (_bigHeadLayerDict.ContainsKey(victim))
        {
            victim.CleanWeaponBuff();
        }
    }

    public override void OnReborn(FPawn pawn)
    {
        if (null == pawn)
        {
            return;
        }

        // Untracked pawns never grew, so their scale is left alone. If the head transform is
        // missing, the entry also stays.
        if (_bigHeadLayerDict.ContainsKey(pawn))
        {
            Transform anchor = pawn.GetHeadTransform();
            if (null == anchor)
            {
                return;
            }

            anchor.localScale = new Vector3(1,1,1);

            _bigHeadLayerDict.Remove(pawn);
        }
    }

    /// <summary>
    /// 同步全场景角色状态
    /// </summary>
    /// <param name="statusData"></param>
    public override void OnSyncCurFramePlayerStatus(protocol.CSMatchSyncCurFramePlayerStatusNotify statusData)
    {
        // The server status replaces local state: the map is emptied and refilled only with
        // players whose layer is nonzero.
        _bigHeadLayerDict.Clear();
        FMatchMsgDispatcher dispatcher = FGameManager.Instance.MatchMsgDispatcher;

        for (int i = 0; i < statusData.iPlayerCount; i++)
        {
            protocol.CSMatchPlayerStatusData status = statusData.astPlayerStatusList[i];
            if (null == status)
            {
                FDebug.LogError("CSMatchPlayerStatusData is null");
                continue;
            }

            FPawn pawn = null;
            // The pawn is looked up first as the local player, then among simulated controllers,
            // then among offline AI controllers.
            bool isMyData = status.wCharactorId == FPlayerController.Instance.CharactorId;
            if (isMyData)
            {
                pawn = FPlayerController.Instance.MyPawn;
            }
            else
            {
                FSimulateController sim = dispatcher.FindSimController(status.wCharactorId);
                if (null != sim)
                {
                    pawn = sim.MyPawn;
                }
                else
                {
                    FOfflinePlayerAIController aiController = dispatcher.AIManager.Find(status.wCharactorId);
                    if (null != aiController)
                    {
                        pawn = aiController.MyPawn;
                    }
                }
            }

            if (null == pawn)
            {
                FFileLogger.LogError(string.Format("FPVPFestivalMode_BigHead::OnSyncCurFramePlayerStatus\tnull == pawn, CharactorId:{0}", status.wCharactorId));
                continue;
            }

            Transform headTransform = pawn.GetHeadTransform();
            if (null == headTransform)
            {
                FFileLogger.LogError(string.Format("FPVPFestivalMode_BigHead::OnSyncCurFramePlayerStatus\tnull == headTransform, CharactorId:{0}", status.wCharactorId));
                continue;
            }

            // chBigHeadAtt is the layer number; 0 means normal size.
            if (0 != status.chBigHeadAtt)
            {
                _bigHeadLayerDict.Add(pawn, status.chBigHeadAtt);

                tdrStruct.ResBigHeadModeCfg bigHeadModeCfg = _bigHeadModeCfg.FindRecord(status.chBigHeadAtt);
                if (null == bigHeadModeCfg)
                {
                    FFileLogger.LogError(string.Format("FPVPFestivalMode_BigHead::OnSyncCurFramePlayerStatus\tnull == bigHeadModeCfg, CharactorId:{0}, BigHeadLayer:{1}", 
                        status.wCharactorId, status.chBigHeadAtt));
                    return;
                }

                float headScale = 1 + bigHeadModeCfg.fAddHeadScale;
                headTransform.localScale = new Vector3(headScale, headScale, headScale);

                # region 刷出特效
                
                // Buffs for layers 1 through the synced layer are all added, as that many single
                // kills would add; layer 3 adds the buffs of records 1, 2 and 3. A missing record
                // stops the loop.
                for (int junk = 1; junk <= status.chBigHeadAtt; junk++)
                {
                    tdrStruct.ResBigHeadModeCfg tempBigHeadModeCfg = _bigHeadModeCfg.FindRecord(junk);
                    if (null == tempBigHeadModeCfg)
                    {
                        FFileLogger.LogError(string.Format("FPVPFestivalMode_BigHead::OnSyncCurFramePlayerStatus\tnull == bigHeadModeCfg, CharactorId:{0}, addLayer:{1}", 
                            status.wCharactorId, junk));
                        break;
                    }

                    pawn.AddPawnBuff(tempBigHeadModeCfg.iBuffID);
                }

                # endregion
            }
            else
            {
                // Layer 0 resets the scale to 1 and cleans weapon buffs, as OnDied does for
                // tracked pawns.
                headTransform.localScale = new Vector3(1, 1, 1);
                pawn.CleanWeaponBuff();
            }
        }
    }

}
