/*
 * Converts a room chat request to and from bytes. Its only field is chat text, sent as a 4-byte
 * length, the text bytes and a zero terminator. On reading, the code checks that length,
 * terminator and text agree. The byte-array pack and unpack overloads validate the caller's buffer
 * and pass it to the TdrWriteBuf and TdrReadBuf overloads, which hold the field logic. The layout
 * matches the chat text part of the notify message, with no role id in front.
 */
using protocol;
namespace protocol
{
    public class CSRoomChatReq: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Pack sends only the bytes before the first zero. Unpack keeps this array unless a longer
        /// accepted length, up to 128, needs a bigger one.
        /// </summary>
        public byte[]  szChatContent; /* 聊天内容 */ 
        
        public CSRoomChatReq()
        {
            // Sized to the largest length unpack accepts, so normal reads reuse it.
            this.szChatContent = new byte[128];
        }
        public static readonly uint  BASEVERSION = 1;
        public static readonly uint  CURRVERSION = 1;
        /// <summary>
        /// Upper bound checked by unpack before it would grow the array.
        /// </summary>
        public static readonly uint  LENGTH_szChatContent = 128;
        
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size past its end, fails before any write.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // On failure neither buffer nor usedSize is touched.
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
            // The prefix slot is reserved first and filled at this saved position once the text
            // size is known.
            int __pos__szChatContent = destBuf.getUsedSize();
            terr=destBuf.reserve(4);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            int __pos__end_szChatContent = destBuf.getUsedSize();
            int _curStrLen_szChatContent = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szChatContent);
            // 127 text bytes is the most allowed, since the terminator takes the 128th.
            if (_curStrLen_szChatContent >= 128)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            terr=destBuf.writeCString(szChatContent,_curStrLen_szChatContent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr = destBuf.writeUInt8(0);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // For text "abc" the count is 3 + 1 = 4 bytes, which makes 8 bytes on the wire
            // including the prefix.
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
            // Set whatever unpack returned, so callers can see how many bytes were consumed.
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
            uint _curArraySize_szChatContent = 0;
            terr = srcBuf.readUInt32(ref _curArraySize_szChatContent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // Guards against a prefix that claims more bytes than remain.
            if ((int)_curArraySize_szChatContent > srcBuf.getLeftSize())
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            if ((int)_curArraySize_szChatContent > this.szChatContent.GetLength(0))
            {
                if(_curArraySize_szChatContent <= LENGTH_szChatContent)
                   this.szChatContent = new byte[_curArraySize_szChatContent];
                else
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // Zero is rejected: a valid string always has at least its terminator.
            if (1 > _curArraySize_szChatContent)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            terr = srcBuf.readCString(ref this.szChatContent,(int)_curArraySize_szChatContent);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // Both checks together require exactly one zero, and it must be in the final position.
            // A stray earlier zero makes cstrlen + 1 smaller than the length and returns the
            // conflict error.
            if (0 != this.szChatContent[_curArraySize_szChatContent-1])
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            int _cstr_size_szChatContent = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szChatContent) + 1;;
            if (_curArraySize_szChatContent != _cstr_size_szChatContent)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

            return terr;
        }
    }
}
