/*
 * Fills a popup that shows one weapon in either "learn" or "decompose" mode.
 * OnShowPopWeaponDecompose stores the weapon detail and the two mode values and runs Awake for
 * one-time setup. It then calls UpdateWeaponDecomposeShow, which restarts the frame tweens, fills
 * the weapon summary, passes the detail and mode to rspRetItemShow, switches the tip blocks and
 * picks which buttons are visible. fluidResID is only read during that show pass, so SetFluidData
 * must be called before OnShowPopWeaponDecompose for its value to reach rspRetItemShow.
 * OnHideDecomposePanel leaves through FFEStateManager and hides the popup.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class UIPopWeaponDecompose2 : MonoBehaviour
{
    public UIButton btnTypeGEM;
    public UIButton btnTypeGold;

    public UILabel labelWeaponName;
    public UILabel labelWeaponLvl;

    public UITexture txuWeaponIcon;

    public UISprite spQualityColor;
    public UISprite spQualityColorEx;

    public UILabel labelWeaponPower;
    public UISprite[] listCurQuality;
    public UIButton btnDecompose;

    public UISprite spMainFrame;
    public UIPopRetItemShow rspRetItemShow;

    public Transform weaponDetail;
    public Transform mainFrame;

    public Transform transTipLearn;
    public Transform transTipLearn2;

    public Transform transTipDecompose;
    public Transform transTipDecompose2;

    public UILabel labelGemLearnValue;
    public UILabel labelDecomposeRetNum;
    public UITexture txuFrigileIcon;

    protected WeaponDetail_TssSdt targetDetail;
    /// <summary>
    /// Resource id handed to rspRetItemShow each time the popup is shown; it is set only through
    /// SetFluidData.
    /// </summary>
    protected int fluidResID;

    protected Vector3 HStartPos = new Vector3(0, 0);
    protected Vector3 HToPos = new Vector3(-190, 0);  
    protected Vector3 VStartPos = new Vector3(0, 606);
    protected Vector3 VToPos = new Vector3(0,-6);

    //needs
    protected WeaponDecomposeType decomposeType;
    /// <summary>
    /// Chosen mode values, stored by OnShowPopWeaponDecompose and read by every later step of the
    /// show pass.
    /// </summary>
    protected LocalRetItems.LearnType weaponLearnType;

    /// <summary>
    /// Guards Awake, which runs both by Unity and by an explicit call from
    /// OnShowPopWeaponDecompose.
    /// </summary>
    protected bool bAwaked = false;
    protected bool bFinished = false;

    protected TweenPosition mainFrameTweenPos;
    protected UITweener[] tweenList;

    private FFrontEndHUD mHud;

    /// <summary>
    /// Registers this popup on the HUD and collects the frame tweens. Unity does not run Awake on
    /// an object that has never been active, so OnShowPopWeaponDecompose calls it before
    /// activation. The bAwaked guard then stops the second, Unity-driven call from repeating the
    /// work.
    /// </summary>
    private void Awake()
    {
        if (bAwaked)
            return;

        mHud = FFrontEndHUD.Instance;
        if (mHud)
            mHud.weaponUIPopDecompose2 = this;

        bAwaked = true;

        Transform tranFrame = mainFrame;
        if (tranFrame != null)
        {
            // Passing true includes inactive children, so tweens under hidden parts of the frame
            // are also collected.
            tweenList = tranFrame.GetComponentsInChildren<UITweener>(true);
        }
    }

    void Start()
    {
    }

    public void OnShowPopWeaponDecompose(WeaponDetail_TssSdt detail, WeaponDecomposeType type = WeaponDecomposeType.DecomposeTypeLearn, LocalRetItems.LearnType learnType = LocalRetItems.LearnType.Learn_Type_GOLD)
    {
        if (detail == null)
            return;

        Awake();

        bFinished = false;
        gameObject.SetActive(true);
        decomposeType = type;
        weaponLearnType = learnType;
        targetDetail = detail;

        UpdateWeaponDecomposeShow();

        // Hides the HUD's left-top panel while this popup is open.
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
    }

    
    public void SetFluidData(int resid = 0)
    {
        fluidResID = resid;
    }

    void ResetFrameAnimTween()
    {
        UITweener tween = null;
        // A null entry returns from the method, so tweens after it keep their current state.
        for (int i = 0; i < tweenList.Length; ++i)
        {
            tween = tweenList[i];
            if (tween == null)
                return;
            tween.enabled = false;
            tween.ResetToBeginning();
        }
    }

    void PlayFrameAnimTween()
    {
        UITweener tween = null;
        // Every tween is rewound before it is enabled, so reopening the popup replays the
        // animation from its start. As in ResetFrameAnimTween, a null entry stops the loop early.
        for (int i = 0; i < tweenList.Length; ++i)
        {
            tween = tweenList[i];
            if (tween == null)
                return;
            tween.ResetToBeginning();
            tween.enabled = true;
        }
    }

    /// <summary>
    /// Order of the show pass: tweens, then the weapon summary, then the result panel (which uses
    /// fluidResID and the mode), then the tips, then the buttons. Nothing runs without a target
    /// detail.
    /// </summary>
    protected void UpdateWeaponDecomposeShow()
    {
        if (targetDetail == null)
            return;

        PlayFrameAnimTween();

        UpdateWeaponDetailShow();
        OnSetMainShowType(true);
        OnSetLabelTip(decomposeType);
        OnSetBtnShowType(true, decomposeType);
    }


    protected void UpdateWeaponDetailShow()
    {
        if (targetDetail == null)
            return;

        // Stops before any widget is touched when the weapon type has no table record, so the
        // widgets keep whatever the previous weapon set.
        ResWeaponType resWeapon = FTableMgr.Instance.weaponTypeTable.FindRecord(targetDetail.iResId);
        if (resWeapon == null)
            return;

        // The quality-parent value picks a single colour that is applied to both the level label
        // and the name label.
        int qualityParent = FWeaponUtil.Instance.GetGetWeaponQualityParent(targetDetail.bQuality);

        if (labelWeaponLvl)
        {
            labelWeaponLvl.text = "LV" + targetDetail.nLevel.ToString();
            labelWeaponLvl.color = StorageModule.Instance.GetColorVaule(qualityParent);
        }

        string weaponName = FTableMgr.BytesToString(ref resWeapon.szWeaponName);

        //处理皮肤 临时处理
        ResWeaponAvatarInfo resAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(targetDetail.iSkinAvatarId);
        // A skin avatar record, when one exists, supplies the display name in place of the base
        // weapon name.
        if (resAvatarInfo != null)
        {
            weaponName = FTableMgr.BytesToString(ref resAvatarInfo.szAvatarName);
        }
        else
        {
            weaponName = FTableMgr.BytesToString(ref resWeapon.szWeaponName);
        }
      

        if (labelWeaponName)
        {
            labelWeaponName.text = FWeaponUtil.Instance.GetWeaponQualityDesc(weaponName, targetDetail.bQuality);
            labelWeaponName.color = StorageModule.Instance.GetColorVaule(qualityParent);
        }

        if (txuWeaponIcon)
        {
            FLoadReq fileReq = FResourceMgr.CreateLoadReq(FWeaponUtil.Instance.GetWeapon2DIconPath2(targetDetail.iResId, targetDetail.iSkinAvatarId), ELoadResType.Default, null, null);
            // The texture is assigned only when the request holds an asset once Load returns;
            // otherwise the icon keeps its previous texture.
            FResourceMgr.Instance.Load(fileReq, false);
            if (fileReq != null && fileReq.asset != null)
            {
                txuWeaponIcon.mainTexture = (fileReq.asset as Texture);
            }
        }

        if (labelWeaponPower)
        {
            labelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower(targetDetail, true).ToString();
        }

        string strWeaponQualityIconName = string.Empty;
        string strWeaponQualityIconNameEx = string.Empty;
        string strQualityDesc = string.Empty;

        int iWeaponLevelDesc = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(targetDetail.bQuality, out strQualityDesc);
        // Sprite names are built from the quality level number. For example, level 3 gives
        // "T_Icon_pvppinzhi_03" and "T_Icon_pvppinzhi_03_1".
        strWeaponQualityIconName = "T_Icon_pvppinzhi_0" + iWeaponLevelDesc.ToString();
        strWeaponQualityIconNameEx = "T_Icon_pvppinzhi_0" + iWeaponLevelDesc.ToString() +"_1";

        if (spQualityColor)
        {
            spQualityColor.spriteName = strWeaponQualityIconName;
        }

        if (spQualityColorEx)
        {
            spQualityColorEx.spriteName = strWeaponQualityIconNameEx;
        }

        int iLevel = 0;
        int iFlag = 0;
        string spriteNameFlag = string.Empty;
        string spriteNameFlag2 = string.Empty;

        int iLevelLimit = 0;
        int iFlagLimit = 0;
        int iMaxFlagCount = 0;

        // Both the current quality and the quality limit are split into a level and a flag count;
        // these decide how the five flag slots are drawn.
        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(targetDetail.bQuality, out iLevel, out iFlag);
        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(targetDetail.bQualityLimit, out iLevelLimit, out iFlagLimit);


        // Only levels 0 and 1 have sprite pairs. For any other level both names stay empty, and
        // the visible slots get an empty sprite name.
        if (iLevel == 0)
        {
            spriteNameFlag = "T_Icon_Label_04";
            spriteNameFlag2 = "T_Icon_Label_05";
        }
        else if (iLevel == 1)
        {
            spriteNameFlag = "T_Icon_Label_06";
            spriteNameFlag2 = "T_Icon_Label_07";
        }

        // If the current level differs from the limit's level, all five slots are shown. Otherwise
        // only as many as the limit's flag count are shown.
        if (iLevel != iLevelLimit)
        {
            iMaxFlagCount = 5;
        }
        else
        {
            iMaxFlagCount = iFlagLimit;
        }


        UISprite curFlag = null;
        // Each slot is filled, drawn as empty, or hidden. Example: iFlag 2, same level, iFlagLimit
        // 4: slots 0-1 use the first sprite, slots 2-3 use the second, and slot 4 is hidden.
        for (int i = 0; i < 5; ++i)
        {
            if (listCurQuality == null)
                break;
            if (i >= listCurQuality.Length)
                break;

            curFlag = listCurQuality[i];
            if (curFlag == null)
                continue;

            if (i < iFlag)
            {
                curFlag.spriteName = spriteNameFlag;
                curFlag.gameObject.SetActive(true);
            }
            else if (i < iMaxFlagCount)
            {
                curFlag.spriteName = spriteNameFlag2;
                curFlag.gameObject.SetActive(true);
            }
            else
            {
                curFlag.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Builds "name" + "X" + count from the item table. For example, a count of 3 gives
    /// "&lt;name&gt;X3". It returns an empty string when the item or its table record is missing.
    /// </summary>
    protected string GetRetItemDesc(LocalRetItemInfo retItem)
    {
        if (retItem == null)
            return string.Empty;

        string retStr = string.Empty;
        ResItemInfo resInfo = FTableMgr.Instance.itemDescTable.FindRecord(retItem.iResID);
        
        if (resInfo == null)
            return string.Empty;

        retStr = FTableMgr.BytesToString(ref resInfo.szItemName);
        retStr = retStr + "X" + retItem.iItemCount.ToString();
        return retStr;
    }

    public void OnBtnTypeGoldClicked()
    {
    }

    public void OnBtnTypeGemClicked()
    {
    }

    public void OnBtnConfirmClicked()
    {
    }

    public void OnBtnGemLearnClicked()
    {
        if (targetDetail == null)
            return;

        int iResCost = FWeaponUtil.Instance.GetWeaponLearnGEMCost(targetDetail);
    }

    public void AttachEvent()
    {
    }

    public void DetachEvent()
    {
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Exits the current state when the previous state was the storage-select state; otherwise it
    /// rolls back to the storage state. The popup is deactivated in either case.
    /// </summary>
    public void OnHideDecomposePanel()
    {
        if(FFEStateManager.Instance.GetPrevState() == typeof(FFEStorageSelectState))
        {
            FFEStateManager.Instance.ExitState(null,null);
        }
        else
        {
            FFEStateManager.Instance.RollBack(typeof(FFEStorageState));
        }
        gameObject.SetActive(false);
    }

    protected void OnSetMainShowType(bool bDetail = true)
    {
        if (weaponDetail)
        {
            weaponDetail.gameObject.SetActive(bDetail);
        }

        // targetDetail is dereferenced here without a check; the only caller,
        // UpdateWeaponDecomposeShow, returns early when it is null.
        FFileLogger.Log("[UIPopWeaponDecompose2]::OnSetMainShowType GID = " + targetDetail.iId + " decomposeType= " + decomposeType + " weaponLearnType = " + weaponLearnType);

        if (rspRetItemShow)
        {
            // The fluid id must be set before OnShowRetItems, which receives the same detail and
            // mode as this popup.
            rspRetItemShow.SetFluidData(fluidResID);
            rspRetItemShow.OnShowRetItems(targetDetail, decomposeType, weaponLearnType);
        }
    }

    /// <summary>
    /// Learn mode shows the GEM and gold buttons and hides the decompose button; decompose mode
    /// does the reverse. Any other type value keeps the learn layout, and bRsp false hides all
    /// three buttons.
    /// </summary>
    protected void OnSetBtnShowType(bool bRsp = true, WeaponDecomposeType type = WeaponDecomposeType.DecomposeTypeLearn)
    {
        bool bShowType0 = true;
        if (type == WeaponDecomposeType.DecomposeTypeLearn)
        {
            bShowType0 = true;
        }
        else if (type == WeaponDecomposeType.DecomposeTypeDecompose)
        {
            bShowType0 = false;
        }

        if (btnDecompose)
        {
            btnDecompose.gameObject.SetActive((!bShowType0 && bRsp));
        }

        if (btnTypeGEM)
        {
            btnTypeGEM.gameObject.SetActive((bShowType0) && bRsp);
        }

        if (btnTypeGold)
        {
            btnTypeGold.gameObject.SetActive((bShowType0) && bRsp);
        }
    }

    protected void OnSetLabelTip(WeaponDecomposeType type)
    {
        if (type == WeaponDecomposeType.DecomposeTypeLearn)
        {
            //标题图
            if (spMainFrame)
            {
                spMainFrame.spriteName = "bt_cailiaotiqu";
            }

            if (transTipDecompose)
            {
                transTipDecompose.gameObject.SetActive(false);
            }

            if (transTipDecompose2)
            {
                transTipDecompose2.gameObject.SetActive(false);
            }

            if (transTipLearn)
            {
                transTipLearn.gameObject.SetActive(true);
            }

            if (transTipLearn2)
            {
                transTipLearn2.gameObject.SetActive(true);
            }

            if (labelGemLearnValue)
            {
                float fValue = 0;
                FWeaponUtil.Instance.GetWeaponGemLearn(targetDetail, out fValue);
                // Floors the fraction to a whole percent inside NGUI colour markup. For example,
                // 0.456 gives 45, shown as "[ffdc36]45%[-]".
                labelGemLearnValue.text = "[ffdc36]" + Mathf.FloorToInt(fValue * 100).ToString() + "%[-]";
            }
        }
        else
        {
            // Every mode other than learn takes this branch and shows the decompose title and
            // tips.
            if (spMainFrame)
            {
                spMainFrame.spriteName = "bt_wuqifenjie";
            }

            if (transTipDecompose)
            {
                transTipDecompose.gameObject.SetActive(true);
            }

            if (transTipDecompose2)
            {
                transTipDecompose2.gameObject.SetActive(true);
            }

            if (transTipLearn)
            {
                transTipLearn.gameObject.SetActive(false);
            }

            if (transTipLearn2)
            {
                transTipLearn2.gameObject.SetActive(false);
            }

            int iResCost = 0;
            FWeaponUtil.Instance.HandleWeaponDecompos(targetDetail, out iResCost, true);
   
            LocalRetItems decomposeItems = FWeaponUtil.Instance.GetLocalRetItemsInfo();
            // With no result list, the count label is cleared and the result icon is hidden, and
            // the method returns.
            if (decomposeItems == null || decomposeItems.retItems == null)
            {
                if (labelDecomposeRetNum)
                {
                    labelDecomposeRetNum.text = string.Empty;
                }

                if (txuFrigileIcon)
                {
                    txuFrigileIcon.gameObject.SetActive(false);
                }
                return;
            }
            
            // Only the first returned item is shown: its count as "X" plus the number, and its
            // small icon path from the item description.
            LocalRetItemInfo retItem = decomposeItems.retItems[0];
            string retItemCount = string.Empty;
            string retItemResString = string.Empty;
            if (retItem != null)
            {
                retItemCount = "X" + retItem.iItemCount.ToString();
                ResItemInfo resItem = StorageModule.Instance.GetLocalItemDescByResID(retItem.iResID);
                if (resItem != null)
                {
                    retItemResString = FTableMgr.BytesToString(ref resItem.szSmallIconPath);
                }
            }

            if (labelDecomposeRetNum)
            {
                labelDecomposeRetNum.text = retItemCount;
            }

            if (txuFrigileIcon)
            {
                // The icon is shown only when a path was found; a missing item or description
                // hides it.
                if (!string.IsNullOrEmpty(retItemResString))
                {
                    FUICommon.SetItemIconByPath(txuFrigileIcon, retItemResString);
                    txuFrigileIcon.gameObject.SetActive(true);
                }
                else
                {
                    txuFrigileIcon.gameObject.SetActive(false);                   
                }

            }
        }
    }
}
