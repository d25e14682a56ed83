using tsf4g_tdr_csharp;

namespace tdrStruct {
/// <summary>
/// Two fixed-width icon path strings, read back to back with no length prefix.
/// </summary>
public class ResWeaponIconPath : tsf4g_csharp_interface {
	public ResWeaponIconPath() {
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// The LENGTH constants state each field width; load uses its own literal 128, so changing the
	/// width means editing both places.
	/// </summary>
	public static readonly uint LENGTH_szItemIconPath1 = 128;
	public static readonly uint LENGTH_szItemIconPath2 = 128;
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

		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Each string takes exactly 128 bytes in the stream no matter how long the text is, so
		// this record always uses 256 bytes.
		int iSizeOfszItemIconPath1 = 128;
		ret = srcBuf.readFKString(ref szItemIconPath1, iSizeOfszItemIconPath1);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszItemIconPath2 = 128;
		ret = srcBuf.readFKString(ref szItemIconPath2, iSizeOfszItemIconPath2);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public string szItemIconPath1;	/**<物品图标1*/
	public string szItemIconPath2;	/**<物品图标2*/
}
} // endof namespace
