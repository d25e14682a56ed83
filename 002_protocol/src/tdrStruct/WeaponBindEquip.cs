using tsf4g_tdr_csharp;

namespace tdrStruct {
/// <summary>
/// Names of the bound projectile model and the bound effect, each held in a fixed 128-byte slot.
/// </summary>
public class WeaponBindEquip : tsf4g_csharp_interface {
	public WeaponBindEquip() {
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szBindProjectile = 128;
	public static readonly uint LENGTH_szBindEffect = 128;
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

		// Both slots are always read in full, so this record is a constant 256 bytes in the
		// enclosing stream.
		int iSizeOfszBindProjectile = 128;
		ret = srcBuf.readFKString(ref szBindProjectile, iSizeOfszBindProjectile);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszBindEffect = 128;
		ret = srcBuf.readFKString(ref szBindEffect, iSizeOfszBindEffect);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public string szBindProjectile;	/**<绑定武器模型*/
	public string szBindEffect;	/**<绑定武器特效*/
}
} // endof namespace
