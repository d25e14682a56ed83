/*
 * Defines a one-int task reference and a goal configuration that embeds two of those references
 * and two awards. The byte-array load of either type checks its arguments, wraps them in a
 * TdrReadBuf and calls the TdrReadBuf load. ResNewerGoalCfg's load reads iDay and iTaskCnt, then
 * calls ResGoalTask's TdrReadBuf load twice on the same buffer. It then reads iAwardCount and
 * loads two ResAward records, stopping at the first error.
 */
using System;
namespace tdrStruct {
    /// <summary>
    /// A record with a single int, read on its own or in place inside a goal configuration that
    /// shares its buffer.
    /// </summary>
    public class ResGoalTask : tsf4g_csharp_interface {
        public int iID; //任务ID
        public ResGoalTask() {
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// For a buffer that fails the checks, usedSize is left as the caller passed it. On any
        /// other path it is set from the read buffer.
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
            // A cutVer of 0 or one above CURRVERSION is replaced by CURRVERSION. With both
            // constants at 1, every call continues with cutVer 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet =  srcBuf.readInt32(ref iID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            return iRet;
        }
    }
    public class ResNewerGoalCfg : tsf4g_csharp_interface {
        public int iDay; //指定任务对应的日期
        public int iTaskCnt; //任务数目
        public ResGoalTask[] astTasks; //任务
        public int iAwardCount; //奖励物品个数
        public ResAward[] astAwards; //奖励物品
        /// <summary>
        /// Both fixed arrays are filled with new records here, so load can call load on every slot.
        /// </summary>
        public ResNewerGoalCfg() {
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
            // The clamped cutVer is the value handed to each nested task and award load.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet =  srcBuf.readInt32(ref iDay);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // iTaskCnt is stored as read; the task loop below always reads two entries regardless
            // of its value.
            iRet =  srcBuf.readInt32(ref iTaskCnt);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // A caller-assigned task array shorter than two is replaced with two new records. A
            // longer one is kept, and only indexes 0 and 1 are loaded.
            if (astTasks.Length < 2) {
                astTasks = new ResGoalTask[2];
                for (int i_astTasks = 0;i_astTasks < 2;++i_astTasks) {
                    astTasks[i_astTasks] = new ResGoalTask();
                }
            }
            // The tasks must be read before iAwardCount, because each nested load advances the
            // shared buffer past its own int.
            for (int i_astTasks = 0;i_astTasks < 2;++i_astTasks) {
                iRet = astTasks[i_astTasks].load(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                    return iRet;
                }
            }
            iRet =  srcBuf.readInt32(ref iAwardCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            // The award array gets the same length-two guard as the task array.
            if (astAwards.Length < 2) {
                astAwards = new ResAward[2];
                for (int i_astAwards = 0;i_astAwards < 2;++i_astAwards) {
                    astAwards[i_astAwards] = new ResAward();
                }
            }
            // Exactly two awards are read whatever iAwardCount holds, and an error from either
            // ends the load.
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
