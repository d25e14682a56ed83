/*
 * Holds three bounded strings describing a weapon avatar's parallel attribute and fills them from
 * a binary buffer. ResWeaponAvatarInfo reads it in the middle of its own record through the buffer
 * load. The raw-buffer load lets it be read alone and reports the bytes used.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
public class WeaponAvatarParallelDesc : tsf4g_csharp_interface {
	public WeaponAvatarParallelDesc() {
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// These bounds match the literals in load; the description is bounded at 512 and the other two
	/// strings at 128.
	/// </summary>
	public static readonly uint LENGTH_szParallelAttrName = 128;
	public static readonly uint LENGTH_szParallelAttrDesc = 512;
	public static readonly uint LENGTH_szParallelIconPath = 128;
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
		// Rejects a null or empty array, and a size larger than the array.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType ret = load(ref srcBuf, cutVer);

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

		// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The three strings are read in this order from the shared buffer, and the first failure
		// returns immediately.
		int iSizeOfszParallelAttrName = 128;
		ret = srcBuf.readFKString(ref szParallelAttrName, iSizeOfszParallelAttrName);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszParallelAttrDesc = 512;
		ret = srcBuf.readFKString(ref szParallelAttrDesc, iSizeOfszParallelAttrDesc);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszParallelIconPath = 128;
		ret = srcBuf.readFKString(ref szParallelIconPath, iSizeOfszParallelIconPath);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public string szParallelAttrName;	/**<并行属性名称*/
	public string szParallelAttrDesc;	/**<并行属性描述*/
	public string szParallelIconPath;	/**<并行属性图标*/
}
} // endof namespace
