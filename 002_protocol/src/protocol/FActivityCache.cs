/*
 * Converts a small fixed-layout record to and from a TDR byte stream, with version cutting. The
 * byte-array overloads of pack and unpack check the caller's buffer, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and hand off to the stream overloads. The stream overloads normalize cutVer, then
 * write or read the fields in declaration order. A field tagged with a VERSION_ constant appears
 * only when cutVer has reached that constant, so sender and receiver must use the same cutVer to
 * agree on the byte layout.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class FActivityCache : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// The usable cutVer range is BASEVERSION through CURRVERSION; both stream overloads reject
        /// anything below BASEVERSION with TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 591;
        /// <summary>
        /// Each VERSION_ value is the lowest cutVer at which the matching field is present on the
        /// wire.
        /// </summary>
        public static readonly UInt32 VERSION_chMaxReliveCnt = 252;
        public static readonly UInt32 VERSION_iFActivityId = 252;
        public static readonly UInt32 VERSION_dwChestOnDeadTime = 591;
        public SByte chIsInFActivity;
        public SByte chReliveCnt;
        public SByte chMaxReliveCnt;
        public Int32 iFActivityId;
        public UInt32 dwChestOnDeadTime;

        public TdrError.ErrorType construct()
         {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        // 以下是从IPackable接口继承的方法
        public TdrError.ErrorType pack(ref Byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            // Rejects a null or empty array, and a size that claims more bytes than the array
            // holds.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer and usedSize are updated only when packing succeeds; on error the
                // caller's usedSize keeps its previous value.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one newer than this record knows, means "encode everything", so it
            // is clamped to CURRVERSION.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            iRet = destBuf.writeInt8( chIsInFActivity);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            iRet = destBuf.writeInt8( chReliveCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }



            // Example: with cutVer 300 this writes chIsInFActivity, chReliveCnt, chMaxReliveCnt
            // and iFActivityId (1+1+1+4 = 7 bytes) and skips dwChestOnDeadTime, which needs 591;
            // at CURRVERSION the record takes 11 bytes.
            if (VERSION_chMaxReliveCnt <= cutVer)
            {
                iRet = destBuf.writeInt8( chMaxReliveCnt);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }


            if (VERSION_iFActivityId <= cutVer)
            {
                iRet = destBuf.writeInt32( iFActivityId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }


            if (VERSION_dwChestOnDeadTime <= cutVer)
            {
                iRet = destBuf.writeUInt32( dwChestOnDeadTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref Byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            // usedSize is assigned even when unpacking fails, so it shows how far reading got.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Unpack must apply the same cutVer normalization as pack, or the two sides would
            // disagree about which fields are present.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            iRet = srcBuf.readInt8( ref chIsInFActivity);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            iRet = srcBuf.readInt8( ref chReliveCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }



            // Reads mirror the pack order exactly. A field excluded by the cut version is set to
            // 0, so an older payload leaves no stale value from an earlier unpack into this
            // object.
            if (VERSION_chMaxReliveCnt <= cutVer)
            {
                iRet = srcBuf.readInt8( ref chMaxReliveCnt);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                chMaxReliveCnt = 0;
            }


            if (VERSION_iFActivityId <= cutVer)
            {
                iRet = srcBuf.readInt32( ref iFActivityId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                iFActivityId = 0;
            }


            if (VERSION_dwChestOnDeadTime <= cutVer)
            {
                iRet = srcBuf.readUInt32( ref dwChestOnDeadTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                dwChestOnDeadTime = 0;
            }

            return iRet;
        }
    }
}
