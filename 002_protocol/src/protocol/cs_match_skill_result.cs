/*
 * Defines two TDR-serialized records. The first is a per-target result entry with a target id,
 * damage, a killed byte and a position. The second is a request carrying up to 10 of those
 * entries, plus a trailing position and a version-gated repeat count. The request's pack and
 * unpack handle its count field first, check it against 0 and 10, then process exactly that many
 * entries through the entry's own buffer overloads. Both types share the same wrapper pattern: the
 * byte-array overload validates the array, builds a TDR buffer and forwards to the buffer
 * overload. Every step stops at the first non-success code.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    // <protocol/CSMatchSkillResultData>
    //
    public class CSMatchSkillResultData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        //
        // Members
        public Int32 iTargetId;
        public Int32 iDamage;
        /// <summary>
        /// Written as a single unsigned byte; any byte value round-trips, and nothing here limits
        /// it to 0 or 1.
        /// </summary>
        public byte bKilled;
        public CSVector3s stPosition;
        //
        // Constructor && Destructor
        public CSMatchSkillResultData()
        {
            //Members
            stPosition = new CSVector3s();
        }
        // Versions: default, cur
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// With BASEVERSION and CURRVERSION both 1, every cutVer, including 0, ends up as 1 for
        /// this record. Its layout therefore never has optional fields, whatever version the caller
        /// passes.
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        // Interface: construct

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer)
                || (0 == buffer.GetLength(0))
                || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // The buffer and usedSize are updated only when packing succeeded.
                buffer = srcBuf.getBeginPtr();
                usedSize = srcBuf.getUsedSize();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Layout, in order: 32-bit target id, 32-bit damage, one killed byte, then the
            // position vector. Unpack reads in the same order.
            iRet = destBuf.writeInt32(iTargetId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iDamage);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bKilled);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stPosition.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer)
                || (0 == buffer.GetLength(0))
                || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // Assigned even on failure, so the caller sees how far reading got before the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iTargetId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iDamage);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bKilled);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The entry passes its own clamped cutVer of 1 to the vector, not the cutVer its
            // parent received.
            iRet = stPosition.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }

    //
    // <protocol/CSMatchSkillResultReq>
    //
    public class CSMatchSkillResultReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        //
        // Members
        public Int32 iSkillId;
        public Int32 iType;
        /// <summary>
        /// Number of astTargetList entries actually on the wire. It must be 0 to 10 and no more
        /// than astTargetList.Length, or pack fails.
        /// </summary>
        public Int32 iTargetCount;
        /// <summary>
        /// Starts as 10 pre-built entries, but unpack replaces it with an array exactly
        /// iTargetCount long.
        /// </summary>
        public CSMatchSkillResultData[] astTargetList;
        public CSVector3s stExplorePosition;
        public Int32 iRepeatNum;
        //
        // Constructor && Destructor
        public CSMatchSkillResultReq()
        {
            //Members
            astTargetList = new CSMatchSkillResultData[10];
            // All 10 slots are filled so pack can index any entry up to the maximum count on a
            // freshly built request without meeting a null.
            for (int i = 0; i < 10; i++)
            {
                astTargetList[i] = new CSMatchSkillResultData();
            }
            stExplorePosition = new CSVector3s();
        }
        // Versions: default, cur
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// A cutVer of 0 or above 677 becomes 677; below 677, iRepeatNum is left out of the stream.
        /// </summary>
        public static readonly uint CURRVERSION = 677;
        // Version: iRepeatNum
        public static readonly uint VERSION_iRepeatNum = 677;
        // Interface: construct

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer)
                || (0 == buffer.GetLength(0))
                || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();
                usedSize = srcBuf.getUsedSize();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(iSkillId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count is written before it is validated. When the checks below fail, the
            // destination buffer already holds these bytes even though pack returns an error.
            iRet = destBuf.writeInt32(iTargetCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Negative counts fail with TDR_ERR_MINUS_REFER_VALUE and counts above 10 with
            // TDR_ERR_REFER_SURPASS_COUNT. A count of 0 is allowed and writes no entries.
            if (0 > iTargetCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < iTargetCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Check field astTargetList conflict with refer value iTargetCount:
            if (astTargetList.Length < iTargetCount)
            {
                // Reached when an earlier unpack shrank the array. For example, after unpacking 3
                // entries the array has length 3, so setting iTargetCount to 5 and packing ends
                // here.
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Only the first iTargetCount entries are written; slots beyond it are ignored.
            for (int i = 0; i < iTargetCount; i++)
            {
                // Each entry is packed with this request's cutVer, which the entry clamps to its
                // own version 1.
                iRet = astTargetList[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The trailing position follows the variable-length list, so its byte offset depends
            // on iTargetCount.
            iRet = stExplorePosition.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iRepeatNum <= cutVer)
            {
                iRet = destBuf.writeInt32(iRepeatNum);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set whether or not unpack succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer)
                || (0 == buffer.GetLength(0))
                || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iSkillId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count decides how many entries follow, so a value outside 0 to 10 returns before
            // astTargetList is touched.
            iRet = srcBuf.readInt32(ref iTargetCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (0 > iTargetCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < iTargetCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // A fresh array sized to the count replaces the old one, discarding the previous
            // entries. A count of 0 gives an empty array.
            astTargetList = new CSMatchSkillResultData[iTargetCount];
            for (int i = 0; i < iTargetCount; i++)
            {
                astTargetList[i] = new CSMatchSkillResultData();
            }

            // If a read fails partway through, the array keeps its full length and the later
            // entries stay as freshly constructed objects.
            for (int i = 0; i < iTargetCount; i++)
            {
                iRet = astTargetList[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = stExplorePosition.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iRepeatNum <= cutVer)
            {
                iRet = srcBuf.readInt32(ref iRepeatNum);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // Zeroed for streams older than version 677, which do not carry the field.
                iRepeatNum = 0;
            }

            return iRet;
        }
    }
}
