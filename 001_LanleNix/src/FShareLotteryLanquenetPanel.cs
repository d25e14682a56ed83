/*
 * Fills a shareable card for a lansquenet character. Show stores id, level and quality. SetData
 * reads its name, body image and first parallel skill from tables and computes battle power.
 * SetPanel writes all of it to the UI and draws the quality stars. Hiding refreshes the related
 * HUD display and hands the panel to the UI loader to unload.
 */
using System;
using UnityEngine;
using tdrStruct;
using protocol;
public class FShareLotteryLanquenetPanel : FSharePanelBase
{

    public UILabel nameLabel;
    public UILabel powerLabel;
    public UITexture iconTexture;
    /// <summary>
    /// 名称
    /// </summary>
    private string nameStr;
    /// <summary>
    /// 战斗力
    /// </summary>
    private int ipower;
    /// <summary>
    /// 图片路径
    /// </summary>
    private string iconPathStr;
    /// <summary>
    /// 技能名称
    /// </summary>
    private string skillNameStr;
    /// <summary>
    /// 技能图片路径
    /// </summary>
    private string skillIconPathStr;
    /// <summary>
    /// 技能描述
    /// </summary>
    private string skillDescStr;

    private int resId;
    private int iquality;
    private int ilevel;
    private ResItemInfo res;
    public UILabel skillNameLabel;
    public UISprite skillIconSpr;
    public UILabel skillDescLabel;
    public UISprite[] qualitys;

    /// <summary>
    /// Registers with the front-end HUD and, when the manager exists, takes its display time from
    /// the manager.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareLotteryLanquenetPanel = this;
        }

        panelStyle = FShareManager.PanelStyle.MainPage;
        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.shareLotteryLanquenetTime;
        }
    }
    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (iconTexture != null)
        {
            iconTexture.mainTexture = null;
        }
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareLotteryLanquenetPanel = null;
        }
    }

    /// <summary>
    /// Sets the manager's current panel to LANQUENET before filling data.
    /// </summary>
    public void Show(int resId, int level, int quality)
    {
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.LANQUENET;
        this.resId = resId;
        this.iquality = quality;
        this.ilevel = level;
        SetData();
        SetPanel();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the gun panel, this Hide refreshes the related HUD view and then unloads the panel
    /// through the front-end UI loader instead of only deactivating it.
    /// </summary>
    public override void Hide()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.FlauntLansquenet != null)
        {
            FFrontEndHUD.Instance.FlauntLansquenet.RefreshData();
        }
        FFrontEndUILoader.Instance.OnUnloadUI(this.gameObject, false);
    }

    public void SetData()
    {
        ResetWaitAction();
        res = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        // Without an item record, the method returns before the name, skill and power are updated,
        // and the previous values stay shown.
        if (res == null)
        {
            return;
        }
        nameStr = FTableMgr.BytesToString(ref res.szItemName);
        // A missing base record leaves the previous body image path unchanged.
        ResLansquenetBase baseInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
        if (baseInfo != null)
        {
            iconPathStr = FTableMgr.BytesToString(ref baseInfo.szBodyPath);
        }
        ResParallel parlallerInfo = FTableMgr.Instance.parallelTable.FindRecord(resId);
        if (parlallerInfo != null)
        {
            // Quality selects the parallel entry, with quality 0 treated as 1. For example,
            // quality 1 uses index 0 and quality 3 uses index 2.
            Parallels parlaller = parlallerInfo.astParallels[Math.Max(1, iquality) - 1];
            ResParallelAttr parlallerAttrInfo = null;
            if (parlaller != null)
            {
                //目前只能一个技能
                parlallerAttrInfo = FTableMgr.Instance.parallelAttrTable.FindRecord(parlaller.ParallelIDs[0]);
                if (parlallerAttrInfo != null)
                {
                    skillIconPathStr = FTableMgr.BytesToString(ref parlallerAttrInfo.szIconPath);
                    skillNameStr = FTableMgr.BytesToString(ref parlallerAttrInfo.szName);
                    skillDescStr = FTableMgr.BytesToString(ref parlallerAttrInfo.szDesc);
                }
            }
        }
        // Power is computed even when the base or parallel records were missing.
        ipower = GetRoleFightPower(ilevel, iquality, resId);
    }

    /// <summary>
    /// No fields are null-checked here, so every label, the icon texture and the skill sprite must
    /// be assigned.
    /// </summary>
    public void SetPanel()
    {
        nameLabel.text = nameStr;
        powerLabel.text = ipower.ToString();
        FResourceMgr.Instance.LoadTexture(iconTexture, iconPathStr);
        skillNameLabel.text = skillNameStr;
        skillDescLabel.text = skillDescStr;
        skillIconSpr.spriteName = skillIconPathStr;
        SetQualtiy(iquality);
    }

    /// <summary>
    /// 计算角色的战斗力
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    private int GetRoleFightPower(int level, int quality, int resId)
    {
        // Builds a detail with every equipment and attribute level at 1 and the given level,
        // quality and id. Power therefore reflects only level and quality, with base gear.
        LansquenetDetail lansquenetDetail = new LansquenetDetail();
        lansquenetDetail.wHelmetLevel = 1;
        lansquenetDetail.wJacketLevel = 1;
        lansquenetDetail.wTrousersLevel = 1;
        lansquenetDetail.wGlovesLevel = 1;
        lansquenetDetail.wShoesLevel = 1;


        lansquenetDetail.wAttr1Level = 1;
        lansquenetDetail.wAttr2Level = 1;
        lansquenetDetail.wAttr3Level = 1;
        lansquenetDetail.wAttr4Level = 1;
        lansquenetDetail.wAttr5Level = 1;

        lansquenetDetail.wAttr6Level = 1;
        lansquenetDetail.wAttr7Level = 1;
        lansquenetDetail.wAttr8Level = 1;

        // Level is narrowed to ushort and quality to byte.
        lansquenetDetail.wLevel = (ushort)level;
        lansquenetDetail.bQuality = (byte)quality;
        lansquenetDetail.iResId = resId;

        // FTempLansquenetData computes the attributes from the detail, and battle power is read
        // from its calculator.
        FTempLansquenetData tempLansquenetData = new FTempLansquenetData();
        tempLansquenetData.Init(lansquenetDetail);
        return tempLansquenetData.attrCalculator.BattlePower;

    }
    /// <summary>
    /// 品质星级
    /// </summary>
    /// <param name="qualtiy">服务器传过来的品阶</param>
    private void SetQualtiy(int qualtiy)
    {
        // Negative quality leaves the stars unchanged.
        if (qualtiy < 0)
        {
            return;
        }
        int flag = 0;
        int num = 0;
        GetWeaponQualtiyFlagInfo(qualtiy, out flag, out num);
        string qualityImg = StorageModule.Instance.GetQualityFlagImg(flag, false);

        // Every element of qualitys is dereferenced, so none may be null. The first num elements
        // show the flag image.
        for (int i = 0; i < qualitys.Length; i++)
        {
            if (i < num)
            {
                qualitys[i].spriteName = qualityImg;
                qualitys[i].gameObject.SetActive(true);
            }
            else
            {
                qualitys[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same split as the weapon panel. For example, quality 12 gives flag 2 and 2 stars, and
    /// quality 15 gives flag 2 and 5 stars.
    /// </summary>
    private void GetWeaponQualtiyFlagInfo(int qualtiy, out int flag, out int num)
    {
        if (qualtiy % 5 == 0)
        {
            flag = qualtiy / 5 - 1;
            num = 5;
        }
        else
        {
            flag = qualtiy / 5;
            num = qualtiy % 5;
        }
    }
}
