/*
 * Holds two 64-bit unsigned identifiers and serializes them back to back, sender then receiver, 16
 * bytes in all. Unpack reads them in that same order, so swapping the two write calls without
 * swapping the reads would exchange the values on decode. RoleOfflineMsgData selects this type for
 * selector 2 and drives its buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class OffLineMsgSendPower:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public UInt64 ullSenderUID;
    public UInt64 ullReceiverUID;
    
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
		iRet = destBuf.writeUInt64(this.ullSenderUID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		// Reached only if the sender write succeeded; a failure returns at once and leaves the
		// receiver unwritten.
		iRet = destBuf.writeUInt64(this.ullReceiverUID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// Unlike pack, this wrapper sets usedSize whether or not decoding succeeds, and it leaves the
	/// buffer reference untouched.
	/// </summary>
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
		// Stops at the first failed read and returns its error code, so the second field is read
		// only after the first succeeds.
		iRet = srcBuf.readUInt64(ref this.ullSenderUID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref this.ullReceiverUID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		return iRet;
	}
}
}
