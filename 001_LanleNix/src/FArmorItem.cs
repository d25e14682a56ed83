/*
 * Drives one armor entry in a list. It shows the armor's name, description, level frame and icon,
 * and switches the buy button, countdown and forever marker by the state ArmorUIHelper derives
 * from the ArmorInfo. SetData chooses between a full rebuild for a new ArmorInfo and a lighter
 * refresh when the same object is passed again. The three private properties touch their
 * GameObjects only when their value changes. Buy clicks are sent out as events, and equip clicks
 * go to the armor data source chosen by the tutorial flag.
 */
using UnityEngine;

public class FArmorItem : MonoBehaviour
{
    public GameObject BuyBtn;
    public UISprite BuyBgSprite;
    public GameObject BuyBtnEffect;
    public UILabel BuyText;
    public GameObject EquipBtn;
    public GameObject InEquip;
    
    public UITexture SmallIconTexture;
    public UISprite ItemLevelSprite;
    public UILabel NameLabel;
    public UILabel DescriptionLabel;
    public UILabel ExpireTimeCountDown;
    public GameObject Forever;
    private ArmorInfo _armorInfo;

    private BuyBtnState _CurBuyBtnState;
    /// <summary>
    /// Setting a new state redraws the button at once, while assigning the same state does nothing.
    /// That is why both refresh paths also call RefreshBuyBtnState directly.
    /// </summary>
    private BuyBtnState CurBuyBtnState
    {
        get{ return _CurBuyBtnState; }
        set
        {
            if(_CurBuyBtnState == value) return;
            _CurBuyBtnState = value;
            RefreshBuyBtnState();
        }
    }
    private bool _userHave;
    private bool UserHave
    {
        get { return _userHave; }
        set
        {
            if(_userHave == value)return;
            _userHave = value;
            EquipBtn.SetActive(_userHave);
        }
    }

    private bool _InEquipment;
    private bool InEquipment
    {
        get { return _InEquipment; }
        set 
        {
            if (_InEquipment == value) return;
            _InEquipment = value;
            InEquip.SetActive(value);
        }
    }

    private bool _isTutorialMode;

    public void SetTutorialMode(bool isTutorialMode)
    {
        _isTutorialMode = isTutorialMode;
    }
    public void SetData(ArmorInfo armorInfo)
    {
        BuyBtnEffect.SetActive(false);
        // The comparison is by reference. The same ArmorInfo object with changed fields takes the
        // partial path, which skips name, description, level frame and icon.
        if (_armorInfo == armorInfo)
        {
            PartialRefresh(armorInfo);
        }
        else
        {
            FullInit(armorInfo);
        }
    }

    void PartialRefresh(ArmorInfo armorInfo)
    {
        CurBuyBtnState = ArmorUIHelper.GetCurBuyBtnState(armorInfo); ;
        UserHave = armorInfo.UserHave;
        InEquipment = armorInfo.InEquipment;

        // Needed even after the setter above: when the state is unchanged the setter skips the
        // redraw, but the countdown text must still be recomputed from the current server time.
        RefreshBuyBtnState();
    }

    public void FullInit(ArmorInfo armorInfo)
    {
        // Stored first because the CurBuyBtnState setter below may redraw the button, and that
        // redraw reads _armorInfo.ExpireTime.
        _armorInfo = armorInfo;
        ArmorExInfo exInfo = armorInfo.ExInfo;
        NameLabel.text = exInfo.Name;
        DescriptionLabel.text = exInfo.Description;
        // Level 2, for example, selects the frame sprite T_bg_Armor_02.
        ItemLevelSprite.spriteName = string.Format("T_bg_Armor_0{0}", exInfo.ItemLevel);
        ArmorUIHelper.LoadTexture(SmallIconTexture, exInfo.SmallIconPath);
        CurBuyBtnState = ArmorUIHelper.GetCurBuyBtnState(armorInfo);
        UserHave = armorInfo.UserHave;
        InEquipment = armorInfo.InEquipment;

        RefreshBuyBtnState();
    }

    void RefreshBuyBtnState()
    {
        // Forever is hidden up front, and only the Bought case turns it back on.
        Forever.SetActive(false);
        // Buy, Relet and Rent attach the click handler, while Bought and NotSell clear it. The
        // countdown is shown only for NotSell and Relet.
        switch (CurBuyBtnState)
        {
            case BuyBtnState.Buy:
                BuyText.text = FTableMgr.Instance.GetPopMsgStr(902);
                BuyBtn.SetActive(true);
                ExpireTimeCountDown.gameObject.SetActive(false);
                UIEventListener.Get(BuyBtn).onClick = OnClickBuyBtn;
                BuyBgSprite.spriteName = "T_BG_zhanjia_03";
                break;
            case BuyBtnState.Bought:
                BuyBtn.SetActive(false);
                ExpireTimeCountDown.gameObject.SetActive(false);
                Forever.SetActive(true);
                UIEventListener.Get(BuyBtn).onClick = null;
                BuyBgSprite.spriteName = "T_BG_zhanjia_03_01";
                break;
            case BuyBtnState.NotSell:
                BuyText.text = FTableMgr.Instance.GetPopMsgStr(901);
                BuyBtn.SetActive(true);
                ExpireTimeCountDown.gameObject.SetActive(true);
                ExpireTimeCountDown.text = ArmorUIHelper.GetExpireTimeCountDown(_armorInfo.ExpireTime);
                UIEventListener.Get(BuyBtn).onClick = null;
                BuyBgSprite.spriteName = "T_BG_zhanjia_03_01";
                break;
            case BuyBtnState.Relet:
                BuyText.text = FTableMgr.Instance.GetPopMsgStr(900);
                BuyBtn.SetActive(true);
                ExpireTimeCountDown.gameObject.SetActive(true);
                ExpireTimeCountDown.text = ArmorUIHelper.GetExpireTimeCountDown(_armorInfo.ExpireTime);
                UIEventListener.Get(BuyBtn).onClick = OnClickBuyBtn;
                BuyBgSprite.spriteName = "T_BG_zhanjia_03";
                break;
            case BuyBtnState.Rent:
                BuyText.text = FTableMgr.Instance.GetPopMsgStr(899);
                BuyBtn.SetActive(true);
                ExpireTimeCountDown.gameObject.SetActive(false);
                UIEventListener.Get(BuyBtn).onClick = OnClickBuyBtn;
                BuyBgSprite.spriteName = "T_BG_zhanjia_03";
                break;
        }
    }

    public void OnClickBuyBtn(GameObject btn)
    {
        BuyBtnEffect.SetActive(false);
        // Turning the effect off and on again makes its OnEnable run again even if it was already
        // active.
        BuyBtnEffect.SetActive(true);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_BUY_EQUEMENT, _armorInfo, null);
    }

    public void OnClickEquipBtn()
    {
        // This event fires before the ownership check, so listeners hear every click, including
        // clicks on armor the user does not own.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_CLICK_EQUIP_BUTTON, null, null);

        if (!_armorInfo.UserHave)
        {
            return;  // 没有拥有之前不能装备，或更改装备
        }

        // An equipped item sends 0 for its ArmorType and an unequipped one sends its InstanceID,
        // so repeated clicks alternate between the two. The tutorial flag only picks which data
        // source receives the call.
        if (_isTutorialMode)
        {
            TutorialArmorDataSource.Instance.UpdateCurEquipScheme(_armorInfo.ArmorType, _armorInfo.InEquipment ? 0 : _armorInfo.InstanceID);
        }
        else
        {
            ArmorDataSource.Instance.UpdateCurEquipScheme(_armorInfo.ArmorType, _armorInfo.InEquipment ? 0 : _armorInfo.InstanceID);
        }
    }
}
