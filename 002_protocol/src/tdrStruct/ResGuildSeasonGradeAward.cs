/*
 * Reads a record of a sequence number, a grade, two strings, a count and five nested ResAward
 * entries from a byte buffer. The constructor allocates the five entries so load can fill them in
 * place. The buffer load reads the scalar fields and strings in order, then passes the same
 * TdrReadBuf and cutVer to each ResAward's load. The first failed read is returned at once.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : 军团排位赛段位奖励
    public class ResGuildSeasonGradeAward : tsf4g_csharp_interface
    {
        /// <summary>
        /// Five entries are created up front so a freshly built object can be loaded without any
        /// extra setup; construct does no such work.
        /// </summary>
        public ResGuildSeasonGradeAward()
        {
            astAwards = new ResAward[(int)(5)];
            for (int i=0; i<(int)5; ++i)
            {
                astAwards[i] = new ResAward();
            }
        }

        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public static readonly uint LENGTH_szAwardNam = 64U;
        public static readonly uint LENGTH_szAwardContent = 256U;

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

            terr = srcBuf.readInt32(ref iSeq);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iGrade);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // The lengths 64 and 256 passed here match LENGTH_szAwardNam and
            // LENGTH_szAwardContent, but they are written as separate literals.
            int iLen_szAwardNam = (int)64;
            terr = srcBuf.readFKString(ref szAwardNam, iLen_szAwardNam);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            int iLen_szAwardContent = (int)256;
            terr = srcBuf.readFKString(ref szAwardContent, iLen_szAwardContent);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // An array shorter than five is replaced with five new entries; an array of five or
            // more is reused, so values from an earlier load stay until they are overwritten.
            if (astAwards.Length < (int)5)
            {
                astAwards = new ResAward[(int)(5)];
                for (int i=0; i<(int)5; ++i)
                {
                    astAwards[i] = new ResAward();
                }
            }
            // All five entries are read in sequence whatever iAwardCount says, so a count of 2
            // still consumes five ResAward records from the buffer.
            for(int i=0; i<(int)5;++i)
            {
                terr = astAwards[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
        
            return terr;
        }

        public Int32 iSeq;
        public Int32 iGrade;
        public string szAwardNam;
        public string szAwardContent;
        public Int32 iAwardCount;
        public ResAward[] astAwards;
    }//ResGuildSeasonGradeAward
}//namespace
