/*
 * Renders one weapon's details as a panel of ten attribute rows and five quality marks, and shows
 * comparison deltas set from outside. Init builds the child rows once. SetWeaponInfo stores the
 * detail and mode, then fills the header (quality, level, battle power, name, icon, type, equip
 * status) and the attribute values. FUIWeaponCompare then calls SetCombatIndicator and
 * SetItemIndicator to overlay differences. bLimitMode switches every value to its limit
 * counterpart.
 */
using UnityEngine;
using System.Collections.Generic;

public class FUIWeaponInfoItem : MonoBehaviour 
{
	//武器名
	public UILabel weaponName;
	// 武器品质
	public UISprite curQualityFlag;
	// 武器品质高亮
	public UISprite curQualityFlagEx;
	// 战力
	public FUIPropertyItem battlePower;

	// 武器图标
	public UITexture weaponIcon;
	// 装备情况	
	public UILabel weaponEquipInfo;
	// 武器等级
	public UILabel weaponLvl;
	// 武器类型
	public UISprite weaponTypeFlag;
	
	// 武器属性Grid
	public UIGrid weaponPropertyGrid;
	
	// 武器属性预制
	public GameObject weaponPropertyPrefab;
	
	// 武器品质Grid
	public UIGrid weaponQualityGrid;
	
	// 武器品质预制
	public UISprite weaponQualityPrefab;
	
	// 武器数据
	public WeaponDetail_TssSdt targetDetail;
	
	//是否是武器极限属性
	[HideInInspector]
	public bool bLimitMode = false;
	
	// 属性子项
	private List<FUIPropertyItem> propertyList = new List<FUIPropertyItem>();

	// 品质子项列表
	private List<UISprite> qualityList = new List<UISprite>();
	
	//======================================//
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Each call adds another ten property rows and five quality sprites, so the lists grow with
	/// repeated calls. A child without FUIPropertyItem is left out of propertyList.
	/// </summary>
	public void Init()
	{
		GameObject go = null;
		FUIPropertyItem propItem = null;
		
		//初始化10项属性
		for(int i = 0;i < 10;i ++)
		{
			go = NGUITools.AddChild(weaponPropertyGrid.gameObject,weaponPropertyPrefab);
			if(go == null)
				continue;
			go.name = i.ToString();
			
			propItem = go.GetComponent<FUIPropertyItem>();
			if(propItem == null)
				continue;
			
			propItem.PropertyName = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.propertyNameList[i]);
			propertyList.Add(propItem);
		}
		//初始化品质显示
		for(int i = 0;i < 5;i ++)
		{
			go = NGUITools.AddChild(weaponQualityGrid.gameObject,weaponQualityPrefab.gameObject);
			if(go == null)
				continue;
			
			go.name = i.ToString();
			
			// Quality sprites start hidden; SetWeaponBanseInfo shows as many as the stream count
			// allows.
			qualityList.Add(go.GetComponent<UISprite>());
			
			go.SetActive(false);
		}
	}

	protected string weaponIconPath = string.Empty;
	/// <summary>
	/// A null detail hides the whole item and skips every refresh. Otherwise the header is filled
	/// before the attribute rows and the item is shown.
	/// </summary>
	public void SetWeaponInfo(WeaponDetail_TssSdt detail,bool bLimit,bool isSrc)
	{
		targetDetail = detail;
		bLimitMode = bLimit;
		if(detail == null)
		{
			this.gameObject.SetActive(false);
			return;
		}

		SetWeaponBanseInfo(isSrc);
		
		//更新显示属性
		UpdateWeaponPropertyShows();
		this.gameObject.SetActive(true);
	}


	/// <summary>
	/// Expects propertyList to hold ten rows, as Init builds when every child has the component.
	/// Row i shows attribute i+1.
	/// </summary>
	private void UpdateWeaponPropertyShows()
	{
		WeaponDetail_TssSdt detail = targetDetail;
		if(detail == null)
			return;
		
		FUIPropertyItem propItem = null;
		
		ValueType valueType = ValueType.VALUE_TYPE_INT;
		float value = 0;
		float plusvalue =0;
		string formatValue = string.Empty;
		
		float limitValue = 0.0f;

		for(int i = 0;i < 10;i ++)
		{
			propItem = propertyList[i];
			if(propItem == null)
				continue;
			
			plusvalue = FWeaponUtil.Instance.GetWeaponAttrValueAddtion(detail,i + 1);

			if(!bLimitMode)
			{
				value = FWeaponUtil.Instance.GetWeaponAttrValue(detail,i + 1,out valueType);
				value *= plusvalue;
			}
			else
			{
				FWeaponUtil.Instance.GetWeaponAttrLimitValue(detail,i + 1,out value,out limitValue,out valueType);
				value *= plusvalue;
			}
			
			formatValue = FWeaponUtil.Instance.GetFormatValueString(value,valueType);

			// The delta text is cleared here, so indicators must be applied after this refresh.
			propItem.PropertyUpValue = string.Empty;
			propItem.PropertyValue = formatValue;
		}
	}

	//更新详细属性
	private void SetWeaponBanseInfo(bool isSrc)
	{
		WeaponDetail_TssSdt detail = targetDetail;
		if(detail == null)
			return;
		
		int qualityID = 0;

		// The quality id comes from bQuality or bQualityLimit. A missing quality record aborts
		// before anything else on the item is updated.
		if(!bLimitMode)
		{
			qualityID = detail.bQuality;
		}
		else
		{
			qualityID = detail.bQualityLimit;
		}
		tdrStruct.ResWeaponQuality qualityInfo = FTableMgr.Instance.weaponQualityTable.FindRecord(qualityID);
		if(qualityInfo == null)
		{
			FDebug.LogWarning("[FUIWeaponUpgrade]::SetWeaponQualityValyue qualityInfo is null!");
			return;
		}

		int combatinfluence = 0;
		if(!bLimitMode)
		{
			combatinfluence = FWeaponUtil.Instance.GetWeaponBattlePower(detail);
		}
		else
		{
			combatinfluence = FWeaponUtil.Instance.GetWeaponLimitBattlePower(detail);
		}
		// 战力
		if(battlePower)
		{
			battlePower.PropertyValue = combatinfluence.ToString();
			battlePower.PropertyUpValue = string.Empty;
		}

		// 等级
		if(weaponLvl)
		{
			if(!bLimitMode)
			{
				weaponLvl.text = "LV." + detail.nLevel;
			}
			else
			{
				// Limit mode shows the quality record's level limit in place of the weapon's
				// current level.
				weaponLvl.text = "LV." + qualityInfo.iQualityLevelLimit;
			}
		}
		
		string qualityLevelDesc = string.Empty;
		int qualityLevelIndex = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(qualityID,out qualityLevelDesc);
		
		string qualityIcon = string.Empty;
		string qualityIconEx = string.Empty;
		// Indexes 1 to 5 choose matching icon pairs; any other index leaves both sprite names
		// empty.
		switch(qualityLevelIndex)
		{
		case 1:
			qualityIcon = "T_Icon_Quality_01";
			qualityIconEx = "T_Icon_Quality_01_1";
			break;
		case 2:
			qualityIcon = "T_Icon_Quality_02";
			qualityIconEx = "T_Icon_Quality_02_1";
			break;
		case 3:
			qualityIcon = "T_Icon_Quality_03";
			qualityIconEx = "T_Icon_Quality_03_1";
			break;
		case 4:
			qualityIcon = "T_Icon_Quality_04";
			qualityIconEx = "T_Icon_Quality_04_1";
			break;
		case 5:
			qualityIcon = "T_Icon_Quality_05";
			qualityIconEx = "T_Icon_Quality_05_1";
			break;
		default:
			break;
		}
		
		if(curQualityFlag)
		{
			curQualityFlag.spriteName = qualityIcon;
		}

		if(curQualityFlagEx)
		{
			curQualityFlagEx.spriteName = qualityIconEx;
		}
		
		UISprite qualityItem = null;
		
		int colorType = 0;
		int streamCount = 0;
		
		// 背景
		string targetSpriteName = string.Empty;
		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(qualityID,out colorType,out streamCount);
		
		// Color types 0 and 1 select a background sprite; any other value leaves the name empty.
		if (colorType == 0)
		{
			targetSpriteName = "T_Icon_Label_04";
		}
		else if (colorType == 1)
		{
			targetSpriteName = "T_Icon_Label_06";
		}
		
		for(int i = 0;i < 5;i ++)
		{
			if(qualityList == null)
				break;
			
			if(i >= qualityList.Count)
				break;
			
			qualityItem = qualityList[i];
			
			if(qualityItem == null)
				continue;
			
			// The first streamCount sprites are shown, so a count of 3 shows items 0 to 2 and
			// hides 3 and 4.
			if(streamCount <= i)
			{				
				qualityItem.gameObject.SetActive(false);				
			}
			else
			{
				qualityItem.spriteName = targetSpriteName;				
				qualityItem.gameObject.SetActive(true);
			}
		}
		
		//刷新品质显示
		if(weaponQualityGrid)
		{
			// Reposition lays the grid out again after its children were toggled.
			weaponQualityGrid.Reposition();
		}

		// 武器类型
		tdrStruct.ResWeaponType weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
		// A missing type record returns here, so name, icon, type flag and equip text keep their
		// previous values.
		if(weaponType == null)
			return;

		// 名称
		if(weaponName)
		{
			// A skin name takes precedence over the weapon type's own name.
			tdrStruct.ResWeaponAvatarInfo weaponSkin = FTableMgr.Instance.weaponAvatarCfg.FindRecord(detail.iSkinAvatarId);
			if(weaponSkin != null)
			{
				weaponName.text = FTableMgr.BytesToString(ref weaponSkin.szAvatarName);
			}
			else
			{
				weaponName.text = FTableMgr.BytesToString(ref weaponType.szWeaponName);
			}
		}
		
		// 图标
		if(weaponIcon)
		{			
			string iconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2(detail.iResId,detail.iSkinAvatarId);
			// The icon is reloaded only when the path changes. weaponIconPath caches the last path
			// and is cleared in OnDestroy.
			if(iconPath != weaponIconPath)
			{
				weaponIconPath = iconPath;
				FLoadReq req = FResourceMgr.CreateLoadReq(weaponIconPath);
				FResourceMgr.Instance.Load(req,false);
				
				if(req != null && req.asset != null)
				{
					weaponIcon.mainTexture = req.asset as Texture;
				}
			}
		}
		
		//武器类型
		if(weaponTypeFlag)
		{
			// iWeaponType is 1-based, so type 1 maps to the first flag entry.
			weaponTypeFlag.spriteName = FWeaponUtil.mWeaponTypeFlag[weaponType.iWeaponType - 1];
		}
		
		int equipType = FWeaponUtil.Instance.GetWeaponEquipType(targetDetail.iId);
		//已装备
		if(weaponEquipInfo)
		{
			// The source side shows text by equip type, while the target side always shows message
			// 304.
			if(isSrc)
			{
				switch(equipType)
				{
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_MAJOR:
						weaponEquipInfo.text = FTableMgr.Instance.GetPopMsgStr(137);
						break;
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_VICE:
						weaponEquipInfo.text = FTableMgr.Instance.GetPopMsgStr(138);
						break;
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_SPARE:
						weaponEquipInfo.text = FTableMgr.Instance.GetPopMsgStr(246);
						break;
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_APPLY:
						weaponEquipInfo.text = FTableMgr.Instance.GetPopMsgStr(303);
						break;
					default:
						weaponEquipInfo.text = string.Empty;
						break;
				}
			}
			else
			{
				weaponEquipInfo.text = FTableMgr.Instance.GetPopMsgStr(304);
			}
		}
	}
	
	// 设置战力指示
	public void SetCombatIndicator(int res,float value,ValueType valueType)
	{
		// A zero result clears the delta text. Otherwise the absolute value is formatted and the
		// sign is carried by SetIndicatorType, so a difference of -200 shows as 200.
		if(battlePower == null)
			return;
		
		if(res == 0)
		{
			battlePower.PropertyUpValue = string.Empty;
		}
		else
		{
			battlePower.PropertyUpValue = 
				FWeaponUtil.Instance.GetFormatValueString(Mathf.Abs(value), valueType);
		}
		
		battlePower.SetIndicatorType(res);
	}
	
	// 设置各项属性指示
	public void SetItemIndicator(int res,int index,float value,ValueType valueType)
	{
		// An index past the built rows is ignored.
		if(propertyList.Count <= index)
			return;
		
		FUIPropertyItem propItem = propertyList[index];
		if(propItem == null)
			return;
		
		if(res == 0)
		{
			propItem.PropertyUpValue = string.Empty;
		}
		else
		{
			propItem.PropertyUpValue = 
				FWeaponUtil.Instance.GetFormatValueString(Mathf.Abs(value), valueType);
		}

		propItem.SetIndicatorType(res);
	}

	void OnDestroy()
	{
		if(weaponIcon)
		{
			UnityEngine.Resources.UnloadAsset(weaponIcon.mainTexture);
			weaponIcon.mainTexture = null;
		}
		weaponIconPath = string.Empty;
	}
}
