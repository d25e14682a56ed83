/*
 * Holds six weapon sound path strings and fills them from a binary buffer, reading each in
 * declaration order with a size bound of 128. The raw-buffer load checks the array, wraps it in a
 * TdrReadBuf and delegates to the buffer load. ResWeaponAvatarInfo and ResWeaponType call the
 * buffer load directly with their own buffer, so these strings are read in the middle of those
 * records.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
public class ResWeaponSound : tsf4g_csharp_interface {
	/// <summary>
	/// There are no nested records to create; the string fields start as null and get their values
	/// from load.
	/// </summary>
	public ResWeaponSound() {
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Each constant matches the literal 128 that load passes to readFKString; the two must be
	/// changed together.
	/// </summary>
	public static readonly uint LENGTH_szSoundPlayerShoting = 128;
	public static readonly uint LENGTH_szSoundTeammateShoting = 128;
	public static readonly uint LENGTH_szSoundEnemyShoting = 128;
	public static readonly uint LENGTH_szSoundReloading = 128;
	public static readonly uint LENGTH_szSoundOpenAmming = 128;
	public static readonly uint LENGTH_szSoundCloseAmming = 128;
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

		// Normalizes cutVer as the other records do. The value is not passed further, because this
		// record has no nested parts.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A failed string read returns immediately, leaving the later paths as they were.
		int iSizeOfszSoundPlayerShoting = 128;
		ret = srcBuf.readFKString(ref szSoundPlayerShoting, iSizeOfszSoundPlayerShoting);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszSoundTeammateShoting = 128;
		ret = srcBuf.readFKString(ref szSoundTeammateShoting, iSizeOfszSoundTeammateShoting);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszSoundEnemyShoting = 128;
		ret = srcBuf.readFKString(ref szSoundEnemyShoting, iSizeOfszSoundEnemyShoting);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszSoundReloading = 128;
		ret = srcBuf.readFKString(ref szSoundReloading, iSizeOfszSoundReloading);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszSoundOpenAmming = 128;
		ret = srcBuf.readFKString(ref szSoundOpenAmming, iSizeOfszSoundOpenAmming);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		int iSizeOfszSoundCloseAmming = 128;
		ret = srcBuf.readFKString(ref szSoundCloseAmming, iSizeOfszSoundCloseAmming);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public string szSoundPlayerShoting;	/**<玩家武器开火的cuesheet*/
	public string szSoundTeammateShoting;	/**<队友武器开火的cuesheet*/
	public string szSoundEnemyShoting;	/**<敌方武器开火的cuesheet*/
	public string szSoundReloading;	/**<装弹时的声音*/
	public string szSoundOpenAmming;	/**<打开镜头的声音*/
	public string szSoundCloseAmming;	/**<关镜头的声音*/
}
} // endof namespace
