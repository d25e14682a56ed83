/*
 * Shows one shop entry row: its name, price, currency icon, item icon, quality stars, purchase
 * limits, countdown and lease details. A caller passes a shop record to SetData, or calls
 * RefreshShowData to redraw, and both run SetCfgInfo. SetCfgInfo first copies ids, price and shop
 * type out of the record variant chosen by the show type, then sets the tag, limit and timer
 * widgets and loads the icon that matches the shop type. A click on the row hands the record back
 * through the stored delegate, and the buy button sends a purchase request built from the copied
 * fields. Update ticks the countdown label, and OnDestroy unloads the loaded icon textures.
 */
using UnityEngine;
using tsf4g_tdr_csharp;
using protocol;
using System;

public class FPVPPropItem : MonoBehaviour {

    /// <summary>
    /// 品阶星星图名
    /// </summary>
    [Tooltip("品阶星星图名")]
    public string QualtiyStar;
    /// <summary>
    /// 品阶星星灰图名
    /// </summary>
    [Tooltip("品阶星星灰图名")]
    public string QualtiyStarMask;
    /// <summary>
    /// 品阶月亮图名
    /// </summary>
    [Tooltip("品阶月亮图名")]
    public string QualtiyMoon;
    /// <summary>
    /// 品阶月亮灰图名
    /// </summary>
    [Tooltip("品阶月亮灰图名")]
    public string QualtiyMoonMask;
    /// <summary>
    /// 品阶太阳图名
    /// </summary>
    [Tooltip("品阶太阳图名")]
    public string QualtiySun;
    /// <summary>
    /// 品阶太阳灰图名
    /// </summary>
    [Tooltip("品阶太阳灰图名")]
    public string QualtiySunMask;

    public UILabel nameLabel;        //名称
    public UILabel price;            //价格
    public UILabel originalPrice;    //原价
    public UISprite priceTypePVP;    //大理石
    public UISprite priceTypeChlg;   //灵魂石
    public UISprite priceTypeGuild;   //工会币
    public UISprite priceTypeGold;   //金币
    public UISprite priceTypeDiamond;//钻石
    public UISprite priceOff;        //折扣物品
    public UITexture ad;             //banner
    public UITexture iconWeapon;     //武器图标
    public UITexture iconLansquenet; //佣兵图标
    public UITexture iconItem;       //道具图标
    public UITexture iconFrag;       //碎片道具图标
    public UITexture iconMat;        //材料道具图标
    [Tooltip("物品评级")]
    public UISprite rating;          // 评级 
    public GameObject buyBtn;        //购买按钮控件
    public UILabel buyBtnLabel;      //购买按钮标签

    // 限购显示
    public UILabel dayTotalLabel;   

    //武器 佣兵 精简属性
    public Transform otherPro;
    public UILabel typeName;
    public UISprite typeIcon;
    public UILabel fightPower;
    public UISprite qualityLine;
    public UISprite qualityAngle;
    public UISprite fragSprite;

    /// <summary>
    /// Lease panel. SetLeaseInfo shows it only for a lease item with a positive lease time and
    /// hides it on every other path.
    /// </summary>
    public Transform leaseInfoTrans;
    public UILabel labelLeaseTime;
    /// <summary>
    /// Star slots for the current quality. SetStar fills the first slots and masks the rest.
    /// </summary>
    public UISprite[] steps;
    /// <summary>
    /// Star slots for the highest reachable quality. Unfilled slots are hidden, not masked.
    /// </summary>
    public UISprite[] maxQualitys;
    public GameObject maxQualityGo;

    /// <summary>
    /// At least three labels are needed. Index 0 is the countdown text and index 2 the
    /// remaining-purchases text, and Awake takes their parents as the timer and worth panels.
    /// </summary>
    public UILabel[] actives;

	public GameObject newPoint;
	public GameObject hotPoint;

    public GameObject forever;
    /// <summary>
    /// Resource id of the first bundled item. SetCfgInfo uses it to look up the weapon and
    /// mercenary tables.
    /// </summary>
    private int resID;
	/// <summary>
	/// Revision id of the first bundled item. A non-zero value that names a lease weapon switches
	/// SetCfgInfo to the lease layout.
	/// </summary>
	private int revID;
	private  FShopItemInfo info;
    /// <summary>
    /// Record id and price copied by SetDataInfo, later sent by OnBtnBuyClick.
    /// </summary>
    private int id;
    private int iPrice;
    /// <summary>
    /// Currency code. SetData gives a starting value, and SetDataInfo overwrites it whenever the
    /// matching record is present.
    /// </summary>
    private int priceType;
    /// <summary>
    /// Selects the record variant and buy path: 1 reads dailyCfg, 2 reads cfg or idip. Any other
    /// value leaves the copied fields unchanged and the buy button does nothing.
    /// </summary>
    private int showType;
    private int storeType;
    /// <summary>
    /// Shop category taken from the record. It chooses the icon branch, the ad family and the
    /// category sent in the buy request.
    /// </summary>
    private sbyte shopType;

    // 每日标签
    [Tooltip("每日标签")]
    public GameObject dailyTag;

    // 购买等级Label
    [Tooltip("购买等级Label")]
    public UILabel buyLevelLimit;

    // 购买VIP的Label
    [Tooltip("购买VIP的Label")]
    public UILabel buyVipLimit;

    // 礼品按钮
    public GameObject btnGift;

    /// <summary>
    /// Callback given by SetData. OnItemClick passes it the current record, and a null value makes
    /// row clicks do nothing.
    /// </summary>
    private FightShop.DelShopItemInfo delShopItemInfo;
	/// <summary>
	/// Qualities used for the star rows. SetData resets them so values from an earlier record don't
	/// carry over.
	/// </summary>
	private int firstQuality;
	private int limitQuality;
    /// <summary>
    /// Seconds left in a limited-time offer. SetIDIPTimeLimit sets it to -1 to stop the countdown,
    /// and Update counts it down only while it lies between 0 and 120.
    /// </summary>
    private float curTime;
    private Transform limitTime;
    private Transform limitWorth;
    /// <summary>
    /// Starting x positions of the timer panel, worth panel and gift button, recorded in Awake.
    /// </summary>
    private float[] activeX = new float[3];

	void Awake(){
		// Hooks both click handlers once, before any data arrives, so the row and its button
		// respond from the first SetData on.
		UIEventListener.Get(this.gameObject).onClick = OnItemClick;
		UIEventListener.Get(buyBtn).onClick = OnBtnBuyClick;

        // The parents of the countdown and worth labels are the panels that SetIDIPActive shows
        // and hides as a whole.
        limitTime = actives[0].transform.parent;
        limitWorth = actives[2].transform.parent;

        if(limitTime != null)
        {
            activeX[0] = limitTime.localPosition.x;
        }
        if (limitWorth != null)
        {
            activeX[1] = limitWorth.localPosition.x;
        }
        if (btnGift != null)
        {
            activeX[2] = btnGift.transform.localPosition.x;
        }
	}
	void OnItemClick(GameObject btn){
		// Reports the clicked row's record to the owner that was registered in SetData.
		if(delShopItemInfo != null){
			delShopItemInfo(info);
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    // Only short remaining times tick each frame. For example, a remaining time of 5000 keeps
	    // the hour text set once by SetIDIPTimeLimit, while 90 counts down to 0.
	    if(curTime > 0 && curTime < 120)
        {
            curTime -= RealTime.deltaTime;
            // When the countdown passes zero it shows the same ended message that SetIDIPTimeLimit
            // uses for an expired window. After that curTime stays negative and the ticking stops.
            if(curTime < 0)
            {
                actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            }
            else
            {
                // Truncates to whole seconds, so 59.7 is shown as 59.
                SetTimeDesc((int)curTime);
            }
        }
	}

    void OnDestroy()
    {
        // Releases each icon texture loaded through FResourceMgr and clears the reference, so no
        // widget is left pointing at an unloaded asset.
        if (iconWeapon.mainTexture != null)
        {
            Resources.UnloadAsset(iconWeapon.mainTexture);
            iconWeapon.mainTexture = null;
        }

        if (iconLansquenet.mainTexture != null)
        {
            Resources.UnloadAsset(iconLansquenet.mainTexture);
            iconLansquenet.mainTexture = null;
        }

        if (iconItem.mainTexture != null)
        {
            Resources.UnloadAsset(iconItem.mainTexture);
            iconItem.mainTexture = null;
        }

        if (iconFrag.mainTexture != null)
        {
            Resources.UnloadAsset(iconFrag.mainTexture);
            iconFrag.mainTexture = null;
        }

        if (iconMat.mainTexture != null)
        {
            Resources.UnloadAsset(iconMat.mainTexture);
            iconMat.mainTexture = null;
        }
    }

    /// <summary>
    /// Redraws the row. A non-null record replaces the stored one first, and a null argument
    /// redraws the record already held.
    /// </summary>
    public void RefreshShowData(FShopItemInfo info = null)
    {
        if (info != null)
        {
            this.info = info;

            SetCfgInfo();
        }
        else
        {
            SetCfgInfo();
        }
    }

	/// <summary>
	/// Starts a row for a new record. It must run before RefreshShowData or a click, because it
	/// supplies the show type, store type and callback that the other methods read.
	/// </summary>
	public void SetData(FShopItemInfo info,int showType, int storeType, int priceType, FightShop.DelShopItemInfo fuc){
        firstQuality = 0;
        limitQuality = 0;
        // resID and revID are cleared because the daily branch of SetDataInfo never sets revID.
        // Without this reset, a previous record's revision could still turn on the lease layout.
        this.resID = 0;
		this.revID = 0;
		this.info = info;
        this.showType = showType;
        this.storeType = storeType;
        this.priceType = priceType;
        this.delShopItemInfo = fuc;

        // Hides the new and hot markers, the VIP and level labels, and resets the buy caption.
        // SetDataInfo and SetBuyVipAndLevelLimitDesc turn these back on only when the new record
        // calls for them.
        if (newPoint)
        {
            newPoint.SetActive(false);
        }

        if (hotPoint)
        {
            hotPoint.SetActive(false);
        }

        if (buyBtnLabel)
        {
            buyBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(106);
        }

        if (buyVipLimit)
        {
            buyVipLimit.gameObject.SetActive(false);
        }

        if (buyLevelLimit)
        {
            buyLevelLimit.gameObject.SetActive(false);
        }

        SetCfgInfo();
    }

    private void SetIDIPInfo()
    {

    }

	/// <summary>
	/// Copies the display and purchase fields out of the record variant that showType selects. If
	/// that variant is missing, the fields keep their current values and only the currency icon is
	/// refreshed.
	/// </summary>
	public void SetDataInfo(){
		if (showType == 2) {
			// A plain config item with no idip override. Its name is a fixed byte field, so it
			// goes through BytesToString rather than a UTF-8 decode.
			if(info.cfg != null && info.idip == null){
				nameLabel.text = "[-][ "+FTableMgr.BytesToString(ref info.cfg.szName)+" ]";
				iPrice = info.cfg.iPrice;
                price.text = iPrice.ToString();
                dayTotalLabel.gameObject.SetActive(false);
				id = info.cfg.iID;
				// Only the first bundled item supplies the icon, quality and lease details.
				resID = info.cfg.astItems[0].iResID;
				revID = info.cfg.astItems[0].iRevID;
				shopType = info.cfg.chShopType;

                priceOff.gameObject.SetActive(false);

				priceType = info.cfg.chPriceType;
			}else if(info.idip != null){
                nameLabel.text = "[-][ " + System.Text.Encoding.UTF8.GetString(info.idip.szName) + " ]";
                // When the discount price equals the list price, no strike-through is shown. For
                // example, iPrice 100 with iDiscountPrice 80 charges 80, shows 100 as the original
                // price and shows the discount badge.
                if (info.idip.iDiscountPrice == info.idip.iPrice)
                {
                    priceOff.gameObject.SetActive(false);
                    iPrice = info.idip.iPrice;
                    price.text = iPrice.ToString();
                }
                else
                {
                    priceOff.gameObject.SetActive(true);
                    iPrice = info.idip.iDiscountPrice;

                    originalPrice.text = info.idip.iPrice.ToString();
                    price.text = iPrice.ToString();
                }
				
				dayTotalLabel.gameObject.SetActive(false);

				priceType = info.idip.chPriceType;
				id = info.idip.iID;
				resID = info.idip.astItems[0].iResID;
				revID = info.idip.astItems[0].iRevID;
				shopType = info.idip.chShopType;

				// Status 1 shows the new marker and 2 shows the hot marker. Any other status
				// leaves both hidden, as SetData set them.
				if(info.idip.chStatus == 1){
					if(newPoint){
						newPoint.SetActive(true);
					}
				}else if(info.idip.chStatus == 2){
					if(hotPoint){
						hotPoint.SetActive(true);
					}
				}
			}
		} else if (showType == 1) {                 //菜单每日限购
			if(info.dailyCfg != null){
				priceType = info.dailyCfg.chPriceType;
				nameLabel.text = "[-][ "+System.Text.Encoding.UTF8.GetString(info.dailyCfg.szName)+" ]";
				iPrice = info.dailyCfg.iPrice;
                price.text = iPrice.ToString();

                dayTotalLabel.gameObject.SetActive(true);

                // Shows the purchase count against the daily limit, for example 3/5.
                dayTotalLabel.text = info.dailyCfg.iBuyCount.ToString() +"/"+ info.dailyCfg.iBuyCountLimit.ToString();

				id = info.dailyCfg.iID;
				// This branch sets no revID, so daily items never use the lease layout.
				resID = info.dailyCfg.iResID1;
				shopType = info.dailyCfg.chShopType;

                priceOff.gameObject.SetActive(false);
			}

		}
		SetPriceType();
	}

	/// <summary>
	/// Hides all five currency icons, then shows the one matching priceType. Codes that match none
	/// of them leave no currency icon.
	/// </summary>
	private void SetPriceType()
    {
        priceTypePVP.gameObject.SetActive(false);
        priceTypeChlg.gameObject.SetActive(false);
        priceTypeGuild.gameObject.SetActive(false);
        priceTypeGold.gameObject.SetActive(false);
        priceTypeDiamond.gameObject.SetActive(false);

        // Per the field comments, codes 4, 5 and 6 are the marble, soul-stone and guild-coin
        // currencies. Gold and diamond come from the PriceType enum.
        if (priceType == 4)
        {
            priceTypePVP.gameObject.SetActive(true);
        }
        else if (priceType == 5)
        {
            priceTypeChlg.gameObject.SetActive(true);
        }
        else if (priceType == 6)
        {
            priceTypeGuild.gameObject.SetActive(true);
        }
        else if (priceType == (byte)tdrStruct.PriceType.EPRICETYPE_GOLD)
        {
            priceTypeGold.gameObject.SetActive(true);
        }
        else if (priceType == (byte)tdrStruct.PriceType.EPRICETYPE_DIAMOND)
        {
            priceTypeDiamond.gameObject.SetActive(true);
        }
	}


    /// <summary>
    /// IDIP信息处理
    /// </summary>
    private void SetIDIPActive()
    {
        // Every limit widget is hidden first, so a reused row drops the previous record's tags and
        // only the active record's limits reappear.
        if (dailyTag) { dailyTag.SetActive(false); }
        if (limitTime) { limitTime.gameObject.SetActive(false); }
        if (limitWorth) { limitWorth.gameObject.SetActive(false); }

        if (info.idip == null) { return; }
        // chType picks the limit widgets: 3 runs both the count-limit step and the worth panel, 1
        // only the count-limit step, and 2 only the worth panel.
        switch (info.idip.chType)
        {
            case 3:
                SetIDIPCountLimit();
                SetIDIPWorth();
                break;
            case 1:
                SetIDIPCountLimit();
            	break;
            case 2:
                SetIDIPWorth();
                break;
        }

        // A cycle type of 1 marks a limit that refreshes daily and shows the daily tag.
        if(dailyTag && info.idip.iCycleType == 1) //每日刷新
        {
            dailyTag.SetActive(true);
        }

        SetIDIPTimeLimit();
    }

    /// <summary>
    /// 设置时间限制
    /// </summary>
    private void SetIDIPTimeLimit()
    {
        // An end time of zero means there is no time limit, so no timer is shown.
        if (info.idip.dwTimeEnd <= 0) { return; }
        // Offers whose window is wider than 1000*60*60*24 also get no timer.
        if (info.idip.dwTimeEnd - info.idip.dwTimeStart > 1000 * 60 * 60 * 24) { return; }

        // Stops any countdown left from an earlier record before it is decided whether a new one
        // starts.
        curTime = -1;

        if (limitTime) { limitTime.gameObject.SetActive(true); }

        // Server time is compared with the window. Before the start it shows the not-started
        // message, and after the end the ended message. In both cases curTime stays -1, so the
        // text is fixed.
        uint now = FGlobalPlayerData.Instance.NowServerTime;
        
        // 限时未开启
        if(now < info.idip.dwTimeStart)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(509);
            return;
        }

        // 已过限时
        if (now > info.idip.dwTimeEnd)
        {
            actives[0].text = FTableMgr.Instance.GetPopMsgStr(508);
            return;
        }

        // Remaining seconds seed the countdown. For example, end 1000 and now 940 gives 60, so the
        // label shows 60 through the seconds format and Update ticks it from there.
        now = info.idip.dwTimeEnd -  now;
        curTime = now;

        SetTimeDesc((int)now);
    }

    /// <summary>
    /// 设置时间显示
    /// </summary>
    private void SetTimeDesc(int time)
    {
        // 大于1天
        if (time > 60*60*24)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), time / (60 * 60 * 24));
            return;
        }
        // 大于1小时
        if (time > (60 * 60))
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), time/(60*60));
            return;
        }
        // 大于1分钟
        if(time > 60)
        {
            actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), time/60);
            return;
        }
        actives[0].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000008), time);
    }

    /// <summary>
    /// 设置物品限购信息
    /// </summary>
    private void SetIDIPCountLimit()
    {
    }

    /// <summary>
    /// 设置物品价值信息
    /// </summary>
    private void SetIDIPWorth()
    {
        // Remaining purchases are the individual limit minus the count already bought. For
        // example, a limit of 5 with 2 bought fills the message with 3 and 5.
        var count = FBusinessMgr.Instance.GetShopCountLimitCurCount( info.idip.iID);
        if (limitWorth)
        {
            limitWorth.gameObject.SetActive(true);
        }
        actives[2].text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000032), info.idip.iIndividualLimitCount - count, info.idip.iIndividualLimitCount);

    }



    /// <summary>
    /// 设置广告信息
    /// </summary>
    private void SetTipsAD()
    {
        if (info.tips == null || (info.tips != null))
        {
            ad.gameObject.SetActive(false);
            nameLabel.transform.parent.gameObject.SetActive(true);
            return;
        }

        ad.gameObject.SetActive(true);
        nameLabel.transform.parent.gameObject.SetActive(false);
        // Picks the ad texture family from the shop category. Categories other than weapon, role
        // and consumable load no ad.
        switch ((tdrStruct.ShopType)shopType)
        {
            case tdrStruct.ShopType.EST_WEAPON: SetWeaponTipsAD(); break;
            case tdrStruct.ShopType.EST_ROLE: SetRoleTipsAD(); break;
            case tdrStruct.ShopType.EST_CONSUMABLE:SetConsumTipsAD();break;
        }
    }

	/// <summary>
	/// Draws the whole row. SetDataInfo must run first because every later step reads the id,
	/// resID, revID, shopType and priceType it fills in. An early return in a type branch also
	/// skips the lease and permanent-marker step at the end.
	/// </summary>
	public void SetCfgInfo(){
		SetDataInfo ();

        SetIDIPActive();

        SetTipsAD();

        SetBuyVipAndLevelLimitDesc(info.idip);

        string iconName = null;
        if(rating){
            rating.gameObject.SetActive(false);
		}
		if(forever){
			forever.SetActive(false);
		}
		// The weapon and mercenary tables are both looked up by the same resID. Only the record
		// that matches the shop type's branch is used.
		tdrStruct.ResWeaponType resWeapon = FTableMgr.Instance.weaponTypeTable.FindRecord(this.resID);
        tdrStruct.ResLansquenetBase resLansquenet = FTableMgr.Instance.lansquenetBaseTable.FindRecord(this.resID);
		tdrStruct.ResItemRevInfo revision = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
		int color = 0;
        // Each branch enables exactly one of the five icon textures and hides the other four.
        if (shopType == (sbyte)tdrStruct.ShopType.EST_WEAPON)
        {
            this.iconWeapon.gameObject.SetActive(true);
            this.iconLansquenet.gameObject.SetActive(false);
            this.iconItem.gameObject.SetActive(false);
            this.iconFrag.gameObject.SetActive(false);
            this.iconMat.gameObject.SetActive(false);
            fragSprite.gameObject.SetActive(false);

            otherPro.gameObject.SetActive(true);
            // Shows the weapon's power at its maximum level, computed by GetWeaponMaxPower.
            fightPower.text = FTableMgr.Instance.GetPopMsgStr(657) +" "+ GetWeaponMaxPower(resID).ToString();
            SetItemTypeIconName(resID);

			// The revision's quality takes priority over the table's base quality, so a revised
			// weapon shows its own stars.
			if(revision != null){
				firstQuality = revision.iQuality;
			}else if(resWeapon != null){
                firstQuality = resWeapon.iWeaponQuality;
			}

			if(resWeapon != null){
				limitQuality = resWeapon.iWeaponQualityLimit;

				SetQuality(firstQuality, steps);
				SetQuality(limitQuality,maxQualitys, false);

                iconName = FTableMgr.BytesToString(ref resWeapon.stWeaponIconPath.szItemIconPath2);
				FResourceMgr.Instance.LoadTexture(iconWeapon, iconName);
                string temp = FTableMgr.BytesToString(ref resWeapon.szWeaponRatings);
                // A null ratings string hides the rating badge. A non-null one replaces its
                // sprite.
                if (rating && temp != null)
                {
                    rating.spriteName = temp;
                }

                if (rating != null)
                {
                    rating.gameObject.SetActive(temp != null);
                }

                // The table quality is turned into a color index, and that index picks the frame
                // line and corner sprites.
                color = StorageModule.Instance.GetColorIndexByQuality(firstQuality);
                qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(color);
                if (qualityAngle != null)
                {
                    qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(color);
                }
            }
			else{
				return;
			}
        }
        else if (shopType == (sbyte)tdrStruct.ShopType.EST_ROLE)
        {
            this.iconWeapon.gameObject.SetActive(false);
            this.iconLansquenet.gameObject.SetActive(true);
            this.iconItem.gameObject.SetActive(false);
            this.iconFrag.gameObject.SetActive(false);
            this.iconMat.gameObject.SetActive(false);
            fragSprite.gameObject.SetActive(false);

            otherPro.gameObject.SetActive(true);
            if (buyBtnLabel)
            {
                // Mercenaries use a different buy-button caption from the default one that SetData
                // sets.
                buyBtnLabel.text = FTableMgr.Instance.GetPopMsgStr(516);
            }

            fightPower.text = FTableMgr.Instance.GetPopMsgStr(513) +" "+ GetLansquenetMaxPower(resID).ToString();
            SetItemTypeIconName(resID);

			if(revision != null){
				firstQuality = revision.iQuality;
			}else if(resLansquenet != null){
				firstQuality = resLansquenet.iInitQuality;
			}

			if(resLansquenet != null){
				limitQuality = resLansquenet.iMaxQuality;

				SetQuality(firstQuality, steps);
				SetQuality(limitQuality,maxQualitys, false);

                iconName = FTableMgr.BytesToString(ref resLansquenet.szBodyPath);
                FResourceMgr.Instance.LoadTexture(iconLansquenet, iconName);

                color = StorageModule.Instance.GetColorIndexByQuality(firstQuality);
                qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(color);
                if (qualityAngle != null)
                {
                    qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(color);
                }
            }
			else{
				return;
			}
        }
        else if (shopType == (sbyte)tdrStruct.ShopType.EST_WWEAPONPIECE)    //碎片
        {
            this.iconWeapon.gameObject.SetActive(false);
            this.iconLansquenet.gameObject.SetActive(false);
            this.iconItem.gameObject.SetActive(false);
            this.iconFrag.gameObject.SetActive(true);
            this.iconMat.gameObject.SetActive(false);
            fragSprite.gameObject.SetActive(true);

            otherPro.gameObject.SetActive(false);

            // Fragments take their frame color from the item resource record. Their icon is the
            // icon of the weapon that iComposeID points to.
            color = info.res.iColor;
            qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(color);
            if (qualityAngle != null)
            {
                qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(color);
            }
             
            tdrStruct.ResWeaponType cfgWeapon = FTableMgr.Instance.weaponTypeTable.FindRecord(info.res.iComposeID);
            // With no weapon record for the compose target, the fragment icon is hidden and the
            // lease step is skipped.
            if(cfgWeapon == null)
            {
                iconFrag.gameObject.SetActive(false);
                return;
            }
            else
            {
                iconName = FTableMgr.BytesToString(ref cfgWeapon.stWeaponIconPath.szItemIconPath2);
                FResourceMgr.Instance.LoadTexture(iconFrag, iconName);
            }
        }
        else if (shopType == (sbyte)tdrStruct.ShopType.EST_MATERIALMODULE)
        {
            this.iconWeapon.gameObject.SetActive(false);
            this.iconLansquenet.gameObject.SetActive(false);
            this.iconItem.gameObject.SetActive(false);
            this.iconFrag.gameObject.SetActive(false);
            this.iconMat.gameObject.SetActive(true);
            fragSprite.gameObject.SetActive(false);

            otherPro.gameObject.SetActive(false);
            iconName = FTableMgr.BytesToString(ref info.res.szSmallIconPath);

            color = info.res.iColor;
            qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(color);
            if (qualityAngle != null)
            {
                qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(color);
            }

            // An empty small-icon path hides the material icon instead of loading it, and ends the
            // drawing early.
            if (!string.IsNullOrEmpty(iconName))
            {
                FResourceMgr.Instance.LoadTexture(iconMat, iconName);
            }
            else
            {
                iconMat.gameObject.SetActive(false);
                return ;
            }
        }        
        else{
            // Every other shop type is drawn as a generic item with its large icon and the item's
            // own color.
            this.iconWeapon.gameObject.SetActive(false);
            this.iconLansquenet.gameObject.SetActive(false);
            this.iconItem.gameObject.SetActive(true);
            this.iconFrag.gameObject.SetActive(false);
            this.iconMat.gameObject.SetActive(false);
            fragSprite.gameObject.SetActive(false);

            otherPro.gameObject.SetActive(false);
            color = info.res.iColor;
            iconName = FTableMgr.BytesToString(ref info.res.szLargeIconPath);

            FResourceMgr.Instance.LoadTexture(iconItem, iconName);

            qualityLine.spriteName = StorageModule.Instance.GetQualityLineImgName(color);
            if (qualityAngle != null)
            {
                qualityAngle.spriteName = StorageModule.Instance.GetQualityAngleImgName(color);
            }
        }

        // A lease weapon from either record variant redraws its stars from the revision and hands
        // off to SetLeaseInfo. That call replaces the power text and frame sprites set above.
        if ((info.cfg!= null || info.idip != null) && FWeaponUtil.Instance.IsLeaseWeaponByRevID(revID))
        {
            if(revision != null)
            {
                firstQuality = revision.iQuality;
                SetLeaseInfo(resID,revID);
                SetQuality(firstQuality, steps);
            }
        }
        else
        {
            // Non-lease weapons show the permanent marker. SetLeaseInfo(0,0) resets the lease
            // panel and returns before touching power or quality.
            if(shopType == (sbyte)tdrStruct.ShopType.EST_WEAPON && forever)
            {
                forever.SetActive(true);
            }
            
            SetLeaseInfo(0,0);
        }
	}

	public void OnBtnBuyClick(GameObject btn){

	    // Daily items use the daily purchase request with the stored store type. Other showType
	    // values send nothing.
	    if (showType == 1)
	    {
            // 每日
	        FGameRoot.Instance.businessMgr.HandlePVPCLGBuyReq(id,iPrice, storeType, 1, 1);
	    }
	    else if (showType == 2)
	    {
            // IDIP
            if (!FGameRoot.Instance.businessMgr.CheckIsLevelAndVipEnable(info.idip, true))
            {
                return;
            }

	        // Sends the shop category, record id, the price actually shown (the discounted price
	        // if there is one) and the currency code.
	        FGameRoot.Instance.businessMgr.HandleBuyReq(shopType, id, iPrice, (sbyte)priceType, 1, 0); 
        }
    }

	private void SetQuality(int quality, UISprite[] qualitys, bool mask = true){
		// Negative qualities are clamped to 0 before the star layout is worked out.
		if(quality < 0){
			quality = 0;
		}

		int type = 0;
		int nCount = 0;
		GetQualtiyFlagInfo(quality, out type, out nCount);
		SetStar(type, nCount, qualitys, mask);
	}

	/// <summary>
	/// Splits a quality into a tier (flag) and a number of filled stars (num), with
	/// mQualityLvlMaxCount stars per tier. With a count of 5, quality 7 gives flag 1 and num 2, and
	/// quality 10 gives flag 1 and num 5.
	/// </summary>
	private void GetQualtiyFlagInfo(int quality, out int flag, out int num)
    {
		// Exact multiples fill a whole tier instead of starting the next one with zero stars.
		// Quality 0 would give flag -1, so it is raised to flag 0 and num stays at the full count.
		if(quality % StorageModule.mQualityLvlMaxCount == 0)
        {
			flag = quality / StorageModule.mQualityLvlMaxCount - 1;
			num = StorageModule.mQualityLvlMaxCount;

            if(flag < 0)
            {
                flag = 0;
            }
		}
        else
        {
			flag = (quality / StorageModule.mQualityLvlMaxCount);
            num = (quality % StorageModule.mQualityLvlMaxCount);
		}
	}

	/// <summary>
	/// Fills the first nCount slots with the tier's star sprite. The other slots get the tier's
	/// grey sprite and are shown only when mask is true. An unknown tier returns without changing
	/// any slot.
	/// </summary>
	private void SetStar(int type, int nCount, UISprite[] qualitys, bool mask = true){
		string starName;
		string starMask;
		
		switch(type)
		{
			case (int)EStarFlagType.ESTAR:
                starName = QualtiyStar;
                starMask = QualtiyStarMask;
				break;
			case (int)EStarFlagType.EMOON:
                starName = QualtiyMoon;
                starMask = QualtiyMoonMask;
				break;
			case (int)EStarFlagType.ESUN:
                starName = QualtiySun;
                starMask = QualtiySunMask;
				break;
			default:
				return;
		}
		
		for(int i=0; i<qualitys.Length; ++i){
			if(i < nCount){
				qualitys[i].spriteName = starName;
                qualitys[i].gameObject.SetActive(true);
            }else{
                qualitys[i].spriteName = starMask;
                qualitys[i].transform.gameObject.SetActive(mask);
            }
        }
    }

	/// <summary>
	/// Works out a mercenary's highest possible power. It builds a detail at level 1 with every
	/// equipment and attribute level at 1 and the initial quality, then asks the temp data for its
	/// maxed copy. It returns 0 when the table has no record.
	/// </summary>
	private int GetLansquenetMaxPower(int nResID){
        tdrStruct.ResLansquenetBase res_lansquenet = FTableMgr.Instance.lansquenetBaseTable.FindRecord(nResID);
		if(res_lansquenet == null){
			return 0;
		}
		FTempLansquenetData temp_obj = new FTempLansquenetData();
		protocol.LansquenetDetail lansquenet_detail = new protocol.LansquenetDetail();
		lansquenet_detail.wHelmetLevel = 1;
		lansquenet_detail.wJacketLevel = 1;
		lansquenet_detail.wTrousersLevel = 1;
		lansquenet_detail.wGlovesLevel = 1;
		lansquenet_detail.wShoesLevel = 1;
		lansquenet_detail.wAttr1Level = 1;
		lansquenet_detail.wAttr2Level = 1;
		lansquenet_detail.wAttr3Level = 1;
		lansquenet_detail.wAttr4Level = 1;
		lansquenet_detail.wAttr5Level = 1;
		lansquenet_detail.wAttr6Level = 1;
		lansquenet_detail.wAttr7Level = 1;
		lansquenet_detail.wAttr8Level = 1;
		lansquenet_detail.wLevel = 1;
        lansquenet_detail.bQuality = (byte)res_lansquenet.iInitQuality;
        // The table is looked up by the nResID argument, while the item id put into the detail
        // comes from the record's resource entry.
        lansquenet_detail.iResId = info.res.iItemResId;
		
		temp_obj.Init(lansquenet_detail);
		FTempLansquenetData max_temp_data = temp_obj.GetMaxData();
		
		return max_temp_data.attrCalculator.BattlePower;
	}
	
	/// <summary>
	/// Gets a level-1 weapon detail only to read its level limits. It then builds a detail at the
	/// maximum level and returns that detail's limit battle power. Either lookup failing returns 0.
	/// </summary>
	private int GetWeaponMaxPower(int nResID){
        WeaponDetail_TssSdt weapon_detail = FWeaponUtil.Instance.GetWeaponLevelDetail(nResID, 1, 0, false);
		if(weapon_detail == null){
			return 0;
		}

        int nMaxLevel;
        int nMaxStrength;
		FWeaponUtil.Instance.GetWeaponMaxLevelLimit( weapon_detail, out nMaxLevel, out nMaxStrength );
        weapon_detail = FWeaponUtil.Instance.GetWeaponLevelDetail(info.res.iItemResId, nMaxLevel, 0, false);
		if(weapon_detail == null){
			return 0;
		}
		return FWeaponUtil.Instance.GetWeaponLimitBattlePower(weapon_detail);
	}

    /// <summary>
    /// Weapons and warriors show a type icon and name indexed by subtype. A subtype outside the
    /// icon table's range falls back to index 0, and other item types, or a missing record, hide
    /// both widgets.
    /// </summary>
    private void SetItemTypeIconName(int nResID)
    {
        tdrStruct.ResItemInfo res = FTableMgr.Instance.itemDescTable.FindRecord(nResID);
        if(res != null)
        {
            if(res.iType == (int)tdrStruct.ItemType.EIT_WEAPON)
            {
                if (typeIcon) { typeIcon.gameObject.SetActive(true); }
                if (typeName) { typeName.gameObject.SetActive(true); }

                if (res.iSubType >= 0 && res.iSubType < StorageModule.mItemSubTypeIcon.Length)
                {
                    if (typeIcon) { typeIcon.spriteName = StorageModule.mItemSubTypeIcon[res.iSubType]; }
                    if (typeName) { typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemWeaponTypeStr[res.iSubType]); }
                }
                else
                {
                    if (typeIcon) { typeIcon.spriteName = StorageModule.mItemSubTypeIcon[0]; }
                    if (typeName) { typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemWeaponTypeStr[0]); }
                }
            }
            else if(res.iType == (int)tdrStruct.ItemType.EIT_WWARRIOR)
            {
                if (typeIcon) { typeIcon.gameObject.SetActive(true); }
                if (typeName) { typeName.gameObject.SetActive(true); }

                if (res.iSubType >= 0 && res.iSubType < StorageModule.mItemSubTypeIcon.Length)
                {
                    if (typeIcon) { typeIcon.spriteName = StorageModule.mItemSubTypeIcon[res.iSubType]; }
                    if (typeName) { typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemLansqTypeStr[res.iSubType]); }
                }
                else
                {
                    if (typeIcon) { typeIcon.spriteName = StorageModule.mItemSubTypeIcon[0]; }
                    if (typeName) { typeName.text = FTableMgr.Instance.GetPopMsgStr(StorageModule.mItemLansqTypeStr[0]); }
                }
            }
            else
            {
                if (typeIcon) { typeIcon.gameObject.SetActive(false); }
                if (typeName) { typeName.gameObject.SetActive(false); }
            }
        }
        else
        {
            if (typeIcon) { typeIcon.gameObject.SetActive(false); }
            if (typeName) { typeName.gameObject.SetActive(false); }
        }
    }

    /// <summary>
    /// Resets the lease widgets first, so a call with revID 0 shows the non-lease layout. When a
    /// lease revision is found, the max-quality row is hidden and the lease time is shown.
    /// </summary>
    private void SetLeaseInfo(int resID, int revID)
    {
        if(leaseInfoTrans) { leaseInfoTrans.gameObject.SetActive(false); }
        if (labelLeaseTime) { labelLeaseTime.text = string.Empty; }
        if (maxQualityGo) { maxQualityGo.SetActive(true); }

        if (revID == 0) { return; }

        tdrStruct.ResItemRevInfo rev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
        if (rev == null) { return; }

        if (maxQualityGo) { maxQualityGo.SetActive(false); }

        int nLeaseValue = rev.iLeaseTime;
        if(leaseInfoTrans)
        {
            if (nLeaseValue > 0)
            {
                // iLeaseTime is in minutes, so it is multiplied by 60 to get seconds. For example,
                // 1500 minutes gives 1 day and 1 hour, and the zero minutes part is left out of
                // the text.
                TimeSpan timeSpan = new TimeSpan(0, 0, nLeaseValue * 60);
                string showTimeDetailText = string.Empty;

                if (timeSpan.Days > 0)
                {
                    showTimeDetailText += string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), timeSpan.Days);
                }

                if (timeSpan.Hours > 0)
                {
                    showTimeDetailText += string.Format(FTableMgr.Instance.GetPopMsgStr(1000006), timeSpan.Hours);
                }

                if (timeSpan.Minutes > 0)
                {
                    showTimeDetailText += string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), timeSpan.Minutes);
                }

                if (labelLeaseTime) { labelLeaseTime.text = showTimeDetailText; }

                leaseInfoTrans.gameObject.SetActive(true);
            }
            else
            {
                leaseInfoTrans.gameObject.SetActive(false);
            }
        }

        // Builds a level-1 detail and applies the revision to it. The power and quality shown then
        // belong to the leased variant, not to the base weapon.
        WeaponDetail_TssSdt weaponLevelDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(resID,1,0);
        if( weaponLevelDetail == null ){ return; }
        if (!FWeaponUtil.Instance.ReviseWeaponDetail(weaponLevelDetail, revID)) { return ;}

        if (fightPower) { fightPower.text = FTableMgr.Instance.GetPopMsgStr(130)+" "+ FWeaponUtil.Instance.GetWeaponBattlePower(weaponLevelDetail).ToString(); }

        string desc = string.Empty;
        int color = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(weaponLevelDetail.bQuality,out desc);
        // The sprite names are built from the color index: 3 gives T_Icon_Quality_03 for the line
        // and T_Icon_Quality_03_1 for the corner.
        if (qualityLine) { qualityLine.spriteName = "T_Icon_Quality_0" + color.ToString(); }

        if (qualityAngle) { qualityAngle.spriteName = "T_Icon_Quality_0" + color.ToString() + "_1"; }
    }

    private void SetWeaponTipsAD()
    {
        // iParam values 0 to 7 choose one of eight weapon ad textures. Any other value leaves the
        // path null.
        int type = info.tips.iParam;
        string path = null;
        switch (type)
        {
            case 0: path = "WeaponAD00"; break;
            case 1: path = "WeaponAD01"; break;
            case 2: path = "WeaponAD02"; break;
            case 3: path = "WeaponAD03"; break;
            case 4: path = "WeaponAD04"; break;
            case 5: path = "WeaponAD05"; break;
            case 6: path = "WeaponAD06"; break;
            case 7: path = "WeaponAD07"; break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(path) );
    }
    private void SetRoleTipsAD()
    {
        // Same 0 to 7 mapping as the weapon ads, for the mercenary ad textures.
        int type = info.tips.iParam;
        string path = null;
        switch (type)
        {
            case 0: path = "LansquentAD00"; break;
            case 1: path = "LansquentAD01"; break;
            case 2: path = "LansquentAD02"; break;
            case 3: path = "LansquentAD03"; break;
            case 4: path = "LansquentAD04"; break;
            case 5: path = "LansquentAD05"; break;
            case 6: path = "LansquentAD06"; break;
            case 7: path = "LansquentAD07"; break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(path));
    }
    private void SetConsumTipsAD()
    {
        // Same 0 to 7 mapping, for the consumable ad textures.
        int type = info.tips.iParam;
        string path = null;
        switch (type)
        {
            case 0: path = "ConsumAD00"; break;
            case 1: path = "ConsumAD01"; break;
            case 2: path = "ConsumAD02"; break;
            case 3: path = "ConsumAD03"; break;
            case 4: path = "ConsumAD04"; break;
            case 5: path = "ConsumAD05"; break;
            case 6: path = "ConsumAD06"; break;
            case 7: path = "ConsumAD07"; break;
        }
        FResourceMgr.Instance.LoadTexture(ad, FGameRoot.Instance.idipActiveMgr.GetIdipResPath(path));
    }

    /// <summary>
    /// Shows the level and VIP purchase limits of an idip record. A null record, as with plain
    /// config or daily items, leaves both labels hidden from SetData.
    /// </summary>
    private void SetBuyVipAndLevelLimitDesc(ShopCfg idip)
    {
        if (idip == null) return;

        // A maximum level of 0 means there is no level limit. Different min and max values show a
        // range such as 10-20, and equal values show a single level.
        if(idip.chBuyableMaxLevel != 0 && buyLevelLimit != null)            // 有限购等级限制
        {
            if (idip.chBuyableMinLevel != idip.chBuyableMaxLevel)
            {
                buyLevelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700438), idip.chBuyableMinLevel + "-" + idip.chBuyableMaxLevel);
            }
            else
            {
                buyLevelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700438), idip.chBuyableMaxLevel);
            }
            buyLevelLimit.gameObject.SetActive(true);
        }

        // VIP limits follow the same rule. Either the range text or the single-level text is built
        // first, then placed inside the shared VIP message.
        if(idip.chVIPLevelMax != 0 && buyVipLimit != null)
        {
            if(idip.chVIPLevelMax != idip.chVIPLevelMin)
            {
                string temp = string.Format(FTableMgr.Instance.GetPopMsgStr(1000033), idip.chVIPLevelMin, idip.chVIPLevelMax);

                buyVipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000035), temp);
            }
            else
            {
                string temp = string.Format(FTableMgr.Instance.GetPopMsgStr(1000034), idip.chVIPLevelMax);

                buyVipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000035), temp);
            }
            buyVipLimit.gameObject.SetActive(true);
        }
    }

    private void AdjustActivePosition()
    {
        if (limitTime == null || limitWorth == null)
        {
            return;
        }

        var pos = limitWorth.localPosition;
        if(btnGift.activeSelf)
        {
            pos.x = this.activeX[1];
        }
        else
        {
            pos.x = this.activeX[2];
        }
        limitWorth.localPosition = pos;

        pos = limitTime.localPosition;
        if(limitWorth.gameObject.activeSelf)
        {
            if(btnGift.activeSelf)
            {
                pos.x = this.activeX[0];
            }
            else
            {
                pos.x = this.activeX[1];
            }
        }
        else
        {
            pos.x = limitWorth.localPosition.x;
        }
        limitTime.localPosition = pos;
    }

}
