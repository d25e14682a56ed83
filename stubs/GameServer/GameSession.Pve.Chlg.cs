// Stands in for the game's server: the answers to the challenge (old and new) and the crusade.
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>The section that holds the challenge's levels (the client's FLevelMgr.CHLG_SECTION_ID).</summary>
    private const int CHLG_SECTION_ID = 9999;
    /// <summary>The global setting of the vigor a challenge run costs.</summary>
    private const int GLOBAL_CHLG_VIGOR = 50012;
    /// <summary>Crusade runs a role may start a day.</summary>
    private const int CRUSADE_DAILY_RUNS = 1;

    /// <summary>
    /// The challenge's levels: its section's levels, in order (the section's record gives how
    /// many, each level id is the section's id and the level's place, as the client builds it).
    /// </summary>
    private static List<int> ChlgLevels()
    {
        List<int> levels = new List<int>();
        ResSectionDesc section = GameServer.Table<ResSectionDesc>("ResSectionDesc").Find(x => x.iID == CHLG_SECTION_ID);
        for (int i = 0; section != null && i < section.iSubLevelCount; i++)
        {
            if (SubLevel(CHLG_SECTION_ID * 1000 + 1 + i) != null)
            {
                levels.Add(CHLG_SECTION_ID * 1000 + 1 + i);
            }
        }
        return levels;
    }

    private static void WriteChlgLevels(ChlgLevelList list)
    {
        List<int> levels = ChlgLevels();
        list.bCnt = (byte)levels.Count;
        levels.CopyTo(list.Levels);
    }

    /// <summary>
    /// A challenge run starts on one of the challenge's levels, with the role's own play list and
    /// the vigor the run costs, which is taken.
    /// </summary>
    private int StartChlg(CSChlgStartGameReq req)
    {
        if (req == null || !ChlgLevels().Contains(req.iLevelId))
        {
            return (int)PveErrorReasonDef.PVE_ERR_CHLG_LEVEL_CFG_NOTEXIST;
        }
        if (req.iPlayListCount < 1 || !IsOwnPlayList(req.astPlayList[0]))
        {
            return (int)PveErrorReasonDef.PVE_ERR_PLAYERLIST;
        }
        if (!SpendVigor(GlobalCfg(GLOBAL_CHLG_VIGOR)))
        {
            return (int)PveErrorReasonDef.PVE_ERR_VIGOR_NO_ENOUGH;
        }
        BeginBattle(req.iLevelId);
        return 0;
    }

    /// <summary>
    /// The old challenge (answered on MSGID_CHLG_RES): its state, its level list and its start.
    /// The role keeps no challenge results, so its state holds none.
    /// </summary>
    private void HandleChlg(CSChlgReq req, uint seq)
    {
        CSChlgRes rsp = new CSChlgRes();
        rsp.chOp = req.chOp;
        lock (account)
        {
            switch ((ChlgOp)req.chOp)
            {
                case ChlgOp.ChlgOp_Get:
                    rsp.stDataRes.select(req.chOp);
                    break;
                case ChlgOp.ChlgOp_GetLevelList:
                    WriteChlgLevels((ChlgLevelList)rsp.stDataRes.select(req.chOp));
                    break;
                case ChlgOp.ChlgOp_Start:
                    rsp.iEno = StartChlg(req.stDataReq.stChlgStartGameReq);
                    ((CSChlgStartGameRes)rsp.stDataRes.select(req.chOp)).ullTCPSequency = rsp.iEno == 0 ? account.BattleID : 0;
                    break;
                default:
                    rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_CHLG_INVALID_OP;
                    break;
            }
        }
        Send((ushort)MsgID.MSGID_CHLG_RES, seq, rsp);
    }

    /// <summary>
    /// The new challenge (answered on MSGID_NEW_CHLG_RES): its state, its level list, which
    /// skips are disabled and its start.
    /// </summary>
    private void HandleNewChlg(CSChlgReq req, uint seq)
    {
        CSChlgRes rsp = new CSChlgRes();
        rsp.chOp = req.chOp;
        lock (account)
        {
            switch ((ChlgOp)req.chOp)
            {
                case ChlgOp.ChlgOp_GetEx:
                    rsp.stDataRes.select(req.chOp);
                    break;
                case ChlgOp.ChlgOp_GetLevelList:
                    WriteChlgLevels((ChlgLevelList)rsp.stDataRes.select(req.chOp));
                    break;
                case ChlgOp.ChlgOp_GetDisableItemsFlag:
                    rsp.stDataRes.select(req.chOp);
                    break;
                case ChlgOp.ChlgOp_Start2:
                    rsp.iEno = StartChlg(req.stDataReq.stChlgStartGameReq);
                    ((CSChlgStartGame2Res)rsp.stDataRes.select(req.chOp)).ullTCPSequency = rsp.iEno == 0 ? account.BattleID : 0;
                    break;
                default:
                    rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_CHLG_INVALID_OP;
                    break;
            }
        }
        Send((ushort)MsgID.MSGID_NEW_CHLG_RES, seq, rsp);
    }

    /// <summary>
    /// The crusade's stages: one level a stage, drawn by chance from the stage's record.
    /// </summary>
    private static List<int> DrawCrusade()
    {
        List<int> levels = new List<int>();
        foreach (ResCrusadeLevel stage in GameServer.Table<ResCrusadeLevel>("ResCrusadeLevel"))
        {
            int total = 0;
            for (int i = 0; i < stage.iCnt && i < stage.astLevelList.Length; i++)
            {
                total += stage.astLevelList[i].iChance;
            }
            int roll = random.Next(total);
            for (int i = 0; i < stage.iCnt && i < stage.astLevelList.Length; i++)
            {
                if ((roll -= stage.astLevelList[i].iChance) < 0)
                {
                    levels.Add(stage.astLevelList[i].iLevelId);
                    break;
                }
            }
        }
        return levels;
    }

    /// <summary>
    /// The crusade's state: its stages (drawn when a run begins), the stages passed, the role's
    /// play list and the health its team starts with (the role's and each mercenary's from their
    /// records).
    /// </summary>
    private void WriteCrusadeState(CrusadeState state)
    {
        if (account.CrusadeLevels.Count == 0)
        {
            account.CrusadeLevels = DrawCrusade();
        }
        state.stLevelList.bLevelCnt = (byte)account.CrusadeLevels.Count;
        account.CrusadeLevels.CopyTo(state.stLevelList.Levels);
        state.iProgress = account.CrusadeProgress;
        state.stLevelList.bAwardLevel = (byte)account.CrusadeProgress;
        state.iTodayTotalCnt = CRUSADE_DAILY_RUNS;
        state.iTodayUsedCnt = account.CrusadeTodayUsed;
        state.iPlayListCount = 0;
        foreach (PlayListDetail entry in account.PlayList)
        {
            if (entry.iRoleID != 0 && state.iPlayListCount < state.astPlayList.Length)
            {
                state.astPlayList[state.iPlayListCount++] = entry;
            }
        }
        WriteTeamHp(state.stUnitInfo);
        WriteTeamHp(state.stUnitFullHpRec);
    }

    private void WriteTeamHp(CrusadeUnitInfo units)
    {
        int level = account.MainRole == null ? 1 : account.MainRole.iLevel;
        ResPlayerUpgrade role = GameServer.Table<ResPlayerUpgrade>("ResPlayerUpgrade").Find(x => x.iLevel == level);
        units.iSelfHp = role == null ? 0 : role.iHP;
        units.iNum = 0;
        foreach (LansquenetDetail lansquenet in account.Lansquenets)
        {
            ResLansquenetBase record = GameServer.Table<ResLansquenetBase>("ResLansquenetBase").Find(x => x.iID == lansquenet.iResId);
            if (record != null && units.iNum < units.astList.Length)
            {
                units.astList[units.iNum].iId = lansquenet.iId;
                units.astList[units.iNum++].iHp = record.iHP;
            }
        }
    }

    /// <summary>
    /// The crusade: its state, and the start of its next stage (a new run counts against the
    /// day's runs; the team must be the role's own).
    /// </summary>
    private void HandleCrusade(CSCrusadeReq req, uint seq)
    {
        CSCrusadeRes rsp = new CSCrusadeRes();
        rsp.chOp = req.chOp;
        lock (account)
        {
            switch ((CrusadeOp)req.chOp)
            {
                case CrusadeOp.CRUSADE_OP_GET_STATE:
                    WriteCrusadeState((CrusadeState)rsp.stDataRes.select(req.chOp));
                    break;
                case CrusadeOp.CRUSADE_OP_START:
                    CSCrusadeStartReq start = req.stDataReq.stCrusadeStartGameReq;
                    CSCrusadeStartRes started = (CSCrusadeStartRes)rsp.stDataRes.select(req.chOp);
                    if (account.CrusadeLevels.Count == 0 || account.CrusadeProgress >= account.CrusadeLevels.Count)
                    {
                        rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_CRUSADE_INVALID_OP;
                    }
                    else if (start == null || start.iPlayListCount < 1 || !IsOwnPlayList(start.astPlayList[0]))
                    {
                        rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_PLAYERLIST;
                    }
                    else if (account.CrusadeProgress == 0 && account.CrusadeTodayUsed >= CRUSADE_DAILY_RUNS)
                    {
                        rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_RAIDS_PVE_TIMES_NOT_ENOUGH;
                    }
                    else
                    {
                        if (account.CrusadeProgress == 0)
                        {
                            account.CrusadeTodayUsed++;
                        }
                        started.ullTCPSequency = BeginBattle(account.CrusadeLevels[account.CrusadeProgress]);
                        started.iProgress = account.CrusadeProgress + 1;
                        WriteTeamHp(started.stUnitInfo);
                        WriteTeamHp(started.stUnitFullHpRec);
                    }
                    started.iEno = rsp.iEno;
                    break;
                default:
                    rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_CRUSADE_INVALID_OP;
                    break;
            }
        }
        Send((ushort)MsgID.MSGID_CRUSADE_RES, seq, rsp);
    }
}
