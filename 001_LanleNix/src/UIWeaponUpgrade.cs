/*
 * Runs the weapon upgrade panel, which switches between a level stage and a quality stage for one
 * target weapon. Awake clones six consume slot buttons into a grid and hides the panel, and
 * ShowWeaponUp then stores the target, resets the tabs, enters the requested stage and shows the
 * panel. The consume list lives in FWeaponUtil. OnConsumeDataChanged is the single redraw path
 * that reads that list and refreshes the info cards, cost label, action buttons and slots. Upgrade
 * requests go out through FWeaponUtil, and their results come back through OnFireEvent, which
 * plays the level-up animation, opens popups and can move the stage from level to quality or hide
 * the buttons at the top level. While a level-up result is being shown, isInShowing blocks slot,
 * fast-add and level-up clicks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWeaponUpgrade : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Sets how many slot buttons Awake clones and bounds every slot loop. In the quality stage
    /// SetConsumeLayout shows fewer of them.
    /// </summary>
    private const int ConsumeSlotCount = 6;

    [HideInInspector]
    public UpgradeStage upgradeStage = UpgradeStage.STAGE_UPGRADE_NULL;
    public UIWeaponDetailCard detailCard;
    public UIWeaponUpLvlInfo upLevelInfoCard;
    public UIWeaponQualityInfo upQualityInfoCard;
    public UIButton btnUpLvl;
    public UIButton btnUpQuality;
    public UIButton btnFastAdd;
    public UIGrid gdConsume;
    public FUIButton fbtnConsumeSlot;
    public FUILabelIcon labelIconMonety;
    public UILabel labelTipAddItem;    
    public GameObject effectOb;
    public UIWeaponUpPropertyInfo upPropertyUpInfo;
    public UISprite[] listSpAddQualtiyTip;
    public UIToggle btnWeaponDetail;
    public UIToggle btnWeaponProp;
    protected UIPlaySound soundPlayer;
    protected WeaponDetail_TssSdt targetDetail;
    /// <summary>
    /// Filled in Awake in slot order. The clone for slot i also has its GameObject named i, and
    /// OnWeaponUpgradeSlotClicked parses that name back into an index.
    /// </summary>
    public List<FUIButton> listConsumeSlots;
    protected bool popShowed;
    protected Transform transConsumeTip;
    FFrontEndHUD mHud;
    /// <summary>
    /// Set when a level-up success arrives and cleared in DelayPopWeaponUpLevel or ShowWeaponUp.
    /// While it is set, slot, fast-add and level-up clicks return at once.
    /// </summary>
    bool isInShowing;
    /// <summary>
    /// True while the property tab from OnWeaponProp2BtnClicked is open. It keeps both info cards
    /// hidden in UpdateUpInfoShow and makes a level-up result skip the card animation.
    /// </summary>
    bool isPropertyShow;
    bool isAwaked = false;
    /// <summary>
    /// Without a HUD the setter changes nothing, not even the flag. Setting false also hides both
    /// HUD popups, while setting true only records the flag.
    /// </summary>
    public bool PopShowed
    {
        get { return popShowed; }
        set
        {
            if (!mHud)
            {
                return;
            }
            popShowed = value;
            if (!value)
            {
                if (mHud._weaponUIPopUpLevel)
                {
                    mHud._weaponUIPopUpLevel.gameObject.SetActive(false);                                        
                }
                if (mHud._weaponUIPopUpQuality)
                {
                    mHud._weaponUIPopUpQuality.gameObject.SetActive(false);
                }
            }
        }
    }

    void Awake()
    {
        // ShowWeaponUp can run Awake by hand when the object has never been active; the flag makes
        // Unity's later run return at once, so the slots are not cloned again.
        if (isAwaked)
        {
            return;
        }
        isAwaked = true;
        // Registers this panel on the HUD so other code can reach it. OnDestroy clears the
        // reference again.
        mHud = FFrontEndHUD.Instance;
        if (mHud)
        {
            mHud.weaponUIUpgradePanel = this;
        }

        listConsumeSlots = new List<FUIButton>();
        GameObject go = null;
        FUIButton fbtn = null;
        for (int i = 0; i < ConsumeSlotCount; i++)
        {
            if (gdConsume == null)
            {
                break;
            }
            // NGUITools.AddChild clones the slot template under the grid. Each clone is then
            // activated explicitly and named with its index.
            go = NGUITools.AddChild(gdConsume.gameObject, fbtnConsumeSlot.gameObject);
            if (go == null)
            {
                continue;
            }
            go.SetActive(true);
            go.name = i.ToString();
            fbtn = go.GetComponent<FUIButton>();
            if (fbtn == null)
            {
                continue;
            }
            fbtn.SlotID = i;
            // A slot has two callbacks. A click on the slot opens item selection, and the minus
            // callback receives the slot index and removes one item.
            UIEventListener.Get(go).onClick = OnWeaponUpgradeSlotClicked;
            fbtn.OnRegCallBack(OnWeaponUpgradeSlotMinusClicked);
            listConsumeSlots.Add(fbtn);
        }
        if (gdConsume)
        {
            // Lays the new clones out in the grid.
            gdConsume.Reposition();
        }
        if (effectOb)
        {
            effectOb.SetActive(false);
        }
        soundPlayer = gameObject.GetComponentInChildren<UIPlaySound>();
        // The path is relative to this panel and may find nothing. SetConsumeTip checks for null
        // before using it.
        transConsumeTip = this.transform.FindChild("BottomRight/ConsumeTip");

        // The panel starts hidden, and ShowWeaponUp is the call that activates it.
        gameObject.SetActive(false);
    }

    void Start()
    {
        // Because Awake hides the panel, Start first runs after the first ShowWeaponUp. The two
        // upgrade-result events are therefore registered from then until OnDestroy.
        AttachEvent();
    }

    void OnEnable()
    {
        // Every time the panel is enabled, the HUD's top-left return button is pointed at
        // OnUIReturnBtnClicked, with table message 181 as its text.
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(new FLeftTopPanel.ReturnCcall(this.OnUIReturnBtnClicked),
                FTableMgr.Instance.GetPopMsgStr(181), null);
        }
    }

    /// <summary>
    /// Show WeaponUI pre upgrade
    /// </summary>
    /// <param name="detail">weapon for upgarde</param>
    /// <param name="startType">which panel UI show on upgradeStage</param>
    public void ShowWeaponUp(WeaponDetail_TssSdt detail, UpgradeStage startType, bool resetWeaponUtil = true)
    {
        if (false == isAwaked)
        {
            this.Awake();
        }

        if (detail == null)
        {
            FDebug.LogError("[UIWeaponUpgrade]::ShowWeaponUpPre detail is null!");
            return;
        }

        // Closes any popups left over from the last result and clears isInShowing, so input works
        // again even if an earlier level-up display never finished.
        PopShowed = false;
        isInShowing = false;
        FDebug.Log("[UIWeaponUpgrade]::ShowWeaponUp");
        // When this is false, FWeaponUtil keeps its current target. The slot click handler sets
        // FFEWeaponUpState.resetWeaponUtil to false before switching to the storage picker.
        if (resetWeaponUtil)
        {
            FWeaponUtil.Instance.SetWeaponUpTarget(detail);
        }
        targetDetail = detail;
        if (detailCard)
        {
            detailCard.UpdateWeaponDetailShow(detail, false);
        }
        if (effectOb)
        {
            effectOb.SetActive(false);
        }
        // default weapon property
        if (btnWeaponDetail)
        {
            // optionCanBeNone is allowed for a moment so the NGUI toggle group accepts the forced
            // value. It is then turned off again, which makes the panel always reopen on the main
            // tab.
            btnWeaponDetail.optionCanBeNone = true;
            btnWeaponDetail.value = true;
            btnWeaponDetail.optionCanBeNone = false;
        }
        if (btnWeaponProp)
        {
            btnWeaponProp.optionCanBeNone = true;
            btnWeaponProp.value = false;
            btnWeaponProp.optionCanBeNone = false;
        }
        // Runs before the stage change so isPropertyShow is already false when
        // OnUpgradeStageChanged redraws. The card visibility it sets from the old stage is then
        // recomputed for the new stage.
        OnWeaponProp1BtnClicked();
        OnUpgradeStageChanged(startType);

        // Activating the panel last means OnEnable, and Start on the first show, run after the
        // target and stage are set.
        this.gameObject.SetActive(true);        
    }

    protected void OnUpgradeStageChanged(UpgradeStage stage)
    {
        if (targetDetail == null)
        {
            return;
        }
        // If the requested stage matches the current one, nothing is refreshed. After HideWeaponUp
        // the stage is NULL, so any real stage passes.
        if (upgradeStage == stage)
        {
            return;
        }
        upgradeStage = stage;
        bool isUpgarde = true;
        // In the quality stage the fast-add button is shown only when FWeaponUtil allows fast add
        // for this weapon. In every other stage it is always shown. Here isUpgarde controls only
        // that button.
        if (upgradeStage == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            bool bCanAutoAdd = FWeaponUtil.Instance.IsCanFastAdd(targetDetail);
            if (!bCanAutoAdd)
            {
                isUpgarde = false;
            }
            if (btnFastAdd)
            {
                btnFastAdd.gameObject.SetActive(isUpgarde);
            }
        }
        else
        {
            if (btnFastAdd)
            {
                btnFastAdd.gameObject.SetActive(true);
            }
        }
        // The tip is set first. OnConsumeDataChanged then redraws the cards and, through
        // SetConsumeLayout, the slots for the new stage.
        SetConsumeTip();
        OnConsumeDataChanged();
    }

    /// <summary>
    /// Called when DelayPopWeaponUpLevel gets phase 2, and hides all three action buttons. A later
    /// UpdateUpInfoShow turns btnUpLvl or btnUpQuality back on.
    /// </summary>
    protected void OnWeaponUpToMaxLevel()
    {
        if (btnFastAdd)
        {
            btnFastAdd.gameObject.SetActive(false);
        }
        if (btnUpLvl)
        {
            btnUpLvl.gameObject.SetActive(false);
        }
        if (btnUpQuality)
        {
            btnUpQuality.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// hide weapon ui pre upgarde.
    /// </summary>
    public void HideWeaponUp()
    {
        // The NULL stage lets the next ShowWeaponUp pass the same-stage check. It also makes a
        // pending OnWeaponLevelUpAnimateCallBack return without doing anything.
        upgradeStage = UpgradeStage.STAGE_UPGRADE_NULL;
        if (mHud && mHud.weaponUIPopUpLevel)
        {
            mHud.weaponUIPopUpLevel.gameObject.SetActive(false);
        }
        if (mHud && mHud.weaponUIPopUpQuality)
        {
            mHud.weaponUIPopUpQuality.gameObject.SetActive(false);
        }
        PlayWeaponUpEffectEx(false);        
        this.gameObject.SetActive(false);
    }

    protected void UpdateUpInfoShow(UpgradeStage type)
    {
        // Reads the shared consume info and returns without touching the UI if that info or the
        // target is missing.
        UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if (consumeInfo == null || targetDetail == null)
        {
            return;
        }
        if (labelIconMonety)
        {
            // The quality stage always shows a cost of "0". Otherwise the cost is wrapped in NGUI
            // color markup: red when it is more than the player's gold, white when it is not. For
            // example, iMoney 500 with Gold 300 gives "[ff0000]500[-]".
            if (consumeInfo.iMoney <= 0 || upgradeStage == UpgradeStage.STAGE_UPGRADE_QUALITY)
            {
                labelIconMonety.TextShow = "0";
            }
            else
            {
                if (consumeInfo.iMoney > FGlobalPlayerData.Instance.Gold)
                {
                    labelIconMonety.TextShow = "[ff0000]" + consumeInfo.iMoney.ToString() + "[-]";
                }
                else
                {
                    labelIconMonety.TextShow = "[ffffff]" + consumeInfo.iMoney.ToString() + "[-]";
                }
            }
        }
        bool isUpgarde = true;
        // The stage passed in picks the card, the cost caption and the button. NULL or any unknown
        // stage is only logged and leaves isUpgarde true, so the level card and level button show.
        if (type == UpgradeStage.STAGE_UPGRADE_LEV)
        {
            isUpgarde = true;
            if (labelIconMonety)
            {
                labelIconMonety.TextShowEx = FTableMgr.Instance.GetPopMsgStr(619);
            }
        }
        else if (type == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            isUpgarde = false;
            if (labelIconMonety)
            {
                labelIconMonety.TextShowEx = FTableMgr.Instance.GetPopMsgStr(620);
            }
        }
        else
        {
            FDebug.Log("[UIWeaponUpgrade]:: ShowWeaponUpPre wrong startType = " + type);
        }
        if (upLevelInfoCard)
        {
            // The level card is visible only in the level stage with the property tab closed. Its
            // data is refreshed in the level stage even while it is hidden.
            upLevelInfoCard.SetWeaponUpLevelInfoShow(isUpgarde && (!this.isPropertyShow));
            if (isUpgarde)
            {
                upLevelInfoCard.UpdateWeaponLvlUpShow(targetDetail);
            }
        }
        if (upQualityInfoCard)
        {
            upQualityInfoCard.gameObject.SetActive(!isUpgarde && (!this.isPropertyShow));
            if (!isUpgarde)
            {
                upQualityInfoCard.UpdateWeaponQualityUpShow(targetDetail);
            }
        }
        // The property panel is refreshed only when it is currently open.
        if (upPropertyUpInfo && upPropertyUpInfo.gameObject.activeSelf)
        {
            upPropertyUpInfo.UpdateWeaponPropUpShow(targetDetail, this.upgradeStage);
        }

        // After this, exactly one of the two upgrade buttons is active.
        if (btnUpLvl)
        {
            btnUpLvl.gameObject.SetActive(isUpgarde);
        }
        if (btnUpQuality)
        {
            btnUpQuality.gameObject.SetActive(!isUpgarde);
        }
    }

    protected void UpdateConsumeInfoShow()
    {
        UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if ((consumeInfo == null) || (targetDetail == null))
        {
            return;
        }
        // The layout runs first so slot visibility matches the stage before the slots are filled.
        SetConsumeLayout();
        int listCount = consumeInfo.itemToBeConsumeList.Count;        
        FUIButton fbtnTmp = null;        
        FBaseProp weaponBase = null;
        tdrStruct.ResWeaponType weaponResTmp = null;
        tdrStruct.ResItemInfo resItemtmp = null;
        int qualityLevel = 0;
        string indicatorName = string.Empty;
        // Slot i shows consume entry i. The second loop resets every slot past the list's count to
        // an empty plus slot.
        for (int i = 0; i < listCount; i++)                    
        {
            fbtnTmp = listConsumeSlots[i];
            if (fbtnTmp == null)
            {
                continue;
            }
            fbtnTmp.SetToggleState(false);
            weaponBase = consumeInfo.itemToBeConsumeList[i];
            if (weaponBase == null)
            {
                continue;
            }
            // Entries with a non-zero gID are resolved through FWeaponUtil's weapon lookups and
            // show an icon and quality background without a count. Entries with only a resID come
            // from the item table and show a count, a minus button and a color background.
            if (weaponBase.gID != 0)
            {
                weaponResTmp = FWeaponUtil.Instance.GetWeaponResInfo(weaponBase.gID);
                fbtnTmp.UITextFeildEx = String.Empty;
                fbtnTmp.SetBkNumShow(false);
                if (weaponResTmp == null)
                {
                    continue;
                }
                resItemtmp = FTableMgr.Instance.itemDescTable.FindRecord(weaponResTmp.iWeaponResId);
                if (resItemtmp != null)
                {
                    fbtnTmp.UIIconPath = FTableMgr.BytesToString(ref resItemtmp.szSmallIconPath);
                }
                WeaponDetail_TssSdt tmpWeaponDetail = FWeaponUtil.Instance.GetWeaponDetail(weaponBase.gID);
                if (tmpWeaponDetail != null)
                {
                    qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(tmpWeaponDetail.bQuality, out indicatorName);
                    if (fbtnTmp.spIndicatorExBk)
                    {
                        // The background sprite name is built from the quality level, so level 3
                        // gives "T_BG_pinzhi_03".
                        fbtnTmp.spIndicatorExBk.spriteName = "T_BG_pinzhi_0" + qualityLevel.ToString();
                        fbtnTmp.spIndicatorExBk.gameObject.SetActive(true);
                    }
                }
            }
            else if (weaponBase.resID != 0)
            {                
                resItemtmp = FTableMgr.Instance.itemDescTable.FindRecord(weaponBase.resID);
                if (resItemtmp == null)
                {
                    continue;
                }

                fbtnTmp.UITextFeildEx = weaponBase.count.ToString();
                fbtnTmp.UIIconPath = FTableMgr.BytesToString(ref resItemtmp.szSmallIconPath);
                if (fbtnTmp.btnMinus)
                {
                    fbtnTmp.btnMinus.gameObject.SetActive(true);
                }
                fbtnTmp.SetBkNumShow(true);
                if (fbtnTmp.spIndicatorExBk)
                {
                    fbtnTmp.spIndicatorExBk.spriteName = StorageModule.Instance.GetQualityBgImg(resItemtmp.iColor);
                    fbtnTmp.spIndicatorExBk.gameObject.SetActive(true);
                }                
            }
        }
        // Resets each unused slot: data becomes -1, the text is cleared, the plus icon comes from
        // FDefaultValues, and the minus button, quality background and count background are
        // hidden.
        for (int i = listCount; i < ConsumeSlotCount; i++)
        {
            fbtnTmp = listConsumeSlots[i];
            if (fbtnTmp == null)
            {
                continue;
            }
            fbtnTmp.data = -1;
            fbtnTmp.UITextFeild = String.Empty;
            fbtnTmp.UITextFeildEx = String.Empty;
            fbtnTmp.UIIconPath = FDefaultValues.Instance.GetString("T_Icon_PlusBule");            
            if (fbtnTmp.btnMinus)
            {
                fbtnTmp.btnMinus.gameObject.SetActive(false);
            }
            fbtnTmp.SetToggleState(false);
            if (fbtnTmp.spIndicatorExBk)
            {
                fbtnTmp.spIndicatorExBk.gameObject.SetActive(false);
            }
            fbtnTmp.SetBkNumShow(false);
        }
    }

    protected void SetConsumeTip()
    {
        // Does nothing without the label, the target or any tip sprites.
        if (labelTipAddItem == null || targetDetail == null || listSpAddQualtiyTip.Length == 0)
        {
            return;
        }
        if (upgradeStage == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            // The number of weapons needed and the flag type and count all come from FWeaponUtil,
            // based on the weapon's current quality.
            int needWeponCout = FWeaponUtil.Instance.GetWeaponUpQualityNeedWeapons(targetDetail.bQuality);
            int curQualityLev = FWeaponUtil.Instance.GetGetWeaponQualityParent(targetDetail.bQuality);
            int qualityType = 0;
            int qualityNum = 0;
            FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(curQualityLev, out qualityType, out qualityNum);
            UISprite tmpSprite = null;
            for (int i = 0; i < listSpAddQualtiyTip.Length; i++)
            {
                tmpSprite = listSpAddQualtiyTip[i];
                if (tmpSprite == null)
                {
                    continue;
                }
                // Sprites at or past qualityNum are hidden. The ones before it get a sprite chosen
                // by qualityType 0 or 1.
                if (i >= qualityNum)
                {
                    tmpSprite.gameObject.SetActive(false);
                    continue;
                }

                if (qualityType == 0)
                {
                    tmpSprite.spriteName = "T_Icon_Label_04";
                }
                else if (qualityType == 1)
                {
                    tmpSprite.spriteName = "T_Icon_Label_06";
                }
                else
                {
                    tmpSprite.gameObject.SetActive(false);
                }
                tmpSprite.gameObject.SetActive(true);
            }
            string weaponName = string.Empty;
            tdrStruct.ResWeaponType typeRes = FTableMgr.Instance.weaponTypeTable.FindRecord(targetDetail.iResId);
            if (typeRes != null)
            {
                weaponName = FTableMgr.BytesToString(ref typeRes.szWeaponName);
                tdrStruct.ResWeaponAvatarInfo avatarRes = FTableMgr.Instance.weaponAvatarCfg.FindRecord(targetDetail.iSkinAvatarId);
                if (avatarRes != null)
                {
                    this.name = FTableMgr.BytesToString(ref avatarRes.szAvatarName);
                }
                else
                {
                    this.name = FTableMgr.BytesToString(ref typeRes.szWeaponName);
                }
            }
            string qualityGap = string.Empty;
            // Adds six spaces per flag, so qualityNum 2 gives 12 spaces. The result is passed as
            // argument {1} of message 621, between the needed count and the weapon name.
            for (int i = 0; i < qualityNum; i++)
            {
                qualityGap = qualityGap + "      ";
            }
            labelTipAddItem.text = string.Format(FTableMgr.Instance.GetPopMsgStr(621), needWeponCout, qualityGap, weaponName);
            if (transConsumeTip)
            {
                transConsumeTip.gameObject.SetActive(true);
            }
        }
        else
        {
            UISprite tmpSprite = null;
            for (int i = 0; i < listSpAddQualtiyTip.Length; i++)
            {
                tmpSprite = listSpAddQualtiyTip[i];
                if (tmpSprite == null)
                {
                    continue;
                }
                tmpSprite.gameObject.SetActive(false);
            }
            labelTipAddItem.text = string.Empty;
            if (transConsumeTip)
            {
                transConsumeTip.gameObject.SetActive(false);
            }
        }
    }

    protected void SetConsumeLayout()
    {
        // The level stage shows all six slots, and the quality stage shows only as many as the
        // upgrade needs. For example, a need of 3 shows slots 0 to 2 and hides 3 to 5, and a need
        // above six still shows only six.
        int visibleCount = ConsumeSlotCount;
        if (upgradeStage == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            visibleCount = FWeaponUtil.Instance.GetWeaponUpQualityNeedWeapons(targetDetail.bQuality);
        }
        FUIButton fbtnTmp = null;        
        for (int i = 0; i < ConsumeSlotCount; i++)
        {
            if (gdConsume == null)
            {
                break;
            }
            fbtnTmp = listConsumeSlots[i];
            if (fbtnTmp == null)
            {
                continue;
            }
            if (i < visibleCount)
            {
                fbtnTmp.SetVisible(true);
            }
            else
            {
                fbtnTmp.SetVisible(false);
            }
        }
        if (gdConsume)
        {
            gdConsume.Reposition();
        }
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_WEAPON_RSP_LEVEL_SUCC);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_WEAPON_RSP_QUALITY_SUCC);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_WEAPON_RSP_LEVEL_SUCC);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_WEAPON_RSP_QUALITY_SUCC);
    }

    void OnDestroy()
    {
        // Stops listening for results and removes this panel from the HUD so it is no longer
        // reached after destruction.
        DetachEvent();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.weaponUIUpgradePanel = null;
        }
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        FDebug.Log("[UIWeaponUpgrade]::OnFireEvent key = " + key + "Stage = " + upgradeStage);
        switch (key)
        {
            case FEventDefine.EVENT_WEAPON_RSP_LEVEL_SUCC:
                OnWeaponRspUpgradeLevel();                  
                break;
            case FEventDefine.EVENT_WEAPON_RSP_QUALITY_SUCC:
                OnWeaponRspUpgradeQuality();
                break;
        }
        // Returns false for every key, handled or not.
        return false;
    }

    protected void OnWeaponRspUpgradeLevel()
    {
        FDebug.Log("[UIWeaponUpgrade]::OnWeaponRspUpgradeLevel");
        if (targetDetail == null)
        {
            return;
        }
        // Set before the redraw, so input stays blocked until DelayPopWeaponUpLevel finishes
        // showing the result.
        isInShowing = true;
        OnConsumeDataChanged();
        UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if (consumeInfo == null)
        {
            return;
        }
        // On the main tab, the level card animates iCanUpLevel and the 3D effect plays, and the
        // card's callback continues the flow. On the property tab the animation is skipped and the
        // popup opens at once.
        if (isPropertyShow == false)
        {
            if (upLevelInfoCard)
            {
                upLevelInfoCard.OnBeginAnimate(consumeInfo.iCanUpLevel, OnWeaponLevelUpAnimateCallBack);
            }
            PlayWeaponUpEffectEx(true);
        }
        else
        {
            DelayPopWeaponUpLevel();
        }
    }		

    protected void OnWeaponLevelUpAnimateCallBack(bool value)
    {
        FDebug.Log("===OnWeaponLevelUpAnimateCallBack value= " + value);
        // If the panel was hidden during the animation, the flow stops here and isInShowing stays
        // set until the next ShowWeaponUp.
        if (upgradeStage == UpgradeStage.STAGE_UPGRADE_NULL)
        {
            return;
        }
        // The popup opens one second later through Invoke by method name, while the 3D effect
        // stops and effectOb plays in the meantime.
        Invoke("DelayPopWeaponUpLevel", 1.0f);
        PlayWeaponUpEffectEx(false);
        if (effectOb)
        {
            effectOb.SetActive(true);
        }
    }

    protected void PlayWeaponUpEffectEx(bool bPlay)
    {
        if (mHud == null || mHud.weapon3DShow == null)
        {
            return;
        }
        mHud.weapon3DShow.ShowWeaponUpEffect(bPlay);
    }

    protected void DelayPopWeaponUpLevel()
    {
        // Continues only when the current front-end state is FFEWeaponUpState or there is no
        // state. Otherwise it returns and leaves isInShowing set.
        FFEStateBase state = FFEStateManager.Instance.GetCurrentState();
        if (state != null)
        {
            if (!(state is FFEWeaponUpState))
            {
                return;
            }
        }
        isInShowing = false;
        if (mHud)
        {
            mHud.weaponUIPopUpLevel.ShowPopWeaponUpLevel(targetDetail);
            if (soundPlayer && FGlobalMiscData.IsPlaySound)
            {
                soundPlayer.Play();
            }
        }
        // FWeaponUtil's phase decides what comes next: 1 switches to the quality stage, 2 hides
        // all action buttons, and any other value keeps the level stage.
        int inPhase = FWeaponUtil.Instance.IsCanUpLevelQuality(targetDetail.iId);
        if (inPhase == 1)
        {
            this.OnUpgradeStageChanged(UpgradeStage.STAGE_UPGRADE_QUALITY);
        }
        else if (inPhase == 2)
        {
            OnWeaponUpToMaxLevel();
        }
        if (effectOb)
        {
            effectOb.SetActive(false);
        }

        // Clears a pending delayed call, which matters when this ran directly from the
        // property-tab path instead of through Invoke.
        CancelInvoke("DelayPopWeaponUpLevel");
    }

    protected void OnWeaponRspUpgradeQuality()
    {
        FDebug.Log("[UIWeaponUpgrade]::OnWeaponRspUpgradeQuality");
        if (targetDetail == null)
        {
            return;
        }
        if (mHud)
        {
            // Shows the quality popup and moves back to the level stage. Coming from the quality
            // stage, that move runs a full redraw, and the detail card is redrawn with the new
            // quality.
            mHud.weaponUIPopUpQuality.ShowPopWeaponUpQuality(targetDetail);
        }
        this.OnUpgradeStageChanged(UpgradeStage.STAGE_UPGRADE_LEV);
        if (detailCard)
        {
            detailCard.UpdateWeaponDetailShow(targetDetail, false);
        }
    }

    /// <summary>
    /// The one redraw path: info cards, cost and buttons first, then the consume slots.
    /// </summary>
    protected void OnConsumeDataChanged()
    {
        FDebug.Log("[UIWeaponUpgrade]::OnConsumeDataChanged upgradeStage = " + upgradeStage);
        UpdateUpInfoShow(upgradeStage);
        UpdateConsumeInfoShow();
    }

    void OnWeaponUpgradeSlotClicked(GameObject slot)
    {
        if ((mHud == null) || (slot == null))
        {
            return;
        }
        if (isInShowing)
        {
            return;
        }
        // Recovers the slot index from the GameObject name set in Awake.
        int slotIndex = int.Parse(slot.name);
        if ((listConsumeSlots == null) || (slotIndex >= listConsumeSlots.Count))
        {
            return;
        }

        // The tutorial event fires before the stage check, so it also fires when the stage is NULL
        // and nothing else happens.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TEOP_Click_ManualAddProp, null);

        switch (upgradeStage)
        {
            case UpgradeStage.STAGE_UPGRADE_LEV:
                // Sets the picker to weapon-upgrade mode and tells the upgrade state not to reset
                // FWeaponUtil on return, then swaps to the picker state. If the player owns any
                // weapon-upgrade items, the picker then switches to its consume-item tab.
                mHud.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_Upgrade);
                FFEWeaponUpState.resetWeaponUtil = false;
                FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
                {
                    List<FBaseProp> lstConsume = StorageModule.Instance.GetPropItemByType((int)ITEM_INFO_TYPE.IIT_COMMON, (int)ITEM_INFO_COMMON_TYPE.IICT_COMMON_WEAPONUPITEM);
                    if (lstConsume != null && lstConsume.Count > 0)
                    {
                        if (null != FFrontEndHUD.Instance &&
                            null != FFrontEndHUD.Instance.uiStorageSelectPane &&
                            null != FFrontEndHUD.Instance.uiStorageSelectPane.SelectUpgradePanel &&
                             null != FFrontEndHUD.Instance.uiStorageSelectPane.SelectUpgradePanel.ConsumeType)
                        {
                            FFrontEndHUD.Instance.uiStorageSelectPane.SelectUpgradePanel.OnConsumeToggleClick();
                            FFrontEndHUD.Instance.uiStorageSelectPane.SelectUpgradePanel.ConsumeType.value = true;//consume Item
                        }
                        else
                        {
                            FFileLogger.LogError("UIWeaponUpgrade::OnWeaponUpgradeSlotClicked() open Consume Storage fail");
                        }
                    }
                }
                break;
            case UpgradeStage.STAGE_UPGRADE_QUALITY:
                // Opens the picker only when FWeaponUtil reports quality material available.
                // Otherwise it shows a tip during fight preparation, or else the material guide
                // for this weapon's type and quality.
                if (FWeaponUtil.Instance.OnHasUpQualityConsum())
                {
                    mHud.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Weapon_UpQuality);
                    FFEWeaponUpState.resetWeaponUtil = false;
                    FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
                }
                else
                {
                    //Material Guide
                    if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50001), 2.0f);
                    }
                    else if (FFrontEndHUD.Instance != null && targetDetail != null)
                    {
                        FFrontEndHUD.Instance.UIMaterialGuide.Show(tdrStruct.MATERIALGUIDE_TYPE.MAT_WEAPON_QUALTIY, targetDetail.iResId, targetDetail.bQuality);
                    }

                }
                break;
            default:
                return;
        }
    }

    void OnWeaponUpgradeSlotMinusClicked(int index)
    {
        FDebug.Log("OnWeaponUpgradeSlotMinusClicked index = " + index);
        UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if (consumeInfo == null)
        {
            return;
        }
        // Ignores indexes at or past the list's end, such as a minus press on an empty slot.
        if (index >= consumeInfo.itemToBeConsumeList.Count)
        {
            return;
        }
        FBaseProp fbp = consumeInfo.itemToBeConsumeList[index];
        if (fbp != null)
        {
            // Lowers the entry's count in place. The two FWeaponUtil calls then run in this order
            // before the panel redraws.
            fbp.count--;
        }
        FWeaponUtil.Instance.RevItemToBeConsumeList();
        FWeaponUtil.Instance.OnUpdateConsumInfo();

        this.OnConsumeDataChanged();
    }

    protected void OnUpgradeLvlBtnClicked()
    {
        if (isInShowing)
        {
            return;
        }
        // Level-up has no confirm dialog and sends the request straight away.
        OnUpgradeWeaponLvl(true);
    }

    protected void OnUpgradeWeaponLvl(bool bConfirm)
    {
        if (!bConfirm)
        {
            return;
        }
        FDebug.Log("[UIWeaponUpgrade]::OnUpgradeWeaponLvl");
        // The result comes back as EVENT_WEAPON_RSP_LEVEL_SUCC through OnFireEvent.
        FWeaponUtil.Instance.HandleReqWeaponOp(protocol.MsgID.MsgID_WEAPON_UPLEVEL, targetDetail.iId);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_Upgrade, null);
    }

    protected void OnUpgradeQualityBtnClicked()
    {
        // confirm
        string strConfirm = string.Empty;
        // A confirm dialog appears only when OnConsumeCanUpQuality is true, and otherwise the
        // request is sent directly. During the weapon-upgrade tutorial phase, the dialog uses the
        // longer overload with table button texts and also fires a tutorial event.
        if (FWeaponUtil.Instance.OnConsumeCanUpQuality())
        {
            strConfirm = FTableMgr.Instance.GetPopMsgStr(50037);
            if (!FGlobalMiscData.TutorialDisabled
                && FGlobalMiscData.TutorialStatus == TutorialStatus.PROCESSING
                && FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_WEAPONUPGRADE)
            {
                FPopMsgMgr.Instance.Show(strConfirm, POPMSG_TYPE.OK_NO, string.Empty, this.OnUpWeaponQuality, FTableMgr.Instance.GetPopMsgStr(100), FTableMgr.Instance.GetPopMsgStr(101), 0, true);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_UpBtn, null);
            }
            else
            {
                FPopMsgMgr.Instance.Show(strConfirm, POPMSG_TYPE.OK_NO, string.Empty, this.OnUpWeaponQuality);
            }
            return;
        }
        this.OnUpWeaponQuality(true);
    }

    protected void OnUpWeaponQuality(bool bConfirm)
    {
        if (!bConfirm)
        {
            // Cancelling only reports the cancel to the tutorial and sends no request.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_UpQualityCancel, null);
            return;
        }
        FDebug.Log("[UIWeaponUpgrade]::OnUpgradeQualityBtnClicked");
        // The result comes back as EVENT_WEAPON_RSP_QUALITY_SUCC through OnFireEvent.
        FWeaponUtil.Instance.HandleReqWeaponOp(protocol.MsgID.MsgID_WEAPON_UPQUALITY, targetDetail.iId);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_UpQuality, null);
    }

    public void OnActiveWeaponUp()
    {
        FDebug.Log("[UIWeaponUpgrade]::OnActiveWeaponUp");
        // Redraws from the current consume data and stops the level-up effect object.
        OnConsumeDataChanged();
        if (effectOb)
        {
            effectOb.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the property panel. The level card shows in the level stage and the quality card in
    /// the quality stage, and the NULL stage leaves isUpgarde true, so the level card shows.
    /// </summary>
    public void OnWeaponProp1BtnClicked()
    {
        isPropertyShow = false;
        if (upPropertyUpInfo)
        {
            upPropertyUpInfo.SetPropShow(false);
        }
        bool isUpgarde = true;
        if (upgradeStage == UpgradeStage.STAGE_UPGRADE_LEV)
        {
            isUpgarde = true;
        }
        else if (upgradeStage == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            isUpgarde = false;
        }
        if (upLevelInfoCard)
        {
            upLevelInfoCard.SetWeaponUpLevelInfoShow(isUpgarde);
        }
        if (upQualityInfoCard)
        {
            upQualityInfoCard.gameObject.SetActive(!isUpgarde);
        }
    }

    /// <summary>
    /// Opens the property panel with data for the current stage and hides both upgrade cards.
    /// </summary>
    public void OnWeaponProp2BtnClicked()
    {
        isPropertyShow = true;
        if (upPropertyUpInfo)
        {
            upPropertyUpInfo.SetPropShow(true);
            upPropertyUpInfo.UpdateWeaponPropUpShow(targetDetail, this.upgradeStage);
        }
        if (upLevelInfoCard)
        {
            upLevelInfoCard.SetWeaponUpLevelInfoShow(false);           
        }
        if (upQualityInfoCard)
        {
            upQualityInfoCard.gameObject.SetActive(false);
        }
    }

    void OnFastAddBtnClicked()
    {
        if (isInShowing)
        {
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_AutoAddProp, null);
        FDebug.Log("WeaponUI: OnFastAddBtnClicked");
        if (targetDetail == null)
        {
            return;
        }
        // FWeaponUtil fills the consume list for the current stage and the panel redraws.
        // consumeRes is then checked to explain a fill that did not work.
        FWeaponUtil.Instance.OnFastAddConsumeList(upgradeStage, targetDetail.iId);
        OnConsumeDataChanged();
        
        UpgradeConsumeInfo consumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
        if (consumeInfo == null)
        {
            return;
        }
        if (upgradeStage == UpgradeStage.STAGE_UPGRADE_QUALITY)
        {
            // In the quality stage, an empty result only shows a tip.
            if (consumeInfo.consumeRes == ConsumeRes.RES_WEAPON_EMPTY)
            {
                string popMsg = FTableMgr.Instance.GetPopMsgStr(50001); 
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, popMsg, 2.0f);
            }
        }
        else if (upgradeStage == UpgradeStage.STAGE_UPGRADE_LEV)
        {
            if (consumeInfo.consumeRes == ConsumeRes.RES_WEAPON_EMPTY)
            {
                // In the level stage, an empty result shows a tip during fight preparation and
                // otherwise fires the material guide event.
                if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50003), 2.0f);
                }
                else
                {
                    //Material Guide
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_SHOW_MATERIAL_GUIDE, new FMaterialGuideInfo(tdrStruct.MATERIALGUIDE_TYPE.MAT_STAGE, 0, 0), null);
                }
            }
            else if (consumeInfo.consumeRes == ConsumeRes.RES_WEAPON_NO_ENOUGH_MONEY)
            {
                // The amount checked is always above the player's current gold, so the check gets
                // an amount the player does not have.
                FGlobalPlayerData.Instance.CheckIsGoldEnough(FGlobalPlayerData.Instance.Gold + 10, true);
            }
        }
    }

    public void OnUIReturnBtnClicked()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TUTORIAL_WEAPON_UPGRADE_OP, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_ReturnBack, null);
        if (!mHud)
        {
            return;
        }
        // Closes the HUD popups and leaves the current front-end state. Without a HUD it returns
        // before exiting the state.
        PopShowed = false;
        FFEStateManager.Instance.ExitState();
    }
}
