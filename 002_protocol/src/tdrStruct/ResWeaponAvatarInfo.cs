/*
 * Holds one weapon avatar record and fills it from a binary buffer. The raw-buffer load checks the
 * array, wraps it in a TdrReadBuf and passes it to the buffer load. That load reads two ints, four
 * bounded strings, the nested WeaponAvatarParallelDesc, three more strings and then the nested
 * effect and sound records, in that fixed order. The nested loads read from the same TdrReadBuf,
 * so each one continues where the previous field stopped. The first error code a read produces is
 * returned, and the raw-buffer form also reports how many bytes were used.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
public class ResWeaponAvatarInfo : tsf4g_csharp_interface {
	/// <summary>
	/// The three nested records are created here because load calls their load methods directly,
	/// with no null checks; load reuses these objects rather than allocating new ones.
	/// </summary>
	public ResWeaponAvatarInfo() {
		stParaAttr = new WeaponAvatarParallelDesc();
		stWeaponEffect = new ResWeaponEffect();
		stWeaponSound = new ResWeaponSound();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Each LENGTH_ value equals the literal size passed to readFKString for that field in load.
	/// The loader uses the literals, so changing a constant alone does not change what is read.
	/// </summary>
	public static readonly uint LENGTH_szAvatarName = 128;
	public static readonly uint LENGTH_szDesc = 512;
	public static readonly uint LENGTH_szIconPathSmall = 128;
	public static readonly uint LENGTH_szIconPathBig = 128;
	public static readonly uint LENGTH_szAttachTemplatePath = 128;
	public static readonly uint LENGTH_szMidAttachTemplatePath = 128;
	public static readonly uint LENGTH_szLowAttachTemplatePath = 128;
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
		// Rejects a null or empty array, and a size larger than the array, such as size 300 on a
		// 256-byte array; a size smaller than the array is accepted.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType ret = load(ref srcBuf, cutVer);

		// usedSize is written whether or not ret is an error.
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

		// Normalizes the requested version. A cutVer of 0, or any value above CURRVERSION, becomes
		// CURRVERSION, so cutVer 0 and cutVer 7 both load as version 1; the normalized value is
		// what the nested loads receive.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Fields are read strictly in declaration order, and each read advances the shared buffer.
		// On the first failure the method returns at once, leaving the fields already read filled
		// and the rest unchanged. Reordering these calls changes the expected byte layout.
		ret = srcBuf.readInt32(ref iAvatarID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iWeaponResID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszAvatarName = 128;
		ret = srcBuf.readFKString(ref szAvatarName, iSizeOfszAvatarName);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszDesc = 512;
		ret = srcBuf.readFKString(ref szDesc, iSizeOfszDesc);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszIconPathSmall = 128;
		ret = srcBuf.readFKString(ref szIconPathSmall, iSizeOfszIconPathSmall);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszIconPathBig = 128;
		ret = srcBuf.readFKString(ref szIconPathBig, iSizeOfszIconPathBig);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// The nested description is read between the icon paths and the attach paths, from the
		// current buffer position and with the normalized cutVer.
		ret = stParaAttr.load(ref srcBuf, cutVer);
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
		ret = stWeaponEffect.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = stWeaponSound.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public int iAvatarID;	/**<舞装表的id*/
	public int iWeaponResID;	/**<舞装是哪个武器的*/
	public string szAvatarName;	/**<舞装的名称*/
	public string szDesc;	/**<舞装的描述信息*/
	public string szIconPathSmall;	/**<舞装的小图片*/
	public string szIconPathBig;	/**<舞装的大图片*/
	public WeaponAvatarParallelDesc stParaAttr;	/**<并行属性描述，道具里只显示出前三个字节*/
	public string szAttachTemplatePath;	/**<附属武器模板路径*/
	public string szMidAttachTemplatePath;	/**<附属武器模板路径*/
	public string szLowAttachTemplatePath;	/**<附属武器模板路径*/
	public ResWeaponEffect stWeaponEffect;	/**<特效信息*/
	public ResWeaponSound stWeaponSound;	/**<武器相关的声音*/
}
} // endof namespace
