/*
 * Shows the active armor scheme: it marks the scheme tab, fills the TOU_KUI and ZHUANG_JIA slots
 * with icon, quality background and tint, and shows the name, description and remaining time of
 * the armor of a chosen type. RefreshCurEquipScheme runs all of these, while RefreshCurSelectArmor
 * can run alone when only the chosen type changes. Reads come from TutorialArmorDataSource in
 * tutorial mode and from ArmorDataSource otherwise. Scheme buttons always go to ArmorDataSource.
 */
using UnityEngine;
using tdrStruct;

public class FEquipArmorPanel : MonoBehaviour {

    /// <summary>
    /// 当前方案标签
    /// </summary>
    public GameObject[] SchemeSelectGameObjects;
    /// <summary>
    /// 当前拥有的服装方案选择的指定类型的名字label
    /// </summary>
    public UILabel CurSelectNameLabel;
    /// <summary>
    /// 当前拥有的服装方案选择的指定类型的描述label
    /// </summary>
    public UILabel CurSelectDescriptionLabel;
    /// <summary>
    /// 当前拥有的服装方案选择的指定类型的到期时间
    /// </summary>
    public UILabel CurSelectExpireTimeLabel;

    #region 头饰展示
    /// <summary>
    /// 头饰UITexture
    /// </summary>
    public UITexture TouKuiTexture;
    /// <summary>
    /// 头饰品质底图
    /// </summary>
    public UISprite TouKuiLevelSprite;
    /// <summary>
    /// 头饰品质光效
    /// </summary>
    public UITexture TouKuiBodyTex;
    /// <summary>
    /// 头饰特效
    /// </summary>
    public GameObject TouKuiEffect;
    #endregion

    #region 装备展示
    /// <summary>
    /// 装备UITexture
    /// </summary>
    public UITexture ZhuangJiaTexture;
    /// <summary>
    /// 装备品质底图
    /// </summary>
    public UISprite ZhuangJiaLevelSprite;
    /// <summary>
    /// 装备品质光效
    /// </summary>
    public UITexture ZhuangJiaBodyTex;
    /// <summary>
    /// 装备品质光特效
    /// </summary>
    public GameObject ZhuangJiaEffect;
    #endregion

    /// <summary>
    /// 设置引导模式，可能显示当前系统的界面时引用
    /// </summary>
    /// <param name="isTutorialMode"></param>
    public void SetTutorialMode(bool isTutorialMode)
    {
        _isTutorialMode = isTutorialMode;
    }
    /// <summary>
    /// Switches every read in this class between the two data sources; ChangeCurEquipScheme ignores
    /// it.
    /// </summary>
    private bool _isTutorialMode = false;

    /// <summary>
    /// 当前选择的装备方案变化时
    /// </summary>
    /// <param name="selectType">选择类型</param>
    public void RefreshCurEquipScheme(ARMOR_SYSTEM_TYPE selectType)
    {
        // Scheme indices from the data sources start at 1 and the tab objects start at 0, so
        // scheme 2 lights element 1. An index outside the array lights none.
        int selectIndex = _isTutorialMode? TutorialArmorDataSource.Instance.GetCurArmorSchemeIndex() - 1 : ArmorDataSource.Instance.GetCurArmorSchemeIndex() - 1;
        for (int i = 0, count = SchemeSelectGameObjects.Length; i < count; i++)
        {
            SchemeSelectGameObjects[i].SetActive(i == selectIndex);
        }
        //更新方案显示
        RefreshCurArmorSchemeUI();
        //设置当前选择的方案描述
        RefreshCurSelectArmor(selectType);
    }

    /// <summary>
    /// 刷新选择的方案类型的服装名，描述
    /// </summary>
    public void RefreshCurSelectArmor(ARMOR_SYSTEM_TYPE selectType)
    {
        // Uses the same source choice as RefreshCurEquipScheme, so the labels and the icons come
        // from the same data.
        ArmorInfo currentEquipArmor = _isTutorialMode? TutorialArmorDataSource.Instance.GetCurEquipArmor(selectType) : ArmorDataSource.Instance.GetCurEquipArmor(selectType);
        // No armor of this type in the scheme clears both labels and hides the expiry label.
        if (currentEquipArmor == null)
        {
            CurSelectNameLabel.text = string.Empty;
            CurSelectDescriptionLabel.text = string.Empty;
            CurSelectExpireTimeLabel.gameObject.SetActive(false);
        }
        else
        {
            ArmorExInfo exInfo = currentEquipArmor.ExInfo;
            CurSelectNameLabel.text = exInfo.Name;
            CurSelectDescriptionLabel.text = exInfo.Description;
            //处理到期时间的显示
            if (currentEquipArmor.IsUnlimitedTime)
            {
                CurSelectExpireTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                CurSelectExpireTimeLabel.gameObject.SetActive(true);
                // Timed armor shows a countdown built from ExpireTime; it is set once per call.
                CurSelectExpireTimeLabel.text = ArmorUIHelper.GetExpireTimeCountDown(currentEquipArmor.ExpireTime);
            }
        }
    }

    /// <summary>
    /// 刷新当前拥有的服装方案的头盔装备icon
    /// </summary>
    private void RefreshCurArmorSchemeUI()
    {
        // Only these two types get icons; other armor types have no widgets on this panel.
        RefreshArmorSchemeIcon(ARMOR_SYSTEM_TYPE.ARMOR_SYSTEM_TYPE_TOU_KUI);
        RefreshArmorSchemeIcon(ARMOR_SYSTEM_TYPE.ARMOR_SYSTEM_TYPE_ZHUANG_JIA);
    }

     /// <summary>
    /// 刷新指定方案服装的Icon显示
    /// </summary>
    /// <param name="type"></param>
    private void RefreshArmorSchemeIcon(ARMOR_SYSTEM_TYPE type)
    {
        UITexture bigIconTex = null;
        UISprite levelBgSprite = null;
        UITexture bodyTex = null;
        // Each call deactivates both effect objects, whichever type is refreshed.
        TouKuiEffect.SetActive(false);
        ZhuangJiaEffect.SetActive(false);
        // Any other type leaves all three widgets null, so the null checks below skip every
        // widget.
        switch (type)
        {
            case ARMOR_SYSTEM_TYPE.ARMOR_SYSTEM_TYPE_TOU_KUI:
                {
                    bigIconTex = TouKuiTexture;
                    levelBgSprite = TouKuiLevelSprite;
                    bodyTex = TouKuiBodyTex;
                    break;
                }
            case ARMOR_SYSTEM_TYPE.ARMOR_SYSTEM_TYPE_ZHUANG_JIA:
                {
                    bigIconTex = ZhuangJiaTexture;
                    levelBgSprite = ZhuangJiaLevelSprite;
                    bodyTex = ZhuangJiaBodyTex;
                    break;
                }
        }
        //处理显示
        ArmorInfo armorInfo = _isTutorialMode? TutorialArmorDataSource.Instance.GetCurEquipArmor(type) : ArmorDataSource.Instance.GetCurEquipArmor(type);
        // No armor for the type hides the icon, background and tint objects.
        if (armorInfo == null)
        {
            if (null != bigIconTex)
            {
                bigIconTex.gameObject.SetActive(false);
            }
            if (null != levelBgSprite)
            {
                levelBgSprite.gameObject.SetActive(false);
            }
            if (null != bodyTex)
            {
                bodyTex.gameObject.SetActive(false);
            }
        }
        else
        {
            ArmorExInfo exInfo = armorInfo.ExInfo;
            if (null != bigIconTex)
            {
                bigIconTex.gameObject.SetActive(true);
                ArmorUIHelper.LoadTexture(bigIconTex, exInfo.SmallIconPath);
            }
            if (null != levelBgSprite)
            {
                levelBgSprite.gameObject.SetActive(true);
                // The background name comes from the quality level, e.g. level 3 gives
                // "T_bg_Armor_03".
                levelBgSprite.spriteName = string.Format("T_bg_Armor_0{0}", exInfo.ItemLevel);
            }
            if (null != bodyTex)
            {
                bodyTex.gameObject.SetActive(true);
                // The tint takes the quality colour, the same one the buy panel uses for armor
                // names.
                bodyTex.color = ArmorUIHelper.GetColorByLevel(exInfo.ItemLevel);
            }
        }
    }

    #region 方案选择按钮响应事件
    /// <summary>
    /// 点击的方案1
    /// </summary>
    public void OnClickSchemeBtn_1()
    {
        // Button numbers are the 1-based scheme indices that the data source uses.
        ChangeCurEquipScheme(1);
    }
    /// <summary>
    /// 点击的方案2
    /// </summary>
    public void OnClickSchemeBtn_2()
    {
        ChangeCurEquipScheme(2);
    }
    /// <summary>
    /// 点击的方案3
    /// </summary>
    public void OnClickSchemeBtn_3()
    {
        ChangeCurEquipScheme(3);
    }

    /// <summary>
    /// 改变当前方案
    /// </summary>
    /// <param name="index"></param>
    private void ChangeCurEquipScheme(int index)
    {
        ArmorDataSource dataSource = ArmorDataSource.Instance;
        // Choosing the scheme that is already active sends no change.
        if (dataSource.GetCurArmorSchemeIndex() == index)
        {
            return;
        }
        // This panel does not redraw here; it updates when RefreshCurEquipScheme is called.
        dataSource.ChangeCurEquipScheme(index);
    }
    #endregion
}
