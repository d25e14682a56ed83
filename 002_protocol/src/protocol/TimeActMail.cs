/*
 * Packs and unpacks a record made of an unsigned attachment-type byte, a signed 32-bit attachment
 * parameter and a zero-terminated content string. The string may take up to 1024 bytes, counting
 * the terminator. The array overloads check and wrap the caller's buffer, then delegate to the
 * buffer overloads, which write and read the fields in the same order. TimeActParam reaches this
 * class through selector 3.
 */
namespace protocol
{
public class TimeActMail: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public byte bAttachType;
	public int iAttachPara;
	public byte[] szContent;
	public TimeActMail() 
	{
		// Sized to the 1024-byte cap, so unpack only reallocates if a caller has put a smaller
		// array here.
		szContent = new byte[1024];
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szContent = 1024;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// buffer and usedSize are updated only when packing succeeds.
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
		if (cutVer == 0 || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeUInt8((byte)(bAttachType));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeInt32((int)(iAttachPara));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The four-byte length prefix is reserved at offset 5, after the one-byte type and
		// four-byte parameter, and is filled in once the text is written.
		int iPackLenPos = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iStrLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContent);
		// 1023 bytes of text is the longest accepted; with its terminator that gives a packed
		// length of 1024, which unpack still takes.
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
		// Example: ten bytes of text plus the terminator end at 5 + 4 + 11 = 20, so the prefix
		// holds 20 - 5 - 4 = 11.
		int iPackLen = destBuf.getUsedSize() - iPackLenPos - sizeof(uint);
		iRet = destBuf.writeUInt32((uint)(iPackLen), iPackLenPos);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// usedSize is set whether or not reading succeeded.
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
		iRet = srcBuf.readUInt8(ref bAttachType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iAttachPara);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		uint iPackLen = 0;
		iRet = srcBuf.readUInt32(ref iPackLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The checks run in this order: the length must fit the remaining input, then the
		// 1024-byte cap, then be at least 1 so there is room for the terminator.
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
		// Content is rejected if its final byte is not zero, or if cstrlen's result plus one
		// disagrees with the prefix.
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
