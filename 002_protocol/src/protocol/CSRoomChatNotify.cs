/*
 * Converts a room chat notification to and from bytes. The message is a 64-bit role id, then the
 * chat text as a 4-byte length prefix, the text bytes and a zero terminator. The byte-array
 * overloads of pack and unpack check the caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf,
 * and pass it to the buffer overloads. Those overloads handle the fields in one fixed order, and
 * pack and unpack must keep that order identical. Each step returns its error at once, so a failed
 * unpack can leave ullRoleid already overwritten.
 */
using protocol;
namespace protocol
{
    public class CSRoomChatNotify: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        public ulong  ullRoleid; /* 角色id */ 
        /// <summary>
        /// Pack sends the bytes before the first zero, at most 127 of them. Unpack swaps in a new
        /// array only when the received length is larger than the current array and is at most 128.
        /// </summary>
        public byte[]  szChatContent; /* 聊天内容 */ 
        
        public CSRoomChatNotify()
        {
            // Starting at 128 bytes means any length that unpack accepts fits without
            // reallocating.
            this.szChatContent = new byte[128];
        }
        /// <summary>
        /// Both versions are 1, so normalisation turns every cutVer into 1 and the too-small error
        /// cannot occur in this class.
        /// </summary>
        public static readonly uint  BASEVERSION = 1;
        public static readonly uint  CURRVERSION = 1;
        public static readonly uint  LENGTH_szChatContent = 128;
        
        
        /// <summary>
        /// Does no setup and only reports success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array, before anything is
            // written.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // Buffer and usedSize are written back only on success, so after a failure usedSize
            // keeps the caller's value.
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr) {
				buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();}
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            if(0 == cutVer || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer){
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}
            terr=destBuf.writeUInt64(ullRoleid);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // The text length is known only after the text is written. So the prefix position is
            // recorded, 4 bytes are reserved there, and the count is filled in at that position
            // later.
            int __pos__szChatContent = destBuf.getUsedSize();
            terr=destBuf.reserve(4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            int __pos__end_szChatContent = destBuf.getUsedSize();
            int _curStrLen_szChatContent = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szChatContent);
            // Refusing 128 or more text bytes keeps text plus terminator within the 128 bytes
            // unpack accepts.
            if (_curStrLen_szChatContent >= 128)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            terr=destBuf.writeCString(szChatContent,_curStrLen_szChatContent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr = destBuf.writeUInt8(0);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // Counts everything written after the prefix. If cstrlen gives 2, two text bytes plus
            // the terminator give 3, and the whole message is 8 + 4 + 3 = 15 bytes.
            int _curArraySize_szChatContent = destBuf.getUsedSize() - __pos__end_szChatContent;
           terr = destBuf.writeUInt32((uint)_curArraySize_szChatContent, __pos__szChatContent);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpack fails, showing how far reading got.
            usedSize = srcBuf.getUsedSize();
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            if(0 == cutVer || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer){
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}
            terr=srcBuf.readUInt64(ref ullRoleid);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            uint _curArraySize_szChatContent = 0;
            terr = srcBuf.readUInt32(ref _curArraySize_szChatContent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // The declared length must fit in the unread bytes, so a truncated message stops here.
            if ((int)_curArraySize_szChatContent > srcBuf.getLeftSize())
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            if ((int)_curArraySize_szChatContent > this.szChatContent.GetLength(0))
            {
                if(_curArraySize_szChatContent <= LENGTH_szChatContent)
                   this.szChatContent = new byte[_curArraySize_szChatContent];
                else
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // A length of 0 is refused because even empty text carries its terminator.
            if (1 > _curArraySize_szChatContent)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            terr = srcBuf.readCString(ref this.szChatContent,(int)_curArraySize_szChatContent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // The last byte must be zero, and cstrlen + 1 must equal the length, so no earlier
            // zero is allowed. For example, 'h','i',0 gives 2 + 1 = 3 and passes. But 'h',0,0
            // gives 1 + 1 = 2 against 3 and returns the conflict error.
            if (0 != this.szChatContent[_curArraySize_szChatContent-1])
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            int _cstr_size_szChatContent = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szChatContent) + 1;;
            if (_curArraySize_szChatContent != _cstr_size_szChatContent)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

            return terr;
        }
    }
}
