/*
 * Packs and unpacks a record made of a signed 32-bit interval, a signed 16-bit count, a signed
 * type byte and a zero-terminated content string. The string may take at most 1500 bytes, counting
 * the terminator. The array overloads check and wrap the caller's buffer, then delegate to the
 * buffer overloads, which handle the fields strictly in that order. TimeActParam reaches this
 * class through selector 4.
 */
namespace protocol
{
public class TimeActPeriodMessage: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int iInterval;
	public short nTimes;
	public sbyte chType;
	public byte[] szContent;
	public TimeActPeriodMessage() 
	{
		// Sized to the 1500-byte cap; unpack grows a smaller array when needed, but never past the
		// cap.
		szContent = new byte[1500];
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szContent = 1500;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Rejects null, empty or undersized buffers; buffer and usedSize change only when packing
	/// succeeds.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size); 		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or above 1 becomes 1 before packing.
		if (cutVer == 0 || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeInt32((int)(iInterval));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeInt16((short)(nTimes));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeInt8((sbyte)(chType));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The fixed fields take 4 + 2 + 1 = 7 bytes, so the four-byte length prefix is reserved at
		// offset 7 and back-filled later.
		int iPackLenPos = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iStrLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContent);
		// At most 1499 bytes of text are allowed, which leaves room for the terminator within
		// 1500.
		if (iStrLen >= LENGTH_szContent) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString((byte[])(szContent), iStrLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// Example: three bytes of content plus the terminator end at 7 + 4 + 4 = 15, so the prefix
		// holds 15 - 7 - 4 = 4.
		int iPackLen = destBuf.getUsedSize() - iPackLenPos - sizeof(uint);
		iRet = destBuf.writeUInt32((uint)(iPackLen), iPackLenPos);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// usedSize is reported even when reading fails.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Fields are overwritten as they are read, so an error partway leaves the earlier ones
		// changed.
		iRet = srcBuf.readInt32(ref iInterval);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = srcBuf.readInt16(ref nTimes);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = srcBuf.readInt8(ref chType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		uint iPackLen = 0;
		iRet = srcBuf.readUInt32(ref iPackLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The declared length must fit the unread input, then the 1500-byte cap, then be at least
		// 1 so there is a terminator.
		if ((int)iPackLen > srcBuf.getLeftSize()) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if (iPackLen > szContent.GetLength(0)) {
			if( iPackLen <= LENGTH_szContent) {
				szContent = new byte[iPackLen];
			} else {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if(iPackLen < 1){
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szContent, (int)(iPackLen));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The final byte must be zero, and cstrlen's result plus one must match the prefix
		// exactly; otherwise the result is TDR_ERR_STR_LEN_CONFLICT.
		if (szContent[iPackLen - 1] != 0) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iCurStrLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContent) + 1;
		if (iCurStrLen != iPackLen) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		return iRet;
	}
}
}
