// Stands in for the game's server: the answers to the challenge (old and new: a run's start, revives, levels passed and end) and the crusade (its stages, their ends, drops and resets).
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>The section that holds the challenge's levels (the client's FLevelMgr.CHLG_SECTION_ID).</summary>
    private const int CHLG_SECTION_ID = 9999;
    /// <summary>The global setting of the vigor a challenge run costs.</summary>
    private const int GLOBAL_CHLG_VIGOR = 50012;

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
    /// the vigor the run costs, which is taken (unless paid, as a tournament round's start pays it).
    /// </summary>
    private int StartChlg(CSChlgStartGameReq req, bool paid = false)
    {
        if (req == null || !ChlgLevels().Contains(req.iLevelId))
        {
            return (int)PveErrorReasonDef.PVE_ERR_CHLG_LEVEL_CFG_NOTEXIST;
        }
        if (req.iPlayListCount < 1 || !IsOwnPlayList(req.astPlayList[0]))
        {
            return (int)PveErrorReasonDef.PVE_ERR_PLAYERLIST;
        }
        if (!paid && !SpendVigor(GlobalCfg(GLOBAL_CHLG_VIGOR)))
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
    /// skips are disabled, and a run's start, revives, levels passed and end.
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
                    CSChlgStateExRes state = (CSChlgStateExRes)rsp.stDataRes.select(req.chOp);
                    state.iChlgCurWkScore = ChlgWeekBest();
                    state.iMaxScore = account.ChlgBest;
                    break;
                case ChlgOp.ChlgOp_GetLevelList:
                    WriteChlgLevels((ChlgLevelList)rsp.stDataRes.select(req.chOp));
                    break;
                case ChlgOp.ChlgOp_GetDisableItemsFlag:
                    rsp.stDataRes.select(req.chOp);
                    break;
                case ChlgOp.ChlgOp_Start2:
                    rsp.iEno = StartChlg(req.stDataReq.stChlgStartGameReq, account.ChlgMttPending != 0);
                    if (rsp.iEno == 0)
                    {
                        BeginChlgRun(req.stDataReq.stChlgStartGameReq.iLevelId, (CSChlgStartGame2Res)rsp.stDataRes.select(req.chOp));
                    }
                    break;
                case ChlgOp.ChlgOp_Reborn:
                    rsp.iEno = ChlgReborn((CSChlgReBornRes)rsp.stDataRes.select(req.chOp));
                    break;
                case ChlgOp.ChlgOp_Report:
                    rsp.iEno = ChlgReport(req.stDataReq.stChlgReportReq, (CSChlgReportRes)rsp.stDataRes.select(req.chOp));
                    break;
                case ChlgOp.ChlgOp_End:
                    rsp.iEno = ChlgEnd(req.stDataReq.stChlgEndReq, (CSChlgEndRes)rsp.stDataRes.select(req.chOp));
                    break;
                default:
                    rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_CHLG_INVALID_OP;
                    break;
            }
        }
        server.Log("new challenge op " + (ChlgOp)req.chOp + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_NEW_CHLG_RES, seq, rsp);
    }

    /// <summary>The client's own invincibility after a revive (FChallengeNewManager.ChlgRevive's default), in seconds.</summary>
    private const int CHLG_REBORN_INVINCIBLE = 15;

    /// <summary>The week a time falls in, counted in server days (UTC+8) from a Monday.</summary>
    private static int ChlgWeekOf(long time)
    {
        return (int)(((time + 28800) / 86400 + 3) / 7);
    }

    /// <summary>The role's best run total of this week (0 once the week of its best is over).</summary>
    private int ChlgWeekBest()
    {
        return account.ChlgWeek == ChlgWeekOf(GameServer.Now()) ? account.ChlgWeekBest : 0;
    }

    /// <summary>
    /// The grades of the challenge's levels for the role's level: ResClgLevelGrade's record of the
    /// role's level, or of the highest level below it that has one (null: none).
    /// </summary>
    private ResClgLevelGrade ChlgGrade()
    {
        int level = account.MainRole == null ? 1 : account.MainRole.iLevel;
        ResClgLevelGrade grade = null;
        foreach (ResClgLevelGrade g in GameServer.Table<ResClgLevelGrade>("ResClgLevelGrade"))
        {
            if (g.iWanJiaDengJi <= level && (grade == null || g.iWanJiaDengJi > grade.iWanJiaDengJi))
            {
                grade = g;
            }
        }
        return grade;
    }

    /// <summary>
    /// The award record (ResClgLevelAward) of the grade of the run's level, the grades counting
    /// the battle levels only (as the client's CurrentBattleLevelIndex does).
    /// </summary>
    private ResClgLevelAward ChlgAward(ChlgRun run)
    {
        ResClgLevelGrade grade = ChlgGrade();
        int index = 0;
        for (int i = 0; i < run.Index; i++)
        {
            ResSubLevelDesc level = SubLevel(run.Levels[i]);
            if (level == null || level.iLevelType != LEVEL_TYPE_AWARD)
            {
                index++;
            }
        }
        if (grade == null || index >= grade.ChlgLevels.Length)
        {
            return null;
        }
        return GameServer.Table<ResClgLevelAward>("ResClgLevelAward").Find(x => x.iGuanKaDengJi == grade.ChlgLevels[index]);
    }

    /// <summary>
    /// What a loot id gives: each of its ResLootEntry records by its chance, a count between its
    /// least and its most.
    /// </summary>
    private static List<KeyValuePair<int, int>> RollLoot(int lootID)
    {
        List<KeyValuePair<int, int>> loot = new List<KeyValuePair<int, int>>();
        foreach (ResLootEntry entry in GameServer.Table<ResLootEntry>("ResLootEntry").FindAll(x => x.iLootId == lootID && lootID != 0))
        {
            if (random.Next(protocolMacros.DENOMINATOR_10000) < entry.dwChance)
            {
                loot.Add(new KeyValuePair<int, int>(entry.iItemId, random.Next(entry.iMin, Math.Max(entry.iMin, entry.iMax) + 1)));
            }
        }
        return loot;
    }

    /// <summary>Adds an item to a drop list, up to its room.</summary>
    private static void AddDrop(ChlgDropUnit drop, int resID, int count)
    {
        if (count > 0 && drop.wCnt < drop.astItem.Length)
        {
            drop.astItem[drop.wCnt].wResID = (ushort)resID;
            drop.astItem[drop.wCnt].wNum = (ushort)Math.Min(count, ushort.MaxValue);
            drop.wCnt++;
        }
    }

    /// <summary>
    /// Draws a challenge level's drop from its ResChlgDropInfo record's loot ids (at most
    /// iDropNumMax items when set): the items the level drops, and the challenge money it gives.
    /// </summary>
    private static void DrawChlgDrop(ChlgRun run)
    {
        run.Drop = new ChlgDropUnit();
        run.DropMoney = 0;
        int levelID = run.Index < run.Levels.Count ? run.Levels[run.Index] : 0;
        ResChlgDropInfo info = GameServer.Table<ResChlgDropInfo>("ResChlgDropInfo").Find(x => x.iLevelId == levelID);
        for (int i = 0; info != null && i < info.LootIds.Length; i++)
        {
            foreach (KeyValuePair<int, int> loot in RollLoot(info.LootIds[i]))
            {
                if (loot.Key == protocolMacros.RES_CHLG_MONEY)
                {
                    run.DropMoney += loot.Value;
                }
                else if (info.iDropNumMax <= 0 || run.Drop.wCnt < info.iDropNumMax)
                {
                    AddDrop(run.Drop, loot.Key, loot.Value);
                }
            }
        }
    }

    /// <summary>
    /// A new challenge run, begun once its start is taken: its levels' grades for the role's level
    /// (the base level of their enemies) and its first level's drop. A tournament round started
    /// before counts this run for it.
    /// </summary>
    private void BeginChlgRun(int levelID, CSChlgStartGame2Res started)
    {
        ChlgRun run = new ChlgRun();
        run.Levels = ChlgLevels();
        run.Index = run.Levels.IndexOf(levelID);
        run.MttRound = account.ChlgMttPending;
        account.ChlgMttPending = 0;
        account.Chlg = run;
        DrawChlgDrop(run);
        ResClgLevelGrade grade = ChlgGrade();
        started.ullTCPSequency = account.BattleID;
        started.bLevelCnt = (byte)run.Levels.Count;
        for (int i = 0; grade != null && i < run.Levels.Count && i < grade.ChlgLevels.Length; i++)
        {
            started.LevelBaseGrade[i] = grade.ChlgLevels[i];
        }
        started.stChlgDropList.astDropUnit[0] = run.Drop;
    }

    /// <summary>
    /// A revive in the run under way, for the diamonds ResChlgRebornPriceCfg asks of the revive's
    /// number (the record of that number, or of the highest below it).
    /// </summary>
    private int ChlgReborn(CSChlgReBornRes reborn)
    {
        ChlgRun run = account.Chlg;
        if (run == null)
        {
            return (int)PveErrorReasonDef.PVE_ERR_CHLG_NOTINCHLG;
        }
        ResChlgRebornPriceCfg price = null;
        foreach (ResChlgRebornPriceCfg p in GameServer.Table<ResChlgRebornPriceCfg>("ResChlgRebornPriceCfg"))
        {
            if (p.iTimes <= run.Reborns + 1 && (price == null || p.iTimes > price.iTimes))
            {
                price = p;
            }
        }
        if (price == null)
        {
            return (int)PveErrorReasonDef.PVE_ERR_CHLG_PRICECFGERR;
        }
        if (account.Diamond < price.iPrice)
        {
            return (int)PveErrorReasonDef.PVE_ERR_NOT_ENOUGH_MONEY;
        }
        Give(GameServer.DIAMOND_RESID, -price.iPrice);
        run.Reborns++;
        reborn.iRebornTimes = run.Reborns;
        reborn.iDeathTimes = run.Reborns;
        reborn.iInvincibleTime = CHLG_REBORN_INVINCIBLE;
        return 0;
    }

    /// <summary>
    /// The score and gold a level of the run gives: the reported ones, the score up to the grade's
    /// score limit, the gold up to its gold limit and, for a level passed, at least its base gold.
    /// An award level's limits are its own (ResSubLevelDesc's score and money).
    /// </summary>
    private void ChlgLevelGain(ChlgRun run, BattleBrief brief, int gold, bool passed, out int score, out int gain, out bool goldMax)
    {
        score = Math.Max(brief.iScore, 0);
        gain = Math.Max(gold, 0);
        goldMax = false;
        ResSubLevelDesc level = SubLevel(run.Levels[run.Index]);
        if (level != null && level.iLevelType == LEVEL_TYPE_AWARD)
        {
            score = Math.Min(score, level.stScoreAndMoney.iScoreUpLimit);
            goldMax = gain >= level.stScoreAndMoney.iMoneyUpLimit;
            gain = Math.Min(gain, level.stScoreAndMoney.iMoneyUpLimit);
            return;
        }
        ResClgLevelAward award = ChlgAward(run);
        if (award == null)
        {
            gain = 0;
            return;
        }
        if (award.fFenShuShangXian > 0)
        {
            score = Math.Min(score, (int)award.fFenShuShangXian);
        }
        if (passed)
        {
            gain = Math.Max(gain, (int)award.fJiChuJinBi);
        }
        goldMax = gain >= (int)award.fJinBiShangXian;
        gain = Math.Min(gain, (int)award.fJinBiShangXian);
    }

    /// <summary>
    /// A level of the run passed: its score, gold, drop and challenge money are added to the run
    /// (given at the run's end), and the next level is played with its own drop.
    /// </summary>
    private int ChlgReport(CSChlgReportReq report, CSChlgReportRes rsp)
    {
        ChlgRun run = account.Chlg;
        if (run == null || report == null)
        {
            return (int)PveErrorReasonDef.PVE_ERR_CHLG_NOTINCHLG;
        }
        BattleBrief brief = report.stChlgBattlInfo.stBattleBrief;
        if (run.Index < 0 || run.Index >= run.Levels.Count || brief.iLevelId != run.Levels[run.Index])
        {
            return (int)PveErrorReasonDef.PVE_ERR_LEVEL_ID_NOT_MATCH_SVR;
        }
        int score, gold;
        bool goldMax;
        ChlgLevelGain(run, brief, report.iGoldNum, true, out score, out gold, out goldMax);
        run.Score += score;
        run.Gold += gold;
        run.Money += run.DropMoney;
        for (int i = 0; i < run.Drop.wCnt; i++)
        {
            int count;
            run.Items.TryGetValue(run.Drop.astItem[i].wResID, out count);
            run.Items[run.Drop.astItem[i].wResID] = count + run.Drop.astItem[i].wNum;
        }
        rsp.iScore = score;
        rsp.iGoldNum = gold;
        rsp.bIsGoldNumMax = (byte)(goldMax ? 1 : 0);
        rsp.iChlgMoney = run.DropMoney;
        rsp.iTotalScore = run.Score;
        run.Index++;
        rsp.iProgress = run.Index;
        DrawChlgDrop(run);
        rsp.stChlgDropList.astDropUnit[0] = run.Drop;
        rsp.ullTCPSequency = run.Index < run.Levels.Count ? BeginBattle(run.Levels[run.Index]) : 0;
        return 0;
    }

    /// <summary>
    /// The run ends (a level lost, or left): the level played adds its score and the gold picked
    /// up; the run's gold, challenge money and drops are given, and its total kept as the week's
    /// and the role's best when higher, and as its tournament round's score.
    /// </summary>
    private int ChlgEnd(CSChlgEndReq end, CSChlgEndRes rsp)
    {
        ChlgRun run = account.Chlg;
        if (run == null)
        {
            return (int)PveErrorReasonDef.PVE_ERR_CHLG_NOTINCHLG;
        }
        account.Chlg = null;
        account.BattleLevelID = 0;
        if (end != null && run.Index >= 0 && run.Index < run.Levels.Count)
        {
            int score, gold;
            bool goldMax;
            ChlgLevelGain(run, end.stChlgBattlInfo.stBattleBrief, end.iGoldNum, false, out score, out gold, out goldMax);
            run.Score += score;
            run.Gold += gold;
            rsp.iScore = score;
            rsp.iGoldNum = gold;
            rsp.bIsGoldNumMax = (byte)(goldMax ? 1 : 0);
        }
        int week = ChlgWeekOf(GameServer.Now());
        if (account.ChlgWeek != week || run.Score > account.ChlgWeekBest)
        {
            account.ChlgWeek = week;
            account.ChlgWeekBest = run.Score;
        }
        account.ChlgBest = Math.Max(account.ChlgBest, run.Score);
        Give(GameServer.GOLD_RESID, run.Gold);
        GiveChlgMoney(run.Money);
        foreach (KeyValuePair<int, int> item in run.Items)
        {
            Give(item.Key, item.Value);
            if (rsp.chRewardCnt < rsp.astRewards.Length)
            {
                rsp.astRewards[rsp.chRewardCnt].iResId = item.Key;
                rsp.astRewards[rsp.chRewardCnt++].nCnt = (short)Math.Min(item.Value, short.MaxValue);
            }
        }
        rsp.iTotalScore = run.Score;
        rsp.iWeekMaxScore = account.ChlgWeekBest;
        rsp.iMaxScore = account.ChlgBest;
        rsp.iTotalGold = run.Gold;
        rsp.iChlgMoney = run.Money;
        if (run.MttRound != 0)
        {
            MttScore(run.MttRound, run.Score);
        }
        return 0;
    }

    /// <summary>Gives the role challenge money and tells the client how much it holds.</summary>
    private void GiveChlgMoney(int num)
    {
        if (num == 0)
        {
            return;
        }
        account.ChlgMoney += num;
        CSResNotify notify = new CSResNotify();
        notify.iOneResCount = 1;
        notify.astOneRes[0].chResType = (sbyte)YSResType.YS_RES_TYPE_CHLG_FORCE;
        notify.astOneRes[0].iResNum = account.ChlgMoney;
        Send((ushort)MsgID.MSGID_RES_NOTIFY, 0, notify);
    }

    /// <summary>
    /// The crusade's stages: one level a stage, drawn by chance from the stage's record, and the
    /// stage's drop, from its loot ids.
    /// </summary>
    private void DrawCrusade()
    {
        account.CrusadeLevels = new List<int>();
        account.CrusadeDrops = new List<CrusadeDropUnit>();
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
                    account.CrusadeLevels.Add(stage.astLevelList[i].iLevelId);
                    CrusadeDropUnit drop = new CrusadeDropUnit();
                    foreach (int lootID in stage.LootIds)
                    {
                        foreach (KeyValuePair<int, int> loot in RollLoot(lootID))
                        {
                            AddDrop(drop, loot.Key, loot.Value);
                        }
                    }
                    account.CrusadeDrops.Add(drop);
                    break;
                }
            }
        }
    }

    /// <summary>The crusade's resets used today (a new server day has none used).</summary>
    private int CrusadeResetsToday()
    {
        long today = (GameServer.Now() + 28800) / 86400;
        if (account.CrusadeDay != today)
        {
            account.CrusadeDay = today;
            account.CrusadeTodayUsed = 0;
        }
        return account.CrusadeTodayUsed;
    }

    /// <summary>
    /// The crusade's state: its stages (drawn when a run begins) and their drops, the stages
    /// passed and those whose drop was taken, today's resets, the role's play list and the health
    /// its team starts with (the role's and each mercenary's from their records).
    /// </summary>
    private void WriteCrusadeState(CrusadeState state)
    {
        if (account.CrusadeLevels.Count == 0)
        {
            DrawCrusade();
        }
        state.stLevelList.bLevelCnt = (byte)account.CrusadeLevels.Count;
        account.CrusadeLevels.CopyTo(state.stLevelList.Levels);
        account.CrusadeDrops.CopyTo(state.stLevelList.astDropUnit);
        state.iProgress = account.CrusadeProgress;
        state.stLevelList.bAwardLevel = (byte)account.CrusadeAwarded;
        state.iTodayTotalCnt = protocolMacros.MAX_CRUSADE_DEFAULT_RESETCNT;
        state.iTodayUsedCnt = CrusadeResetsToday();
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
    /// The crusade: its state, the start of its next stage (the team must be the role's own), the
    /// stage's end, a passed stage's drop (each once, in order) and the reset of its stages (as
    /// often a day as MAX_CRUSADE_DEFAULT_RESETCNT allows).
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
                    else
                    {
                        started.ullTCPSequency = BeginBattle(account.CrusadeLevels[account.CrusadeProgress]);
                        started.iProgress = account.CrusadeProgress + 1;
                        WriteTeamHp(started.stUnitInfo);
                        WriteTeamHp(started.stUnitFullHpRec);
                    }
                    started.iEno = rsp.iEno;
                    break;
                case CrusadeOp.CRUSADE_OP_REPORT:
                    rsp.iEno = CrusadeReport(req.stDataReq.stCrusadeReportReq, (CSCrusadeReportRes)rsp.stDataRes.select(req.chOp));
                    break;
                case CrusadeOp.CRUSADE_OP_GET_AWARD:
                    rsp.iEno = CrusadeAward(req.stDataReq.stCrusadeGetAwardReq, (CSCrusadeGetAwardRes)rsp.stDataRes.select(req.chOp));
                    break;
                case CrusadeOp.CRUSADE_OP_RESET:
                    if (CrusadeResetsToday() >= protocolMacros.MAX_CRUSADE_DEFAULT_RESETCNT)
                    {
                        rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_RESET_TIMES_NOT_ENOUGH;
                        break;
                    }
                    account.CrusadeTodayUsed++;
                    account.CrusadeLevels.Clear();
                    account.CrusadeProgress = 0;
                    account.CrusadeAwarded = 0;
                    WriteCrusadeState(((CSCrusadeResetRes)rsp.stDataRes.select(req.chOp)).stResetState);
                    break;
                default:
                    rsp.iEno = (int)PveErrorReasonDef.PVE_ERR_CRUSADE_INVALID_OP;
                    break;
            }
        }
        server.Log("crusade op " + (CrusadeOp)req.chOp + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_CRUSADE_RES, seq, rsp);
    }

    /// <summary>
    /// The end of the stage under way: a won stage is passed (the next START plays the next one);
    /// a lost one is left to be played again.
    /// </summary>
    private int CrusadeReport(CSCrusadeReportReq report, CSCrusadeReportRes rsp)
    {
        int progress = account.CrusadeProgress;
        if (report == null || progress >= account.CrusadeLevels.Count || account.BattleLevelID != account.CrusadeLevels[progress]
            || report.stBattlInfo.stBattleBrief.iLevelId != account.BattleLevelID)
        {
            return (int)PveErrorReasonDef.PVE_ERR_LEVEL_ID_NOT_MATCH_SVR;
        }
        account.BattleLevelID = 0;
        if (report.chResultType != CRUSADE_RESULT_LOST)
        {
            account.CrusadeProgress++;
        }
        rsp.iProgress = account.CrusadeProgress;
        return 0;
    }

    /// <summary>The report's result type of a lost stage (1 and 3 are wins).</summary>
    private const int CRUSADE_RESULT_LOST = 2;

    /// <summary>
    /// A passed stage's drop (the stage counted from 1), given once: only the first stage whose
    /// drop is not yet taken.
    /// </summary>
    private int CrusadeAward(CSCrusadeGetAwardReq req, CSCrusadeGetAwardRes rsp)
    {
        int stage = req == null ? 0 : req.bAwardLevelIdx;
        if (stage != account.CrusadeAwarded + 1 || stage > account.CrusadeProgress || stage > account.CrusadeDrops.Count)
        {
            return (int)PveErrorReasonDef.PVE_ERR_LEVEL_CFG;
        }
        CrusadeDropUnit drop = account.CrusadeDrops[stage - 1];
        for (int i = 0; i < drop.wCnt; i++)
        {
            Give(drop.astItem[i].wResID, drop.astItem[i].wNum);
        }
        account.CrusadeAwarded = stage;
        rsp.bAwardLevelIdx = (byte)stage;
        return 0;
    }
}
