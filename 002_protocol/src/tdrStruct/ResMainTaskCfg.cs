/*
 * Holds one main-task configuration record and fills it from a binary buffer, in the same way as
 * the other records here. The byte-array load validates its arguments and wraps them in a
 * TdrReadBuf. The TdrReadBuf load reads two ints, three strings and six more ints in that order,
 * then three nested ResAward records from the same buffer, stopping at the first error. Here the
 * unlock level and map come before the three parameters.
 */
using System;
namespace tdrStruct {
    public class ResMainTaskCfg : tsf4g_csharp_interface {
        public int iMainTaskID; //主线任务ID
        public int iMainTypeID; //主线任务类型
        public string szTitle; //主线任务标题
        public string szContent; //内容
        public string szIcon; //图标
        public int iUnLockLv; //解锁等级由高及底
        public int iUnLockMap; //解锁地图由高及底
        public int iParam1; //参数1
        public int iParam2; //参数2
        public int iParam3; //参数3
        public int iAwardCount; //奖励个数
        public ResAward[] astAwards; //多个奖励物品
        /// <summary>
        /// Creates the three ResAward slots that load fills in place.
        /// </summary>
        public ResMainTaskCfg() {
            astAwards = new ResAward[3];
            for (int i_astAwards = 0;i_astAwards < 3;++i_astAwards) {
                astAwards[i_astAwards] = new ResAward();
            }
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// These lengths are not used by load, which repeats 200 as a literal at each string read;
        /// keep the two in step.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szTitle = 200;
        public static readonly System.UInt32 LENGTH_szContent = 200;
        public static readonly System.UInt32 LENGTH_szIcon = 200;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size exceeds
        /// the array length. Otherwise usedSize is set from the read buffer after the inner load,
        /// even when that load failed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, System.UInt32 cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, System.UInt32 cutVer) {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Every cutVer is clamped into the range 1 to CURRVERSION: 0 becomes 1 and 3 becomes
            // 1. The clamped value is passed on to each nested award.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet =  srcBuf.readInt32(ref iMainTaskID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iMainTypeID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szTitle_len = 200;
            iRet =  srcBuf.readFKString(ref szTitle,szTitle_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szContent_len = 200;
            iRet =  srcBuf.readFKString(ref szContent,szContent_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szIcon_len = 200;
            iRet =  srcBuf.readFKString(ref szIcon,szIcon_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // Both unlock fields come before iParam1 here, so a buffer laid out for another task
            // record would decode into the wrong fields.
            iRet =  srcBuf.readInt32(ref iUnLockLv);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iUnLockMap);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iParam1);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iParam2);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iParam3);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The count read here is not used to limit how many awards are loaded; all three slots
            // are read every time.
            iRet =  srcBuf.readInt32(ref iAwardCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // Replaces a caller-assigned array shorter than three with three new records. A longer
            // array is kept, and any slots past index 2 are left untouched.
            if (astAwards.Length < 3) {
                astAwards = new ResAward[3];
                for (int i_astAwards = 0;i_astAwards < 3;++i_astAwards) {
                    astAwards[i_astAwards] = new ResAward();
                }
            }
            // Each award continues reading from the shared srcBuf, so the three must be read in
            // index order.
            for (int i_astAwards = 0;i_astAwards < 3;++i_astAwards) {
                iRet = astAwards[i_astAwards].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            return iRet;
        }
    }
} // end module tdrStruct
