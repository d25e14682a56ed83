/*
 * Reads a record of five integers and three nested ResAward entries from a byte buffer. The
 * constructor fills astAwards with three fresh ResAward objects, so load can read into them in
 * place. The buffer load reads iID, iGrade, iLiveness, iProbability and iAwardCount. It then calls
 * each ResAward's own load on the same TdrReadBuf, so the entries follow the integers in the byte
 * stream. Any failing read ends the load with that error.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : 公会福袋配置表
    public class ResGuildLivenessGiftCfg : tsf4g_csharp_interface
    {
        public ResGuildLivenessGiftCfg()
        {
            astAwards = new ResAward[(int)(3)];
            for (int i=0; i<(int)3; ++i)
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

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iGrade);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iLiveness);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // If a caller has replaced astAwards with a shorter array, it is reallocated with
            // three new entries so the loop below never indexes past its end; a longer array is
            // kept, and only its first three entries are loaded.
            if (astAwards.Length < (int)3)
            {
                astAwards = new ResAward[(int)(3)];
                for (int i=0; i<(int)3; ++i)
                {
                    astAwards[i] = new ResAward();
                }
            }
            // Exactly three entries are read whatever iAwardCount holds, and the same cutVer is
            // passed down to each; for example, an iAwardCount of 1 still reads three ResAward
            // records.
            for(int i=0; i<(int)3;++i)
            {
                // A failure in entry i returns at once, leaving later entries with their previous
                // contents.
                terr = astAwards[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
        
            return terr;
        }

        public Int32 iID;
        public Int32 iGrade;
        public Int32 iLiveness;
        public Int32 iProbability;
        public Int32 iAwardCount;
        public ResAward[] astAwards;
    }//ResGuildLivenessGiftCfg
}//namespace
