/*
 * Defines three TDR-serialized records. The first is a placeholder holding a single 16-bit value.
 * The second is a damage list with a type, up to 10 CSMatchSkillResultData entries and a trailing
 * position. The third is a buff record with a 16-bit count and up to three 32-bit values. All
 * three have BASEVERSION and CURRVERSION equal to 1, so any cutVer is clamped to 1 and none has
 * version-gated fields. Each byte-array overload checks the array, wraps it in a TDR buffer and
 * forwards to the buffer overload, which handles fields in declaration order and returns the first
 * non-success code. The two list-carrying types check their count before touching the list, and
 * their unpack replaces the array with one exactly as long as the count read.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    // <protocol/CSNewSkillDoPhaseData>
    //
    public class CSNewSkillDoPhaseData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        //
        // Members
        public short nNotUsed;
        //
        // Constructor && Destructor
        public CSNewSkillDoPhaseData()
        {
        }
        // Versions: default, cur
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Every cutVer, including 0, ends up as 1 after the clamp.
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        // Interface: construct

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            // Returns success and leaves nNotUsed unchanged.
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// On success the caller's buffer reference and usedSize are replaced; on error neither is
        /// changed.
        /// </summary>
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

            // The record's whole wire form is this one signed 16-bit value.
            iRet = destBuf.writeInt16(nNotUsed);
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
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Mirrors pack: one 16-bit read after the same version clamp.
        /// </summary>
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

            iRet = srcBuf.readInt16(ref nNotUsed);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }

    //
    // <protocol/CSNewSkillDamageList>
    //
    public class CSNewSkillDamageList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        //
        // Members
        public Int32 iType;
        /// <summary>
        /// Number of astTargetList entries on the wire, valid from 0 to 10.
        /// </summary>
        public Int32 iTargetCount;
        /// <summary>
        /// Built with 10 entries, then replaced on each unpack by an array of exactly iTargetCount
        /// entries.
        /// </summary>
        public CSMatchSkillResultData[] astTargetList;
        public CSVector3s stExplorePosition;
        //
        // Constructor && Destructor
        public CSNewSkillDamageList()
        {
            //Members
            astTargetList = new CSMatchSkillResultData[10];
            // Every slot is filled so pack can use any count up to 10 on a new instance without
            // meeting a null entry.
            for (int i = 0; i < 10; i++)
            {
                astTargetList[i] = new CSMatchSkillResultData();
            }
            stExplorePosition = new CSVector3s();
        }
        // Versions: default, cur
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Only version 1 exists, so cutVer always ends up as 1 and is passed on as 1 to each entry
        /// and to the position vector.
        /// </summary>
        public static readonly uint CURRVERSION = 1;
        // Interface: construct

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Same wrapper contract as the other records: buffer and usedSize change only when pack
        /// returns TDR_NO_ERROR.
        /// </summary>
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

            iRet = destBuf.writeInt32(iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count goes into the buffer before the range checks, so a rejected count still
            // leaves these bytes written when pack returns its error.
            iRet = destBuf.writeInt32(iTargetCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Example: -1 gives TDR_ERR_MINUS_REFER_VALUE, 11 gives TDR_ERR_REFER_SURPASS_COUNT,
            // and 0 to 10 passes on.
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
                // After an unpack of 2 entries the array length is 2. Raising iTargetCount to 4
                // before packing then returns this error instead of indexing past the end.
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Entries are written back to back with no per-entry length, so a reader must use the
            // same entry layout to find the position that follows.
            for (int i = 0; i < iTargetCount; i++)
            {
                iRet = astTargetList[i].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The position comes after the list, so its offset moves with the count.
            iRet = stExplorePosition.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is assigned even when unpack fails.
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

            iRet = srcBuf.readInt32(ref iType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count is range-checked right after it is read and before any allocation, so an
            // out-of-range value never sizes the array.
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

            // Old entries are discarded here. A count of 0 leaves an empty array, and no entries
            // are read.
            astTargetList = new CSMatchSkillResultData[iTargetCount];
            for (int i = 0; i < iTargetCount; i++)
            {
                astTargetList[i] = new CSMatchSkillResultData();
            }

            // All slots are created before reading. If reading stops on an error, the later slots
            // still hold fresh empty entries rather than null.
            for (int i = 0; i < iTargetCount; i++)
            {
                iRet = astTargetList[i].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Read only after every entry succeeded.
            iRet = stExplorePosition.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }

    //
    // <protocol/CSNewSkillAddBuffData>
    //
    public class CSNewSkillAddBuffData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        //
        // Members
        public short nBuffCount;
        /// <summary>
        /// Holds the buff values. Only the first nBuffCount are on the wire, and pack requires the
        /// array to be at least that long.
        /// </summary>
        public Int32[] BuffList;
        //
        // Constructor && Destructor
        public CSNewSkillAddBuffData()
        {
            //Members
            BuffList = new Int32[3];
        }
        // Versions: default, cur
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Single version, so cutVer clamps to 1 and the layout never changes.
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
                buffer = srcBuf.getBeginPtr();
                usedSize = srcBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Layout is a signed 16-bit count followed by that many signed 32-bit values. For example,
        /// a count of 2 is followed by BuffList[0] and BuffList[1].
        /// </summary>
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

            // Written before the checks, so a rejected count still leaves its bytes in the buffer.
            iRet = destBuf.writeInt16(nBuffCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Negative counts and counts above 3 are refused before any buff value is written.
            if (0 > nBuffCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (3 < nBuffCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Check field BuffList conflict with refer value nBuffCount:
            if (BuffList.Length < nBuffCount)
            {
                // Happens when an earlier unpack shrank BuffList, e.g. to length 1, and nBuffCount
                // was then raised to 2 or 3.
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Values beyond nBuffCount are not written; for example, BuffList[2] is dropped when
            // nBuffCount is 2.
            for (int i = 0; i < nBuffCount; i++)
            {
                iRet = destBuf.writeInt32(BuffList[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize reports how far reading got, even on error.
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

            // The count governs the allocation below, so it is validated first.
            iRet = srcBuf.readInt16(ref nBuffCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (0 > nBuffCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (3 < nBuffCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // BuffList is replaced by an array exactly nBuffCount long, zero-filled until each
            // value is read. A count of 0 gives an empty array.
            BuffList = new Int32[nBuffCount];
            for (int i = 0; i < nBuffCount; i++)
            {
                // Reads straight into the array slot; if a read fails, the slots after it stay 0.
                iRet = srcBuf.readInt32(ref BuffList[i]);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Reached only if every read succeeded, so this is TDR_NO_ERROR.
            return iRet;
        }
    }
}
