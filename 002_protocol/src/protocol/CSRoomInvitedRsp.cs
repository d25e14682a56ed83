/*
 * Converts a room invitation answer response to and from bytes: a signed byte result, then inviter
 * and invitee ids, and from version 522 a 32-bit iNewResult. The first three fields match the
 * request but come in a different order, with the result leading. Zero or anything above 522 is
 * treated as 522. Lower nonzero versions omit the trailing int, and unpack then sets iNewResult to
 * 0. The byte-array overloads check the array and pass a TdrWriteBuf or TdrReadBuf to the
 * overloads that hold the field order.
 */
using protocol;
namespace protocol
{
    public class CSRoomInvitedRsp: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// First byte on the wire, signed.
        /// </summary>
        public sbyte  chResult; /* 接受的结果 */ 
        public ulong  ullInviter; /* 邀请人 */ 
        public ulong  ullInvitee; /* 受邀人 */ 
        /// <summary>
        /// Sent only for a normalised cutVer of at least VERSION_iNewResult.
        /// </summary>
        public int  iNewResult; /* 如果受到邀请时已在房间中（队中），为了使协议格式兼容将原来的“错误码”改为了“是否重建房间” */ 
        public CSRoomInvitedRsp()
        {
        }
        public static readonly uint  BASEVERSION = 1;
        /// <summary>
        /// A cutVer of 0 or above this collapses to this value.
        /// </summary>
        public static readonly uint  CURRVERSION = 522;
        /// <summary>
        /// Threshold at which the trailing iNewResult field appears.
        /// </summary>
        public static readonly uint  VERSION_iNewResult = 522;
        
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Null, empty, or size larger than the array returns an error before writing.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // Buffer and usedSize change only on success: 17 bytes, or 21 with iNewResult.
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr) {
				buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();}
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            // cutVer 0 becomes 522. A value such as 300 stays 300 and drops iNewResult. Only 0 is
            // ever replaced by a lower value check, so the too-small branch is unreachable.
            if(0 == cutVer || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer){
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}
            // Result first, then inviter and invitee. This order differs from CSRoomInvitedReq and
            // must not be mixed up with it.
            terr=destBuf.writeInt8(chResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=destBuf.writeUInt64(ullInviter);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=destBuf.writeUInt64(ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            // Below version 522 the message ends after the two ids, at 1 + 8 + 8 = 17 bytes.
            if (VERSION_iNewResult <= cutVer)
            {
                terr=destBuf.writeInt32(iNewResult);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    return terr;
            }

            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrReadBuf  srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = unpack(ref srcBuf, cutVer);
            // usedSize is set whether or not unpack succeeded.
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
            terr=srcBuf.readInt8(ref chResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=srcBuf.readUInt64(ref ullInviter);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=srcBuf.readUInt64(ref ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            // Both sides need the same effective version, or 4 bytes are misread or left unread.
            if (VERSION_iNewResult <= cutVer)
            {
                terr=srcBuf.readInt32(ref iNewResult);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    return terr;
            }
            else
                iNewResult = 0;

            return terr;
        }
    }
}
