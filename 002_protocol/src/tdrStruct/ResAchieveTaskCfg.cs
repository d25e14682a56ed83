/*
 * Holds one achievement configuration record and fills it from a binary buffer. A caller can pass
 * a byte array to the four-argument load, which checks it, wraps it in a TdrReadBuf and hands off
 * to the two-argument load. A parent record instead passes its own TdrReadBuf straight to the
 * two-argument load. That load clamps the requested version and reads each scalar and string in
 * declaration order, then three nested ResAward records from the same buffer. It returns the first
 * error code it meets.
 */
using System;
namespace tdrStruct {
    public class ResAchieveTaskCfg : tsf4g_csharp_interface {
        public int iAchievementID; //成就ID
        public int iAchieveTypeID; //成就类型ID
        public string szTitle; //成就标题
        public string szContent; //成就内容
        public string szIcon; //成就图片地址
        public int iParam1; //参数1
        public int iParam2; //参数2
        public int iLevel; //成就的级别(0或1，2,3分别代表初级，中级、高级、极限)
        public int iNeedAchievementID; //前置成就
        public int iUnLockLv; //解锁等级由高及底
        public int iUnLockMap; //解锁地图由高及底
        public int iAwardCount; //奖励物品个数
        public ResAward[] astAwards; //奖励物品
        /// <summary>
        /// Fills all three award slots up front, so load can call load on each element without
        /// allocating first.
        /// </summary>
        public ResAchieveTaskCfg() {
            astAwards = new ResAward[3];
            for (int i_astAwards = 0;i_astAwards < 3;++i_astAwards) {
                astAwards[i_astAwards] = new ResAward();
            }
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Load passes 200 as a literal for each string rather than reading these constants, so a
        /// change here must also be made at each read below.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szTitle = 200;
        public static readonly System.UInt32 LENGTH_szContent = 200;
        public static readonly System.UInt32 LENGTH_szIcon = 200;
        /// <summary>
        /// Returns no error and touches no field; the defaults set by the constructor stay as they
        /// are.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or empty array, and a size larger than the array; a size of 0 on a
        /// non-empty array passes. usedSize is written after the inner load returns, whether or not
        /// that load succeeded.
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
            // A cutVer of 0 or one above CURRVERSION becomes CURRVERSION. With both constants at
            // 1, inputs 0, 1 and 7 all end as 1, so the next check returns an error only if
            // BASEVERSION is raised above the clamped value.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The reads follow a fixed order that must match the buffer layout; moving one shifts
            // every later field. On an early return, fields already read hold new values and the
            // rest keep their old ones.
            iRet =  srcBuf.readInt32(ref iAchievementID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iAchieveTypeID);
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
            iRet =  srcBuf.readInt32(ref iParam1);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iParam2);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iNeedAchievementID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iUnLockLv);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iUnLockMap);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // iAwardCount is stored as read and does not bound the loop below, which always loads
            // three awards.
            iRet =  srcBuf.readInt32(ref iAwardCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The array is a public field that a caller may have replaced. One shorter than three
            // is swapped for three fresh records; a longer one is kept and only its first three
            // slots are loaded.
            if (astAwards.Length < 3) {
                astAwards = new ResAward[3];
                for (int i_astAwards = 0;i_astAwards < 3;++i_astAwards) {
                    astAwards[i_astAwards] = new ResAward();
                }
            }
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
