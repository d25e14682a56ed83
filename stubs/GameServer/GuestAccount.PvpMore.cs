// Stands in for the game server's account store: a role's PVP battle record (its last finished matches), its KOF line-up, and the ladder and military rank levels its match results raise.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GuestAccount
{
    /// <summary>
    /// Places in the KOF line-up: the client's own count (StorageModule.MAX_TOKEN_SOLDIER_COUNT)
    /// until the server names one.
    /// </summary>
    public const int KOF_SLOTS = 3;

    /// <summary>
    /// The role's finished PVP matches, oldest first, at most the protocol's MAX_PVP_RECORD_COUNT.
    /// </summary>
    public List<PvpSingleBattleInfo> Battles = new List<PvpSingleBattleInfo>();
    /// <summary>
    /// The KOF line-up: a mercenary and its weapon in each of the first KOF_SLOTS places (0 when
    /// empty), and the sub weapon.
    /// </summary>
    public PVPLansOptKOF Kof = new PVPLansOptKOF();

    /// <summary>
    /// The military rank exp a match gives: the win or fail column of the ResPvpRankCfg record of
    /// the role's ladder level (the lowest record while the role is below them all).
    /// </summary>
    public int MatchRankExp(bool won)
    {
        List<ResPvpRankCfg> ranks = GameServer.Table<ResPvpRankCfg>("ResPvpRankCfg");
        ResPvpRankCfg rank = ranks.Find(delegate(ResPvpRankCfg r) { return r.iRank == Pvp.iPVPLadderLevel; });
        if (rank == null)
        {
            foreach (ResPvpRankCfg r in ranks)
            {
                if (rank == null || r.iRank < rank.iRank)
                {
                    rank = r;
                }
            }
        }
        return rank == null ? 0 : won ? rank.iWin : rank.iFail;
    }

    /// <summary>
    /// The ladder level is the highest ResPvpRankCfg rank whose score the ladder exp has reached,
    /// the military rank level the highest ResPvpRankLevelCfg level whose exp value the rank exp
    /// has reached (0 below the first).
    /// </summary>
    public void RiseRanks()
    {
        int ladder = 0, military = 0;
        foreach (ResPvpRankCfg r in GameServer.Table<ResPvpRankCfg>("ResPvpRankCfg"))
        {
            if (Pvp.iPVPLadderExp >= r.iScore && r.iRank > ladder)
            {
                ladder = r.iRank;
            }
        }
        foreach (ResPvpRankLevelCfg l in GameServer.Table<ResPvpRankLevelCfg>("ResPvpRankLevelCfg"))
        {
            if (Pvp.iMilitaryRankExp >= l.iExpValue && l.iLevel > military)
            {
                military = l.iLevel;
            }
        }
        Pvp.iPVPLadderLevel = ladder;
        Pvp.iMilitaryRankLevel = military;
    }

    /// <summary>
    /// Keeps a finished match in the record: its room type, result, time, the role's look and main
    /// weapon as it joined, and the players of its side (team A) and the other (team B). No kills
    /// are counted by the match-server stand-in. The oldest goes when the record is full.
    /// </summary>
    public void KeepBattle(int roomType, bool won, CSMatchPlayerData me, List<CSMatchPlayerData> players)
    {
        PvpSingleBattleInfo battle = new PvpSingleBattleInfo();
        battle.chRoomType = (sbyte)roomType;
        battle.iBattleTime = (int)GameServer.Now();
        battle.chReason = (sbyte)(won ? 1 : 0);
        battle.iAvatarResId = me.stRoleInfo.iAvatarResId;
        battle.iWeaponId = me.stMainWeapon.iResId;
        battle.bWeaponQuality = me.stMainWeapon.bQuality;
        battle.iWeaponSkinAvatarId = me.stMainWeapon.iSkinAvatarId;
        foreach (CSMatchPlayerData player in players)
        {
            bool mine = player.iTeamNum == me.iTeamNum;
            int count = mine ? battle.iCountA : battle.iCountB;
            PvpSingleBattleItem[] team = mine ? battle.astTeamA : battle.astTeamB;
            if (count >= team.Length)
            {
                continue;
            }
            PvpSingleBattleItem item = team[count];
            item.ullRoleId = player.ullRoleID;
            Array.Copy(player.szPlayerName, item.szPlatName, Math.Min(player.szPlayerName.Length, item.szPlatName.Length));
            item.chIsAI = (sbyte)player.bIsAI;
            item.iWeaponId = player.stMainWeapon.iResId;
            item.bWeaponQuality = player.stMainWeapon.bQuality;
            if (mine)
            {
                battle.iCountA++;
            }
            else
            {
                battle.iCountB++;
            }
        }
        Battles.Add(battle);
        if (Battles.Count > protocolMacros.MAX_PVP_RECORD_COUNT)
        {
            Battles.RemoveAt(0);
        }
    }
}
