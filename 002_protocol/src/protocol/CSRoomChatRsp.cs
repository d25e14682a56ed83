/*
 * Converts a room chat response to and from bytes. The message carries only the single reserved
 * byte. The byte-array overloads check the caller's array and wrap it. The TdrWriteBuf and
 * TdrReadBuf overloads then write or read that one byte, so a packed message is always 1 byte
 * long.
 */
using protocol;
namespace protocol
{
    public class CSRoomChatRsp: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// The only field, sent as one unsigned byte.
        /// </summary>
        public byte  bReserve; /* 预留成员 */ 
        
        public CSRoomChatRsp()
        {
        }
        public static readonly uint  BASEVERSION = 1;
        /// <summary>
        /// With both versions at 1, any cutVer normalises to 1 and is never too small.
        /// </summary>
        public static readonly uint  CURRVERSION = 1;
        
        
        /// <summary>
        /// No setup is needed; it just returns no error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // An invalid array or oversized size returns an error before a TdrWriteBuf is built.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // usedSize becomes 1 only when the write succeeds.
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
            // The only write. A 1-byte destination is enough.
            terr=destBuf.writeUInt8(bReserve);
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
            // usedSize is updated even when the read failed.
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
            // Reads the single byte back into bReserve.
            terr=srcBuf.readUInt8(ref bReserve);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            return terr;
        }
    }
}
