using System;
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// Decodes a weapon-part refine row from a TDR read buffer: a refine level and a money cost,
    /// both Int32. The byte-array load validates and wraps the buffer and delegates to the
    /// buffer-based load. That load normalizes the cut version and reads the two values in order.
    /// </summary>
    public class ResWeaponPartRefine : tsf4g_csharp_interface {
        public ResWeaponPartRefine() {
        }

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            // Null, empty, or undersized arrays return an error before any read.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


            // A cutVer of 0 or above 1 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // If this first read fails, iConsumeMoney is not read and keeps its prior value.
            ret = srcBuf.readInt32(ref iRefineLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iConsumeMoney);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // This is reached only when both reads returned TDR_NO_ERROR.
            return ret;
        }


        public Int32 iRefineLevel;	// 改造等级
        public Int32 iConsumeMoney;	// 消耗金币
    }
}
