/*
 * Holds an offline message payload as a union chosen by an external selector. Values 1 to 3 pick
 * one of three typed members, and any other value uses a zero-terminated byte string. select
 * creates each member on first use and reuses it afterwards. construct, pack and unpack call
 * select first and fall back to szBuffer only when it returns null.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class RoleOfflineMsgData
{
    public byte[] szBuffer;
	public static readonly UInt32 LENGTH_szBuffer = 1024;
	public TestOffLineMsg stTest;
	public OffLineMsgSendPower stOffLineMsgSendPower;
	public OffLineMsgAddBattleMail stOffLineMsgAddBattleMail;
	
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public tsf4g_csharp_interface select(Int64 selector) {
		Int64 selValue = (Int64)selector;
		// Selectors 1, 2 and 3 become cases 0, 1 and 2 after subtracting one; for example, 2 gives
		// OffLineMsgSendPower. Anything outside 1..3 returns null and sends callers to the
		// szBuffer path.
		if ((long)selValue >= 1 && (long)selValue <= 3)
		{
			switch( (long)selValue - 1 )
			{
				case 0:
				{
					if( stTest == null)
						stTest = new TestOffLineMsg();
					return stTest;
				}
				case 1:
				{
					if( stOffLineMsgSendPower == null)
						stOffLineMsgSendPower = new OffLineMsgSendPower();
					return stOffLineMsgSendPower;
				}
				case 2:
				{
					if( stOffLineMsgAddBattleMail == null)
						stOffLineMsgAddBattleMail = new OffLineMsgAddBattleMail();
					return stOffLineMsgAddBattleMail;
				}
				default:
					break;
			}
		}
		return null;
	}
	public TdrError.ErrorType construct(Int64 selector) {
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface data=select(selector);
		if (data != null)
		{
			return data.construct();
		}
		// Only the string branch allocates szBuffer, at the full 1024 bytes.
		if(this.szBuffer == null)
		    this.szBuffer = new byte[1024];
		return iRet;
	}
	public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer  = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, uint cutVer) {
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface data=select(selector);
		if (data != null)
		{
			return data.pack(ref destBuf, cutVer);
		}
		// Remembers where the 4-byte length slot starts, reserves it, then records where the
		// string begins so the size can be filled in after writing.
		int iCurrPos = destBuf.getUsedSize();
                        		iRet = destBuf.reserve(sizeof(uint));
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int iBeforePackPos = destBuf.getUsedSize();
		int nLen = TdrTypeUtil.cstrlen (this.szBuffer);
		// nLen must leave room for the terminator within 1024 bytes, so at most 1023 characters
		// are accepted.
		if (nLen >= 1024) {
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		
		iRet = destBuf.writeCString (this.szBuffer, nLen);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}

		iRet = destBuf.writeUInt8 ((byte)0);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			return iRet;
		// Counts the string bytes plus the terminator: for "abc", nLen is 3, 4 bytes are written,
		// and 4 is stored in the reserved slot at iCurrPos.
		int iCurrSize = destBuf.getUsedSize() - iBeforePackPos;
		iRet = destBuf.writeUInt32((uint)iCurrSize, iCurrPos);
		return iRet;

	}
	public TdrError.ErrorType unpack (Int64 selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer){
		if (0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack (Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		UInt32 iSize = 0;

		tsf4g_csharp_interface data=select(selector);
		if (data != null)
		{
			return data.unpack(ref srcBuf, cutVer);
		}
		if(this.szBuffer == null)
		    this.szBuffer = new byte[1024];
		iRet = srcBuf.readUInt32(ref iSize); 
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// The declared size must fit in the unread remainder before any bytes are copied.
		if (iSize > srcBuf.getLeftSize()) 
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}

		// Grows szBuffer only up to LENGTH_szBuffer; a declared size of 2000 fails here.
		if(iSize > szBuffer.GetLength(0))
		{
			if(iSize <= LENGTH_szBuffer)
			{
				this.szBuffer = new byte[iSize];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (iSize < 1) 
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szBuffer, (int)iSize);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The last declared byte must be the terminator, and the string length plus one must equal
		// iSize. So a size of 4 accepts "abc" followed by a zero but rejects a zero at an earlier
		// position.
		if (this.szBuffer[iSize - 1] != '\0')
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int nLen = TdrTypeUtil.cstrlen(this.szBuffer) + 1;
		if(iSize != nLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}


		return iRet;
	}
}
}
