/*
 * Serializes a team response as an Int32 iEno, then a signed operation byte, then a CSTeamDataRsp
 * body that receives that byte as its selector. The byte-array overloads only check and wrap the
 * caller's buffer, then hand off to the TdrWriteBuf and TdrReadBuf overloads. Those overloads
 * clamp the cut version, process the three parts in the same fixed order and stop at the first
 * error. Reading the operation before the body is required, because the body's selector is built
 * from it.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSTeamRsp:tsf4g_csharp_interface,IPackable,IUnpackable
 {

        public CSTeamRsp()
        {
                // Allocated so that pack and unpack can call into the body without a null
                // instance.
                stTeamDataRes = new CSTeamDataRsp();
        }

        public static readonly  uint BASEVERSION = 1;
        public static readonly  uint CURRVERSION = 182;

        public  TdrError.ErrorType construct()
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
        /// written back only after a successful pack.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

                TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
                {
                    buffer = destBuf.getBeginPtr();
                    usedSize = destBuf.getUsedSize();
                }
                return iRet;
        }

        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                // Versions are normalised before any bytes are written: 0 or anything above 182
                // becomes 182, and a value such as 100 is kept and passed to the body.
                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // iEno leads the message and has no version gate, so it appears in every layout.
                iRet = destBuf.writeInt32(iEno);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                // Written after iEno and before the body. unpack expects this exact order and
                // reads the selector from the same position.
                iRet = destBuf.writeInt8(chOperation);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                // Widening keeps the sign, so an operation byte of -3 becomes -3 as an Int64
                // selector.
                Int64 select = chOperation;
                iRet = stTeamDataRes.pack(select, ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                return iRet;
        }
        /// <summary>
        /// usedSize always receives the read position, including after a failed unpack.
        /// </summary>
        public  TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

                TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return iRet;
        }

        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // Reads iEno, then chOperation, matching the order pack wrote them in; any
                // mismatch in order would shift every later byte.
                iRet = srcBuf.readInt32(ref iEno);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                iRet = srcBuf.readInt8(ref chOperation);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                // Built from the freshly read byte, so the body is decoded with the selector the
                // sender packed.
                Int64 select = chOperation;
                iRet = stTeamDataRes.unpack(select, ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;

                return iRet;

        }
        /// <summary>
        /// First field on the wire; stays 0 until it is set or unpacked.
        /// </summary>
        public Int32 iEno = 0;
        public SByte chOperation = 0;
        /// <summary>
        /// Body encoded with chOperation as its selector.
        /// </summary>
        public CSTeamDataRsp stTeamDataRes;
}
}
