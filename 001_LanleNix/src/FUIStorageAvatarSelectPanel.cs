/*
 * Drives the storage avatar panel: it shows the names of the equipped avatar and of the one picked
 * in a slot. From the picked ID it either opens the avatar screen or asks StorageModule to wear
 * it. targetAvatarID is the shared state: ShowAvatarPanel resets it to 0, OnClickAvatarSlot sets
 * it, and both button handlers refuse with a tip while it is 0. UpdateAvatarShowInfo writes both
 * name labels, so they must be assigned.
 */
using UnityEngine;
using tdrStruct;
using protocol;


//----------------------------------------------------
//界面控制类：仓库的角色界面
//----------------------------------------------------
public class FUIStorageAvatarSelectPanel : MonoBehaviour
{
    public UILabel labelCurEquipName;
    public UILabel labelSelEquipName;
    public UILabel labelSkinTips;

    //目标装备AvatarID
    protected int targetAvatarID = 0;
	
    void Start()
    {
        // Fills the static tip label once from the pop-message table.
        labelSkinTips.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.SKIN_TIPS);
    }

    //点击角色槽
    public void OnClickAvatarSlot(FUIStoragePlayerSlot slot)
    {
        // Each check returns before targetAvatarID is touched, so a failed click keeps the
        // previous pick. The labels are checked here because UpdateAvatarShowInfo writes them
        // without checks.
        if (null == slot)
        {
            return;
        }

        if (null == labelCurEquipName)
        {
            return;
        }
		
		if(null == labelSelEquipName)
        {
            return;
        }

        int avatarID = slot.GetAvatarID();

        SkinOne skinInfo = StorageModule.Instance.GetEquipAvatarInfo();
        if (null == skinInfo )
        {
            return;
        }

        targetAvatarID = avatarID;
        UpdateAvatarShowInfo(skinInfo.iAvatarID, avatarID);
    }

    //显示当前装备角色和选中角色
    protected void UpdateAvatarShowInfo(int curAvatarID, int selAvatarID)
    {
        //1. 当前装备的角色信息 
        //获取装备角色Record
        ResAvatarType curAvatarData = FTableMgr.Instance.resAvatarType.FindRecord(curAvatarID);
        // An ID with no table record blanks its label instead of leaving the old name.
        if (null != curAvatarData)
        {
            // The name is stored as a byte field in the record and converted to text by
            // FTableMgr.BytesToString.
            labelCurEquipName.text = FTableMgr.BytesToString(ref curAvatarData.stAvatorDesc.szName);
        }
        else
        {
            labelCurEquipName.text = string.Empty;
        }

        //2. 选中的角色信息
        //获取选中角色Record
        ResAvatarType selAvatarData = FTableMgr.Instance.resAvatarType.FindRecord(selAvatarID);
        if (null != selAvatarData)
        {
            labelSelEquipName.text = FTableMgr.BytesToString(ref selAvatarData.stAvatorDesc.szName);
        }
        else
        {
            labelSelEquipName.text = string.Empty;
        }

    }

    public void ShowAvatarPanel()
    {
        // The panel is activated before the equipped info is checked. With no equipped info it
        // opens showing the previous labels and keeps the previous targetAvatarID.
        this.gameObject.SetActive(true);
		
		SkinOne skinInfo = StorageModule.Instance.GetEquipAvatarInfo();
		if(null == skinInfo)
        {
            return;
        }

        targetAvatarID = 0;
        UpdateAvatarShowInfo(skinInfo.iAvatarID, 0);
        
    }

    //角色详情按钮上回调
    protected void OnBtnAvataDetailClicked()
    {
        FFileLogger.Log("[FUIStorageAvatarSelectPanel]::OnBtnAvataDetailClicked targetAvatarID = " + targetAvatarID);
        if (0 == targetAvatarID)
        {
            	string info = FTableMgr.Instance.GetPopMsgStr(50043);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, info, 2.0f);
				
            return;
        }

        // These static fields are filled first, since ReplaceState receives nothing but the state
        // type.
        FFECharacterAvatarState.targetAvatarID = targetAvatarID;
        FFECharacterAvatarState.enterType = FFECharacterAvatarState.EnterType.EnterType_Other;

        FFEStateManager.Instance.ReplaceState(typeof(FFECharacterAvatarState), null, null);
    }

    //角色装备按钮上回调
    protected void OnBtnAvatarEquipClicked()
    {
        if (0 == targetAvatarID)
        {
            	string info = FTableMgr.Instance.GetPopMsgStr(50043);
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, info, 2.0f);
				
            return;
        }

        FFileLogger.Log("[FUIStorageAvatarSelectPanel]::OnBtnAvataDetailClicked targetAvatarID = " + targetAvatarID);
        //判断角色是否装备
        SkinOne skinInfo = StorageModule.Instance.GetAvatarInfoByID(targetAvatarID);
        if (null == skinInfo)
        {
            return;
        }

        if ((int)SkinState.UseSkinState_Use == skinInfo.chState)
        {
            string info = FTableMgr.Instance.GetPopMsgStr(50044);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, info, 2.0f);
            
            return;
        }
        else if ((int)SkinState.UseSkinState_EquipDmg == skinInfo.chState)
        {
            string info = FTableMgr.Instance.GetPopMsgStr(50042);
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, info, 2.0f);
            FFECharacterAvatarState.targetAvatarID = skinInfo.iAvatarID;
            FFEStateManager.Instance.ReplaceState(typeof(FFECharacterAvatarState), null, null);
            return;
        }

        StorageModule.Instance.HandleAvatarReqOperation(targetAvatarID, SkinOpType.TYPE_WEAR);
	
    return;
    }

}
//----EOF-----
