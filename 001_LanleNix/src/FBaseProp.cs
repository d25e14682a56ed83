/*
 * Represents storage items of several kinds behind one base type, whose type field decides how two
 * items are matched. Each subclass constructor runs the base constructor, which clears every field
 * and sets the type to the error value, and then sets its own storage type. A Set...Info call then
 * fills ids and count from a protocol record; a null record leaves the prop unchanged. Consume,
 * fragile, gift and material props take only resource id and count and keep gID at 0. Lansquenet,
 * main role, vehicle and weapon props take gID and resID from a detail record and hold that
 * record. DeepCopy works for consume, gift and weapon props only; the others throw
 * NotSupportedException.
 */
using protocol;
using tsf4g_tdr_csharp;

public abstract class FBaseProp : System.IEquatable<FBaseProp>
{

    public int gID;
    public int resID;
    public ENM_STORAGE_TYPE type;
    public int count;

    public FBaseProp()
    {
        // Clear runs before the derived constructor body, so the type the subclass sets afterwards
        // is not overwritten.
        Clear();
    }

    public void Clear()
    {
        this.gID = 0;
        this.resID = 0;
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_ERROR;
        this.count = 0;
    }

    /// <summary>
    /// The key is chosen by this object's type alone: a consume prop matches on resID and every
    /// other type on gID, so two consume props with resID 3 are equal whatever their gIDs. The
    /// other prop's type is not compared.
    /// </summary>
    public bool Equals(FBaseProp other)
    {
        if (this.type == ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME && this.resID == other.resID)
        {
            return true;
        }
        else if (this.type != ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME && this.gID == other.gID)
        {
            return true;
        }
        return false;
    }

    public abstract FBaseProp DeepCopy();
}

public class FConsumeProp : FBaseProp
{
    public FConsumeProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_CONSUME;
    }

    public void SetConsumeItemInfo(PropItem propItem)
    {
        if (propItem != null)
        {
            this.gID = 0;
            this.resID = propItem.wResID;
            this.count = propItem.wNum;
        }
    }


    public override FBaseProp DeepCopy()
    {
        // The copy comes fresh from the constructor, so its type is consume and its gID is 0, the
        // same as SetConsumeItemInfo leaves.
        return new FConsumeProp() { resID = this.resID, count = this.count };
    }
}

public class FFragileProp : FBaseProp
{
    public FFragileProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_FRAGILE;
    }

    public void SetFragileItemInfo(PropItem propItem)
    {
        if (propItem != null)
        {
            this.gID = 0;
            this.resID = propItem.wResID;
            this.count = propItem.wNum;
        }
    }

    public override FBaseProp DeepCopy()
    {
        throw new System.NotSupportedException();
    }
}

public class FGiftProp : FBaseProp
{
    public FGiftProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_GIFT;
    }

    public void SetConsumeItemInfo(PropItem propItem)
    {
        if (propItem != null)
        {
            this.gID = 0;
            this.resID = propItem.wResID;
            this.count = propItem.wNum;
        }
    }


    public override FBaseProp DeepCopy()
    {
        return new FConsumeProp() { resID = this.resID, count = this.count };
    }
}

public class FLansquenetProp : FBaseProp
{
    public LansquenetDetail lansquenetDetail;
    /// <summary>
    /// The level is held as a TssSdtInt and is read or written through RealLevel, which converts to
    /// and from int.
    /// </summary>
    private TssSdtInt realLevel;
    public int RealLevel
    {
        get
        {
            return (int)realLevel;
        }
        set
        {
            realLevel = (TssSdtInt)value;
        }
    }

    public FLansquenetProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_LANSQUENET;
    }

    public void SetLansquenetInfo(LansquenetDetail lansquenetDetail)
    {
        if (lansquenetDetail != null)
        {
            this.gID = lansquenetDetail.iId;
            this.resID = lansquenetDetail.iResId;
            // The detail record is kept by reference, and count is not set here, so it stays at 0
            // from Clear.
            this.lansquenetDetail = lansquenetDetail;
            // RealLevel starts from the record's level, but later writes to RealLevel do not
            // change lansquenetDetail.wLevel.
            this.realLevel = (TssSdtInt)lansquenetDetail.wLevel;
        }
    }

    public override FBaseProp DeepCopy()
    {
        throw new System.NotSupportedException();
    }
}

public class FMainRoleProp : FBaseProp
{
    public TeamMemberDetail teamMemberDetail;

    public FMainRoleProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_MAINROLE;
    }

    public void SetMainRoleInfo(TeamMemberDetail teamMemberDetail)
    {
        if (teamMemberDetail != null)
        {
            this.gID = teamMemberDetail.iId;
            this.resID = teamMemberDetail.iResId;
            this.teamMemberDetail = teamMemberDetail;
        }
    }

    public override FBaseProp DeepCopy()
    {
        throw new System.NotSupportedException();
    }
}

public class FMaterialProp : FBaseProp
{
    public FMaterialProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_MATERIAL;
    }


    public void SetMaterialItemInfo(PropItem propItem)
    {
        if (propItem != null)
        {
            this.gID = 0;
            this.resID = propItem.wResID;
            this.count = propItem.wNum;
        }
    }

    public override FBaseProp DeepCopy()
    {
        throw new System.NotSupportedException();
    }
}

public class FVehicleProp : FBaseProp
{
    public VehicleDetail detail;
    public FVehicleProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_VEHICLE;
    }

    public void SetVehicleInfo(VehicleDetail vehicleDetail)
    {
        if (vehicleDetail != null)
        {
            this.gID = vehicleDetail.iId;
            this.resID = vehicleDetail.iResId;
            this.detail = vehicleDetail;
        }
    }

    public override FBaseProp DeepCopy()
    {
        throw new System.NotSupportedException();
    }
}

public class FWeaponProp : FBaseProp
{
    public WeaponDetail_TssSdt weaponDetail;
    public FWeaponProp()
    {
        this.type = ENM_STORAGE_TYPE.STORAGE_TYPE_WEAPON;
    }

    public void SetWeaponInfo(WeaponDetail weaponDetail)
    {
        if (weaponDetail != null)
        {
            this.gID = weaponDetail.iId;
            this.resID = weaponDetail.iResId;
            // A weapon prop always counts as one item, unlike the item props, whose count comes
            // from wNum.
            this.count = 1;
            // The detail is stored in converted form, and DeepCopy converts it back and forth.
            this.weaponDetail = FWeaponUtil.DetailToTss(weaponDetail);
        }
    }

    public override FBaseProp DeepCopy()
    {
        // The copy gets its own weaponDetail, made through a round trip of the conversions.
        return new FWeaponProp() { gID = this.gID, resID = this.resID, count = this.count, weaponDetail = FWeaponUtil.DetailToTss(FWeaponUtil.TssToDetail(this.weaponDetail)) };
    }
}
