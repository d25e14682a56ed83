/*
 * Opens the challenge store on a tab chosen through the entry parameter. On entry it requests the
 * IDIP configuration and, while IsDownChlgDailyShop is false, the daily shop info with argument 3.
 * Repeating popups are disabled while the store is shown and enabled again in OnExit. Purchase,
 * count-clear, coin and IDIP events are turned into refreshes on the store panel, and a failed
 * purchase shows the code carried in param1 as a tip.
 */
using UnityEngine;
using protocol;

public class FFEChlgShopState : FFEStateBase
{
    /// <summary>
    /// The tab the store opens on. It starts as None and keeps its last value when an entry comes
    /// with a null parameter.
    /// </summary>
    FightShop.EShowType curShopTab = FightShop.EShowType.None;
    
    public FFEChlgShopState()
    {
    }

    void Start()
    {
    }

    public override bool OnEnter()
    {
        // When paramEnter is not null it must be a boxed FightShop.EShowType; any other type makes
        // the unboxing cast throw InvalidCastException.
        if (paramEnter != null)
        {
            curShopTab = (FightShop.EShowType)paramEnter;
        }

        FFrontEndHUD.Instance.storeChlgPanel.Show(curShopTab);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);


        FBusinessMgr.Instance.HandleIDIPCfgReq();
        // The daily shop query is sent only while IsDownChlgDailyShop is false.
        if (!FBusinessMgr.Instance.IsDownChlgDailyShop)
        {
            FBusinessMgr.Instance.HandQueryDailyShopInfoReq(3);
        }

        //在界面显示出来的时候屏蔽对话框功能
        FGameRoot.Instance.popUIMgr.DisableReapting();

        return true;
    }

    public override void OnExit()
    {
        // This undoes DisableReapting from OnEnter, so it has to run on every exit, before the
        // null checks that follow.
        FGameRoot.Instance.popUIMgr.EnableReapting();
        if (FPopMsgMgr.Instance != null)
            FPopMsgMgr.Instance.Hide(POPMSG_TYPE.TIPS);
        if (FFrontEndHUD.Instance.leftTopPanel != null)
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        if (FFrontEndHUD.Instance.storeChlgPanel != null)
            FFrontEndHUD.Instance.storeChlgPanel.Hide();
    }

    /// <summary>
    /// These seven events must also be detached in DetachEvent.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_CHLG_NORMAL_BUY_ITEM_SUCCESSED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_CHLG_NORMAL_BUY_ITEM_FAILED);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_IDIP_DAILY_CHLG_COIN);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_REFRESH_CHLG_STORE_UI);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_CLEAR_COUNT_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_IDIP_DAILY_CHLG_BUY_SUCCESS);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FEVENT_IDIP_REQUEST_SUCCESSED);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_CHLG_NORMAL_BUY_ITEM_SUCCESSED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_CHLG_NORMAL_BUY_ITEM_FAILED);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_IDIP_DAILY_CHLG_COIN);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_REFRESH_CHLG_STORE_UI);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_CLEAR_COUNT_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_IDIP_DAILY_CHLG_BUY_SUCCESS);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_IDIP_REQUEST_SUCCESSED);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FEVENT_CHLG_NORMAL_BUY_ITEM_SUCCESSED:
                this.ShowBuyItemSuccessedTips();
                if (FFrontEndHUD.Instance.storeChlgPanel)
                    FFrontEndHUD.Instance.storeChlgPanel.RefreshNormalData();
                break;
            case FEventDefine.FEVENT_CHLG_NORMAL_BUY_ITEM_FAILED:
                // param1 is expected to be a boxed int error code; any other type makes the
                // unboxing cast throw.
                FPopMsgMgr.Instance.Show((int) param1, POPMSG_TYPE.TIPS, null, null);
                break;
            case FEventDefine.FEVENT_CLEAR_COUNT_SUCCESS:
                if (FFrontEndHUD.Instance.storeChlgPanel)
                {
                    FFrontEndHUD.Instance.storeChlgPanel.RefreshNormalData();
                    FFrontEndHUD.Instance.storeChlgPanel.RefreshDetail();
                }
                break;
            // A voucher purchase refreshes the daily data and closes the detail and confirm views.
            // A coin update in the next case only refreshes what the daily section shows.
            case FEventDefine.FEVENT_IDIP_DAILY_CHLG_BUY_SUCCESS://使用礼券刷新数据
                if(FFrontEndHUD.Instance.storeChlgPanel)
                {
                    FFrontEndHUD.Instance.storeChlgPanel.RefreshDailyData();
                    FFrontEndHUD.Instance.storeChlgPanel.HideDetail();
                    FFrontEndHUD.Instance.storeChlgPanel.HideEnsurePanel();
                }
                break;            
            case FEventDefine.FEVENT_IDIP_DAILY_CHLG_COIN: //使用代币刷新数据
                if (FFrontEndHUD.Instance.storeChlgPanel)
                {
                    FFrontEndHUD.Instance.storeChlgPanel.RefreshDailyShowData();
                }
                break;
            case FEventDefine.FEVENT_REFRESH_CHLG_STORE_UI:
                if (FFrontEndHUD.Instance.storeChlgPanel)
                {
                    FFrontEndHUD.Instance.storeChlgPanel.RefreshShowPVP();
                }
                break;
            case FEventDefine.FEVENT_IDIP_REQUEST_SUCCESSED:
                // Sends the same IDIP configuration request that OnEnter sends.
                FBusinessMgr.Instance.HandleIDIPCfgReq();
                break;
        }

        return false;
    }
    /// <summary>
    /// The text comes from the pop message table, looked up with the BUY_ITEM_SUCCESS code.
    /// </summary>
    private void ShowBuyItemSuccessedTips()
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr((int) ERROR_CODE.BUY_ITEM_SUCCESS),
            2.0f, 0.0f);
    }
}
