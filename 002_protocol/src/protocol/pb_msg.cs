/*
 * Defines message classes that serialize themselves to and from a TDR buffer, one field at a time
 * in a fixed order, plus LmOpRsp, which holds one optional member per operation code and packs or
 * unpacks only the member chosen by a selector. Each class has two overloads of pack and unpack.
 * The byte-array overload checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and calls the
 * buffer overload, which first clamps cutVer to the class's version range. CSLmOpRsp writes iLmId,
 * chOp and iRetCode, then uses chOp as the selector for its LmOpRsp, so the chosen member's bytes
 * follow the header. Variable-length arrays are sent as a count followed by that many elements,
 * and the count is bounded at 30 or 20.
 */
namespace protocol
{
	///
	///name: CSLmBroadcastRes
	///

	public class CSLmBroadcastRes: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{ 
		/// <summary>
		/// Version bounds for cutVer clamping: a cutVer of 0, or one above CURRVERSION, becomes
		/// CURRVERSION, and one below BASEVERSION is rejected. With both at 1, every incoming
		/// cutVer ends up as 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Number of leading astBroadcast entries that are written and read. It must be in 0..30
		/// and no larger than the array's current length.
		/// </summary>
		public int	iNum;
		/// <summary>
		/// Sent and received as a plain 32-bit value, with no range check.
		/// </summary>
		public int	iMaxSeq;
		public CSLmBroadcast[] astBroadcast;
		public CSLmBroadcastRes()
		{
			// Preallocates the maximum of 30 elements so a new object can be filled in place up to
			// the limit that pack enforces.
			this.astBroadcast = new CSLmBroadcast[30];
			for (int i = 0; i < 30; i++) {
				this.astBroadcast[i] = new CSLmBroadcast();
			}
		}


		/// <summary>
		/// Returns no error and leaves the fields untouched; LmOpRsp.construct calls it on
		/// whichever member is selected.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
								tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			// Rejects a null or empty array, or a size larger than the array, before any wrapping.
			// In those cases usedSize and buffer are left as passed.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			// The write buffer is limited to the first size bytes of the caller's array.
			tsf4g_tdr_csharp.TdrWriteBuf hsWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hsWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				// buffer and usedSize are updated only on success. After a failed pack, usedSize
				// keeps its old value even if some bytes were already written.
				buffer = hsWriteBuf.getBeginPtr(); 
				usedSize = hsWriteBuf.getUsedSize(); 
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Clamps cutVer before anything is written. The clamped value is handed on to each
			// element's pack.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// The write order iNum, iMaxSeq, then the elements defines the wire layout; unpack reads in
	// exactly this order.
	iRet = destBuf.writeInt32(iNum);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iMaxSeq);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	// The count is validated only after iNum and iMaxSeq are already in destBuf, so an
	// out-of-range count fails with 8 bytes written.
	if (0 > iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	}

	if (30 < iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	}

	// Catches an array shorter than iNum. For example, after unpacking 5 entries the array has
	// length 5, so setting iNum to 6 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT.
	if (astBroadcast.Length < iNum) 
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
	}

	// Only the first iNum elements are written; any entries beyond that are ignored. With iNum 0,
	// nothing follows the two header values.
	for (int i0 = 0; i0 < iNum; ++ i0)
	{
		iRet = this.astBroadcast[i0].pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	}
			return iRet;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 

			// The read buffer is limited to the first size bytes of the array.
			tsf4g_tdr_csharp.TdrReadBuf hsReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hsReadBuf, cutVer);
			// usedSize is set even when unpack fails, so it reports how many bytes were consumed
			// before the error.
			usedSize = hsReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// Reads fields in the same order pack writes them, and stops at the first failed read.
	iRet = srcBuf.readInt32(ref iNum);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iMaxSeq);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	// The count is checked before it is used to size an array, so a negative or oversized value
	// never allocates.
	if (0 > iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	}

	if (30 < iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	}

	// Replaces the array with exactly iNum fresh elements, discarding earlier contents. A count of
	// 0 leaves an empty array, and later packs then depend on iNum staying within this length.
	this.astBroadcast = new CSLmBroadcast[iNum];
			for (int i = 0; i < iNum; i++) {
				this.astBroadcast[i] = new CSLmBroadcast();
			}


	// Each element consumes its own bytes from srcBuf in sequence. If one fails, the elements
	// after it stay default-constructed.
	for (int i0 = 0; i0 < iNum; ++ i0)
	{
		iRet = this.astBroadcast[i0].unpack(ref srcBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	}
			return iRet;
		}


	}

	///
	///name: CSLmSetShieldGradeRsp
	///

	public class CSLmSetShieldGradeRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{ 
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// The only field, so the whole message is one 32-bit value.
		/// </summary>
		public int	iIsShield;

		public CSLmSetShieldGradeRsp()
		{
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
								tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hsWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hsWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = hsWriteBuf.getBeginPtr(); 
				usedSize = hsWriteBuf.getUsedSize(); 
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// Writes the single field after the cutVer clamp; there is no range check on the value.
	iRet = destBuf.writeInt32(iIsShield);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

			return iRet;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 

			tsf4g_tdr_csharp.TdrReadBuf hsReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hsReadBuf, cutVer);
			usedSize = hsReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// Reads the single 32-bit field; a short buffer surfaces as the read's error code.
	iRet = srcBuf.readInt32(ref iIsShield);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

			return iRet;
		}


	}

	///
	///name: CSRoleLmItem
	///

	public class CSRoleLmItem: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{ 
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Six 32-bit fields, always all written. CSLmHistoryRsp sends up to 20 of these back to
		/// back.
		/// </summary>
		public int	iLmId;
		public int	iMatchCount;
		public int	iWinMatchCount;
		public int	iWinScore;
		public int	iGrade;
		public int	iElo;

		public CSRoleLmItem()
		{
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
								tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hsWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hsWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = hsWriteBuf.getBeginPtr(); 
				usedSize = hsWriteBuf.getUsedSize(); 
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// Fields go out in declaration order (iLmId, iMatchCount, iWinMatchCount, iWinScore, iGrade,
	// iElo), and unpack must mirror it. Reordering either side shifts every later value.
	iRet = destBuf.writeInt32(iLmId);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iMatchCount);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iWinMatchCount);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iWinScore);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iGrade);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iElo);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

			return iRet;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 

			tsf4g_tdr_csharp.TdrReadBuf hsReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hsReadBuf, cutVer);
			usedSize = hsReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// Reads the six fields in the same order pack writes them; the first failing read ends the
	// method with that error.
	iRet = srcBuf.readInt32(ref iLmId);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iMatchCount);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iWinMatchCount);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iWinScore);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iGrade);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iElo);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

			return iRet;
		}


	}

	///
	///name: CSLmHistoryRsp
	///

	public class CSLmHistoryRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{ 
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Count of valid astLmList entries, limited to 0..20. Unlike CSLmBroadcastRes, no other
		/// header field precedes the elements.
		/// </summary>
		public int	iNum;
		public CSRoleLmItem[] astLmList;
		public CSLmHistoryRsp()
		{
			// Preallocates the maximum of 20 items so callers can fill them in place before
			// setting iNum.
			this.astLmList = new CSRoleLmItem[20];
			for (int i = 0; i < 20; i++) {
				this.astLmList[i] = new CSRoleLmItem();
			}
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
								tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hsWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hsWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = hsWriteBuf.getBeginPtr(); 
				usedSize = hsWriteBuf.getUsedSize(); 
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	iRet = destBuf.writeInt32(iNum);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	// As in CSLmBroadcastRes, the count is checked after it has been written, so a failure leaves
	// 4 bytes in destBuf.
	if (0 > iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	}

	if (20 < iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	}

	// Fails when iNum exceeds the array's length, which can happen after unpack has shrunk the
	// array to a smaller count.
	if (astLmList.Length < iNum) 
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
	}

	for (int i0 = 0; i0 < iNum; ++ i0)
	{
		iRet = this.astLmList[i0].pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	}
			return iRet;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 

			tsf4g_tdr_csharp.TdrReadBuf hsReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hsReadBuf, cutVer);
			usedSize = hsReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	iRet = srcBuf.readInt32(ref iNum);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	if (0 > iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	}

	if (20 < iNum)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	}

	// Resizes the array to exactly iNum new items. An unpacked count of 3 gives length 3, not 20.
	this.astLmList = new CSRoleLmItem[iNum];
			for (int i = 0; i < iNum; i++) {
				this.astLmList[i] = new CSRoleLmItem();
			}


	for (int i0 = 0; i0 < iNum; ++ i0)
	{
		// Items are read one after another from the shared srcBuf; each item advances it by its
		// own six fields.
		iRet = this.astLmList[i0].unpack(ref srcBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	}
			return iRet;
		}

	}


	/// <summary>
	/// Holds one field per operation code and is used only through a selector. It is not itself one
	/// of the packable interfaces, so CSLmOpRsp calls the selector-taking overloads directly. Its
	/// CURRVERSION of 687 bounds the cutVer passed to members.
	/// </summary>
	public class LmOpRsp {
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 687;
		/// <summary>
		/// Maps a selector to its member, creating the member on first use and returning the same
		/// instance afterwards. Only 2, 3, 5, 7, 8, 9, 10, 11, 13, 15 and 16 are mapped. Any other
		/// value, for example 4 or a negative number, returns null.
		/// </summary>
		public tsf4g_csharp_interface select(long selector) {
			switch(selector) {
				case 2: 
					if (null == this.stLmCommCfg) {
						this.stLmCommCfg = new LmCommCfg(); 
					}
					return this.stLmCommCfg;
				case 3: 
					if (null == this.stLmDetail) {
						this.stLmDetail = new LmDetail(); 
					}
					return this.stLmDetail;
				case 5: 
					if (null == this.stLmMatchResData) {
						this.stLmMatchResData = new CSLmMatchResData(); 
					}
					return this.stLmMatchResData;
				case 7: 
					if (null == this.stLmAreaRankResData) {
						this.stLmAreaRankResData = new CSLmRankData(); 
					}
					return this.stLmAreaRankResData;
				case 8: 
					if (null == this.stLmSelfRankResData) {
						this.stLmSelfRankResData = new CSLmSelfRankResData(); 
					}
					return this.stLmSelfRankResData;
				case 9: 
					if (null == this.stLmSettlResData) {
						this.stLmSettlResData = new CSLmSettlResData(); 
					}
					return this.stLmSettlResData;
				case 10: 
					if (null == this.stLmAwardCfg) {
						this.stLmAwardCfg = new LmAwardCfg(); 
					}
					return this.stLmAwardCfg;
				case 11: 
					if (null == this.stLmTestResData) {
						this.stLmTestResData = new CSLmTestResData(); 
					}
					return this.stLmTestResData;
				case 13: 
					if (null == this.stLmBroadcastRes) {
						this.stLmBroadcastRes = new CSLmBroadcastRes(); 
					}
					return this.stLmBroadcastRes;
				case 15: 
					if (null == this.stLmSetShieldGradeRsp) {
						this.stLmSetShieldGradeRsp = new CSLmSetShieldGradeRsp(); 
					}
					return this.stLmSetShieldGradeRsp;
				case 16: 
					if (null == this.stLmHistoryRsp) {
						this.stLmHistoryRsp = new CSLmHistoryRsp(); 
					}
					return this.stLmHistoryRsp;
			}
			return null;
		}
		
		/// <summary>
		/// For an unmapped selector this returns no error and does nothing; otherwise it returns
		/// the member's own construct result.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector) {
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface iObj = select(selector);
			if (null != iObj) {
				iRet = iObj.construct();
			}
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			// Wraps size bytes of the array and delegates to the buffer overload with the same
			// selector.
			tsf4g_tdr_csharp.TdrWriteBuf hsWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(selector, ref hsWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				// As with the message classes, buffer and usedSize change only when pack succeeds.
				buffer = hsWriteBuf.getBeginPtr(); 
				usedSize = hsWriteBuf.getUsedSize(); 
			}
			return ret;

		}


		/// <summary>
		/// Clamps cutVer to 1..687 before the member clamps it again to its own range. For example,
		/// cutVer 0 becomes 687 here, and CSLmBroadcastRes then turns 687 into 1.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface iObj = select(selector);
			// With an unmapped selector nothing is written and the result is no error, so the
			// message ends right after the header.
			if (null != iObj) {
				iRet = iObj.pack(ref destBuf, cutVer);
			}
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 

			tsf4g_tdr_csharp.TdrReadBuf hsReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(selector, ref hsReadBuf, cutVer);
			// usedSize is assigned whatever the result, reporting the bytes consumed up to any
			// failure.
			usedSize = hsReadBuf.getUsedSize();
			return ret;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// select creates the member if it is absent, so unpacking into an existing member
			// reuses that object and overwrites its fields.
			tsf4g_csharp_interface iObj = select(selector);
			if (null != iObj) {
				// With an unmapped selector no bytes are read and no error is returned. Any bytes
				// meant for a member stay unread in srcBuf.
				iRet = iObj.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}


		public LmCommCfg stLmCommCfg;
		public LmDetail stLmDetail;
		public CSLmMatchResData stLmMatchResData;
		public CSLmRankData stLmAreaRankResData;
		public CSLmSelfRankResData stLmSelfRankResData;
		public CSLmSettlResData stLmSettlResData;
		public LmAwardCfg stLmAwardCfg;
		public CSLmTestResData stLmTestResData;
		public CSLmBroadcastRes stLmBroadcastRes;
		public CSLmSetShieldGradeRsp stLmSetShieldGradeRsp;
		public CSLmHistoryRsp stLmHistoryRsp;
	}



	///
	///name: CSLmOpRsp
	///

	public class CSLmOpRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{ 
		/// <summary>
		/// Same version range as LmOpRsp; the clamped cutVer from here flows into both the header
		/// and the selected member.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 687;

		public int	iLmId;
		/// <summary>
		/// A signed byte that is written on the wire and also chooses which LmOpRsp member follows
		/// the header.
		/// </summary>
		public sbyte	chOp;
		public int	iRetCode;
		public LmOpRsp	stLmOpRsp;

		public CSLmOpRsp()
		{
			// Creating the holder here lets pack and unpack dispatch without a null check; the
			// members inside are still created lazily by select.
			this.stLmOpRsp = new LmOpRsp();
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
								tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hsWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hsWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = hsWriteBuf.getBeginPtr(); 
				usedSize = hsWriteBuf.getUsedSize(); 
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	// Header layout is a 32-bit iLmId, an 8-bit chOp and a 32-bit iRetCode, followed by the
	// selected member's bytes.
	iRet = destBuf.writeInt32(iLmId);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	// chOp is written as a single signed byte, so only values -128..127 can be sent.
	iRet = destBuf.writeInt8(chOp);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = destBuf.writeInt32(iRetCode);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// The sbyte is widened to long with its sign kept. For example, chOp 13 selects the
	// CSLmBroadcastRes member, while chOp -1 selects nothing and ends the message after the
	// header.
	long selector = chOp;

	// The member is packed with this method's already-clamped cutVer.
	iRet = stLmOpRsp.pack(selector, ref destBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

			return iRet;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {

			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 

			tsf4g_tdr_csharp.TdrReadBuf hsReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hsReadBuf, cutVer);
			usedSize = hsReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

	iRet = srcBuf.readInt32(ref iLmId);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// chOp must be read before the union because its value decides which member's bytes follow.
	iRet = srcBuf.readInt8(ref chOp);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readInt32(ref iRetCode);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// Uses the chOp just read, not any earlier value, so the member matches the incoming header.
	long selector = chOp;

	// Unpacks into the LmOpRsp member selected by chOp; other members keep whatever they held
	// before.
	iRet = stLmOpRsp.unpack(selector, ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

			return iRet;
		}


	}
}
