using protocol;
using tdrStruct;

/// <summary>
/// The armour the armour tutorial plays with: the player's own pieces and schemes, plus the first
/// piece of the table for each part the player has none of, so every step has something to put
/// on. Changes stay here (nothing goes to the server) and UnInit drops them.
/// </summary>
public class TutorialArmorDataSource : ArmorDataSource
{
    private static TutorialArmorDataSource mTutorialInstance;
    /// <summary>Instance ids of the lent pieces, below any the server gives.</summary>
    private int mNextLentID = -1;

    public static new TutorialArmorDataSource Instance
    {
        get
        {
            if (mTutorialInstance == null)
            {
                mTutorialInstance = new TutorialArmorDataSource(ArmorDataSource.Instance);
            }
            return mTutorialInstance;
        }
    }

    public static void UnInit()
    {
        mTutorialInstance = null;
    }

    private TutorialArmorDataSource(ArmorDataSource source)
    {
        schemeInfo.SchemeList.Clear();
        schemeInfo.SchemeList.Add(new ArmorEquipInfo());
        schemeInfo.SchemeNum = 1;
        schemeInfo.CurScheme = 1;
        foreach (ArmorInfo armor in source.GetAllOwned())
        {
            ownedArmors[armor.InstanceID] = armor.DeepCopy();
        }
        foreach (ArmorInfo armor in source.GetCurArmorScheme())
        {
            ArmorInfo copy;
            if (ownedArmors.TryGetValue(armor.InstanceID, out copy))
            {
                CurScheme().EquitList.Add(copy);
            }
        }
        LendMissingParts();
        MarkEquipment();
    }

    protected override void SendSchemeReq(ArmerSchemeOp op, int schemeID)
    {
    }

    private void LendMissingParts()
    {
        RecordTable<ResArmorSystem> table = FTableMgr.Instance.resArmorSysCfg;
        for (int part = 1; part <= PART_COUNT; ++part)
        {
            bool has = false;
            foreach (ArmorInfo armor in ownedArmors.Values)
            {
                if (armor.ArmorType == (ARMOR_SYSTEM_TYPE)part)
                {
                    has = true;
                    break;
                }
            }
            for (int i = 0; !has && table != null && i < table.Count; ++i)
            {
                ResArmorSystem res = table.GetRecord(i);
                if (res != null && res.nType == part)
                {
                    ArmorInfo lent = MakeArmor(res.iResID, mNextLentID--, 0);
                    ownedArmors[lent.InstanceID] = lent;
                    has = true;
                }
            }
        }
    }
}
