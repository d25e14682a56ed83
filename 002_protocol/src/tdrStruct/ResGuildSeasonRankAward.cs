/*
 * Reads an award record from a byte buffer: an id, two rank integers, a name string and a content
 * string, a count and five nested ResAward entries. The byte-array load checks the arguments and
 * wraps them in a TdrReadBuf. The buffer load reads the fields in order, then has each ResAward
 * load itself from the same buffer with the same cutVer. Loading stops at the first failed read.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : 军团排名奖励
    public class ResGuildSeasonRankAward : tsf4g_csharp_interface
    {
        public ResGuildSeasonRankAward()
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
            // A null or empty array, or a size beyond the array's length, is rejected with
            // TDR_ERR_INVALID_BUFFER_PARAMETER; for example, size 300 on a 256-byte array fails
            // here.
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

            terr = srcBuf.readInt32(ref iRankAwardId);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // iMaxAwardRank is read before iMinAwardRank, and the two are not compared here, so
            // their order in the stream is the only rule kept.
            terr = srcBuf.readInt32(ref iMaxAwardRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iMinAwardRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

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

            // Reallocation only happens when the array has fewer than five entries, which keeps
            // the fixed loop below from indexing past the end.
            if (astAwards.Length < (int)5)
            {
                astAwards = new ResAward[(int)(5)];
                for (int i=0; i<(int)5; ++i)
                {
                    astAwards[i] = new ResAward();
                }
            }
            // The five entries follow iAwardCount in the byte stream and all of them are read, so
            // the record's size in the stream does not depend on the count.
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

        public Int32 iRankAwardId;
        public Int32 iMaxAwardRank;
        public Int32 iMinAwardRank;
        public string szAwardNam;
        public string szAwardContent;
        public Int32 iAwardCount;
        public ResAward[] astAwards;
    }//ResGuildSeasonRankAward
}//namespace
