/*
 * Reads three integers, iDiamondNum, iMoneyNum and iChlgCoinNum, from a byte buffer in that order.
 * Besides standalone use through the byte-array load, it is loaded as an element of
 * ResMttRoundConfig's six-entry list, which calls the buffer load directly with a shared
 * TdrReadBuf.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : mtt奖励单元
    public class ResMttAwardConfig : tsf4g_csharp_interface
    {
        public ResMttAwardConfig()
        {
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
            // disableEndian is also called at the start of this load, including when it runs
            // nested inside ResMttRoundConfig's load.
            srcBuf.disableEndian();
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // When nested, cutVer arrives already clamped by the parent, and clamping it again
            // leaves it as 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iDiamondNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iMoneyNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // A failure here leaves iDiamondNum and iMoneyNum holding the values just read.
            terr = srcBuf.readInt32(ref iChlgCoinNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            return terr;
        }

        public Int32 iDiamondNum;
        public Int32 iMoneyNum;
        public Int32 iChlgCoinNum;
    }//ResMttAwardConfig
}//namespace
