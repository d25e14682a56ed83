/*
 * Encodes and decodes a single pop-up message, held as a zero-terminated byte string of at most
 * 512 bytes including the terminator. On the wire it is a 4-byte length followed by the message
 * bytes and a zero byte. pack reserves the length slot, writes the text and then fills the slot
 * in. unpack checks that length against the remaining input, the field limit and the terminator
 * position before accepting the text.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	
	public class CSPopMsgNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSPopMsgNotify ()
		{
				      // Starts at the 512-byte maximum; unpack replaces it with a larger array
				      // only when a received length exceeds the current size.
				      szPopMsg = new byte[512];
	
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szPopMsg =512;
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
            
            #region 变长数据变量赋值
// Reserving the 4-byte slot first lets the length be written after the message, once its size is
// known.
int iBeginPos = destBuf.getUsedSize();
iRet = destBuf.reserve(4);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
    return iRet;
}

int iBeginVarPos = destBuf.getUsedSize();


int data_len_szPopMsg = TdrTypeUtil.cstrlen(szPopMsg);
// At most 511 message bytes are allowed, leaving room for the terminating zero within 512.
if (512 <= data_len_szPopMsg)
{
    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
}


iRet = destBuf.writeCString(szPopMsg, data_len_szPopMsg);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}

iRet = destBuf.writeUInt8(0);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
// Counts the bytes written since the slot, which are the message plus its terminator; for example,
// a 3-byte message stores 4 at iBeginPos.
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
        
            // usedSize is reported even when decoding failed.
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
            
            
                #region 变长数据变量赋值

uint data_len_szPopMsg = 0;
iRet = srcBuf.readUInt32(ref data_len_szPopMsg);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
    return iRet;
}

// A length larger than what is left in the input fails with TDR_ERR_SHORT_BUF_FOR_READ before
// anything is copied.
if ( (UInt32)(data_len_szPopMsg) > srcBuf.getLeftSize() )
{
    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
}


// Lengths above 512 are refused, and lengths within the current array size reuse the array without
// shrinking it.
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
// Length 0 is rejected, which also keeps the index data_len_szPopMsg - 1 used below within the
// array.
if ( 1 > data_len_szPopMsg )
{
    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
}

iRet = srcBuf.readCString(ref szPopMsg, (int)data_len_szPopMsg);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
    return iRet;
}

// The final counted byte must be zero, and cstrlen plus one must equal the length. For example, a
// length of 4 needs cstrlen to report 3; otherwise the result is TDR_ERR_STR_LEN_CONFLICT.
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
