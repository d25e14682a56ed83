/*
 * Draws one shop sub-tab button with an unselected look (tabUp) and a selected look (tabDown).
 * SetData stores the tab type, sizes the background art by the tab's position, and puts the same
 * caption from the message table on both labels. SetSelect switches between the two looks. A click
 * forwards the tab type to the store main panel, but only while the tab is unselected. The hot and
 * new flags start hidden until the caller turns them on.
 */
using UnityEngine;

public class FSubTab : MonoBehaviour 
{
    public GameObject tabUp;
    public GameObject tabDown;
    public GameObject hotFlag;
    public GameObject newFlag;

    public UILabel labUp;
    public UILabel labDown;
    public UISprite imgUp;
    public UISprite imgDown;

    private EShopTabType _tabType;

    /// <summary>
    /// Read-only outside; only SetData assigns the backing field.
    /// </summary>
    public EShopTabType tabType { get { return _tabType; } }

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = OnItemClick;
        // The default false arguments hide both flags at creation.
        SetHotFlag();
        SetNewFlag();
    }

    void OnItemClick(GameObject go)
    {
        // tabDown is visible only after SetSelect(true), so clicking the current tab sends
        // nothing.
        if (tabDown.activeSelf)
        {
            return;
        }
        // The panel reference is checked before use, since the tab can exist without an open store
        // panel.
        if (FFrontEndHUD.Instance._storeMainPanel)
        {
            FFrontEndHUD.Instance._storeMainPanel.OnSubTabChange(tabType);
        }
    }

    public void SetData(EShopTabType type, int index, int maxNum)
    {
        _tabType = type;
        // The art is chosen before the captions, and the captions do not depend on it.
        AdjustSize(index, maxNum);
        // Both labels are moved back to their parent's origin each time data is set.
        labDown.transform.localPosition = Vector3.zero;
        labUp.transform.localPosition = Vector3.zero;
        // Each type maps to one message id, and the same text goes on both labels so either look
        // shows it. A type not listed keeps whatever caption the labels already had.
        switch (type)
        {
            // The four top-level prop types share message 113.
            case EShopTabType.PropWeapon:
            case EShopTabType.PropLansquent:
            case EShopTabType.PropBag:
            case EShopTabType.PropSkin:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(113);
                    labDown.text = str;
                    labUp.text = str;                  
                }
                break;
            // The weapon subtypes from here down each use their own message id.
            case EShopTabType.PropWeaponSubMachine:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(132);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropWeaponSniper:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(133);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropWeaponShortGun:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(134);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropWeaponMachine:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(135);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            // The lansquenet subtypes use messages 627, 127, 128 and 628.
            case EShopTabType.PropLansAssault:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(627);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropLansSniper:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(127);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropLansShortGun:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(128);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropLansMachine:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(628);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            // The skin, consumable and daily tabs follow.
            case EShopTabType.PropRoleSkin:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(245);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropWeaponSkin:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(700539);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropConsum:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(248);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropDaily:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(700540);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            // The bag subtypes follow, with messages 250 and 700541 to 700543.
            case EShopTabType.PropBagEquipment:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(250);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropBagParts:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(700541);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropBagExp:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(700542);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropBagSpecial:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(700543);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            // The newer-player tabs use messages 500, 246 and 510.
            case EShopTabType.PropNewerWeapon:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(500);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropNewerLansquenet:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(246);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
            case EShopTabType.PropNewerBag:
                {
                    string str = FTableMgr.Instance.GetPopMsgStr(510);
                    labDown.text = str;
                    labUp.text = str;
                }
                break;
        }
    }

    public void SetSelect(bool isSelected)
    {
        // Exactly one of the two looks is active after this call.
        tabUp.SetActive(!isSelected);
        tabDown.SetActive(isSelected);
    }

    /// <summary>
    /// Calling without an argument hides the flag.
    /// </summary>
    public void SetHotFlag(bool isSet = false)
    {
        hotFlag.SetActive(isSet);
    }

    public void SetNewFlag(bool isSet = false)
    {
        newFlag.SetActive(isSet);
    }

    private void AdjustSize(int index, int maxNum)
    {
        // A first tab (index 0 or below) gets the 180-wide end art shifted 10 left. A last tab
        // (index + 1 >= maxNum) gets the same sprites mirrored and shifted 10 right. Middle tabs
        // get the 159-wide art. With maxNum 4, index 0 is first, 3 is last, and 1 and 2 are
        // middle; with maxNum 1, index 0 takes the first branch.
        if (index <= 0)
        {
            SetImg(imgDown, "T_BG_StorageTOPLeft_L", 180, 1f, -10f);
            SetImg(imgUp, "T_BG_StorageTOPRight_R", 180, 1f, -10f);
        }
        else if (index + 1 >= maxNum)
        {
            SetImg(imgDown, "T_BG_StorageTOPLeft_L", 180, -1f, 10f);
            SetImg(imgUp, "T_BG_StorageTOPRight_R", 180, -1f, 10f);
        }
        else
        {
            SetImg(imgDown, "T_BG_StorageTOPRight_L_01", 159, 1f, 0);
            SetImg(imgUp, "T_BG_StorageTOPRight_R_02", 159, 1f, 0);
        }
    }

    private void SetImg(UISprite sprite, string spriteName, int width, float xScale, float x)
    {
        sprite.spriteName = spriteName;
        // A negative xScale mirrors the sprite horizontally, which lets the first and last tabs
        // share sprite names.
        sprite.transform.localScale = new Vector3(xScale, 1);
        sprite.transform.localPosition = new Vector3(x, 0);
        // The width is set in pixels on the widget, apart from the scale set above.
        sprite.width = width;
    }
}
