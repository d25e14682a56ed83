/*
 * Serializes a test response as two int32 values, iElo then iMatchCount, in that fixed order, for
 * 8 bytes in all. Both version constants are 1, so every cutVer is clamped to 1 and neither field
 * is tied to a version.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	public class CSLmTestResData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iElo;
		public int iMatchCount;

		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 1U;

		public CSLmTestResData()
		{
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// buffer and usedSize are copied back only when both fields were written.
			if (iRet == 0) {
				 buffer = destBuf.getBeginPtr();
				 usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// Any cutVer, including 0, ends up as 1 here, so the BASEVERSION test never fails.
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iElo);
			if (iRet != 0) {
				return iRet;
			}

			iRet = destBuf.writeInt32(iMatchCount);
			if (iRet != 0) {
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is assigned even when a read fails, so a short buffer reports the partial
			// position.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Read order must match pack. Both fields are plain int32, so swapping the order would
			// silently exchange the values rather than return an error.
			iRet = srcBuf.readInt32(ref iElo);
			if (iRet != 0) {
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iMatchCount);
			if (iRet != 0) {
				return iRet;
			}

			return iRet;
		}
	}
}
