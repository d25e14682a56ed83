/*
 * Packs a notice record into a byte buffer and unpacks it again using the tsf4g_tdr_csharp read
 * and write buffers. The array-based pack and unpack check the caller's buffer, wrap it, and hand
 * off to the buffer-based overloads. Those overloads handle the fields in a fixed order: two
 * single bytes, then the title, URL and content strings. Each string goes out as a four-byte
 * length, then its bytes, then a zero terminator. Unpack must read in exactly the order pack
 * writes, and it overwrites the public fields as it goes.
 */
namespace protocol
{
public class CSOneNotice: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Written and read as one unsigned byte, first in the layout; bShowType follows it directly as
	/// the second byte.
	/// </summary>
	public byte bType;
	public byte bShowType;
	/// <summary>
	/// The three arrays hold zero-terminated text. The constructor sizes them to their LENGTH_
	/// caps, and unpack only ever replaces one with an array no larger than that cap.
	/// </summary>
	public byte[] szTitle;
	public byte[] szUrl;
	public byte[] szContent;
	public CSOneNotice() 
	{
		szTitle = new byte[80];
		szUrl = new byte[80];
		szContent = new byte[1500];
	}
	/// <summary>
	/// Both versions are 1, so the cutVer normalization in pack and unpack always settles on 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szTitle = 80;
	public static readonly uint LENGTH_szUrl = 80;
	public static readonly uint LENGTH_szContent = 1500;
	/// <summary>
	/// Does no work and reports success; TimeActParam.construct reaches it through the shared
	/// interface when selector 2 is chosen.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Rejects a null or empty buffer, or a size beyond the array's length, before wrapping it.
	/// buffer and usedSize are updated only when packing succeeds, so on an error usedSize keeps
	/// the caller's value.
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
		// A cutVer of 0 or above CURRVERSION is taken as CURRVERSION; for example, both 0 and 5
		// become 1.
		if (cutVer == 0 || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeUInt8((byte)(bType));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeUInt8((byte)(bShowType));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// Remember where the length prefix goes and reserve four bytes for it, because the
		// string's packed length is only known after its bytes are written.
		int iPackLenPos = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The length cstrlen reports must stay below the 80-byte cap, so the text plus its
		// terminator still fits the receiving array. For example, 79 bytes pass, while 80 fail
		// with TDR_ERR_STR_LEN_TOO_BIG.
		int iTitleLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szTitle);
		if (iTitleLen >= LENGTH_szTitle) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString((byte[])(szTitle), iTitleLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// Terminator written after the text; unpack requires this last byte of the string to be
		// zero.
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// Back-fill the prefix with the number of bytes written after it, which is the text plus
		// its terminator. Example: after bType and bShowType the prefix sits at offset 2. A
		// two-byte title makes the used size 2 + 4 + 3 = 9, so the prefix holds 9 - 2 - 4 = 3.
		int iPackLen = destBuf.getUsedSize() - iPackLenPos - sizeof(uint);
		iRet = destBuf.writeUInt32((uint)(iPackLen), iPackLenPos);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// URL and content repeat the same reserve, write, terminate and back-fill steps, with caps
		// of 80 and 1500.
		int iUrlPackLenPos = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iUrlLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szUrl);
		if (iUrlLen >= LENGTH_szUrl) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString((byte[])(szUrl), iUrlLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iUrlPackLen = destBuf.getUsedSize() - iUrlPackLenPos - sizeof(uint);
		iRet = destBuf.writeUInt32((uint)(iUrlPackLen), iUrlPackLenPos);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iContentPackLenPos = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iContentLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContent);
		if (iContentLen >= LENGTH_szContent) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString((byte[])(szContent), iContentLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeUInt8((byte)(0));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		int iContentPackLen = destBuf.getUsedSize() - iContentPackLenPos - sizeof(uint);
		iRet = destBuf.writeUInt32((uint)(iContentPackLen), iContentPackLenPos);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// Unlike pack, this sets usedSize even when unpacking fails, showing the caller how far
	/// reading got.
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
		// Fields are assigned in place as they are read, so a failure partway leaves the earlier
		// fields already overwritten.
		iRet = srcBuf.readUInt8(ref bType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = srcBuf.readUInt8(ref bShowType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		uint iPackLen = 0;
		iRet = srcBuf.readUInt32(ref iPackLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The declared length must fit in what remains of the input before any bytes are copied.
		if ((int)iPackLen > srcBuf.getLeftSize()) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// An array shorter than the declared length is replaced by one of exactly that size, but
		// only up to the 80-byte cap. With the constructor's 80-byte array, lengths 1 to 80 fit as
		// they are, and 81 fails.
		if (iPackLen > szTitle.GetLength(0)) {
			if( iPackLen <= LENGTH_szTitle) {
				szTitle = new byte[iPackLen];
			} else {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A length of 0 cannot hold even the terminator, so it is rejected here, after the size
		// checks.
		if(iPackLen < 1){
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szTitle, (int)(iPackLen));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// The last copied byte must be the terminator, and cstrlen's result plus one must equal
		// the packed length, so that the prefix and the content agree exactly.
		if (szTitle[iPackLen - 1] != 0) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iCurStrLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szTitle) + 1;
		if (iCurStrLen != iPackLen) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// URL and content are read with the same sequence of checks, each against its own cap.
		uint iUrlPackLen = 0;
		iRet = srcBuf.readUInt32(ref iUrlPackLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		if ((int)iUrlPackLen > srcBuf.getLeftSize()) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if (iUrlPackLen > szUrl.GetLength(0)) {
			if( iUrlPackLen <= LENGTH_szUrl) {
				szUrl = new byte[iUrlPackLen];
			} else {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if(iUrlPackLen < 1){
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szUrl, (int)(iUrlPackLen));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		if (szUrl[iUrlPackLen - 1] != 0) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iUrlCurStrLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szUrl) + 1;
		if (iUrlCurStrLen != iUrlPackLen) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		uint iContentPackLen = 0;
		iRet = srcBuf.readUInt32(ref iContentPackLen);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		if ((int)iContentPackLen > srcBuf.getLeftSize()) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if (iContentPackLen > szContent.GetLength(0)) {
			if( iContentPackLen <= LENGTH_szContent) {
				szContent = new byte[iContentPackLen];
			} else {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if(iContentPackLen < 1){
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szContent, (int)(iContentPackLen));
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		if (szContent[iContentPackLen - 1] != 0) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iContentCurStrLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szContent) + 1;
		if (iContentCurStrLen != iContentPackLen) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		return iRet;
	}
}
}
