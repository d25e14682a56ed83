/*
 * Reads a record of an id, a begin-time string and three more integers from a byte buffer through
 * the TDR read-buffer library. The byte-array load checks its arguments and creates the
 * TdrReadBuf. The buffer load fixes the version and reads iId, szBeginTime, iCycle,
 * iIsOnleyAwardTopMem and iAwardMemNum in that order, stopping at the first failed read.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResGuildSeasonConfig : tsf4g_csharp_interface
    {
        public ResGuildSeasonConfig()
        {
        }

        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public static readonly uint LENGTH_szBeginTime = 64U;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null||buffer.GetLength(0)==0|| size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);

            // usedSize is copied from the buffer even when iRet holds an error.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf  srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // This check runs before any field is read, so a rejected version leaves every field
            // unchanged.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iId);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // The literal 64 matches LENGTH_szBeginTime; szBeginTime is kept as a string, not as a
            // parsed time.
            int iLen_szBeginTime = (int)64;
            terr = srcBuf.readFKString(ref szBeginTime, iLen_szBeginTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iCycle);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // iIsOnleyAwardTopMem is read as a plain Int32, and no value range is checked here.
            terr = srcBuf.readInt32(ref iIsOnleyAwardTopMem);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iAwardMemNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            return terr;
        }

        public Int32 iId;
        public string szBeginTime;
        public Int32 iCycle;
        public Int32 iIsOnleyAwardTopMem;
        public Int32 iAwardMemNum;
    }//ResGuildSeasonConfig
}//namespace
