/*
 * Encodes and decodes a punishment notice made of an action code, a counted list of up to five
 * reason codes, a flag byte and a zero-terminated message of up to 512 bytes including its
 * terminator. On the wire the order is action, count, that many reason integers, flag, and then a
 * 4-byte length followed by the message bytes and a zero. pack fills in that length after writing
 * the message. unpack checks the length against the remaining input, the array limit and the
 * terminator position. Both directions need a cutVer of at least 82, the only version this type
 * accepts.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	
	public class CSAntiCheatPunishNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSAntiCheatPunishNotify ()
		{
				      // Preallocates the list at its five-entry maximum and the message at its
				      // 512-byte maximum; unpack later replaces the list with an array sized
				      // exactly to the received count.
				      PunishReasonList = new int[5];
	
				      szPopMsg = new byte[512];
	
		}
		
		/// <summary>
		/// Both version bounds are 82, so a nonzero cutVer from 1 to 81 fails with
		/// TDR_ERR_CUTVER_TOO_SMALL, while 0 or anything above 82 is treated as 82.
		/// </summary>
		public static readonly uint BASEVERSION = 82;
		public static readonly uint CURRVERSION = 82;
		public static readonly uint LENGTH_szPopMsg =512;
		       public Int32 iCheatPunishAction;
		       public Int32 iPunishReasonCount;
		       public Int32 [] PunishReasonList;
		       public sbyte chIsContainMsg;
		       public byte [] szPopMsg;

        //construct协议
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           

            
            return iRet;
        }

        //pack协议
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
        
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            #region 基本变量赋值
iRet = destBuf.writeInt32(iCheatPunishAction);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
iRet = destBuf.writeInt32(iPunishReasonCount);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion

            
            #region 变长数组赋值
            // Only the first iPunishReasonCount entries are sent. The count must lie in 0..5 and
            // must not exceed the array length; for example, a count of 2 writes
            // PunishReasonList[0] and [1] as 8 bytes.
            if (0 > iPunishReasonCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (5 < iPunishReasonCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
        if (PunishReasonList.Length < iPunishReasonCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for (int i = 0; i < iPunishReasonCount; ++i)
        {
            
            iRet = destBuf.writeInt32(PunishReasonList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }
            #endregion

            #region 基本变量赋值
iRet = destBuf.writeInt8(chIsContainMsg);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion

            #region 变长数据变量赋值
// Records where the 4-byte length prefix goes and reserves space for it, so the message can be
// written first and its byte length filled in afterwards.
int iBeginPos = destBuf.getUsedSize();
iRet = destBuf.reserve(4);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
    return iRet;
}

int iBeginVarPos = destBuf.getUsedSize();


int data_len_szPopMsg = TdrTypeUtil.cstrlen(szPopMsg);
// Rejects a message of 512 or more bytes before the terminator, so at most 511 message bytes plus
// one zero fit the 512-byte field.
if (512 <= data_len_szPopMsg)
{
    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
}


iRet = destBuf.writeCString(szPopMsg, data_len_szPopMsg);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}

// An explicit zero byte ends the message on the wire, and unpack requires it to be the last
// counted byte.
iRet = destBuf.writeUInt8(0);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
// The prefix counts the message bytes plus the zero, but not the prefix itself; for example, 5
// message bytes plus the zero store a length of 6 at iBeginPos.
int iVarDataLen = destBuf.getUsedSize() - iBeginVarPos;
iRet = destBuf.writeUInt32((UInt32)iVarDataLen, iBeginPos);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}



#endregion
            return iRet;
        }

        //unpack协议
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrReadBuf srcBuf=new TdrReadBuf(ref buffer, size);
            
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
        
            usedSize = srcBuf.getUsedSize();
        
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
                #region 基本变量赋值
iRet = srcBuf.readInt32(ref iCheatPunishAction);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
iRet = srcBuf.readInt32(ref iPunishReasonCount);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
        
                #region 变长数组赋值
                if (0 > iPunishReasonCount)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                
                if (5 < iPunishReasonCount)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // Allocates exactly the received count, so after unpacking the array may hold
                // fewer than five entries.
                PunishReasonList = new int[iPunishReasonCount];
            
        for (int i = 0; i < iPunishReasonCount; ++i)
        {
            iRet = srcBuf.readInt32(ref PunishReasonList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

        }
        
                #endregion
                
                #region 基本变量赋值
iRet = srcBuf.readInt8(ref chIsContainMsg);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
        
                #region 变长数据变量赋值

uint data_len_szPopMsg = 0;
iRet = srcBuf.readUInt32(ref data_len_szPopMsg);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
    return iRet;
}

// The declared length must fit in the unread input, so a prefix larger than the data fails before
// any message bytes are copied.
if ( (UInt32)(data_len_szPopMsg) > srcBuf.getLeftSize() )
{
    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
}


// The message array grows only up to LENGTH_szPopMsg. A shorter length reuses the existing array,
// leaving any bytes after the message as they were.
if ((data_len_szPopMsg) > szPopMsg.GetLength(0))
{
    if (data_len_szPopMsg <= LENGTH_szPopMsg)
    {
        szPopMsg = new byte[data_len_szPopMsg];
    }
    else
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
}
// A length of 0 is refused because even an empty message carries its terminating zero.
if ( 1 > data_len_szPopMsg )
{
    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
}

iRet = srcBuf.readCString(ref szPopMsg, (int)data_len_szPopMsg);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
    return iRet;
}

// The last counted byte must be zero, and cstrlen plus one must equal the declared length. For
// example, a length of 6 requires cstrlen to report 5; any other result gives
// TDR_ERR_STR_LEN_CONFLICT.
if (0 != szPopMsg[data_len_szPopMsg - 1])
{
    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
}
int cstr_len_szPopMsg = TdrTypeUtil.cstrlen(szPopMsg) + 1;
if (data_len_szPopMsg != cstr_len_szPopMsg)
{
    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
}




#endregion
        
            return iRet;
        }

	}
}
