/*
 * Tracks which weapon and mercenary book entries are unlocked, using two maps from ID to an
 * unlocked flag. InitData resets both maps to the IDs to be shown, all locked. SetBookData and
 * MSG_HANDBOOK notifications then mark IDs unlocked, adding any ID that was not listed. Instance
 * stays null until InstanceInit runs, and the message handler is registered in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FBookMgr : MonoBehaviour
{
    private const int Min_WeaponBook_Id = 101000;
    private const int Max_WeaponBook_Id = 104999;

    /// <summary>
    /// Assigned only by InstanceInit, not in Awake or Start.
    /// </summary>
    private static FBookMgr mInstance;

    /// <summary>key=ID, value=是否开启</summary>
    public Dictionary<int, bool> weaponBookDicAll = new Dictionary<int, bool>();

    /// <summary>key=ID, value=是否开启</summary>
    public Dictionary<int, bool> lansBookDicAll = new Dictionary<int, bool>();

    public static FBookMgr Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Start()
    {
        AttachEvent();
    }

    #region 协议

    public virtual void AttachEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MSGID.MSG_HANDBOOK, HandleBookRsp);
    }
    public virtual void DetachEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MSGID.MSG_HANDBOOK, HandleBookRsp);
    }

    public bool HandleBookRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSHandbookNotify res = pkg.stHandbookNotify;
        if (res == null)
        {
            FFileLogger.Log("HandleBookRsp res is null");
            return false;
        }
        // A bType of 1 marks a weapon entry; any other value is treated as a mercenary.
        UpdateOwenBookId(res.iResId, res.bType == 1);
        return false;
    }

    #endregion

    public void InstanceInit()
    {
        mInstance = this;
    }

    /// <summary>
    /// Must run before SetBookData, because the Clear calls drop any unlocked flags already set.
    /// The else branches only meet IDs repeated within one array: WeaponId [5, 5] leaves a single
    /// key 5 set to false.
    /// </summary>
    public void InitData(HandbookNeedShow data)
    {
        //武器图鉴
        weaponBookDicAll.Clear();
        for (int i = 0; i < data.WeaponId.Length; i++)
        {
            if (!weaponBookDicAll.ContainsKey(data.WeaponId[i]))
            {
                weaponBookDicAll.Add(data.WeaponId[i], false);
            }
            else
            {
                weaponBookDicAll[data.WeaponId[i]] = false;
            }
        }

        //雇佣兵图鉴
        lansBookDicAll.Clear();
        for (int i = 0; i < data.LansquenetId.Length; i++)
        {
            if (!lansBookDicAll.ContainsKey(data.LansquenetId[i]))
            {
                lansBookDicAll.Add(data.LansquenetId[i], false);
            }
            else
            {
                lansBookDicAll[data.LansquenetId[i]] = false;
            }
        }
    }

    public void SetBookData(HandbookInfo bookInfo)
    {
        for (int i = 0; i < bookInfo.WeaponId.Length; i++)
        {
            UpdateOwenBookId(bookInfo.WeaponId[i], true);
        }

        for (int i = 0; i < bookInfo.LansquenetId.Length; i++)
        {
            UpdateOwenBookId(bookInfo.LansquenetId[i], false);
        }
    }

    /// <summary>
    /// Sets the flag to true, inserting the ID if it is new, so repeated unlocks are harmless.
    /// Nothing in this class sets a flag back to false except InitData's reset.
    /// </summary>
    private void UpdateOwenBookId(int newBookId, bool isWeapon)
    {
        if (isWeapon)
        {
            if (weaponBookDicAll.ContainsKey(newBookId))
            {
                weaponBookDicAll[newBookId] = true;
            }
            else
            {
                weaponBookDicAll.Add(newBookId, true);
            }
        }
        else
        {
            if (lansBookDicAll.ContainsKey(newBookId))
            {
                lansBookDicAll[newBookId] = true;
            }
            else
            {
                lansBookDicAll.Add(newBookId, true);
            }
        }
    }

    /// <summary>
    /// 武器是否已经加入图鉴
    /// </summary>
    public bool IsWeaponOwened(int weaponId)
    {
        // An ID missing from the map counts as not owned.
        return weaponBookDicAll.ContainsKey(weaponId) ? weaponBookDicAll[weaponId] : false;
    }

    /// <summary>
    /// 雇佣兵是否已经加入图鉴
    /// </summary>
    public bool IsLansOwened(int lansId)
    {
        return lansBookDicAll.ContainsKey(lansId) ? lansBookDicAll[lansId] : false;
    }
}
