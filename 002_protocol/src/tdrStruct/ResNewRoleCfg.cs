/*
 * Holds one gift-package entry for a new role and fills it from a binary buffer. The byte-array
 * load validates the array and size, then delegates to the TdrReadBuf load. That load reads an
 * int, a string, and two more ints in order, returning at the first failed read.
 */
using System;
namespace tdrStruct {
    public class ResNewRoleCfg : tsf4g_csharp_interface {
        public int iResID; //礼包ID
        public string szResName; //礼包名
        public int iResNum; //礼包数量
        public int iRevID; //版本号
        /// <summary>
        /// Nothing to allocate, because the record has no nested arrays.
        /// </summary>
        public ResNewRoleCfg() {
        }
        public static readonly System.UInt32 BASEVERSION = 1;
        public static readonly System.UInt32 CURRVERSION = 1;
        /// <summary>
        /// Load passes 64 as a literal at the string read and does not read this constant.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szResName = 64;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// A null or empty array, or a size past its end, fails before any read. usedSize is
        /// updated after the inner load, whatever it returned.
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
            // Both a cutVer of 0 and any value above CURRVERSION become CURRVERSION, which is 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer)) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // If a read fails, the fields already read keep their new values and the later ones
            // keep what they held before.
            iRet =  srcBuf.readInt32(ref iResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            int szResName_len = 64;
            iRet =  srcBuf.readFKString(ref szResName,szResName_len);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iResNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            iRet =  srcBuf.readInt32(ref iRevID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
                return iRet;
            }
            return iRet;
        }
    }
} // end module tdrStruct
