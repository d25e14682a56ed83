/*
 * Holds runtime data for armor items and equip schemes. ArmorInfo loads its display text and icons
 * from the armor table on demand and offers matching by resource ID with a time-limit rule.
 * ArmorEquipSchemeInfo groups several ArmorEquipInfo lists.
 */
using tdrStruct;
using System.Collections.Generic;

public class ArmorExInfo
{
    public string       Name;
    public string       Description;
    public int          ItemLevel;
    public string       SmallIconPath;
    public string       LargeIconPath;
}

public class ArmorInfo
{
    public int                                  InstanceID;
    public uint                                 ExpireTime;
    public bool                                 InEquipment;
    public int                                  ResId;
    public bool                                 IsUnlimitedTime;
    private ArmorExInfo                         _exInfo = null;
    public ARMOR_SYSTEM_TYPE                    ArmorType;
    public ARMOR_SYSTEM_ATTRTYPE                ArmorAttr;
    public List<ResShopCfg>                     ShopCfgList = new List<ResShopCfg>();

    public ArmorExInfo            ExInfo
    {
        get
        {
            // Built on first access from the table record for ResId and cached afterwards, so a
            // later change to ResId does not refresh it.
            if ( _exInfo == null )
            {
                _exInfo         = new ArmorExInfo();
                ResArmorSystem armorRes = FTableMgr.Instance.resArmorSysCfg.FindRecord( ResId );
                _exInfo.Name           = FTableMgr.BytesToString( ref armorRes.szName );
                _exInfo.Description    = FTableMgr.BytesToString( ref armorRes.szDescription );
                _exInfo.ItemLevel      = armorRes.iColor;
                _exInfo.SmallIconPath  = FTableMgr.BytesToString( ref armorRes.szSmallIconPath );
                _exInfo.LargeIconPath  = FTableMgr.BytesToString( ref armorRes.szLargeIconPath );
            }
            return _exInfo;
        }
    }

    //{{ 该装备设定是否可用 - 对应 maxCount 字段
    public bool             UserHave
    {
        // Zero InstanceID means the player does not own an instance.
        get { return 0 != InstanceID; }
    }
    //}}

    //{{ 出售中的装备
    public bool        OnSell
    {
        // True when at least one shop config is attached.
        get { return 0 != ShopCfgList.Count; }
    }
    //}}

    public bool IsSameResByRevId( int ResId, int RevId ) 
    { 
        // Parsed as (RevId == 0) == IsUnlimitedTime: a zero RevId matches only unlimited items,
        // and a non-zero one matches only limited items. Example: ResId equal and RevId 3 on an
        // unlimited item gives false.
        return ResId == this.ResId && RevId == 0 == IsUnlimitedTime; 
    }

    public bool IsSameResByExpireTime( int ResId, uint expireTime ) 
    { 
        // A zero expireTime matches unlimited items; a non-zero one matches limited items.
        return (ResId == this.ResId) && ( IsUnlimitedTime ? 0u == expireTime : 0u != expireTime ); 
    }

    public ArmorInfo DeepCopy()
    {
        // The copy shares the same ShopCfgList and cached ExInfo objects as the original, so
        // changes to the list show in both.
        return new ArmorInfo
        {
            InstanceID          = InstanceID,
            ExpireTime          = ExpireTime,
            InEquipment         = InEquipment,
            ResId               = ResId,
            IsUnlimitedTime     = IsUnlimitedTime,
            ShopCfgList         = ShopCfgList,
            _exInfo             = _exInfo,
            ArmorType           = ArmorType,
            ArmorAttr           = ArmorAttr,
        };
    }
}

public class ArmorEquipInfo
{
    public List<ArmorInfo>  EquitList       = new List<ArmorInfo>();
}

public class ArmorEquipSchemeInfo
{
    public int  SchemeNum;
    public int  CurScheme;
    public List<ArmorEquipInfo>     SchemeList = new List<ArmorEquipInfo>();
}
