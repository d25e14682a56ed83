/*
 * Shows a popup that describes where to obtain a material and offers buttons that jump to other
 * front-end states. Show looks up the guide record for the type and formats its description with
 * the item name, decorated by quality. It then binds each visible button to a goto type in
 * dicGoto. A button click hides the panel, checks system access, and either replaces the front-end
 * state or shows a tip when access is disabled. Closing slides the panel out, and TweenPosOver
 * hides it once isMoveOut is set. FMaterialGuideInfo holds a guide type, resource id and quality,
 * with the same zero defaults that Show takes.
 */
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

public class FMaterialGuideInfo
{
    public MATERIALGUIDE_TYPE type;
    public int resId;
    public int quality;

    /// <summary>
    /// 计载数据
    /// </summary>
    /// <param name="type">指南类型</param>
    /// <param name="resId">武器或装备的ID</param>
    /// <param name="qulaity">奖券品质</param>
    public FMaterialGuideInfo(MATERIALGUIDE_TYPE type, int resId = 0, int qulaity = 0)
    {
        this.type = type;
        this.resId = resId;
        this.quality = qulaity;
    }
}

public class FUIMaterialGuide : MonoBehaviour
{
    public FChatLabel desc;

    public GameObject btnClose;

    public GameObject btnRoot;

    public GameObject[] btns;
    public UILabel[] btnDesc;

    public TweenPosition twnPos;

    private bool isMoveOut = false;
    /// <summary>
    /// Maps each shown button to its goto type. Every Show call rebuilds it, so a click acts only
    /// on buttons from the latest call.
    /// </summary>
    private Dictionary<GameObject, int> dicGoto = new Dictionary<GameObject, int>();

    /// <summary>
    /// Guide type from the latest Show. The level goto reads it to decide whether to enter a
    /// specific level first.
    /// </summary>
    private MATERIALGUIDE_TYPE curType = MATERIALGUIDE_TYPE.MG_TYPE_MAX;
    /// <summary>
    /// Shelf index used to scroll the shop list after the weapon-shop goto. It is assigned only on
    /// the weapon-tech path of Show.
    /// </summary>
    private int  moveToIndex;

    void Awake()
    {
        FFrontEndHUD.Instance.UIMaterialGuide = this;

        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        // A click on the panel's own object closes it the same way the close button does.
        UIEventListener.Get(this.gameObject).onClick = OnBtnCloseClick;
        for (int i = 0; i < btns.Length; i++)
        {
            UIEventListener.Get(btns[i]).onClick = OnBtnsClick;
        }
        dicGoto.Clear();

        twnPos.enabled = false;
        twnPos.eventReceiver = this.gameObject;
        twnPos.callWhenFinished = "TweenPosOver";
    }

    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.UIMaterialGuide = null;
        }
    }

    public void Show(MATERIALGUIDE_TYPE type, int resId = 0, int quality = 0)
    {
        curType = type;

        // The guide type's integer value is the record key. Without a record, Show returns before
        // activating the panel or changing anything.
        ResMaterialGuide materialData = FTableMgr.Instance.materialGuigeCfg.FindRecord((int)type);
        if (null == materialData) return;

        gameObject.SetActive(true);

        SetDesc(FTableMgr.BytesToString(ref materialData.szDesc), resId, quality);

        dicGoto.Clear();
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].SetActive(false);
        }

        // Caps the buttons at whichever is smaller, the buttons present or the count in the
        // record. For example, 3 buttons and iGotoTypeCnt 5 show 3.
        int showBtnCount = Mathf.Min(btns.Length, materialData.iGotoTypeCnt);
        // Computed for every type, but used only when the type is weapon tech. A negative index
        // sends that type down the record's normal button list.
        int weaponTechIndex = FBusinessMgr.Instance.GetWeaponInShelfIndex(resId, FWeaponUtil.Instance.GetGetWeaponQualityParent(quality));
        if (type == MATERIALGUIDE_TYPE.MG_TYPE_WEAPONTECH && weaponTechIndex >= 0)
        {
            // Only the first button is used here. Its goto is fixed to the weapon shop, while its
            // label still comes from the record's first entry.
            dicGoto.Add(btns[0], (int)MATERIALGUIDE_GOTO_TYPE.MGGT_WEAPONSHOP);
            btnDesc[0].text = FTableMgr.BytesToString(ref materialData.astGotos[0].szDesc);
            btns[0].SetActive(true);
            moveToIndex = weaponTechIndex;
        }
        else
        {
            for (int i = 0; i < showBtnCount; i++)
            {
                dicGoto.Add(btns[i], materialData.astGotos[i].iType);
                btnDesc[i].text = FTableMgr.BytesToString(ref materialData.astGotos[i].szDesc);
                btns[i].SetActive(true);
            }
        }
        // Layout uses showBtnCount from the record. With one button or none, the button row moves
        // 160 units along x; otherwise it sits at the origin.
        if (showBtnCount <= 1)
        {
            btnRoot.transform.localPosition = new Vector3(160f, 0);
        }
        else
        {
            btnRoot.transform.localPosition = new Vector3(0, 0);
        }
        // Cleared so the finished slide-in does not hide the panel.
        isMoveOut = false;
        AnimMove(800, 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The first placeholder in baseStr receives the item name. If quality is positive, the name is
    /// wrapped in a color tag chosen by the quality's color index, then prefixed with flagCount
    /// copies of a {q1}, {q2} or {q3} token chosen by flagFrameIndex. For example, flagFrameIndex 1
    /// and flagCount 2 give {q2}{q2} before the colored name. With no item record for resId,
    /// baseStr is shown as is.
    /// </summary>
    private void SetDesc(string baseStr, int resId, int quality)
    {
        if (null == baseStr)
        {
            return;
        }
        string resName = string.Empty;
        int parentId = FWeaponUtil.Instance.GetGetWeaponQualityParent(quality);
        tdrStruct.ResItemInfo itemInfo  = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (null != itemInfo)
        {
            resName = FTableMgr.BytesToString(ref itemInfo.szItemName);
            if (quality > 0)
            {
                resName = SetQulaityColor(StorageModule.Instance.GetColorIndexByQuality(quality), resName);
                int flagFrameIndex; int flagCount;
                FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(parentId, out flagFrameIndex, out flagCount);
                for (int i = 0; i < flagCount; i++)
                {
                    if (0 == flagFrameIndex)
                    {
                        resName = "{q1}" + resName;
                    }
                    else if (1 == flagFrameIndex)
                    {
                        resName = "{q2}" + resName;
                    }
                    else
                    {
                        resName = "{q3}" + resName;
                    }
                }

            }

            desc.text = string.Format(baseStr, resName);
        }
        else
        {
            desc.text = baseStr;
        }
    }

    /// <summary>
    /// Wraps the text in NGUI color markup closed by [-]. Any color index outside the four listed
    /// cases gets the default tag.
    /// </summary>
    public string SetQulaityColor(int color,string value)
    {
        switch (color)
        {
            case (int)FQualityColorDefine.Sapp:
                return "[00ccff]" + value + "[-]";
            case (int)FQualityColorDefine.Purple:
                return "[cc00ff]" + value + "[-]";
            case (int)FQualityColorDefine.Green:
                return "[00ff33]" + value + "[-]";
            case (int)FQualityColorDefine.Gold:
                return "[ffcc00]" + value + "[-]";

            default:
                return "[aaaaaa]" + value + "[-]";
        }
    }

    private void OnBtnCloseClick(GameObject btn)
    {
        // Sets isMoveOut before sliding out, so TweenPosOver hides the panel when the tween ends.
        isMoveOut = true;
        AnimMove(0, 800);
    }

    private void OnBtnsClick(GameObject btn)
    {
        // The panel hides before any access check, so a blocked goto still closes it and only the
        // tip remains.
        Hide();
        if (dicGoto.ContainsKey(btn))
        {
            switch((MATERIALGUIDE_GOTO_TYPE)dicGoto[btn])
            {
                case MATERIALGUIDE_GOTO_TYPE.MGGT_LEVEL:
                    // For the challenge-coin guide, the level manager is sent to a fixed level
                    // before the level-select state opens.
                    if (curType == MATERIALGUIDE_TYPE.MG_TYPE_CHALLENGE_COIN)
                    {
                        FGameRoot.Instance.levelMgr.GoToLevel(2001, 2001001);
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFELevelSelectState));
                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_CHALLANGE:
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400027), 2f, 0, 0);
                        return;
                    }
                    // When CheckFuncLock or CheckFuncForbid is true for id 36, FFEChallengeState
                    // opens; otherwise FFEChallengeNewState opens.
                    if (FGlobalMiscData.Instance.CheckFuncLock(36) || FGlobalMiscData.Instance.CheckFuncForbid(36))
                    {
                        FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeState));
                    }
                    else
                    {
                        FFEStateManager.Instance.ReplaceState(typeof(FFEChallengeNewState));
                    }
                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_MATCHING:
                    // A guest login gets an OK popup and no state change. This check runs before
                    // the PVP access check.
                    if (FGlobalMiscData.Instance.IsGuestLogin)
                    {
                        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.GUEST_PVPMODE_TIPS), POPMSG_TYPE.OK);
                        return;
                    }
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2f, 0, 0);
                        return;
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFEPVPEntranceState));
                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_TICKETSHOP:
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.Lottery);
                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_WEAPONSHOP:
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }
                    // After switching to the shop's weapon tab, the first store list scrolls to
                    // moveToIndex, provided the store panel and that list both exist.
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropWeapon);

                    if (FFrontEndHUD.Instance._storeMainPanel && FFrontEndHUD.Instance._storeMainPanel.svStoreItems[0])
                    {
                        FFrontEndHUD.Instance._storeMainPanel.svStoreItems[0].MoveToIndex(moveToIndex);
                    }

                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_DEVELOPEQUIPMENT:
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropLansquent);
                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_CONSUMESTORE:
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropConsum);
                    break;
                case MATERIALGUIDE_GOTO_TYPE.MGGT_ITEMSTORE:
                    if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
                        return;
                    }
                    FFEStateManager.Instance.ReplaceState(typeof(FFEShopState), EShopTabType.PropBag);
                    break;
            }
        }
    }

    /// <summary>
    /// Only a closing slide hides the panel, so a finished slide-in leaves it open.
    /// </summary>
    private void TweenPosOver()
    {
        if (isMoveOut)
        {
            Hide();
        }
    }

    /// <summary>
    /// Sets just the y of the tween's start and end and restarts it from the beginning. Unlike the
    /// rename panel, it leaves isMoveOut alone, so callers set that flag themselves.
    /// </summary>
    private void AnimMove(float fY, float tY)
    {
        twnPos.from.y = fY;
        twnPos.to.y = tY;
        twnPos.ResetToBeginning();
        twnPos.enabled = true;
    }
}
