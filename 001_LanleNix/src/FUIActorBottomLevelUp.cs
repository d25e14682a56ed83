/*
 * Drives the bottom bar of the actor level-up panel from state shared through
 * FUIActorUtil.Instance. UpdateInfo redraws the cost label, the consume-item slots and the
 * level-up marker from that state. The click handlers send the level-up request, auto-fill exp
 * items or open storage selection. Each handler first returns early while an upgrade is already in
 * progress.
 */
using UnityEngine;
using System.Collections.Generic;

//=========================================
//for actor up
public class FUIActorBottomLevelUp : MonoBehaviour {

    public UILabel MoneyLabel;
    public FUIActorCosumeItem[] ItemList;
    public GameObject levelUpRed;

	// Use this for initialization
	void Start () {
	
	}


    public void UpdateInfo()
    {
        if (MoneyLabel)
        {
            // Shows the summed exp of the queued items divided by 10.
            MoneyLabel.text = (FUIActorUtil.Instance.GetNowAllItemExp() / 10).ToString();
        }
        List<ActorEatItem> list = FUIActorUtil.Instance.ToEatItemList;
        for (int i = 0; i < ItemList.Length; ++i )
        {
            // Slots past the end of the queued list are cleared; with 2 items and 4 slots, slots 2
            // and 3 are reset.
            if(list.Count <= i)
            {
                ItemList[i].Reset();
                continue;
            }
            ItemList[i].SetResId(list[i].resid, list[i].num);
        }
        // The marker follows IsLansquenetCanUp(0) on every refresh, and is skipped if no object is
        // assigned.
        if (FUIActorUtil.Instance.IsLansquenetCanUp(0))
        {
            if (levelUpRed != null)
            {
                levelUpRed.SetActive(true);
            }
        }
        else
        {
            if (levelUpRed != null)
            {
                levelUpRed.SetActive(false);
            }
        }
    }


    public void OnClickLevelUp()
    {
        if (FUIActorUtil.Instance.IsInLansquenetUping)
        {
            return;
        }
        // An empty queue shows a tip instead of sending a level-up request.
        if (FUIActorUtil.Instance.ToEatItemList.Count <= 0)
        {
            FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50036),2.0f);
            return;
        }
        FUIActorUtil.Instance.ReqLansquenentLevelUp();

    }

    public void OnClickAutoPut()
    {
        if (FUIActorUtil.Instance.IsInLansquenetUping)
        {
            return;
        }
        List<FBaseProp> list = StorageModule.Instance.GetPropItemByType(3, 6);
        // With no matching props, a tip appears while the fight prepare state exists; otherwise
        // the lansquenet material guide event is fired.
        if (list.Count <= 0)
        {
            if (FFEStateManager.Instance.CheckIsExist(typeof(FFEFightPrepareState)))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(-40003), 2f, 0f, 0f);
            }
            else
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.MaterialGuideShow, new FMaterialGuideInfo(tdrStruct.MATERIALGUIDE_TYPE.MATERIALGUIDE_LANSQUENET, 0, 0), null);
            }
            return;
        }
        // A false result from AutoPutExpItem shows tip 50014.
        if (!FUIActorUtil.Instance.AutoPutExpItem())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(50014),2f,0f,0f);
            return;
        }
    }

    public void GoToSelectItem()
    {
        if (FUIActorUtil.Instance.IsInLansquenetUping)
        {
            return;
        }
        // The select pane is configured before the state is replaced, so storage selection opens
        // in upgrade mode.
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Lanquenet_Upgrade,0,SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));

    }

    private void OnCheckIsBuyGold(bool isTrue)
    {
        // Only a true answer fires the close event.
        if (isTrue)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ActorCangetPanelClose, null, null);
        }
    }
}
