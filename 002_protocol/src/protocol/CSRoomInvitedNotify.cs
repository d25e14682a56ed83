/*
 * Converts a room invitation notification to and from bytes: a signed 32-bit result, then the
 * inviter and invitee 64-bit ids, 20 bytes in total. The byte-array overloads check the caller's
 * array and pass a TdrWriteBuf or TdrReadBuf to the overloads that write or read the three fields.
 * Those two overloads must keep the same order, because the fields are read back purely by
 * position.
 */
using protocol;
namespace protocol
{
    public class CSRoomInvitedNotify: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Goes first on the wire, 4 bytes.
        /// </summary>
        public int  iResult; /* 操作的结果，超时处理时返回ERR_ROOM_SYSTEM_TIMEOUT */ 
        /// <summary>
        /// Bytes 4 to 11.
        /// </summary>
        public ulong  ullInviter; /* 邀请人 */ 
        /// <summary>
        /// Bytes 12 to 19.
        /// </summary>
        public ulong  ullInvitee; /* 受邀人 */ 
        
        public CSRoomInvitedNotify()
        {
        }
        public static readonly uint  BASEVERSION = 1;
        /// <summary>
        /// Both versions are 1, so any cutVer ends up as 1 and no field is version-gated.
        /// </summary>
        public static readonly uint  CURRVERSION = 1;
        
        
        /// <summary>
        /// Has nothing to initialise and reports success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Fails early on a null or empty array, or a size larger than it.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // Only a successful pack changes buffer and usedSize, which is then 20.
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
            // Result, inviter, invitee: unpack relies on this exact order.
            terr=destBuf.writeInt32(iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=destBuf.writeUInt64(ullInviter);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=destBuf.writeUInt64(ullInvitee);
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
            // usedSize reflects bytes consumed even when unpack returns an error.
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
            // A failure part way through leaves the fields read so far already overwritten.
            terr=srcBuf.readInt32(ref iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=srcBuf.readUInt64(ref ullInviter);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // A buffer shorter than 20 bytes fails at one of these reads.
            terr=srcBuf.readUInt64(ref ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            return terr;
        }
    }
}
