/*
 * Runs the vehicle upgrade screen. It previews the current and target level, HP and power, the
 * chosen exp cards, the gold cost and two exp bars. FVehicleManager holds the selection (expCards,
 * upTargetLevel, upTargetGetExp), and this panel reads it and redraws everything through
 * RefreshAttribute after each change. Events make the panel redraw after a level-up reply or a
 * cancelled card selection, and the reply can open the result popup. The buttons call into the
 * manager to auto-fill, remove or request the upgrade, or switch to the storage selection state.
 */
using tsf4g_tdr_csharp;
using UnityEngine;

public class FVehicleLevelUpPanel : MonoBehaviour, IEventListener
{
    public UILabel Name;
    public UILabel Level;
    public UILabel CurrentLevel;
    public UILabel UpLevel;
    public UILabel CurrentGainExp;
    public UILabel UpExp;
    public UILabel CurrentHP;
    public UILabel UpHP;
    public UILabel CurrentPower;
    public UILabel UpPower;
    public UILabel labelCurFirePower;
    public UILabel labelUpFirePower;

    public UISlider GetExpBar;
    public UISlider CurExpBar;

    /// <summary>
    /// Arrow sprites for the level, HP and power rows, at indexes 0, 1 and 2. RefreshAttribute
    /// expects at least three.
    /// </summary>
    public UISprite[] SpIndiactor;

    public UILabel CostGold;

    /// <summary>
    /// itemIcons, itemLabel and itemMinus are used as parallel arrays, so the other two must be at
    /// least as long as itemIcons.
    /// </summary>
    public UITexture[] itemIcons;
    public UILabel[] itemLabel;
    public GameObject[] itemMinus;


    public UIPlaySound LevelUpPlayer;

    /// <summary>
    /// Exp the selected cards would add. RefreshAttribute recomputes it and it feeds the gold cost
    /// and the preview bar.
    /// </summary>
    private int totalGainExp;

    private void Awake()
    {
        FFrontEndHUD.Instance.vehicleLevelUpPanel = this;
        AttachEvent();
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        DetachEvent();

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.vehicleLevelUpPanel = null;
        }
    }

    private void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(174), null);
        }

        // The manager's level-up info is updated before drawing, so the preview matches the
        // current selection each time the panel becomes active.
        FVehicleManager.Instance.UpdateVehicleLevelUpInfo();
        RefreshAttribute();
    }

    public void ShowVehiclePanel(bool resetLevelUpInfo = true)
    {
        gameObject.SetActive(true);

        // With the default true, the manager resets its level-up info. Passing false keeps the
        // current selection.
        if (resetLevelUpInfo)
        {
            FVehicleManager.Instance.OnResetLevelUpInfo();
        }

        RefreshAttribute();
    }

    /// <summary>
    /// 打开坐骑界面
    /// </summary>
    public void OnReActiveVehiclePanel()
    {
        gameObject.SetActive(true);
        FVehicleManager.Instance.UpdateVehicleLevelUpInfo();
        RefreshAttribute();
    }

    /// <summary>
    /// 挂起坐骑界面
    /// </summary>
    public void OnSupendVehiclePanel()
    {
        // The chosen cards are cached in the manager before hiding.
        FVehicleManager.Instance.CachUserChoiceExpCards();
        gameObject.SetActive(false);
    }

    #region 临时消息处理

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FE_VEHICLE_LEVEL_UP);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FE_SELECT_STORAGE_EXP_CARDS_CANCEL);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FE_VEHICLE_LEVEL_UP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FE_SELECT_STORAGE_EXP_CARDS_CANCEL);
    }

    #endregion

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FE_VEHICLE_LEVEL_UP:
                {
                    // Replies that arrive while the panel is hidden are ignored, so the card list
                    // is kept.
                    if (gameObject != null && gameObject.activeSelf)
                    {
                        FVehicleManager.Instance.expCards.Clear();
                        RefreshAttribute();
                        FTempVehicleData temp = FVehicleManager.Instance.GetVehicleData();

                        // The result popup opens only if the level after the reply is above the
                        // manager's cached level. An exp gain that does not level up only redraws.
                        if (temp != null && temp.Level > FVehicleManager.Instance.cacheTargetLevel)
                        {
                            FFrontEndHUD.Instance.vehicleLevelUpResult.Show();
                        }

                        //播放声音
                        if (LevelUpPlayer && FGlobalMiscData.IsPlaySound)
                        {
                            LevelUpPlayer.Play();
                        }
                    }
                }

                break;
            case FEventDefine.FE_SELECT_STORAGE_EXP_CARDS_CANCEL:
                // Redraws after the storage card selection is cancelled.
                RefreshAttribute();
                break;
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    protected void RefreshAttribute()
    {
        FTempVehicleData targetVehicleData = FVehicleManager.Instance.GetVehicleData();

        if (targetVehicleData == null)
            return;

        totalGainExp = 0;

        // Each slot below expCards.Count shows the card at that index. Slots beyond it are hidden
        // and blanked, so cards past itemIcons.Length are not shown.
        for (int i = 0; i < itemIcons.Length; i++)
        {
            if (i < FVehicleManager.Instance.expCards.Count)
            {
                FUICommon.SetItemIcon(FVehicleManager.Instance.expCards[i].resId, itemIcons[i], 0, null);
                itemIcons[i].gameObject.SetActive(true);
                itemLabel[i].text = FVehicleManager.Instance.expCards[i].count.ToString();
                itemMinus[i].SetActive(true);
                // The preview gain is the manager's total for the target level, not a sum over
                // slots. It stays 0 when no card is selected.
                totalGainExp = FVehicleManager.Instance.upTargetGetExp;
            }
            else
            {
                itemIcons[i].gameObject.SetActive(false);
                itemLabel[i].text = string.Empty;
                itemMinus[i].SetActive(false);
            }
        }

        int currentValue = 0;
        int upValue = 0;

        if(this.Name)
        {
            Name.text = targetVehicleData.Name;
        }

        if (this.Level)
        {
            Level.text = "Lv" + targetVehicleData.Level;
        }

        if (CurrentLevel)
        {
            CurrentLevel.text = "Lv" + targetVehicleData.Level;
        }

        currentValue = targetVehicleData.Level;
        int toLevel = FVehicleManager.Instance.upTargetLevel;
        upValue = toLevel;

        if (UpLevel)
        {
            // A target level at or below the current one hides both the target text and its arrow.
            // HP and power follow the same rule.
            if (upValue > currentValue)
            {
                UpLevel.text = "Lv" + upValue;
                SpIndiactor[0].gameObject.SetActive(true);
            }
            else
            {
                UpLevel.text = string.Empty;
                SpIndiactor[0].gameObject.SetActive(false);
            }
        }

        currentValue = targetVehicleData.HP;
        if (CurrentHP)
        {
            CurrentHP.text = currentValue.ToString();
        }

        upValue = targetVehicleData.GetHP(toLevel);

        if (UpHP)
        {
            if (upValue > currentValue)
            {
                UpHP.text = upValue.ToString();
                SpIndiactor[1].gameObject.SetActive(true);
            }
            else
            {
                UpHP.text = string.Empty;
                SpIndiactor[1].gameObject.SetActive(false);
            }
        }

        currentValue = targetVehicleData.GetPower(targetVehicleData.Level);
        if (CurrentPower)
        {
            CurrentPower.text = currentValue.ToString();
        }

        upValue = targetVehicleData.GetPower(toLevel);

        if (UpPower)
        {
            if (upValue > currentValue)
            {
                UpPower.text = upValue.ToString();
                SpIndiactor[2].gameObject.SetActive(true);
            }
            else
            {
                UpPower.text = string.Empty;
                SpIndiactor[2].gameObject.SetActive(false);
            }
        }

        if (CurrentGainExp)
        {
            CurrentGainExp.text = totalGainExp.ToString();
        }

        if (UpExp)
        {
            // Exp still needed for the next level, from cumulative totals. At 300 needed and Exp
            // 150, it shows 150.
            UpExp.text = (targetVehicleData.GetTotalExp(targetVehicleData.Level + 1) - targetVehicleData.Exp).ToString();
        }

        if (CostGold)
        {
            // Integer division: 95 exp costs 9 gold.
            CostGold.text = (totalGainExp / 10).ToString();
        }

        int curLevelTotalExp = targetVehicleData.GetTotalExp(targetVehicleData.Level + 1);
        int preLevelTotalExp = targetVehicleData.GetTotalExp(targetVehicleData.Level);

        int accruteExp = 0;
        float curValue = 0;

        if (GetExpBar)
        {
            // Both bars measure progress within the current level. Say GetTotalExp(Level) is 100,
            // GetTotalExp(Level+1) is 300, Exp is 150 and the gain is 100. The preview bar is (150
            // - 100 + 100) / 200 = 0.75, and the current bar is 50 / 200 = 0.25. Mathf.Min caps a
            // gain that passes the level at a full bar.
            accruteExp = targetVehicleData.Exp - preLevelTotalExp + totalGainExp;

            curValue = Mathf.Min(1, accruteExp / (float)(curLevelTotalExp - preLevelTotalExp));
            GetExpBar.value = curValue;
        }

        if (CurExpBar)
        {
            accruteExp = targetVehicleData.Exp - preLevelTotalExp;

            curValue = Mathf.Min(1, accruteExp / (float)(curLevelTotalExp - preLevelTotalExp));
            CurExpBar.value = curValue;
        }
    }

    public void OnClickAutoPutItem()
    {
        FTempVehicleData targetVehicleData = FVehicleManager.Instance.GetVehicleData();

        if (targetVehicleData == null)
            return;

        // Every action that changes the upgrade stops at MAX_LEVEL with the same tip.
        if (targetVehicleData.Level >= FGlobalMiscData.MAX_LEVEL)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(175), 2.0f);
            return;
        }

        int result = FVehicleManager.Instance.AutoPutExpItem();

        // 0 means cards were placed, and the panel redraws. 1 shows a tip. Any other value shows
        // another tip during fight preparation, or otherwise fires the material guide event.
        if (result != 0)
        {
            if (result == 1)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(176), 2.0f);
            }
            else
            {
                if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(177), 2.0f);
                }
                else
                {
                    FMaterialGuideInfo guideInfo = new FMaterialGuideInfo(tdrStruct.MATERIALGUIDE_TYPE.TYPE_VEHICLEMATERIALGUIDE,
                        0,//不需要系统ID
                        0);//不需要参数
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FE_OPEN_MATERIAL_GUIDE, guideInfo, null);
                }
            }

            return;
        }
        RefreshAttribute();
    }

    public void OnAddConsume()
    {
        FTempVehicleData targetVehicleData = FVehicleManager.Instance.GetVehicleData();

        if (targetVehicleData == null)
            return;

        if (targetVehicleData.Level >= FGlobalMiscData.MAX_LEVEL)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(175), 2.0f);
            return;
        }

        // The storage pane is configured before the state switch, so it opens in vehicle upgrade
        // mode.
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Vehicle_Upgrade);
        
        // This static flag is set before ReplaceState. ShowVehiclePanel takes a flag of the same
        // name that decides whether the manager's level-up info is reset.
        FFEVehicleLevelUpState.resetLevelUpInfo = false;
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));    
    }

    //名字根据ID=找名字
    public string GetItemName(int resId)
    {
        tdrStruct.ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(resId);

        if (item != null)
        {
            return FTableMgr.BytesToString(ref item.szItemName);
        }
        return string.Empty;
    }

    private int GetItemExp(int resId)
    {
        tdrStruct.ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (item != null)
        {
            // A record that is not an exp card is only logged, and its iExp is still returned. A
            // missing record gives 0.
            if (item.iType != (int)protocol.ITEM_TYPE.FROME_PART || item.iSubType != (int)ITEM_SUBTYPE.FROMCE_PART_EXP)
            {
                FDebug.Log("Item itemResId=" + resId + " is not an exp card");
            }

            return item.iExp;
        }

        return 0;
    }

    public void OnClickUpgrade()
    {
        FTempVehicleData targetVehicleData = FVehicleManager.Instance.GetVehicleData();

        if (targetVehicleData == null)
            return;

        if (targetVehicleData.Level >= FGlobalMiscData.MAX_LEVEL)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(175), 2.0f);
            return;
        }

        if (FVehicleManager.Instance.expCards.Count <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(178), 2.0f);            
            return;
        }

        // The cost uses the manager's total card exp divided by 10, matching the CostGold label's
        // integer division.
        int totalGold = FVehicleManager.Instance.GetAllItemExp() / 10;
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(totalGold, true))
        {
            return;
        }

        FVehicleManager.Instance.ReqAddExp();
    }

    public void OnClickMinus(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        string name = go.name;

        // The slot comes from the last character of the clicked object's name, minus 1, so
        // "Minus2" gives index 1. A name that does not end in a digit makes int.Parse throw.
        int index = int.Parse(name.Substring(name.Length - 1, 1)) - 1;

        if (index >= 0 && index < FVehicleManager.Instance.expCards.Count)
        {
            // The manager removes the card, recomputes the target, and then the panel redraws.
            FVehicleManager.Instance.UpdateExpCard(FVehicleManager.Instance.expCards[index].resId, false);
            FVehicleManager.Instance.UpdateVehicleLevelUpInfo();
            RefreshAttribute();
        }
    }

    public void OnBackToLastMenu()
    {
        FFEStateManager.Instance.ExitState(null, null);
    }
}
