/*
 * Holds one newbie-task configuration record and fills it from a binary buffer. The byte-array
 * load validates the array and size and delegates to the TdrReadBuf load. That load reads two
 * ints, one string and three ints in order, returning at the first failed read.
 */
using System;
namespace tdrStruct {
    public class ResNewerTaskCfg : tsf4g_csharp_interface {
        public int iNewerTaskID; //新手任务ID
        public int iNewerTypeID; //新手任务类型
        public string szContent; //内容
        public int iParam1; //参数1
        public int iParam2; //参数2
        public int iParam3; //参数3
        public ResNewerTaskCfg() {
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Load passes 200 as a literal and does not read this constant; the two must agree.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szContent = 200;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// The checks reject null, an empty array, and a size larger than the array. usedSize is
        /// set after the inner load even if it failed.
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
            // A cutVer of 0 or above CURRVERSION becomes CURRVERSION, so with both constants at 1
            // load always proceeds with version 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The read order is the wire order; reordering these reads would make every later
            // field decode from the wrong bytes.
            iRet =  srcBuf.readInt32(ref iNewerTaskID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iNewerTypeID);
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
} // end module tdrStruct
