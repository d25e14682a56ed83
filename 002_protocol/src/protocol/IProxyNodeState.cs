/*
 * Encodes one node entry as a signed byte followed by a 32-bit unsigned value, 5 bytes in all, and
 * decodes it in the same order. IProxyNodeList packs and unpacks these entries in sequence on its
 * shared buffer through the buffer overloads. The byte-array overloads wrap a caller's array for
 * standalone use.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class IProxyNodeState:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public SByte chNodeID;
    public UInt32 dwUpdateTime;
    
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
		// A cutVer of 0 or above CURRVERSION becomes CURRVERSION. With both versions at 1, every
		// input ends up as 1 here, so the BASEVERSION check that follows cannot reject it.
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
                        
		if (BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		} 
		iRet = destBuf.writeInt8(this.chNodeID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		iRet = destBuf.writeUInt32(this.dwUpdateTime);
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
		
		// usedSize is set even when unpack fails, so it then reports the read buffer's position at
		// the point of the error.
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
		iRet = srcBuf.readInt8(ref this.chNodeID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref this.dwUpdateTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		return iRet;
	}
}
}
