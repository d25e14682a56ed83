/*
 * Reads a record of three integers, iProgress, iLockLevelId and iAwardCnt, followed by five nested
 * ResAward entries, from a byte buffer. The byte-array load validates and wraps the buffer. The
 * buffer load clamps cutVer, reads the integers in order, then passes the same TdrReadBuf and
 * cutVer to each ResAward's load.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResPullNewerCfg : tsf4g_csharp_interface
    {
        public ResPullNewerCfg()
        {
            astAwards = new ResAward[(int)(5)];
            for (int i=0; i<(int)5; ++i)
            {
                astAwards[i] = new ResAward();
            }
        }

        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;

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

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf  srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // For instance, a cutVer of 0 or 2 becomes 1 here, and 1 passes the BASEVERSION check
            // below.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iProgress);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iLockLevelId);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // iAwardCnt is stored as read, and it does not limit how many entries the loop below
            // reads.
            terr = srcBuf.readInt32(ref iAwardCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // The array is rebuilt only if it holds fewer than five entries; otherwise the earlier
            // ResAward objects are reused and overwritten by the loop.
            if (astAwards.Length < (int)5)
            {
                astAwards = new ResAward[(int)(5)];
                for (int i=0; i<(int)5; ++i)
                {
                    astAwards[i] = new ResAward();
                }
            }
            for(int i=0; i<(int)5;++i)
            {
                // A failing entry returns its error at once; entries before it hold new values,
                // and those after it keep their old ones.
                terr = astAwards[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
        
            return terr;
        }

        public Int32 iProgress;
        public Int32 iLockLevelId;
        public Int32 iAwardCnt;
        public ResAward[] astAwards;
    }//ResPullNewerCfg
}//namespace
