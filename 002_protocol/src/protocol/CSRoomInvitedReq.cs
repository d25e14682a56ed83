/*
 * Converts a room invitation answer request to and from bytes: inviter and invitee ids, a signed
 * byte result and, from version 522, a 32-bit iNewResult. The cutVer argument picks the layout.
 * Zero or anything above 522 means 522. Values from 1 to 521 leave out the trailing int, and
 * unpack then sets iNewResult to 0. The byte-array overloads validate the caller's array and pass
 * a TdrWriteBuf or TdrReadBuf to the overloads holding this logic.
 */
using protocol;
namespace protocol
{
    public class CSRoomInvitedReq: tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
    {
        public ulong  ullInviter; /* 邀请人 */ 
        public ulong  ullInvitee; /* 受邀人 */ 
        /// <summary>
        /// One signed byte, after the two ids.
        /// </summary>
        public sbyte  chResult; /* 接受或拒绝 */ 
        /// <summary>
        /// Present on the wire only when the normalised cutVer is at least VERSION_iNewResult.
        /// </summary>
        public int  iNewResult; /* 如果受到邀请时已在房间中（队中），为了使协议格式兼容将原来的“错误码”改为了“是否重建房间” */ 

        public CSRoomInvitedReq()
        {
        }
        public static readonly uint  BASEVERSION = 1;
        /// <summary>
        /// Highest layout. A cutVer of 0 or above this is treated as this value.
        /// </summary>
        public static readonly uint  CURRVERSION = 522;
        /// <summary>
        /// Version from which iNewResult is written and read.
        /// </summary>
        public static readonly uint VERSION_iNewResult = 522;
        
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Null, empty, or size past the array end is rejected before writing.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            tsf4g_tdr_csharp.TdrWriteBuf  destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = pack(ref destBuf, cutVer);
            // usedSize is set only on success: 17 bytes below version 522, 21 at it.
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr) {
				buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();}
            return terr;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType  terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            // Examples: cutVer 0 becomes 522, cutVer 600 becomes 522, and cutVer 100 stays 100.
            // Only 0 is replaced, so the too-small error cannot occur here.
            if(0 == cutVer || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer){
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;}
            terr=destBuf.writeUInt64(ullInviter);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=destBuf.writeUInt64(ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            terr=destBuf.writeInt8(chResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // Skipped for older layouts, leaving the message 8 + 8 + 1 = 17 bytes.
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
            // usedSize is written regardless of the result of unpack.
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
            terr=srcBuf.readUInt64(ref ullInviter);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            terr=srcBuf.readUInt64(ref ullInvitee);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;

            terr=srcBuf.readInt8(ref chResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                return terr;
            // Pack and unpack must be given the same effective cutVer, or the trailing 4 bytes are
            // misread or left unread.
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
