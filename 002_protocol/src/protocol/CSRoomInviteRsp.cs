/*
 * Converts a room invite response to and from bytes: a 64-bit invitee role id followed by a 32-bit
 * result, 12 bytes in all. The byte-array overloads validate the caller's array and pass a
 * TdrWriteBuf or TdrReadBuf to the overloads that do the field work. Pack and unpack must keep the
 * same field order, since nothing on the wire names the fields.
 */
using protocol;
namespace protocol
{
    public class CSRoomInviteRsp: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// First 8 bytes of the message.
        /// </summary>
        public ulong  ullInvitee; /* 受邀角色的RoleID */ 
        /// <summary>
        /// Last 4 bytes, signed.
        /// </summary>
        public int  iResult; /* 拒绝的结果 */ 
        
        public CSRoomInviteRsp()
        {
        }
        public static readonly uint  BASEVERSION = 1;
        /// <summary>
        /// Both 1, so normalisation makes every cutVer 1 and the too-small branch cannot fire.
        /// </summary>
        public static readonly uint  CURRVERSION = 1;
        
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size beyond its length.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // Only a successful pack updates buffer and usedSize, which is then 12.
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
            // Invitee first, then result. unpack reads in the same order.
            terr=destBuf.writeUInt64(ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=destBuf.writeInt32(iResult);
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
            // usedSize is updated even after a failed read, so it may be less than 12.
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
            // If this read fails, iResult keeps its previous value.
            terr=srcBuf.readUInt64(ref ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // A buffer with fewer than 12 bytes fails at this read, after ullInvitee is already
            // set.
            terr=srcBuf.readInt32(ref iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            return terr;
        }
    }
}
