/*
 * Opens the exchange store. It shows the left-top panel, hides the left-bottom panel and shows the
 * store on the item type passed as the entry parameter, or on ExChangeItemType_Null when none is
 * passed. Entry returns false only when the HUD is missing, and exit hides the store if it still
 * exists.
 */
using UnityEngine;

//兑换商店页面
public class FFEExchangeState : FFEStateBase
{
    private FFrontEndHUD mHud;

    public FFEExchangeState()
    {
    }

    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud == null)
            return false;

        if (mHud.leftTopPanel != null)
            mHud.leftTopPanel.SetActiveState(true);
        if (mHud.leftBottomPanel != null)
            mHud.leftBottomPanel.SetActiveState(false);

        if (mHud.exchangeStorePanel)
        {
            if (paramEnter != null)
            {
                mHud.exchangeStorePanel.OnShow((UIExchangeStorePanel.ExChangeItemType)paramEnter);
            }
            else
            {
                mHud.exchangeStorePanel.OnShow(UIExchangeStorePanel.ExChangeItemType.ExChangeItemType_Null);
            }
        }
		
        return true;
    }

    public override void OnExit()
    {
        if (mHud && mHud.exchangeStorePanel)
        {
            mHud.exchangeStorePanel.OnHide();
        }            
    }
}
