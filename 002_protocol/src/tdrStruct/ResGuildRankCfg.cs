/*
 * Decodes three guild configuration records, each with the same two-step shape. A byte-array load
 * validates the array, wraps it in a TdrReadBuf and reports the bytes consumed; a buffer load
 * clamps the cut version and reads fields in declaration order. ResGuildRankCfg reads sixteen
 * Int32 values followed by one float, ResGuildLogCfg reads a type id and a text field whose length
 * argument is 64, and ResGuildCfg reads a key and a value. The three types share no state, and
 * each returns the first read error it meets.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResGuildRankCfg : tsf4g_csharp_interface
    {
        public ResGuildRankCfg()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Does nothing and reports success; the fields keep whatever values they already hold.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size above the array length, is refused before any
            // reader exists; a 50-byte array passed with size 64 is refused.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize is reported even after a failed inner load, so it shows where decoding
            // stopped.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Zero or any value above CURRVERSION becomes CURRVERSION, so with both versions at 1
            // the result is always 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The sixteen Int32 reads take 64 bytes before the float. Reordering any of them
            // changes which field receives which value, because the wire carries no field tags.
            iRet = srcBuf.readInt32(ref this.iRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMinLiveness);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iWeeklyConsume);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMaxMemberLivenessDaily);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMaxGuildLivenessDaily);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessBySign);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessByMatchPVP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iInsuranceLivenessByMatchPVP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessByNormalMultPve);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessByHardMultPve);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessByNightmareMultPve);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessByHellMultPve);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iInsuranceLivenessByMultPve);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessByExpend10Diamond);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddLivenessMatchAppend);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLivenessInsurancePool);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The float is the final field, so a failure here leaves all sixteen integers already
            // updated and fGuildMoneyProportion unchanged.
            iRet = srcBuf.readFloat(ref this.fGuildMoneyProportion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iRank;
        public int iMinLiveness;
        public int iWeeklyConsume;
        public int iMaxMemberLivenessDaily;
        public int iMaxGuildLivenessDaily;
        public int iAddLivenessBySign;
        public int iAddLivenessByMatchPVP;
        public int iInsuranceLivenessByMatchPVP;
        public int iAddLivenessByNormalMultPve;
        public int iAddLivenessByHardMultPve;
        public int iAddLivenessByNightmareMultPve;
        public int iAddLivenessByHellMultPve;
        public int iInsuranceLivenessByMultPve;
        public int iAddLivenessByExpend10Diamond;
        public int iAddLivenessMatchAppend;
        public int iLivenessInsurancePool;
        public float fGuildMoneyProportion;
    }
    public class ResGuildLogCfg : tsf4g_csharp_interface
    {
        public ResGuildLogCfg()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Not read by load, which uses its own literal 64 for szLogTips.
        /// </summary>
        public static readonly uint LENGTH_szLogTips = (uint)64;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            // Same wrapper pattern as ResGuildRankCfg: validate, wrap, delegate, then report bytes
            // used.
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The type id comes before the text on the wire, so a failed read here leaves
            // szLogTips untouched.
            iRet = srcBuf.readInt32(ref this.iLogType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The length comes from this local literal rather than LENGTH_szLogTips; if the text
            // size changes, both values need updating.
            UInt32 lenOfSzLogTips = (uint)64;
            iRet = srcBuf.readFKString(ref this.szLogTips,(int)lenOfSzLogTips);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iLogType;
        public String szLogTips;
    }
    public class ResGuildCfg : tsf4g_csharp_interface
    {
        public ResGuildCfg()
        {
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            // The inner load runs on a reader that covers only the first size bytes of the array.
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads exactly two Int32 values, 8 bytes: key, then value. If the value read fails,
            // iKey has already been overwritten.
            iRet = srcBuf.readInt32(ref this.iKey);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iKey;
        public int iValue;
    }
}
