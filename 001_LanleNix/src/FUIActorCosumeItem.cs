/*
 * One consumable slot works in one of two modes: unit mode, set through SetLansquentGid, or item
 * mode, set through SetResId. Isqualitymode records the mode, and OnClickMinus uses it to remove
 * either the unit by gid or one item by resource id through FUIActorUtil.
 */
using UnityEngine;
using protocol;
using tdrStruct;


public class FUIActorCosumeItem : MonoBehaviour
{
    public int index;

    public int NowResid;
    public int Nownum;
    public int lansGid;

    public UITexture Itemicon;
    public UILabel ItemNum;
    public GameObject MinusObject;

    public bool Isqualitymode;
    // Use this for initialization
    void Start()
    {
    }

    public void SetLansquentGid(int gid)
    {
        FTempLansquenetData temp = FLansquenetManager.Instance.FindLansquenetData(gid);
        // An unknown gid returns early and leaves the slot showing its previous contents and mode.
        if (temp == null)
            return;

        NowResid = temp.resId;

        if (Itemicon)
        {
            FUICommon.SetItemIcon(NowResid, Itemicon);
            Itemicon.gameObject.SetActive(true);
        }

        MinusObject.SetActive(true);

        // Units carry no count, so the number text is cleared while the minus button stays
        // available.
        ItemNum.text = string.Empty;
        Isqualitymode = true;
        lansGid = gid;
    }

    //设置
    public void SetResId(int ResId, int num = 0)
    {
        NowResid = ResId;
        Nownum = num;
        if (Itemicon)
        {
            FUICommon.SetItemIcon(ResId, Itemicon);
            ResItemInfo p = StorageModule.Instance.GetLocalItemDescByResID(ResId);

            if (p != null)
            {
                Itemicon.gameObject.SetActive(true);
            }
        }
        // A zero or negative count clears the number and hides the minus button, so nothing can be
        // removed from the slot.
        if (num > 0)
        {
            ItemNum.text = num.ToString();

            MinusObject.SetActive(true);

            ItemNum.gameObject.SetActive(true);
        }
        else
        {
            ItemNum.text = string.Empty;
            MinusObject.SetActive(false);
        }
        Isqualitymode = false;
    }

    public void OnClickMinus()
    {
        if (Isqualitymode)
        {
            FUIActorUtil.Instance.AddLansquenetToList(lansGid, false);
        }
        else
        {
            FUIActorUtil.Instance.MinusItemToList(NowResid, 1);
        }
    }

    /// <summary>
    /// Loads the icon for id 0 and keeps it active, clears the count and hides the minus button.
    /// The mode and the stored ids stay as they were.
    /// </summary>
    public void Reset()
    {
        if (Itemicon)
        {
            FUICommon.SetItemIcon(0, Itemicon);
            Itemicon.gameObject.SetActive(true);
        }
        if (ItemNum)
        {
            ItemNum.text = string.Empty;
        }

        if (MinusObject)
        {
            MinusObject.SetActive(false);
        }
    }
}
