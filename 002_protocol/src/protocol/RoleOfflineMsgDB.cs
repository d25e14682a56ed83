/*
 * Wraps a RoleOfflineMsg with two 64-bit unsigned identifiers in front, giving the layout ullGID
 * (8 bytes), ullMsgGID (8 bytes), then the nested message. The nested message is packed and
 * unpacked on the same TdrWriteBuf or TdrReadBuf, so its bytes follow the identifiers directly.
 * The used size reported by the byte-array overloads therefore covers the whole record. The cut
 * version is clamped here and passed on to the nested calls.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class RoleOfflineMsgDB:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public UInt64 ullGID;
    public UInt64 ullMsgGID;
    
    /// <summary>
    /// Allocated by the constructor and filled in place by unpack rather than replaced.
    /// </summary>
    public RoleOfflineMsg stMsg;
    
	public RoleOfflineMsgDB() {
		stMsg = new RoleOfflineMsg();
	}
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
		if (buffer==null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer  = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer ) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
                        
		if (BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		} 
		iRet = destBuf.writeUInt64(this.ullGID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		iRet = destBuf.writeUInt64(this.ullMsgGID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		// Receives the already clamped cutVer, so the nested message sees 1 whatever the caller
		// passed.
		iRet = stMsg.pack (ref destBuf, cutVer);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		return iRet;
	}
	public TdrError.ErrorType unpack ( ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer==null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		
		// Set on success and failure alike.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Fields are read in the order pack writes them; an error at any step returns immediately,
		// and the later fields are not read.
		iRet = srcBuf.readUInt64(ref this.ullGID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref this.ullMsgGID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		iRet = stMsg.unpack (ref srcBuf, cutVer);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		return iRet;
	}
} // class RoleOfflineMsgDB
} // namespace protocol
