/*
 * Holds a full weapon definition and fills it from a binary buffer. The buffer load reads scalar
 * fields and bounded strings, then the nested base attributes and hurt info, then five template
 * path strings. After those come the nested effect, icon path, sound and bind equipment records,
 * and it ends with two ints. All parts share one TdrReadBuf, so each nested load continues from
 * where the last field ended, and each nested load receives the normalized cutVer. The raw-buffer
 * load checks the array and reports the bytes used; either form returns the first failing read's
 * error code.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
public class ResWeaponType : tsf4g_csharp_interface {
	/// <summary>
	/// All six nested records are allocated here because load calls each of their load methods
	/// without a null check.
	/// </summary>
	public ResWeaponType() {
		stWeaponBaseAttr = new ResWeaponBaseAttr();
		stWeaponHurtInfo = new WeaponHurt();
		stWeaponEffect = new ResWeaponEffect();
		stWeaponIconPath = new ResWeaponIconPath();
		stWeaponSound = new ResWeaponSound();
		stBindEquip = new WeaponBindEquip();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// These bounds mirror the literals used in load; szWeaponRatings is the only one at 8, and
	/// every other string is bounded at 128.
	/// </summary>
	public static readonly uint LENGTH_szWeaponName = 128;
	public static readonly uint LENGTH_szWeaponRefer = 128;
	public static readonly uint LENGTH_szWeaponRatings = 8;
	public static readonly uint LENGTH_szPrefabTemplatePath = 128;
	public static readonly uint LENGTH_szAttachTemplatePath = 128;
	public static readonly uint LENGTH_szMidAttachTemplatePath = 128;
	public static readonly uint LENGTH_szLowAttachTemplatePath = 128;
	public static readonly uint LENGTH_szAttachTemplate3DMatPath = 128;
	/// <summary>
	/// Leaves every field untouched and always returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType construct() {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}
	/**
	* load from raw buffer
	* \param buffer raw buffer
	* \param size raw buffer size
	* \param usedSize the number of bytes used
	* \return error code
	*/
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		// Rejects a null or empty array, and a size larger than the array, such as size 1024 on a
		// 512-byte array.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType ret = load(ref srcBuf, cutVer);

		// usedSize is written even if ret is an error.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}
	/**
	* load from TdrReadBuf
	* \param cutVer the cut version 
	*/
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
		srcBuf.disableEndian();
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// Maps cutVer 0, or any value above CURRVERSION, to CURRVERSION, so cutVer 0 and cutVer 9
		// both load as version 1.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reads follow declaration order exactly, and the first failure returns at once; fields
		// before it are filled and fields after it keep their old values.
		ret = srcBuf.readInt32(ref iWeaponResId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iReleased);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszWeaponName = 128;
		ret = srcBuf.readFKString(ref szWeaponName, iSizeOfszWeaponName);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszWeaponRefer = 128;
		ret = srcBuf.readFKString(ref szWeaponRefer, iSizeOfszWeaponRefer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iWeaponType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iWeaponSubType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iWeaponQuality);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iWeaponQualityLimit);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iBWeaponFastAdd);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iBattlePower);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fBattlePowerCoff);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// szWeaponRatings is read with a bound of 8 rather than 128, matching
		// LENGTH_szWeaponRatings; both must change together.
		int iSizeOfszWeaponRatings = 8;
		ret = srcBuf.readFKString(ref szWeaponRatings, iSizeOfszWeaponRatings);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// The nested base attributes and hurt info are read before the template paths. An error
		// from a nested load stops this load just as a failed scalar read does.
		ret = stWeaponBaseAttr.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = stWeaponHurtInfo.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszPrefabTemplatePath = 128;
		ret = srcBuf.readFKString(ref szPrefabTemplatePath, iSizeOfszPrefabTemplatePath);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszAttachTemplatePath = 128;
		ret = srcBuf.readFKString(ref szAttachTemplatePath, iSizeOfszAttachTemplatePath);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszMidAttachTemplatePath = 128;
		ret = srcBuf.readFKString(ref szMidAttachTemplatePath, iSizeOfszMidAttachTemplatePath);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszLowAttachTemplatePath = 128;
		ret = srcBuf.readFKString(ref szLowAttachTemplatePath, iSizeOfszLowAttachTemplatePath);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszAttachTemplate3DMatPath = 128;
		ret = srcBuf.readFKString(ref szAttachTemplate3DMatPath, iSizeOfszAttachTemplate3DMatPath);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// The four nested records are read in this order; ResWeaponSound's load reads its six
		// strings at this point.
		ret = stWeaponEffect.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = stWeaponIconPath.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = stWeaponSound.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = stBindEquip.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// The two trailing ints come after all nested records, so any change in a nested record's
		// size moves the position these are read from.
		ret = srcBuf.readInt32(ref iIsInBookSys);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iCheckNumber);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public int iWeaponResId;	/**<统一(武器ID)->(武器CPClassid)->武器表里配置，道具表要引用它*/
	public int iReleased;	/**<是否发布，0：否，1：是*/
	public string szWeaponName;	/**<武器名称*/
	public string szWeaponRefer;	/**<武器名称*/
	public int iWeaponType;	/**<武器类型 1步枪 2冲锋枪 3轻机枪 4狙击枪 5手枪 6霰弹枪*/
	public int iWeaponSubType;	/**<武器子类型 0无  1自修复装备 2自修复武器 3指哪儿打哪儿装备 4指哪儿打哪儿武器*/
	public int iWeaponQuality;	/**<白蓝紫*/
	public int iWeaponQualityLimit;	/**<最高能升级到的品质*/
	public int iBWeaponFastAdd;	/**<是否需要快码化*/
	public int iBattlePower;	/**<显示的战力值*/
	public float fBattlePowerCoff;	/**<显示战力值时，属性的权重系数*/
	public string szWeaponRatings;	/**<武器使用等级S4 + A6 = S10*/
	public ResWeaponBaseAttr stWeaponBaseAttr;	/**<武器的基础属性*/
	public WeaponHurt stWeaponHurtInfo;	/**<武器伤害信息*/
	public string szPrefabTemplatePath;	/**<武器模板路径*/
	public string szAttachTemplatePath;	/**<武器模板路径*/
	public string szMidAttachTemplatePath;	/**<武器模板路径*/
	public string szLowAttachTemplatePath;	/**<武器模板路径*/
	public string szAttachTemplate3DMatPath;	/**<武器3D模板路径*/
	public ResWeaponEffect stWeaponEffect;	/**<特效信息*/
	public ResWeaponIconPath stWeaponIconPath;	/**<武器的icon图标信息*/
	public ResWeaponSound stWeaponSound;	/**<武器相关的声音*/
	public WeaponBindEquip stBindEquip;	/**<绑定模型，装上，开始。。*/
	public int iIsInBookSys;
	public int iCheckNumber;	/**<道具物品校验玉字段*/
}
} // endof namespace
