/*
 * Reads a round record from a byte buffer: identifiers, a name, sign-up limits, five UInt32 time
 * values, cost and return values, a list of six ResMttAwardConfig entries and five text strings.
 * The constructor fills astMttAwardList with six entries. The buffer load reads every field in
 * declaration order, handing the same TdrReadBuf and cutVer to each list entry's load between the
 * integers and the strings. Reading stops at the first error, so fields after the failing one keep
 * their previous values.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    // 名称 : mtt赛事赛段
    public class ResMttRoundConfig : tsf4g_csharp_interface
    {
        /// <summary>
        /// The six list entries are created here and nowhere else in this class; load reads into
        /// whatever array astMttAwardList holds, so that array needs at least six entries.
        /// </summary>
        public ResMttRoundConfig()
        {
            astMttAwardList = new ResMttAwardConfig[(int)(6)];
            for (int i=0; i<(int)6; ++i)
            {
                astMttAwardList[i] = new ResMttAwardConfig();
            }
        }

        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public static readonly uint LENGTH_szRoundName = 64U;
        public static readonly uint LENGTH_szMailTitle = 128U;
        /// <summary>
        /// These length constants restate the literals used in load (64, 128 and four times 1024);
        /// load itself does not read them.
        /// </summary>
        public static readonly uint LENGTH_szSettleText = 1024U;
        public static readonly uint LENGTH_szWithdrawText = 1024U;
        public static readonly uint LENGTH_szCancelText = 1024U;
        public static readonly uint LENGTH_szSignoutText = 1024U;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size past its end, is rejected before a TdrReadBuf is
            // created; otherwise all field reading is left to the buffer load.
            if (buffer == null||buffer.GetLength(0)==0|| size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);

            // usedSize reflects the buffer after the inner load returns, whether that load
            // succeeded or stopped early.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf  srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

            // Whatever cutVer the caller passes, it is 1 after this step while both versions are
            // 1, and that is the value each ResMttAwardConfig load receives.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            terr = srcBuf.readInt32(ref iLoopID);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iRoundType);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            int iLen_szRoundName = (int)64;
            terr = srcBuf.readFKString(ref szRoundName, iLen_szRoundName);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iDivideNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iMinSignupNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iMaxSignupNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // The five t-prefixed fields are read with readUInt32, unlike the Int32 fields around
            // them, so each holds an unsigned 32-bit value.
            terr = srcBuf.readUInt32(ref tSignupStartTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readUInt32(ref tSignupEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readUInt32(ref tRoundStartTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readUInt32(ref tRoundEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readUInt32(ref tRoundSettleTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // Cost type, cost value and sign-out return value are read as three consecutive Int32
            // values, and no relation between them is checked here.
            terr = srcBuf.readInt32(ref iSignupCostType);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iSignupCostValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iSignoutRetValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            terr = srcBuf.readInt32(ref iAwardPlayerNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            // Each of the six entries makes three Int32 reads in ResMttAwardConfig.load, so the
            // list takes the place of 18 integers in the stream before szMailTitle;
            // iAwardPlayerNum does not change that count.
            for(int i=0; i<(int)6;++i)
            {
                terr = astMttAwardList[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
        

            // The strings are read last: 128 for the mail title, then 1024 for each of the four
            // texts, matching the LENGTH_ constants above.
            int iLen_szMailTitle = (int)128;
            terr = srcBuf.readFKString(ref szMailTitle, iLen_szMailTitle);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            int iLen_szSettleText = (int)1024;
            terr = srcBuf.readFKString(ref szSettleText, iLen_szSettleText);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            int iLen_szWithdrawText = (int)1024;
            terr = srcBuf.readFKString(ref szWithdrawText, iLen_szWithdrawText);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            int iLen_szCancelText = (int)1024;
            terr = srcBuf.readFKString(ref szCancelText, iLen_szCancelText);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            int iLen_szSignoutText = (int)1024;
            // A failure on this last string still leaves all earlier fields, including the award
            // list, filled from this load.
            terr = srcBuf.readFKString(ref szSignoutText, iLen_szSignoutText);
            if (TdrError.ErrorType.TDR_NO_ERROR != terr)
            { 
                return terr;
            }

            return terr;
        }

        public Int32 iLoopID;
        public Int32 iRoundType;
        public string szRoundName;
        public Int32 iDivideNum;
        public Int32 iMinSignupNum;
        public Int32 iMaxSignupNum;
        public UInt32 tSignupStartTime;
        public UInt32 tSignupEndTime;
        public UInt32 tRoundStartTime;
        public UInt32 tRoundEndTime;
        public UInt32 tRoundSettleTime;
        public Int32 iSignupCostType;
        public Int32 iSignupCostValue;
        public Int32 iSignoutRetValue;
        public Int32 iAwardPlayerNum;
        public ResMttAwardConfig[] astMttAwardList;
        public string szMailTitle;
        public string szSettleText;
        public string szWithdrawText;
        public string szCancelText;
        public string szSignoutText;
    }//ResMttRoundConfig
}//namespace
