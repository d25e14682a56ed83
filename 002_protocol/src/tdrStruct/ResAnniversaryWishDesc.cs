/*
 * Decodes an anniversary wish record of five 32-bit integers, read in this order: identifier,
 * activity type, weight, show value and loot identifier. The byte-array load checks its arguments
 * and delegates to the TdrReadBuf load. That load clamps the version and returns the first read
 * error it meets.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResAnniversaryWishDesc : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iID;
        public Int32 iActivityType;
        public Int32 iWeight;
        public Int32 iShow;
        public Int32 iLootID;
        /// <summary>
        /// construct sets no field and always reports TDR_NO_ERROR.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A rejection here returns before usedSize is written, so the caller's value stays as
            // it was passed in.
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
            // For example, cutVer 0 or 3 becomes 1, which then meets the BASEVERSION check below.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // A failed read leaves the fields before it updated and the rest untouched.
            iRet = srcBuf.readInt32( ref iID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iActivityType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iWeight);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iShow);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iLootID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}
