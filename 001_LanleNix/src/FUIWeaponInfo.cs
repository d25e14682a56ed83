/*
 * Holds a weapon summary widget whose public properties push each new value straight into its NGUI
 * widgets. The icon setter reloads its texture on every assignment, while the type, equip-type and
 * quality setters act only when the value changes. The quality display reads the stored weapon
 * found by weaponGID, so that field must be set before UIQualityLvl. OnDestroy unloads the icon
 * texture.
 */
using UnityEngine;

public class FUIWeaponInfo : MonoBehaviour 
{
	// 武器图标
	public UITexture weaponIcon;
	// 武器类型
	public UISprite weaponType;	
	// 武器名字
	public UILabel weaponName;	
	// 多武器情况
	public UISprite weaponEquipType;	
	
	// 武器品质框
	public UISprite weaponQualityFlag;	
	// 武器品级显示
	public UILabel weaponQualityLvl;	

	// 记录GID 防止重复刷新
	[HideInInspector]
	public int weaponGID;

	// 品质等级图标ID及关联关系
	private string[] weaponQualityIconList = new string[]
	{
		"WeaponQulaity_White",
		"WeaponQulaity_Green",
		"WeaponQulaity_Blue",
		"WeaponQulaity_Purple",
		"WeaponQulaity_Oringe",
		"WeaponQulaity_Gray"
	};

	void Start () 
	{
	}
	
	private string uiWeaponIcon;
	/// <summary>
	/// Every assignment loads the texture synchronously, even for the same path. If the load yields
	/// no asset, the previous texture stays.
	/// </summary>
	public string UIWeaponIcon
	{
		get { return uiWeaponIcon; }
		set { 
			uiWeaponIcon = value; 
			if(weaponIcon)
			{
				FLoadReq req = FResourceMgr.CreateLoadReq(uiWeaponIcon);
				
				FResourceMgr.Instance.Load(req,false);
				
				if(req != null && req.asset != null)
				{
					weaponIcon.mainTexture = req.asset as Texture;
				}
			}
		}
	}


	private string uiWeaponName;
	public string UIWeaponName
	{
		get { return uiWeaponName; }
		set { 
			uiWeaponName = value;
			if(weaponName)
			{
				weaponName.text = uiWeaponName;
			}
		}
	}
	
	private int weaponTypeValue;
	public int UIWeaponType
	{
		get { return weaponTypeValue; }
		set {
			// The value is stored before the sprite check. An unknown type leaves the previous
			// sprite name in place.
			if(weaponTypeValue != value)
			{
				weaponTypeValue = value;
				
				if(weaponType == null)
					return;
				
				switch(value)
				{
				case tdrStruct.UIDef.UIDTWEAPONTYPE_SMG:
					weaponType.spriteName = "weaponSubMachine";
					break;
				case tdrStruct.UIDef.UIDTWEAPONTYPE_SHOTGUN:
					weaponType.spriteName = "weaponShortgun";
					break;
				case tdrStruct.UIDef.UIDTWEAPONTYPE_RIFLE:
					weaponType.spriteName = "weaponMachine";
					break;
				case tdrStruct.UIDef.UIDTWEAPONTYPE_SNIPER:
					weaponType.spriteName = "weaponSniper";
					break;
				default:
					break;
				}
			}
		}
	}

	private int uiWeaponEquipType;
	public int UIWeaponEquipType
	{
		get { return uiWeaponEquipType; }
		set { 
			// If no sprite is assigned the method returns before storing the value, so a later
			// assignment still compares against the old one.
			if(uiWeaponEquipType != value)
			{
				if(weaponEquipType == null)
					return;

				bool isShow = false;
				uiWeaponEquipType = value;				
				// Only the major and vice types show the sprite; spare, apply and unknown values
				// hide it.
				switch(uiWeaponEquipType)
				{
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_MAJOR:
					{
						weaponEquipType.spriteName = "weaponMajor";
						isShow = true;
						break;
					}
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_VICE:
					{
						weaponEquipType.spriteName = "weapon_vice";
						isShow = true;
						break;
					}
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_SPARE:
					{
						weaponEquipType.spriteName = string.Empty;
						break;
					}
				case tdrStruct.UIDef.UIDTWEAPONEQUIP_APPLY:
					{
						weaponEquipType.spriteName = string.Empty;
						break;
					}
				default:
					break;
				}
				if(weaponEquipType)
				{
					weaponEquipType.gameObject.SetActive(isShow);
				}
			}
				
		}
	}
	
	/// <summary>
	/// Starts at -1, so the first assignment of any non-negative level triggers a refresh.
	/// </summary>
	public int uiQualityLv = -1;
	public int UIQualityLvl
	{
		get { return uiQualityLv; }
		set
		{
			if(uiQualityLv == value)
				return;
			
			uiQualityLv = value;
			
			if(weaponQualityFlag == null)
				return;
			
			// The assigned level is not used for display; the quality shown comes from the stored
			// weapon's bQuality.
			FWeaponProp info = StorageModule.Instance.GetWeaponInfo(weaponGID);
			
			if(info == null)
				return;
			
			WeaponDetail_TssSdt detail = info.weaponDetail;
			if(detail == null)
				return;
			
			string qualityLevelDesc;
			int qualityLevelIndex = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(detail.bQuality,out qualityLevelDesc);
			
			if(weaponQualityLvl)
			{
				weaponQualityLvl.text = qualityLevelDesc;
			}
			
			if(weaponQualityFlag)
			{
				// qualityLevelIndex is 1-based here, so 1 selects the first icon name; values from
				// 1 to 6 fit the list.
				weaponQualityFlag.spriteName = weaponQualityIconList[qualityLevelIndex - 1];
			}
		}
	}

	/// <summary>
	/// Releases the icon texture this widget loaded and clears the reference to it.
	/// </summary>
	void OnDestroy()
	{
		if(weaponIcon)
		{
			UnityEngine.Resources.UnloadAsset(weaponIcon.mainTexture);
			weaponIcon.mainTexture = null;
		}
	}
}
