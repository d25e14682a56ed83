/*
 * Defines a veteran-task record and a veteran goal configuration, each filled from a binary buffer
 * in the same way as the other records. For either type, the byte-array load validates its input,
 * wraps it in a TdrReadBuf and calls the TdrReadBuf load. ResOlderTaskCfg reads two ints, a string
 * and three ints. ResOlderGoalCfg reads iSection and iTaskCnt, two ResGoalTask records,
 * iAwardCount and two ResAward records, all from one shared buffer. Both stop at the first failed
 * read and return its code.
 */
using System;
namespace tdrStruct {
    /// <summary>
    /// Its field order matches ResNewerTaskCfg: ID, type, content string, then three params.
    /// </summary>
    public class ResOlderTaskCfg : tsf4g_csharp_interface {
        public int iOlderTaskID; //老手任务ID
        public int iOlderTypeID; //老手任务类型
        public string szContent; //内容
        public int iParam1; //参数1
        public int iParam2; //参数2
        public int iParam3; //参数3
        public ResOlderTaskCfg() {
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Not read by load, which passes 200 as a literal at the string read.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szContent = 200;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null or zero-length array and a size past the array end. Otherwise usedSize is
        /// filled from the buffer after the inner load returns, on success or failure.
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
            // Every cutVer is clamped to CURRVERSION when it is 0 or too large; for example, 0
            // becomes 1 and 9 becomes 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // An early return leaves the fields already read updated and the later ones unchanged.
            iRet =  srcBuf.readInt32(ref iOlderTaskID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iOlderTypeID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szContent_len = 200;
            iRet =  srcBuf.readFKString(ref szContent,szContent_len);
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
            return iRet;
        }
    }
    /// <summary>
    /// Same layout as ResNewerGoalCfg, except that the first int is iSection instead of iDay; it
    /// reuses ResGoalTask for its two task slots.
    /// </summary>
    public class ResOlderGoalCfg : tsf4g_csharp_interface {
        public int iSection; //段位(1表示第一段
        public int iTaskCnt; //任务数目
        public ResGoalTask[] astTasks; //任务
        public int iAwardCount; //奖励物品个数
        public ResAward[] astAwards; //奖励物品
        /// <summary>
        /// Allocates two task and two award records so the nested loads always have an object to
        /// fill.
        /// </summary>
        public ResOlderGoalCfg() {
            astTasks = new ResGoalTask[2];
            for (int i_astTasks = 0;i_astTasks < 2;++i_astTasks) {
                astTasks[i_astTasks] = new ResGoalTask();
            }
            astAwards = new ResAward[2];
            for (int i_astAwards = 0;i_astAwards < 2;++i_astAwards) {
                astAwards[i_astAwards] = new ResAward();
            }
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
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
            // The clamped cutVer is passed to every nested task and award load.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet =  srcBuf.readInt32(ref iSection);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // iTaskCnt does not limit the task loop; two tasks are always read after it.
            iRet =  srcBuf.readInt32(ref iTaskCnt);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // A shorter task array set by a caller is replaced with two fresh records; a longer
            // one keeps its extra slots unread.
            if (astTasks.Length < 2) {
                astTasks = new ResGoalTask[2];
                for (int i_astTasks = 0;i_astTasks < 2;++i_astTasks) {
                    astTasks[i_astTasks] = new ResGoalTask();
                }
            }
            // The nested loads advance the shared srcBuf, so the tasks come before iAwardCount in
            // the byte order.
            for (int i_astTasks = 0;i_astTasks < 2;++i_astTasks) {
                iRet = astTasks[i_astTasks].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            // Read after both tasks; like iTaskCnt, it does not control the number of award
            // records read.
            iRet =  srcBuf.readInt32(ref iAwardCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The same replacement rule applies to awards: a length below two gets a new two-slot
            // array.
            if (astAwards.Length < 2) {
                astAwards = new ResAward[2];
                for (int i_astAwards = 0;i_astAwards < 2;++i_astAwards) {
                    astAwards[i_astAwards] = new ResAward();
                }
            }
            // Exactly two awards are loaded, and a failure in the first skips the second.
            for (int i_astAwards = 0;i_astAwards < 2;++i_astAwards) {
                iRet = astAwards[i_astAwards].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            return iRet;
        }
    }
} // end module tdrStruct
