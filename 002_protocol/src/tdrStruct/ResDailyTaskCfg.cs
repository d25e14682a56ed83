/*
 * Describes one daily-task entry and decodes it from a TDR byte stream in a fixed field order:
 * four integers, three length-capped strings, two bytes, eight integers, exactly three nested
 * ResAward records, then two more integers. The array entry point wraps the bytes in a TdrReadBuf
 * and delegates to the buffer entry point. The buffer entry point shares one TdrReadBuf and one
 * clamped version with each ResAward it loads, so every award continues reading where the previous
 * field ended. The constructor and the load both make sure three award objects exist before any
 * award is read.
 */
namespace tdrStruct
{
    public class ResDailyTaskCfg :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Declared sizes for the three strings, passed to readFKString as its count, 200 for each.
        /// </summary>
        public static readonly uint LENGTH_szTitle = 200;
        public static readonly uint LENGTH_szContent = 200;
        public static readonly uint LENGTH_szIcon = 200;
        public ResDailyTaskCfg()
        {
            // Preallocates the three award slots so load can call load on each entry without
            // creating objects first.
            this.astAwards = new ResAward[3];
            for (int iIdx = 0; iIdx < 3;iIdx ++ )
            {
                this.astAwards[iIdx] = new ResAward();
            }
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array, with
            // TDR_ERR_INVALID_BUFFER_PARAMETER.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // usedSize is set from the reader even after a failed load, so the caller can see the
            // partial position.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or one above CURRVERSION becomes CURRVERSION. With both constants at
            // 1, the value passed on to each award is 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads fields in the exact stream order. The first nonzero error code is returned as
            // is, and fields already read stay overwritten.
            iRet = srcBuf.readInt32(ref this.iDailyTaskID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iDailyTypeID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSeries);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iDegree);
            if (iRet != 0)
            {
                return iRet;
            }

            // The count comes from LENGTH_szTitle, so the title read is sized by the declared 200
            // and not by the current string.
            int iCount_szTitle;
            iCount_szTitle = (int)LENGTH_szTitle;
            iRet = srcBuf.readFKString(ref this.szTitle, iCount_szTitle);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szContent;
            iCount_szContent = (int)LENGTH_szContent;
            iRet = srcBuf.readFKString(ref this.szContent, iCount_szContent);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szIcon;
            iCount_szIcon = (int)LENGTH_szIcon;
            iRet = srcBuf.readFKString(ref this.szIcon, iCount_szIcon);
            if (iRet != 0)
            {
                return iRet;
            }

            // These two flags are read as single unsigned bytes, unlike the 32-bit integers around
            // them.
            iRet = srcBuf.readUInt8(ref this.bGuestDisable);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref this.bDeviceLimit);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iUnLockLv);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iUpperLimitLv);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iUnLockMap);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iParam1);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iParam2);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iParam3);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iProgressType);
            if (iRet != 0)
            {
                return iRet;
            }

            // iAwardCount is only stored. The award loop below always reads three entries whatever
            // this value is, so the stream must carry all three.
            iRet = srcBuf.readInt32(ref this.iAwardCount);
            if (iRet != 0)
            {
                return iRet;
            }

            // Rebuilds the array when a caller has replaced it with fewer than three entries. For
            // example, a one-element array becomes three fresh awards before reading. A longer
            // array is kept, and entries past index 2 are left untouched.
            if (this.astAwards.Length < 3)
            {
                this.astAwards = new ResAward[3];
                for (int iIdx = 0; iIdx < 3;iIdx ++ )
                {
                    this.astAwards[iIdx] = new ResAward();
                }
            }

            for (int iIdx_astAwards = 0; iIdx_astAwards < 3; iIdx_astAwards++)
            {
                // Each award reads from the same buffer with the clamped cutVer, directly after
                // the previous award.
                iRet = this.astAwards[iIdx_astAwards].load(ref srcBuf, cutVer);
                if (iRet != 0)
                {
                    return iRet;
                }

            }

            // These two integers come after all three awards. A failure inside an award means they
            // are not read.
            iRet = srcBuf.readInt32(ref this.iStartHour);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iEndHour);
            if (iRet != 0)
            {
                return iRet;
            }

            return iRet;
        }


        public int iDailyTaskID;
        public int iDailyTypeID;
        public int iSeries;
        public int iDegree;
        public string szTitle;
        public string szContent;
        public string szIcon;
        public byte bGuestDisable;
        public byte bDeviceLimit;
        public int iUnLockLv;
        public int iUpperLimitLv;
        public int iUnLockMap;
        public int iParam1;
        public int iParam2;
        public int iParam3;
        public int iProgressType;
        public int iAwardCount;
        public ResAward[] astAwards;
        public int iStartHour;
        public int iEndHour;
    }
}
