using tsf4g_tdr_csharp;

namespace tdrStruct {
/// <summary>
/// Special parameter row: one weapon id followed by exactly 20 floats, 4 + 20 × 4 = 84 bytes.
/// </summary>
public class ResWeaponSpecialParam : tsf4g_csharp_interface {
	public ResWeaponSpecialParam() {
		// The array is sized to 20 here and load writes into it in place, so the loop count in
		// load must never exceed this length.
		Params = new float[20];
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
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

		ret = srcBuf.readInt32(ref iWeaponResId);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 

		// The count 20 is fixed and not stored in the data; a row with fewer floats stops with the
		// read error at the first missing value.
		for (int i = 0; i < 20; ++i)
		{
			ret = srcBuf.readFloat(ref Params[i]);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
		}

		return ret;
	}

	public int iWeaponResId;
	public float[] Params;
}
} // endof namespace
