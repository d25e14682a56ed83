/*
 * Carries one 16-bit signed count as the whole payload of an offline message, 2 bytes on the wire.
 * RoleOfflineMsgData returns an instance of it from select for selector 3. It then calls the
 * buffer overloads of pack and unpack on that instance with the enclosing message's buffer.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class OffLineMsgAddBattleMail:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public Int16 nNewBattleMailNum;
    
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Standalone entry point that wraps the caller's array in a TdrWriteBuf limited to size bytes.
	/// Only on success does it hand back the buffer and the number of bytes written.
	/// </summary>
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
		iRet = destBuf.writeInt16(this.nNewBattleMailNum);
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
		// Uses the same version clamping as pack, so reading and writing agree on cutVer for any
		// value passed in, including 0.
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt16(ref this.nNewBattleMailNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}

		return iRet;
	}
}
}
