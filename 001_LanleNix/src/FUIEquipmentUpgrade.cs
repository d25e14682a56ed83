/*
 * Runs the equipment strengthening panel. It shows the selected equipment's level, the stat and
 * battle-power change of the next level, and the materials plus gold or diamonds that level costs.
 * It also sends upgrade requests to the server. A click on an equipment toggle or slot sets
 * equipmentIndex, then UpdateInfo redraws the three panel parts from the current role's data and
 * the consume table, and SelectMaterialSlotIndex highlights a slot that redraw filled. The upgrade
 * and one-key buttons go through OnUIEquipmentUpgradeBtnClicked, which either explains why the
 * upgrade is blocked or sends the request. In one-key mode each successful response triggers the
 * next request, until a check fails, the server returns an error or the level reaches a multiple
 * of ten.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIEquipmentUpgrade : MonoBehaviour
{
    /// <summary>
    /// The numeric values are sent as-is in the request's iType field, and responses cast iType
    /// back to this enum.
    /// </summary>
    public enum RoleType
    {
        RoleType_Player = 1,
        RoleType_Lans = 2,
    }

    /// <summary>
    /// Number of material slot widgets under MatierialGrid, named MatierialSlot0 to MatierialSlot5;
    /// only five material colours exist, so UpdateBottomPart fills at most five of them.
    /// </summary>
    public const int MATERIAL_WIDGET_NUM = 6;

    [HideInInspector]
    public struct MaterialNode
    {
        /// <summary>
        /// Reset sets this to -1.
        /// </summary>
        public int materialSlotIndex;       // 从0开始
        public int materialResID;
        public int materialNum;
        /// <summary>
        /// Index of the colour in UpdateBottomPart's loop: 0 white through 4 orange.
        /// </summary>
        public int materialType;            // 白色-橙色材料

        /// <summary>
        /// Clears the node so that a resID of 0 marks the slot as empty; SelectMaterialSlotIndex
        /// relies on that to skip the popup.
        /// </summary>
        public void Reset()
        {
            materialSlotIndex = -1;
            materialResID = 0;
            materialNum = 0;
            materialType = 0;
        }
    }

    public GameObject MatierialGrid;

    public UILabel EquipNameLabel;
    public UILabel EquipCurLevel;
    public UILabel EquipNextLevel;
    public GameObject EquipNextLevelArrow;

    public UILabel BattlePowerLabel;
    public UILabel NextBattlePowerLabel;
    public GameObject NextBattlePowerArrow;

    public GameObject[] ActorinfoList;

    public GameObject materialPopup;
    public GameObject CenterObeject;
    public TweenPosition CenterTweenPos;
    /// <summary>
    /// Set to true by ReSetUIAnimation.
    /// </summary>
    public bool IsUIAimationReset = false;


    public GameObject materialItemPrefab;

    private int equipmentIndex = 0;
    /// <summary>
    /// True while a one-key upgrade chain is running; every path that ends the chain sets it back
    /// to false.
    /// </summary>
    private bool OnkeyUpgrade = false;
    /// <summary>
    /// True only for the first request of a one-key chain, so the first failure shows its reason
    /// and the first level-up plays its sound.
    /// </summary>
    private bool OnekeyUpgradeFirst = false;

    /// <summary>
    /// Index of the selected equipment, 0 to 4, used for upnodelist, equipmentNameList, the level
    /// arrays and the consume table.
    /// </summary>
    public int EquipmentIndex
    {
        get
        {
            return equipmentIndex;
        }
        set
        {
            equipmentIndex = value;
        }
    }

    public UIToggle[] upnodelist;

    public GameObject upgradeButton;

    public GameObject OnekeyUpgradeButton;

    public GameObject Imbg;

    /// <summary>
    /// Pop-message ids for the equipment names, indexed by equipmentIndex; updateMiddePart looks
    /// them up through GetPopMsgStr.
    /// </summary>
    private int[] equipmentNameList = new int[]
    {
        293,
        294,
        295,
        296,
        297,
    };

    public AudioClip levelupSound;
    public GameObject CloseButton;

    FFrontEndHUD mHud;

    /// <summary>
    /// Wires the click handlers once. The lookups assume every MatierialSlotN child exists, because
    /// FindChild(...).gameObject is read without a null check.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < upnodelist.Length; i++)
        {
            UIEventListener.Get(upnodelist[i].gameObject).onClick = this.OnToggleUpNode;
        }

        for (int i = 0; i < MATERIAL_WIDGET_NUM; ++i)
        {
            GameObject slot = MatierialGrid.gameObject.transform.FindChild("MatierialSlot" + i.ToString()).gameObject;
            UIEventListener.Get(slot).onClick = this.OnMaterialSlotClicked;
        }

        // Clicking the background only deactivates the panel; the network handler stays registered
        // until OnDestroy.
        UIEventListener.Get(Imbg).onClick = ClosePanel;

    }
    void ClosePanel(GameObject object1)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called from Start; OnDestroy removes the same handler.
    /// </summary>
    public void AttachNetEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSG_STRENGTHEN_EQUIPMENT_RSP, HandleRspEquipmentOp);
    }

    void OnDestroy()
    {
        // Also clears the HUD's reference to this panel, so the HUD does not keep a destroyed
        // component.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSG_STRENGTHEN_EQUIPMENT_RSP, HandleRspEquipmentOp);
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.equipmentUpgradeUI = null;
        }
    }

	public void OnUpgradeDisable()
	{
        gameObject.SetActive(false);
	}

    /// <summary>
    /// Network callback for the strengthen response. It applies the result through
    /// OnEquipmentLevelUpRep, then fires EQUIPMENT_STRENGTHEN_OVER asynchronously, so listeners run
    /// after the panel has already redrawn. Returns true for every message id.
    /// </summary>
    protected bool HandleRspEquipmentOp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        FDebug.Log("[FWeaponUtil]::HandleRspEquipmentOp msgID = " + msgID);

        protocol.MsgID rspNetMsgType = (protocol.MsgID)msgID;
        switch (rspNetMsgType)
        {
            case protocol.MsgID.MSG_STRENGTHEN_EQUIPMENT_RSP:
                {
                    OnEquipmentLevelUpRep(pkg.stStrengthenEquipmentRsp);
                    FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EQUIPMENT_STRENGTHEN_OVER, 0);
                    break;
                }
        }

        return true;
    }

    void Start()
    {
        AttachNetEvent();
        if (materialPopup != null)
        {
            materialPopup.gameObject.SetActive(true);
		}
    }

    void OnEnable()
    {
		// Clears any level-up labels and effects left from the last time the panel was shown.
		HideAllEffect();
    }

    /// <summary>
    /// Returns the owned count of a material, or 0 when storage has no entry for that id.
    /// </summary>
    private int GetFragmentCount(int materialResId)
    {
        FMaterialProp info = StorageModule.Instance.GetMaterialInfo(materialResId);
        if (info == null) return 0;
        return info.count;
    }



    /// <summary>
    /// Target of the upgrade request. OnEquipmentWidgetClicked replaces it with the shown role's
    /// id, and responses for any other target are rejected.
    /// </summary>
    private int playerGuid = 65551;

    private RoleType playerType = RoleType.RoleType_Player;

    public RoleType PlayerType
    {
        get
        {
            return playerType;
        }
        set
        {
            playerType = value;
        }
    }

    /// <summary>
    /// Applies a successful response to stored role data. equipmentType is 0-based: 0 helmet, 1
    /// jacket, 2 trousers, 3 shoes, 4 gloves; other values are ignored. Each call raises the stored
    /// level by one step, and newLevel is not read.
    /// </summary>
    public virtual void EquipmentUpgrade(int playerTarget, RoleType playerType, int equipmentType, int newLevel)
    {
        if (equipmentType < 0 || equipmentType >= 5)
        {
            return;
        }
        // Both lookups use the same id; only the one matching playerType must be non-null.
        FMainRoleProp mainRoleInfo = StorageModule.Instance.GetMainRoleInfo(playerTarget);
        FLansquenetProp lansRoleInfo = StorageModule.Instance.GetLansqueneInfo(playerTarget);
        if (playerType == RoleType.RoleType_Player && mainRoleInfo == null)
        {
            FDebug.Log("EquipmentUpgrade, role is null:" + playerTarget);
            return;
        }
         if (playerType != RoleType.RoleType_Player && lansRoleInfo == null)
        {
            FDebug.Log("EquipmentUpgrade, role is null:" + playerTarget);
            return;
        }

        // 上涨一次
        if (equipmentType == 0)
        {
            if (playerType == RoleType.RoleType_Player)
            {
                mainRoleInfo.teamMemberDetail.iHelmetLevel ++;
            }
            else
            {
                lansRoleInfo.lansquenetDetail.wHelmetLevel++;
            }
        }
        else if (equipmentType == 1)
        {
            if (playerType == RoleType.RoleType_Player)
            {
                mainRoleInfo.teamMemberDetail.iJacketLevel ++;
            }
            else
            {
                lansRoleInfo.lansquenetDetail.wJacketLevel ++;
            }
        }
        else if (equipmentType == 2)
        {
            if (playerType == RoleType.RoleType_Player)
            {
                mainRoleInfo.teamMemberDetail.iTrousersLevel ++;
            }
            else
            {
                lansRoleInfo.lansquenetDetail.wTrousersLevel ++;
            }
        }
        else if (equipmentType == 3)
        {
            if (playerType == RoleType.RoleType_Player)
            {
                mainRoleInfo.teamMemberDetail.iShoesLevel ++;
            }
            else
            {
                lansRoleInfo.lansquenetDetail.wShoesLevel ++;
            }
        }
        else if (equipmentType == 4)
        {
            if (playerType == RoleType.RoleType_Player)
            {
                mainRoleInfo.teamMemberDetail.iGlovesLevel ++;
            }
            else
            {
                lansRoleInfo.lansquenetDetail.wGlovesLevel ++;
            }
        }
    }



    /// <summary>
    /// Fires the material-destroy event synchronously so listeners act before the panel is hidden.
    /// </summary>
    void OnClickBackToLastMenu()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EQUIPMENT_MATERIAL_DESTROY, null);
        FUIPopMaterial material = materialPopup.transform.GetComponent<FUIPopMaterial>();

        OnUpgradeDisable();
  
    }

	/// <summary>
	/// Shows the reason the current equipment cannot be upgraded, based on IsEuqipCanUpLevel's
	/// result: 1, 2, 5 and 6 each show a tip message; 3 runs the gold check and 4 the diamond
	/// check, each with the amount from the current consume record. Any other non-zero result shows
	/// nothing.
	/// </summary>
	private void ShowEorror()
	{
		// Fetched before the checks because the gold and diamond branches need the required
		// amounts; those branches skip the check when no record is found.
		tdrStruct.ResEquipmentConsume consumeLevelData = FUIActorUtil.Instance.GetEquipConsume(equipmentIndex, -1, -1);
		if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 1)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50016), 2.0f);
			return;
		}
		else if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 2)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50032), 2.0f);
			return;
		}
		else if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 3)
		{
			if (null != consumeLevelData)
				FGlobalPlayerData.Instance.CheckIsGoldEnough(consumeLevelData.iNeedGold, true);

			return;
		}
		else if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 6)
		{
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(298), 2.0f);
			return;
		}
		else if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 5)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50028), 2.0f);
			return;
		}
		else if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 4)
		{
			if (null != consumeLevelData)
                FGlobalPlayerData.Instance.CheckIsDiamondEnough(consumeLevelData.iNeedDiamond, true,400003,null);

			return;
		}
	
	
	}

	/// <summary>
	/// 装备升级
	/// </summary>
	private void OnUIEquipmentUpgradeBtnClicked()
    {
        FDebug.Log("WeaponUI: OnUIWeaponUpgrade");

		// The access check runs first, so a disabled system shows its own tip even in the middle
		// of a one-key chain.
		if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PlayerEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400017), 2.0f);
			return;
		}

     
		// A failed check during one-key upgrade ends the chain: pending pop messages are cleared
		// and EQUIPMENT_KEY_IMPROVE_LEVEL_END fires. The reason is shown only if the very first
		// request failed, so a chain that has already made progress stops silently.
		if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) != 0 && OnkeyUpgrade)
		{
			OnkeyUpgrade = false;
			FPopMsgMgr.Instance.ClearAll();
			if (OnekeyUpgradeFirst)
			{
				ShowEorror();
			}
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EQUIPMENT_KEY_IMPROVE_LEVEL_END, null);
            
			return;
		}
		else if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) != 0)
		{
			
			ShowEorror();
			return;
		}

	

        OnEquipmentLevelUpReq(equipmentIndex);
    }

    /// <summary>
    /// Starts a one-key chain. The START event and the pop message come first, then the flags are
    /// set before the first attempt, because OnUIEquipmentUpgradeBtnClicked and the response
    /// handler read them.
    /// </summary>
    public void OneKeyUpgrade()
    {
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EQUIPMENT_KEY_IMPROVE_LEVEL_START, null);
        OnkeyUpgrade = true;
		FPopMsgMgr.Instance.Show(0, FTableMgr.Instance.GetPopMsgStr(299), null, false);
		OnekeyUpgradeFirst = true;
        OnUIEquipmentUpgradeBtnClicked();
    }


    /// <summary>
    /// Picks the material icon name from the panel's current equipmentIndex; any value outside 0 to
    /// 4 falls back to the first name.
    /// </summary>
    private string GetEquipNameByEquipIndex(int equipIndex)
    {
        switch(equipmentIndex)
        {
            case 0:
                return "iteml_icon_8011";
            case 1:
                return "iteml_icon_8021";
            case 2:
                return "iteml_icon_8031";
            case 3:
                return "iteml_icon_8051";
            case 4:
                return "iteml_icon_8041";
        }

        return "iteml_icon_8011";
    }


    /// <summary>
    /// Maps an EquipSlotN object to its index. An unknown name falls through to index 0, and slot
    /// selection restarts at material slot 0.
    /// </summary>
    void OnEquipmentWidgetSlotClicked(GameObject slot)
    {
        int nIndex = 0;
        if (slot.name == "EquipSlot0")
        {
            nIndex = 0;
        }
        else if (slot.name == "EquipSlot1")
        {
            nIndex = 1;
        }
        else if (slot.name == "EquipSlot2")
        {
            nIndex = 2;
        }
        else if (slot.name == "EquipSlot3")
        {
            nIndex = 3;
        }
        else if (slot.name == "EquipSlot4")
        {
            nIndex = 4;
        }

        OnEquipmentWidgetClicked(nIndex, 0);
    }

    /// <summary>
    /// Maps a MatierialSlotN object to its index. Unlike the equipment slots, an unknown name is
    /// logged and ignored.
    /// </summary>
    void OnMaterialSlotClicked(GameObject slot)
    {
        int nIndex = -1;
        if (slot.name == "MatierialSlot0")
        {
            nIndex = 0;
        }
        else if (slot.name == "MatierialSlot1")
        {
            nIndex = 1;
        }
        else if (slot.name == "MatierialSlot2")
        {
            nIndex = 2;
        }
        else if (slot.name == "MatierialSlot3")
        {
            nIndex = 3;
        }
        else if (slot.name == "MatierialSlot4")
        {
            nIndex = 4;
        }
        else if (slot.name == "MatierialSlot5")
        {
            nIndex = 5;
        }
        else
        {
            FDebug.Log("OnMaterialSlotClicked error:" + slot.name);
            return;
        }

        SelectMaterialSlotIndex(nIndex);
    }


    /// <summary>
    /// Material needs for the next level, packed into consecutive slots by UpdateBottomPart and
    /// read back by SelectMaterialSlotIndex.
    /// </summary>
    private MaterialNode[] materials = new MaterialNode[MATERIAL_WIDGET_NUM];

    private int targetUpgradeLvl;
    private float curBattleValue;
    /// <summary>
    /// Number of filled material slots from the last UpdateBottomPart; it stays unchanged when the
    /// next level is not in the table.
    /// </summary>
    private int maxValidSlotCnt;

    private int materialSlotIndex = 0;
    public int MaterialSlotIndex
    {
        get
        {
            return materialSlotIndex;
        }
    }



   

    /// <summary>
    /// Highlights one material slot and opens the material popup for it. An index at or past
    /// maxValidSlotCnt falls back to 0. For example, with two filled slots, index 4 becomes 0. With
    /// no filled slots, slot 0 is still reset, so its resID of 0 returns before the popup.
    /// </summary>
    public void SelectMaterialSlotIndex(int index)
    {      
        if (index >= maxValidSlotCnt)
        {
            index = 0;
        }

        materialSlotIndex = index;
        // Every slot's ToggleState is switched, so exactly the chosen one stays active even if it
        // is hidden.
        for (int i = 0; i < MATERIAL_WIDGET_NUM; ++i)
        {
            GameObject slot = MatierialGrid.gameObject.transform.FindChild("MatierialSlot" + i.ToString()).gameObject;
            if (slot == null)
            {
                continue;
            }
            GameObject widgetState = FUICommon.GetChild(slot, "ToggleState");
            if (widgetState == null)
            {
                continue;
            }

            if (i == index)
            {
                widgetState.SetActive(true);             
            }
            else
            {
                widgetState.SetActive(false);               
            }
        }

        int resID = 0;
        int materialNum = 0;
        int materialType = 0;

        resID = materials[index].materialResID;
        materialNum = materials[index].materialNum;
        materialType = materials[index].materialType;

        if (resID == 0)
        {
            return;
        }


        ShowMaterialPopPanel(resID);
    }




    protected void ShowMaterialPopPanel(int resID)
    {
        FUIPopMaterial material = materialPopup.transform.GetComponent<FUIPopMaterial>();
        if(material)
            material.ShowUIPopMaterail(resID);
    }


    /// <summary>
    /// Activates the ToggleState child of the chosen toggle only; an out-of-range index hides all
    /// of them.
    /// </summary>
    public void SelectUpNodeSelect(int index)
    {
        for (int i = 0; i < upnodelist.Length; ++i)
        {
            GameObject upnode = FUICommon.GetChild(upnodelist[i].gameObject, "ToggleState");
            if (upnode == null)
            {
                continue;
            }

            if (i == index)
            {
                upnode.SetActive(true);
            }
            else
            {
                upnode.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws the indicators, the level and stat column, then the material area, and lets the
    /// popup refresh. The bottom part must run before any SelectMaterialSlotIndex call, because it
    /// fills materials and maxValidSlotCnt.
    /// </summary>
    public void UpdateInfo()
    {
        UpdateUPPart();
        updateMiddePart();
        UpdateBottomPart();

        FUIPopMaterial material = materialPopup.transform.GetComponent<FUIPopMaterial>();
        if (material != null)
        {
            material.OnReActiveUIPopMaterail();
        }
    }

    /// <summary>
    /// Selects an equipment from outside or from an equipment slot. equipmentIndex and playerGuid
    /// are set before UpdateInfo, which reads them, and the material slot is chosen only after
    /// UpdateInfo has rebuilt the materials. Any one-key chain is cancelled.
    /// </summary>
    public void OnEquipmentWidgetClicked(int equipIndex, int slotIndex = 0)
    {
        equipmentIndex = equipIndex;
		HideAllEffect();
        upnodelist[equipIndex].value = true;
        GameObject upnode = FUICommon.GetChild(upnodelist[equipIndex].gameObject, "ToggleState");
        SelectUpNodeSelect(equipIndex);
        playerGuid = FUIActorUtil.Instance.NowShowGid;

        UpdateInfo();
        OnkeyUpgrade = false;
        SelectMaterialSlotIndex(slotIndex);
    }

    /// <summary>
    /// Finds which toggle was clicked; if none matches, the first equipment is selected. Then it
    /// redraws and selects the first material slot, in the same order as OnEquipmentWidgetClicked.
    /// </summary>
    public void OnToggleUpNode(GameObject object1)
    {
        int i = 0;
        for (int j = 0; j < upnodelist.Length; j++)
        {
            if (object1 == upnodelist[j].gameObject)
            {
                i = j;
            }
        }
        SelectUpNodeSelect(i);
        equipmentIndex = i;
        UpdateInfo();
        SelectMaterialSlotIndex(0);
    }
    /// <summary>
    /// Builds and sends the strengthen request. The equipment type goes over the wire 1-based:
    /// index 2 (trousers) is sent as 3, and the response handler subtracts 1 again.
    /// </summary>
    private void OnEquipmentLevelUpReq(int equipmentIndex)
    {
        protocol.CSStrengthenEquipmentReq req = new protocol.CSStrengthenEquipmentReq();
        req.iTarget = playerGuid;
        if (FUIActorUtil.Instance.IsMainRole())
        {
            req.iType = (int)RoleType.RoleType_Player;
        }
        else
        {
            req.iType = (int)RoleType.RoleType_Lans;
        }
        req.iEquipmentType = equipmentIndex + 1;
        FDebug.Log("OnEquipmentLevelUpReq, iTarget:" + req.iTarget + ", iEquipmentType:" + (req.iEquipmentType - 1));
        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSG_STRENGTHEN_EQUIPMENT_REQ, req, null);
    }
    /// <summary>
    /// Applies a strengthen response. A non-zero error code ends any one-key chain, shows the error
    /// and fires the END event with that code. A response for a different target or equipment only
    /// logs and returns.
    /// </summary>
    private void OnEquipmentLevelUpRep(protocol.CSStrengthenEquipmentRsp repData)
    {
        if (repData.iEno != 0)
        {
            if (OnkeyUpgrade)
            {
                OnkeyUpgrade = false;
                FPopMsgMgr.Instance.ClearAll();
            }
            FPopMsgMgr.Instance.Show(repData.iEno);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EQUIPMENT_KEY_IMPROVE_LEVEL_END, repData.iEno);
            return;
        }
        if (repData.iTarget != playerGuid)
        {
            FDebug.LogError("OnEquipmentLevelUpRep, iTargetLocal:" + playerGuid + ", net:" + repData.iTarget);
            return;
        }
        if (repData.iEquipmentType != equipmentIndex + 1)
        {
            FDebug.LogError("OnEquipmentLevelUpRep, iEquipmentTypeLocal:" + (equipmentIndex + 1) + ", net:" + repData.iEquipmentType);
            return;
        }

        FDebug.Log("OnEquipmentLevelUpRep, iTarget:" + repData.iTarget + ", iEquipmentType:" + (repData.iEquipmentType - 1) + ", iEquipmentLevel:" + repData.iEquipmentLevel);

        // Local data is updated before UpdateInfo, so the redraw and the level effect already show
        // the new level.
        EquipmentUpgrade(repData.iTarget, (RoleType)repData.iType, repData.iEquipmentType - 1, repData.iEquipmentLevel);
        UpdateInfo();
        ShowLevelEffect();


        // Continues a one-key chain. The chain stops when the new level is a multiple of ten; for
        // example, starting at 7, requests go to 8, 9 and 10 and then stop. When no role data is
        // found, lev stays 0 and the chain also stops.
        if (OnkeyUpgrade)
        {
            int lev = 0; 
            if (FUIActorUtil.Instance.IsMainRole())
            {
                int gid = StorageModule.Instance.GetMainRoleGID();
                FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);
                if (null != roleData)
                {
                    lev = roleData.equipmentLevel[equipmentIndex];
                }

            }
            else
            {
                FTempLansquenetData roleData = FUIActorUtil.Instance.GetNowLansquenetData();
                if (null != roleData)
                {
                    lev = roleData.equipmentLevel[equipmentIndex];
                }
            }
            if (lev % 10 == 0)
            {
                OnkeyUpgrade = false;
                FPopMsgMgr.Instance.ClearAll();
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EQUIPMENT_KEY_IMPROVE_LEVEL_END, null);
            }
            else
            {
                // Cleared before the next attempt, so later failures end the chain without a
                // message and later level-ups play no sound.
                OnekeyUpgradeFirst = false;
                OnUIEquipmentUpgradeBtnClicked();
            }
                
        }


    }

    /// <summary>
    /// Shows a toggle's BkIndicator when its equipment can be upgraded (0) or is only short of gold
    /// (3) or diamonds (4).
    /// </summary>
    public void UpdateUPPart()
    {
        for (int i = 0; i < upnodelist.Length; i++)
        {
            GameObject upnodeindicator = FUICommon.GetChild(upnodelist[i].gameObject, "BkIndicator");
            if (upnodeindicator == null)
            {
                continue;
            }
            int value = FUIActorUtil.Instance.IsEuqipCanUpLevel(i, -1, -1);


            if (value == 0 || value == 3 || value == 4)
            {
                upnodeindicator.SetActive(true);
            }
            else
            {
                upnodeindicator.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the name, level and stat columns for the current equipment. The next level, next
    /// battle power and next stat values are shown only when IsEuqipCanUpLevel returns 0.
    /// </summary>
    public void updateMiddePart()
    {
        EquipNameLabel.text = FTableMgr.Instance.GetPopMsgStr(equipmentNameList[equipmentIndex]);
        EquipCurLevel.text = GetNowEquipmentLevel().ToString();

        if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 0)
        {
            EquipNextLevel.gameObject.SetActive(true);
            EquipNextLevelArrow.SetActive(true);
            EquipNextLevel.text = (GetNowEquipmentLevel() + 1).ToString();
        }
        else
        {
            EquipNextLevel.gameObject.SetActive(false);
            EquipNextLevelArrow.SetActive(false);
        }

        // All stat rows are hidden first, so rows left over from an equipment with more stats
        // disappear.
        for (int i = 0; i < ActorinfoList.Length; i++)
        {
            ActorinfoList[i].SetActive(false);
        }

        FCharactorAttrCalculator attrBack;
        FCharactorAttrCalculator attrCalculator;

        if (FUIActorUtil.Instance.IsMainRole())
        {
            int gid = StorageModule.Instance.GetMainRoleGID();
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);
            if (roleData == null)
            {
                FDebug.LogError("Get MainRoleData in FUIEquipmentUpgrade in UpdataMiddePart");
                return;
            }
            attrBack = roleData.attrCalculator;
            // The level is raised in place and the attribute calculator rebuilt, so the role data
            // holds the next-level values; attrBack keeps the old calculator for the current-level
            // column. roleData is a fresh copy built by FindSingleRoleData, so the increment never
            // reaches the stored role.
            roleData.equipmentLevel[equipmentIndex]++;
            roleData.attrCalculator = new FPlayerAttrCalculator();
            roleData.ReCalcuAttr();
            attrCalculator = roleData.attrCalculator;
            
        }
        else
        {
            FTempLansquenetData roleData = FUIActorUtil.Instance.GetNowLansquenetData();
            attrBack = roleData.attrCalculator;
            roleData.equipmentLevel[equipmentIndex]++;
            roleData.attrCalculator = new FLansquenetAttrCalculator();
            roleData.attrCalculator.CalcuLansquenet(roleData);
            attrCalculator = roleData.attrCalculator;
            
        }

        // When no stat list exists, the labels above are already set but battle power and stat
        // rows stay as they were hidden or left.
        List<int> attrIndexList = FUIActorUtil.Instance.GetEquipUpChangeAttrList(equipmentIndex);
        if (attrIndexList == null)
        {
            return;
        }

        BattlePowerLabel.text = attrBack.BattlePower.ToString();


        if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 0)
        {
            NextBattlePowerArrow.SetActive(true);
            NextBattlePowerLabel.gameObject.SetActive(true);

            NextBattlePowerLabel.text = attrCalculator.BattlePower.ToString();
        }
        else
        {
            NextBattlePowerArrow.SetActive(false);
            NextBattlePowerLabel.gameObject.SetActive(false);
        }

        // Shows one row per changed stat, up to the number of rows in ActorinfoList; extra stats
        // are dropped.
        for (int tempi = 0; tempi < attrIndexList.Count; ++tempi)
        {
            if (tempi >= ActorinfoList.Length)
            {
                break;
            }
            int i = attrIndexList[tempi];
            ActorinfoList[tempi].SetActive(true);
            UILabel levelName = ActorinfoList[tempi].gameObject.transform.FindChild("LevelName").GetComponent<UILabel>();
            UILabel curLevel = ActorinfoList[tempi].gameObject.transform.FindChild("CurLevel").GetComponent<UILabel>();
            UILabel nextLevel = ActorinfoList[tempi].gameObject.transform.FindChild("NextLevel").GetComponent<UILabel>();
            UISprite arrow = ActorinfoList[tempi].gameObject.transform.FindChild("Arrow").GetComponent<UISprite>();

            // Each row needs child objects named LevelName, CurLevel, NextLevel and Arrow.
            levelName.text = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[i]);
            curLevel.text = FUIActorUtil.Instance.GetActorValueDescByindex(attrBack, i);
            if (FUIActorUtil.Instance.IsEuqipCanUpLevel(equipmentIndex, -1, -1) == 0)
            {
                nextLevel.gameObject.SetActive(true);
                arrow.gameObject.SetActive(true);
                nextLevel.text = FUIActorUtil.Instance.GetActorValueDescByindex(attrCalculator, i);
            }
            else
            {
                nextLevel.gameObject.SetActive(false);
                arrow.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Rebuilds the material slots and the cost line for moving from the current level to the next.
    /// When the table has no entry for the next level, the cost area and both upgrade buttons are
    /// hidden.
    /// </summary>
    public void UpdateBottomPart()
    {
        // 当前等级对应装备等级(代表等级)
        int nowEquipmentLevel = GetNowEquipmentLevel();

        // Nodes are cleared first so slots not filled this time read as empty.
        for (int i = 0; i < MATERIAL_WIDGET_NUM; i++)
        {
            materials[i].Reset();
        }

        // 升级材料表(理论等级)
        RecordTable<tdrStruct.ResEquipmentConsume> consumeTypeTable = FUIActorUtil.Instance.GetEquipConsumeTable(equipmentIndex);
        if (consumeTypeTable == null)
        {
            FDebug.LogError("UpdateMaterial error, equipmentIndex is invalid:" + equipmentIndex);
            return;
        }

        int RealLevel = nowEquipmentLevel + 1;
        for (int tempindex = 0; tempindex < MATERIAL_WIDGET_NUM; tempindex++)
        {
            GameObject theItem = MatierialGrid.gameObject.transform.FindChild("MatierialSlot" + tempindex.ToString()).gameObject;
            theItem.SetActive(false);
        }
        // The table is checked for the next level but the record is read at the current level, so
        // the record for level N holds the cost of going from N to N+1. For example, at level 5
        // key 6 must exist and record 5 is shown.
        if (consumeTypeTable.ContainsKey(RealLevel))
        {
            tdrStruct.ResEquipmentConsume localEquipConsume = consumeTypeTable.FindRecord(nowEquipmentLevel);
            int tempindex = 0;
            // Walks the five colours in order and packs those with a positive count into
            // consecutive slots. For example, white 0, green 3 and blue 1 give slot 0 green, slot
            // 1 blue and maxValidSlotCnt 2.
            for (int index = 0; index < 5; index++)
            {
                if (tempindex >= MATERIAL_WIDGET_NUM)
                {
                    continue;
                }
                int tempMaterialNum = 0;
                int tempMaterialResID = 0;
                if (index == 0) // 白色材料
                {
                    tempMaterialNum = localEquipConsume.iWhitePieceNum;
                    tempMaterialResID = localEquipConsume.iWhitePieceID;
                }
                else if (index == 1) // 绿色材料
                {
                    tempMaterialNum = localEquipConsume.iGreenPieceNum;
                    tempMaterialResID = localEquipConsume.iGreenPieceID;
                }
                else if (index == 2) // 蓝色材料
                {
                    tempMaterialNum = localEquipConsume.iBluePieceNum;
                    tempMaterialResID = localEquipConsume.iBluePieceID;
                }
                else if (index == 3) // 紫色材料
                {
                    tempMaterialNum = localEquipConsume.iPurplePieceNum;
                    tempMaterialResID = localEquipConsume.iPurplePieceID;
                }
                else if (index == 4) // 橙色材料
                {
                    tempMaterialNum = localEquipConsume.iOrangePieceNum;
                    tempMaterialResID = localEquipConsume.iOrangePieceID;
                }
                if (tempMaterialNum <= 0)
                {
                    continue;
                }
                
                materials[tempindex].materialResID = tempMaterialResID;
                materials[tempindex].materialNum = tempMaterialNum;
                materials[tempindex].materialType = index;

                GameObject theItem = MatierialGrid.gameObject.transform.FindChild("MatierialSlot" + tempindex.ToString()).gameObject;
                theItem.SetActive(true);

                UILabel itemNum = theItem.gameObject.transform.FindChild("ItemName").GetComponent<UILabel>();
                itemNum.gameObject.SetActive(true);
                UITexture itemIcon = theItem.gameObject.transform.FindChild("Icon").GetComponent<UITexture>();
                if (itemIcon)
                {
                    itemIcon.gameObject.SetActive(true);
                }
                UISprite bgIcon = theItem.gameObject.transform.FindChild("Color").GetComponent<UISprite>();
                bgIcon.gameObject.SetActive(true);
                UISprite sprite = theItem.gameObject.transform.FindChild("Sprite").GetComponent<UISprite>();
                sprite.gameObject.SetActive(true);

                if (itemIcon)
                {
                    FUICommon.SetItemIconByName(itemIcon, GetEquipNameByEquipIndex(equipmentIndex));
                }
                // Background sprites are numbered from 1, so white uses T_BG_pinzhi_01 and orange
                // T_BG_pinzhi_05.
                bgIcon.spriteName = "T_BG_pinzhi_0" + (index + 1);
                int fragmentCount = GetFragmentCount(tempMaterialResID);
                string desc = string.Empty;
                if (fragmentCount <= 999)
                {
                    desc = fragmentCount.ToString();
                }
                else
                {
                    desc = "999+";
                }
                // Label shows owned/needed, for example 2/5, in red when the player has fewer than
                // needed and green otherwise.
                itemNum.text = fragmentCount.ToString() + "/" + tempMaterialNum.ToString();
                if (tempMaterialNum > fragmentCount)
                {
                    itemNum.color = Color.red;
                }
                else
                {
					itemNum.color = Color.green;
                }
                tempindex++;
            }
            maxValidSlotCnt = tempindex;

            Transform levelConsume = this.gameObject.transform.FindChild("Center/levelConsumption");
            levelConsume.gameObject.SetActive(true);
            upgradeButton.SetActive(true);
            OnekeyUpgradeButton.SetActive(true);

            UILabel NeedGold = this.gameObject.transform.FindChild("Center/levelConsumption/GoldConsume").GetComponent<UILabel>();
            UISprite goldsprite = this.gameObject.transform.FindChild("Center/levelConsumption/Goldsprite").GetComponent<UISprite>();
            UISprite diamondsprite = this.gameObject.transform.FindChild("Center/levelConsumption/diamondsprite").GetComponent<UISprite>();

            goldsprite.gameObject.SetActive(false);
            diamondsprite.gameObject.SetActive(false);

            if (NeedGold)
            {
                localEquipConsume = consumeTypeTable.FindRecord(nowEquipmentLevel);

                if (localEquipConsume != null)
                {
                    // Only one currency is shown: gold when the record needs any gold, otherwise
                    // the diamond amount.
                    if (localEquipConsume.iNeedGold > 0)
                    {
                        NeedGold.text = localEquipConsume.iNeedGold.ToString();
                        goldsprite.gameObject.SetActive(true);
                    }
                    else
                    {
                        NeedGold.text = localEquipConsume.iNeedDiamond.ToString();
                        diamondsprite.gameObject.SetActive(true);
                    }
                }
                else
                {
                    FDebug.LogError("localEquipConsume is null");
                }
            }
            else
            {
                FDebug.LogError("Object is not find");
            }
        }
        else
        {
            Transform levelConsume = this.gameObject.transform.FindChild("Center/levelConsumption");
            levelConsume.gameObject.SetActive(false);

            upgradeButton.SetActive(false);
            OnekeyUpgradeButton.SetActive(false);
        }
    }


    /// <summary>
    /// Reads the current equipment's level from the shown role or mercenary. Returns 0 when the
    /// data is missing or the index is past the level array.
    /// </summary>
    private int GetNowEquipmentLevel()
    {
        int[] varlevel;
        if (FUIActorUtil.Instance.IsMainRole())
        {
            int gid = StorageModule.Instance.GetMainRoleGID();
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);
            if (roleData == null)
            {
                return 0;
            }

            varlevel = roleData.equipmentLevel;
        }
        else
        {
            FTempLansquenetData roleData = FUIActorUtil.Instance.GetNowLansquenetData();
            if (roleData == null)
            {
                return 0;
            }

            varlevel = roleData.equipmentLevel;
        }

        if (equipmentIndex >= varlevel.Length)
        {
            return 0;
        }
        return varlevel[equipmentIndex];
    }


    /// <summary>
    /// Rewinds the centre tween to its start and records that the animation was reset.
    /// </summary>
    public void ReSetUIAnimation()
    {
        IsUIAimationReset = true;
        CenterTweenPos.ResetToBeginning();

        FUIPopMaterial material = materialPopup.transform.GetComponent<FUIPopMaterial>();

    }

	/// <summary>
	/// Hides each toggle's effect and its Label01 to Label04 children, and the shared level-up
	/// effect. Runs in OnEnable and when an equipment is selected.
	/// </summary>
	private void HideAllEffect()
	{
		for (int i = 0; i < upnodelist.Length; i++)
		{
			GameObject effect = FUICommon.GetChild(upnodelist[i].gameObject, "effect");
			if (effect != null)
			{
				effect.SetActive(false);
			}
			for (int j = 1; j < 5; j++)
			{
				GameObject labelChild = FUICommon.GetChild(upnodelist[i].gameObject, "Label0" + j);
				if (labelChild != null)
				{
					labelChild.SetActive(false);
				}
			}
		}
		if (LevelUpEffect)
		{
			LevelUpEffect.SetActive(false);
		}
	}


    public GameObject LevelUpEffect;
    /// <summary>
    /// Plays the level-up feedback after a successful response. Each effect is turned off and on
    /// again so it restarts even if it is still active.
    /// </summary>
    private void ShowLevelEffect()
    {
        GameObject effect = FUICommon.GetChild(upnodelist[equipmentIndex].gameObject, "effect");
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
        // The sound plays for manual upgrades and the first step of a one-key chain; later steps
        // stay silent.
        if (OnkeyUpgrade && !OnekeyUpgradeFirst)
        {
 
        }
        else
        {
            NGUITools.PlaySound(levelupSound);
        }
        
        LevelUpEffect.SetActive(false);
        LevelUpEffect.SetActive(true);
        List<int> attrIndexList = FUIActorUtil.Instance.GetEquipUpChangeAttrList(equipmentIndex);
        if (attrIndexList == null)
        {
            return;
        }




        FCharactorAttrCalculator attrBack;
        FCharactorAttrCalculator attrCalculator;

        if (FUIActorUtil.Instance.IsMainRole())
        {
            int gid = StorageModule.Instance.GetMainRoleGID();
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(gid);
            if (roleData == null)
            {
                FDebug.LogError("Get MainRoleData in FUIEquipmentUpgrade in UpdataMiddePart");
                return;
            }
            attrBack = roleData.attrCalculator;
            // Reverse of the preview in updateMiddePart, on a fresh copy of the role data: the
            // new calculator holds the level before the upgrade while attrBack holds the upgraded
            // one.
            roleData.equipmentLevel[equipmentIndex]--;
            roleData.attrCalculator = new FPlayerAttrCalculator();
            roleData.ReCalcuAttr();
            attrCalculator = roleData.attrCalculator;


        }
        else
        {
            FTempLansquenetData roleData = FUIActorUtil.Instance.GetNowLansquenetData();
            attrBack = roleData.attrCalculator;
            // Lowers the level of a fresh copy of the mercenary data for the same comparison;
            // like the branch above, roleData must not be null here.
            roleData.equipmentLevel[equipmentIndex]--;
            roleData.attrCalculator = new FLansquenetAttrCalculator();
            roleData.attrCalculator.CalcuLansquenet(roleData);
            attrCalculator = roleData.attrCalculator;
        }

        // Floats up to four gain labels (Label00 to Label03), one per changed stat, restarting
        // their position and alpha tweens.
        for (int tempi = 0; tempi < attrIndexList.Count; ++tempi)
        {
            if (tempi >= 4)      // 最多四个属性
            {
                break;
            }
            int i = attrIndexList[tempi];

            GameObject LabelChild = FUICommon.GetChild(upnodelist[equipmentIndex].gameObject, "Label0" + tempi);
            if (LabelChild == null)
            {
                continue;
            }
            LabelChild.SetActive(true);
            TweenPosition tweenposition = LabelChild.GetComponent<TweenPosition>();
            if (tweenposition != null)
            {
                tweenposition.ResetToBeginning();
                tweenposition.enabled = true;
            }

            TweenAlpha[] tweenalphaList = LabelChild.GetComponents<TweenAlpha>();
            for (int j = 0; j < tweenalphaList.Length; j++)
            {
                tweenalphaList[j].ResetToBeginning();
                tweenalphaList[j].enabled = true;
            }


            // attrBack holds the upgraded values and attrCalculator the previous level, so the
            // difference is the gain. For example, 120 against 100 shows the stat name followed by
            // + and the formatted gain of 20.
            float localvalue1 = FUIActorUtil.Instance.GetActorBattleValueByIndex(attrBack, attrIndexList[tempi]);


            float localvalue2 = FUIActorUtil.Instance.GetActorBattleValueByIndex(attrCalculator, attrIndexList[tempi]);




            UILabel localLabel = LabelChild.GetComponent<UILabel>();
            if (localLabel)
            {
                localLabel.text = FTableMgr.Instance.GetPopMsgStr(FUIActorUtil.AttrDescList[i]) + "+" + FUIActorUtil.Instance.GetActorValueDescByvalue(localvalue1 - localvalue2, attrIndexList[tempi]);

            }
        }
    }
}
