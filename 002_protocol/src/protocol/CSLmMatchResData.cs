/*
 * Serializes a match response whose only field, wLeftPunishTime, depends on the version. It
 * travels as a uint16 only when the effective cut version is at least 527. Both pack and unpack
 * first map a cutVer of 0, or above 527, to 527, and reject one below 1. As a result any cutVer
 * from 1 to 526 gives an empty encoding.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	public class CSLmMatchResData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public ushort wLeftPunishTime;

		public static readonly uint BASEVERSION = 1U;
		public static readonly uint CURRVERSION = 527U;
		public static readonly uint VERSION_wLeftPunishTime = 527U;

		public CSLmMatchResData()
		{
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// On success usedSize reports the bytes written, which are none when the version gate
		/// below skips the field.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == 0) {
				 buffer = destBuf.getBeginPtr();
				 usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// With cutVer 300 nothing is written; with cutVer 0 the value becomes 527 and two
			// bytes are written.
			if (VERSION_wLeftPunishTime <= cutVer) {
				iRet = destBuf.writeUInt16(wLeftPunishTime);
				if (iRet != 0) {
					return iRet;
				}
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
			// usedSize is assigned even when unpack fails.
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

			if (VERSION_wLeftPunishTime <= cutVer) {
				iRet = srcBuf.readUInt16(ref wLeftPunishTime);
				if (iRet != 0) {
					return iRet;
				}
			} else {
				// An older layout carries no value, so the field is reset to 0 rather than keeping
				// what an earlier unpack left there.
				wLeftPunishTime = (ushort)0;
			}

			return iRet;
		}
	}
}
