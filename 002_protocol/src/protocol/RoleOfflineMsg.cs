/*
 * Frames one offline message as a 32-bit type id, a 32-bit send time, then a payload whose layout
 * the type id chooses. The type id is widened to Int64 and passed as the selector to
 * RoleOfflineMsgData. That class's pack and unpack decide between a typed member and a
 * length-prefixed byte string. Because unpack reads iTypeId before the payload, the selector used
 * for decoding is the one just read from the stream.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class RoleOfflineMsg:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public Int32 iTypeId;
    public UInt32 dwSendTime;
    
    /// <summary>
    /// Created in the constructor, so pack and unpack call into it without a null check.
    /// </summary>
    public RoleOfflineMsgData stData;
    
	public RoleOfflineMsg() {
		stData = new RoleOfflineMsgData();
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
		iRet = destBuf.writeInt32(this.iTypeId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		iRet = destBuf.writeUInt32(this.dwSendTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		Int64 selectorvalue;
		// The selector is the type id just written: 1, 2 or 3 picks a typed payload, while any
		// other value, such as 0, falls back to the raw byte string.
		selectorvalue = this.iTypeId;
		iRet = stData.pack (selectorvalue, ref destBuf, cutVer);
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
		iRet = srcBuf.readInt32(ref this.iTypeId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref this.dwSendTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		Int64 selectorvalue;
		// Must follow the readInt32 above; reading the payload before the type id would pick its
		// layout from a stale iTypeId.
		selectorvalue = this.iTypeId;
		iRet = stData.unpack (selectorvalue, ref srcBuf, cutVer);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		return iRet;
	}
}
}
