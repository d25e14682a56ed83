/*
 * Decodes an anniversary plan record. It holds an integer tag, an unsigned 64-bit target value and
 * an integer node count, then exactly 32 NodeTime values followed by 32 NodeValue values. The
 * constructor allocates both arrays. The TdrReadBuf load then fills them in place through ref
 * element reads and stops at the first failed read.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResAnniversaryPlan : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iTagID;
        public UInt64 ullTargetValue;
        public Int32 iNodeCount;
        public UInt64[] NodeTime;
        public UInt64[] NodeValue;
        /// <summary>
        /// Both arrays must still hold at least 32 elements when load runs, because load indexes 0
        /// through 31 and would throw on a shorter array.
        /// </summary>
        public ResAnniversaryPlan()
        {
            NodeTime = new UInt64[32];
            NodeValue = new UInt64[32];
        }
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// The array and size are checked before reading, and usedSize is set from the read buffer
        /// whether or not decoding succeeded.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf tempReadBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref tempReadBuf, cutVer);
            usedSize = tempReadBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32( ref iTagID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readUInt64( ref ullTargetValue);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // iNodeCount is only stored. The loops below always read 32 entries of each array,
            // whatever count was read.
            iRet = srcBuf.readInt32( ref iNodeCount);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // All 32 NodeTime entries come before any NodeValue entry in the data, not as
            // interleaved time/value pairs.
            for (int  i = 0; i<32; ++i)
            {
                iRet = srcBuf.readUInt64( ref NodeTime[i]);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                  return iRet;
                }
            }
            for (int  i = 0; i<32; ++i)
            {
                iRet = srcBuf.readUInt64( ref NodeValue[i]);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                  return iRet;
                }
            }
            return iRet;
        }
    }
}
