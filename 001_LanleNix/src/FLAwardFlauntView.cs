/*
 * Popup that shows a single awarded weapon or weapon skin. Awake registers the popup on the HUD,
 * subscribes to the share event, wires the OK and share buttons, turns off the icon tweens,
 * records the quality bar's position and hides the popup. Callers run SetData first, which looks
 * up the item record and branches to weapon or skin setup, then Show. Show replays the tweens with
 * the name and buttons hidden, and 1.5 seconds later TweenOver reveals them. While the popup is
 * open, a share event recomputes the buttons. OK fires a confirm event and updates the popup
 * manager.
 */
using UnityEngine;

public class FLAwardFlauntView : MonoBehaviour, IEventListener
{
    public UILabel labelAvatarName;
    public UILabel labName;//物品名
    public UISprite imgItem;//图标
    public UIWidget itemIcon; //图标大框
    public UITexture texItem; //图标
    public GameObject btnOK; // ok按钮
    public UISprite typeIcon; //种类图标
    public UILabel typeName;//种类名

    public UISprite[] qualitys;//品质栏
    public GameObject quality;//品质栏父物体
    public UISprite rating;//评级
    public GameObject shareAward; //分享奖励说明
    public Transform tranWeapon; // 武器界面
    public Transform tranWeaponAvatar; // 武器皮肤界面
    public UIButton btnAvatarCfg; // 去配置皮肤
    public GameObject btnShare;//分享

    /// <summary>
    /// level, iquality and part are kept from SetData so that OnClickShare can pass them to the
    /// share panel.
    /// </summary>
    private int level;
    private int iquality;
    private ushort[] part;

    public bool isTutorial = false;

    private int showItemType = (int)ItemResType.Item_AR_Gun;
    private UITweener[] tweens;
    private tdrStruct.ResItemInfo res;

    /// <summary>
    /// Resting position of the quality bar; SetQualtiy offsets from this value rather than from the
    /// current position.
    /// </summary>
    private Vector3 qualityPos;

    void Awake()
    {
        FFrontEndHUD.Instance.FLauntWeapon = this;
        AttachEvent();

        if (btnShare != null)
        {
            UIEventListener.Get(btnShare).onClick = OnClickShare;
        }

        UIEventListener.Get(btnOK).onClick = OnBtnOkClick;

        // The tweens are disabled so they don't play until Show resets and enables them.
        tweens = itemIcon.GetComponents<UITweener>();
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].enabled = false;
            }
        }

        qualityPos = quality.transform.localPosition;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        DetachEvent();

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.FLauntWeapon = null;
        }

        // Releases the texture loaded into texItem when the popup is destroyed.
        if (texItem != null && texItem.mainTexture != null)
        {
            Resources.UnloadAsset(texItem.mainTexture);
            texItem.mainTexture = null;
        }

    }


    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.SHARE_EVENT);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SHARE_EVENT);
    }

    /// <summary>
    /// Always returns false, whichever event arrives.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        //本身没有打开，不监听
        if (!gameObject.activeSelf)
            return false;

        uint eventKey = key;
        if (eventKey == FEventDefine.SHARE_EVENT)
        {
            // Only the gun share state updates the buttons here.
            if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.GUN)
            {
                RefreshShowBtn();
            }
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// 切分享界面
    /// </summary>
    private void OnClickShare(GameObject btn)
    {
        if (FFrontEndHUD.Instance.shareLotteryGunPanel != null)
        {
            // Reads res, so SetData must have found a record first.
            FFrontEndHUD.Instance.shareLotteryGunPanel.Show(res.iItemResId, level, iquality, part);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="resId"></param>
    public void SetData(int resId, int quality, int level = 0, ushort[] part = null)
    {
        // An unknown id returns early and leaves the previous record and display in place.
        res = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (res == null)
        {
            return;
        }

        showItemType = res.iType;
        SetUIShowType(showItemType);
        // Only weapon skin chips use the skin layout; every other item type goes through weapon
        // setup.
        if (showItemType == (int)ItemResType.Item_Weapon_Skin_Chip)
        {
            SetWeaponAvatarData(resId, quality, level, part);
        }
        else
        {
            SetWeaponData(resId, quality, level, part);
        }
    }

    public void SetUIShowType(int itemType)
    {
        // Shows exactly one of the weapon and skin sub-layouts.
        bool isShowAvartar = false;
        if (itemType == (int)ItemResType.Item_Weapon_Skin_Chip)
        {
            isShowAvartar = true;
        }

        // 武器
        if (tranWeapon)
        {
            tranWeapon.gameObject.SetActive(!isShowAvartar);
        }

        // 武器皮肤
        if (tranWeaponAvatar)
        {
            tranWeaponAvatar.gameObject.SetActive(isShowAvartar);
        }
    }

    public void SetWeaponData(int resId, int quality, int level = 0, ushort[] part = null)
    {
        if (res == null)
        {
            return;
        }

        iquality = quality;
        this.level = level;
        this.part = part;
        string strRatings = string.Empty;
        labName.text = FTableMgr.BytesToString(ref res.szItemName);
        // The weapon record is keyed by the item's res id. If it is missing, the call is logged,
        // the icon is left unchanged and the rating sprite name is set to an empty string.
        tdrStruct.ResWeaponType weaponRes = FTableMgr.Instance.weaponTypeTable.FindRecord(res.iItemResId);
        if (weaponRes != null)
        {
            if (weaponRes.stWeaponIconPath != null)
            {
                FResourceMgr.Instance.LoadTexture(texItem, FTableMgr.BytesToString(ref weaponRes.stWeaponIconPath.szItemIconPath2));
            }
            else
            {
                FFileLogger.Log("[FLAwardFLauntView]::SetData weaponRes.stWeaponIconPath == null");
            }

            strRatings = FTableMgr.BytesToString(ref weaponRes.szWeaponRatings);
        }
        else
        {
            FFileLogger.Log("[FLAwardFLauntView]::SetData weaponRes == null");
        }

        // Quality maps to a colour index and then to the name colour.
        labName.color = StorageModule.Instance.GetColorVaule((StorageModule.Instance.GetColorIndexByQuality(quality)));
        if (rating)
        {
            // 设置评级图片
            rating.spriteName = strRatings;
        }

        SetQualtiy(quality);

        SetItemTypeIconName();
    }

    public void SetWeaponAvatarData(int resId, int quality, int level = 0, ushort[] part = null)
    {
        if (res == null)
        {
            return;
        }

        iquality = quality;
        this.level = level;
        this.part = part;

        if (labelAvatarName)
        {
            labelAvatarName.text = FTableMgr.BytesToString(ref res.szItemName);
        }

        if (texItem)
        {
            // The skin config is keyed by resId, and its small icon path is what gets loaded into
            // the large texture.
            tdrStruct.ResWeaponAvatarInfo config = FTableMgr.Instance.weaponAvatarCfg.FindRecord(resId);
            if (config != null)
            {
                // 加载放大图片
                FUICommon.LoadUITexture(FTableMgr.BytesToString(ref config.szIconPathSmall), texItem);
            }
        }


    }

    /// <summary>
    /// 配置皮肤界面
    /// </summary>
    public void OnWeaponAvatarCfgClicked()
    {
        if (res == null)
        {
            return;
        }

        // Opens the skin equip screen when available, then closes this popup through the same path
        // as OK.
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.WeaponSkinEquip)
        {
            // 界面切换指引：看看皮肤
            FFrontEndHUD.Instance.WeaponSkinEquip.Show(res.iItemResId);
        }

        OnBtnOkClick(null);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }

        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].ResetToBeginning();
                tweens[i].enabled = true;
            }
        }

        // The name and buttons stay hidden until TweenOver runs.
        labName.gameObject.SetActive(false);
        btnOK.SetActive(false);
        btnShare.SetActive(false);
        // Reset on every Show; a caller that wants the share button hidden must set it to true
        // after Show and before TweenOver.
        isTutorial = false;

        if (btnAvatarCfg)
        {
            btnAvatarCfg.gameObject.SetActive(false);
        }

        if (labelAvatarName)
        {
            labelAvatarName.gameObject.SetActive(false);
        }

        // Invoke looks the method up by name, so renaming TweenOver would silently stop the
        // reveal.
        Invoke("TweenOver", 1.5f);
        RefreshShareAward();

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.WEAPON_SHARE_SHOW_END, null, null);
    }


    //刷新显示奖励图标
    private void RefreshShareAward()
    {
        if (shareAward)
        {
            // The reward note is shown if either the first-share or the daily-share entry is
            // active.
            if (FShareManager.Instance.CheckActiveState((int)FShareManager.GunShareIdEnum.FIRST) ||
              FShareManager.Instance.CheckActiveState((int)FShareManager.GunShareIdEnum.DAILY))
            {
                shareAward.SetActive(true);
            }
            else
            {
                shareAward.SetActive(false);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void TweenOver()
    {
        if (labName)
        {
            labName.gameObject.SetActive(true);
        }

        if (labelAvatarName)
        {
            labelAvatarName.gameObject.SetActive(true);
        }

        RefreshShowBtn();
    }

    private void RefreshShowBtn()
    {
        // 苹果审核时不显示分享
        if (!FGlobalMiscData.Instance.isAppleReview && !FGlobalMiscData.Instance.IsGuestLogin && !isTutorial && !FShareManager.Instance.IsShareAllDone())
        {
            // When sharing is offered, OK moves to x -200 to sit beside the share button;
            // otherwise it is centred at x 0.
            btnOK.SetActive(true);
            btnOK.transform.localPosition = new Vector3(-200, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
            btnShare.SetActive(true);
        }
        else
        {
            btnShare.SetActive(false);
            btnOK.SetActive(true);
            btnOK.transform.localPosition = new Vector3(0, btnOK.transform.localPosition.y, btnOK.transform.localPosition.z);
        }

        if (btnAvatarCfg)
        {
            btnAvatarCfg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnOkClick(GameObject btn)
    {
        // The confirm event is fired first, then the popup manager is updated to move on to the
        // next popup.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ShowLaunchWeapon_Confirm, null, null);
        FGameRoot.Instance.popUIMgr.Update();
    }
    /// <summary>
    /// 设置种类图标和种类名字
    /// </summary>
    private void SetItemTypeIconName()
    {
        // 显示枪械类型
        if (res != null)
        {
            typeIcon.gameObject.SetActive(true);
            typeName.gameObject.SetActive(true);

            // A sub-type outside the icon table falls back to entry 0 for both icon and name.
            if (res.iSubType >= 0 && res.iSubType < StorageModule.mItemSubTypeIcon.Length)
            {
                if (typeIcon)
                {
                    typeIcon.spriteName = StorageModule.mItemSubTypeIcon[res.iSubType];
                }

                if (typeName)
                {
                    typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemWeaponTypeStr[res.iSubType]);//字符串在pop
                }
            }
            else
            {
                if (typeIcon)
                {
                    // 默认使用当前的第一个图标
                    typeIcon.spriteName = StorageModule.mItemSubTypeIcon[0];
                }

                if (typeName)
                {
                    typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemWeaponTypeStr[0]);//字符串在pop
                }
            }
        }
        else
        {
            typeIcon.gameObject.SetActive(false);
            typeName.gameObject.SetActive(false);
        }
    }

    private void SetQualtiy(int qualtiy)
    {
        // A negative quality leaves the stars and position unchanged.
        if (qualtiy < 0)
        {
            return;
        }
        int flag = 0;
        int num = 0;
        GetWeaponQualtiyFlagInfo(qualtiy, out flag, out num);

        string spriteName = StorageModule.Instance.GetQualityFlagImg(flag, false);
        for (int i = 0; i < qualitys.Length; i++)
        {
            if (i < num)
            {
                qualitys[i].spriteName = spriteName;
                qualitys[i].gameObject.SetActive(true);
            }
            else
            {
                qualitys[i].gameObject.SetActive(false);
            }
        }

        // Shifts the bar by half the hidden slots times 40 to recentre it; for example, 5 slots
        // with 3 shown shift it right by 40.
        num = qualitys.Length - num;
        if (num > 0)
            // 物品数目略少的时候微调坐标
            quality.transform.localPosition = qualityPos + new Vector3(num / 2f * 40, 0);
        else
            quality.transform.localPosition = qualityPos;
    }

    /// <summary>
    /// Splits quality into a flag tier and a star count. For example, 7 gives flag 1 with 2 stars,
    /// and 10 gives flag 1 with 5 stars, because multiples of 5 fill the lower tier.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        if (qualtiy % 5 == 0)
        {
            flag = qualtiy / 5 - 1;
            num = 5;
            return;
        }

        flag = qualtiy / 5;
        num = qualtiy % 5;
    }
}
