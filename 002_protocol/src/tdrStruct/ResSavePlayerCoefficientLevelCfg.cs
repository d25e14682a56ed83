/*
 * Decodes a coefficient level config record: an integer identifier, three From/To pairs of
 * single-precision floats, and an integer coefficient level. The TdrReadBuf load reads these in
 * that exact order, with each pair's From before its To, and returns on the first non-success
 * code. The byte-array load validates its arguments, runs that decode on a new TdrReadBuf and
 * reports the used size back through usedSize.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResSavePlayerCoefficientLevelCfg : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public Int32 iID;
        /// <summary>
        /// The six floats are read interleaved as PK From, PK To, Chlg From, Chlg To, MultiPVE From
        /// and MultiPVE To. A new pair therefore has to be added to the fields and the reads
        /// together, in the same position, to keep the layout consistent.
        /// </summary>
        public Single fPKCoefFrom;
        public Single fPKCoefTo;
        public Single fChlgCoefFrom;
        public Single fChlgCoefTo;
        public Single fMultiPVECoefFrom;
        public Single fMultiPVECoefTo;
        public Int32 iCoefLevel;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Arguments are checked before a read buffer is built, and a failure here leaves
            // usedSize as it was passed.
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
            // For example, a version of 0, or anything greater than 1, becomes 1, which then
            // satisfies BASEVERSION.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32( ref iID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            // The floats go through readFloat rather than readInt32, and no check is made that a
            // From value lies below its To value.
            iRet = srcBuf.readFloat( ref fPKCoefFrom);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readFloat( ref fPKCoefTo);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readFloat( ref fChlgCoefFrom);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readFloat( ref fChlgCoefTo);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readFloat( ref fMultiPVECoefFrom);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readFloat( ref fMultiPVECoefTo);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            iRet = srcBuf.readInt32( ref iCoefLevel);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
              return iRet;
            }
            return iRet;
        }
    }
}
