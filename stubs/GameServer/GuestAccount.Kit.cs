// Stands in for the game server's role store: what a role owns (the starting kit a new role gets, and what later requests change), written into the login's role data.
using System;
using System.Collections.Generic;
using protocol;

/// <summary>
/// The role's main role, weapons, mercenaries, play list, stacked items, gold, diamonds and armour.
/// Instance ids share one space: new ones are taken from NextGID.
/// </summary>
public partial class GuestAccount
{
    public TeamMemberDetail MainRole;
    public List<WeaponDetail> Weapons = new List<WeaponDetail>();
    public List<LansquenetDetail> Lansquenets = new List<LansquenetDetail>();
    /// <summary>
    /// Entry 0 is the main role and its main and off hand; each later entry is an open mercenary
    /// slot (role 0 when empty).
    /// </summary>
    public List<PlayListDetail> PlayList = new List<PlayListDetail>();
    /// <summary>Stacked items: resource id to count.</summary>
    public SortedDictionary<int, int> Items = new SortedDictionary<int, int>();
    public int Gold;
    public int Diamond;
    public List<ArmerInfo> Armers = new List<ArmerInfo>();
    public ArmerEquipSchemeList ArmerSchemes = new ArmerEquipSchemeList();
    public int NextGID = 1000;

    /// <summary>
    /// The starting kit: a main role of level 5 (mercenaries level up to their main role's level)
    /// holding an assault rifle and a sniper rifle, a spare assault rifle, two mercenaries
    /// (one in the first of two open slots), upgrade and exp items, a gift bag, a guild expansion
    /// card, the parts of the two rifles (the sniper's enough to compose one), gold, diamonds and a
    /// full armour scheme. The ids are the ones the shipped tables hold.
    /// </summary>
    public void GiveKit()
    {
        MainRole = new TeamMemberDetail();
        MainRole.iId = 1;
        MainRole.iResId = 10001;
        MainRole.iLevel = 5;
        Weapons.Add(KitWeapon(101, 10101));
        Weapons.Add(KitWeapon(102, 10102));
        Weapons.Add(KitWeapon(103, 10101));
        Lansquenets.Add(KitLansquenet(201, 10201));
        Lansquenets.Add(KitLansquenet(202, 10202));
        PlayList.Add(new PlayListDetail { iRoleID = MainRole.iId, iMainHandID = 101, iOffHandID = 102 });
        PlayList.Add(new PlayListDetail { iRoleID = 201 });
        PlayList.Add(new PlayListDetail());
        Items[11001] = 5;
        Items[11101] = 5;
        Items[13001] = 1;
        Items[ResGlobal.GUILD_DILATATION_ITEMID] = 1;
        Items[12101] = 5;
        Items[12102] = 10;
        Gold = 1000;
        Diamond = 100;
        ArmerEquipScheme scheme = ArmerSchemes.astSchemeList[0];
        for (int part = 0; part < 5; part++)
        {
            Armers.Add(new ArmerInfo { iArmerId = 301 + part, iArmerResId = 10301 + part });
            scheme.ArmerSet[part] = 301 + part;
        }
        scheme.iArmerPartNum = 5;
        ArmerSchemes.iSchemeNum = 1;
        ArmerSchemes.iCurSchemeID = 1;
    }

    private static WeaponDetail KitWeapon(int gid, int resID)
    {
        WeaponDetail weapon = new WeaponDetail();
        weapon.iId = gid;
        weapon.iResId = resID;
        weapon.bQuality = 1;
        weapon.bQualityLimit = 5;
        weapon.nLevel = 1;
        return weapon;
    }

    private static LansquenetDetail KitLansquenet(int gid, int resID)
    {
        LansquenetDetail lansquenet = new LansquenetDetail();
        lansquenet.iId = gid;
        lansquenet.iResId = resID;
        lansquenet.wLevel = 1;
        lansquenet.bQuality = 1;
        return lansquenet;
    }

    /// <summary>
    /// Writes what the role owns into the login's role data (the caller holds the account's lock).
    /// Gold, diamonds and challenge money go in the resource list, slots 1, 2 and 5.
    /// </summary>
    public void WriteEnterData(CSRoleEnterData data)
    {
        if (MainRole != null)
        {
            data.iTeamMemberCount = 1;
            data.astTeamMember[0] = MainRole;
            data.stRoleProfile.iLevel = MainRole.iLevel;
        }
        data.iWeaponCount = Weapons.Count;
        Weapons.CopyTo(data.astWeapons);
        data.iLansquenetCount = Lansquenets.Count;
        Lansquenets.CopyTo(data.astLansquenets);
        data.iPlayListCount = PlayList.Count;
        PlayList.CopyTo(data.astPlayList);
        data.stBagInfo.iPropNum = 0;
        foreach (KeyValuePair<int, int> item in Items)
        {
            PropItem prop = data.stBagInfo.astPropItems[data.stBagInfo.iPropNum++];
            prop.wResID = (ushort)item.Key;
            prop.wNum = (ushort)Math.Min(item.Value, ushort.MaxValue);
        }
        data.iResTypeNum = data.ResList.Length;
        data.ResList[1] = Gold;
        data.ResList[2] = Diamond;
        data.ResList[(int)YSResType.YS_RES_TYPE_CHLG_FORCE] = ChlgMoney;
        data.iArmerNum = Armers.Count;
        Armers.CopyTo(data.astArmerList);
        data.stArmShemeList = ArmerSchemes;
        data.stPvpBaseData = Pvp;
        data.stPvpStatisticData.stLastRecordDetail.stPvpKDRecord = PvpKD;
    }
}
