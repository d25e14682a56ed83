using System;
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// Decodes one weapon level-up cost row of seven Int32 values from a TDR read buffer: a level,
    /// experience figures and money figures. The byte-array load validates and wraps the buffer and
    /// delegates to the buffer-based load. That load normalizes the cut version, reads the fields
    /// in order and returns at the first failed read. Values are stored as read; no check ties the
    /// per-level, margin and accumulated figures together.
    /// </summary>
    public class ResWeaponLevelUpCost : tsf4g_csharp_interface {
        public ResWeaponLevelUpCost() {
        }

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            // An invalid buffer returns before usedSize is touched.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            // usedSize comes from the reader after load, whatever load returned.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


            // 0 means use the current version, and anything above CURRVERSION is clamped, so 4 is
            // read as 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Experience values come before money values. Keep this order, because it is the byte
            // layout.
            ret = srcBuf.readInt32(ref iWeaponLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iLevelUpExp);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iExpMargin);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iAccumulationExp);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iLevelUpMoney);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iMoneyMargin);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iAccumulationMoney);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // Returned only after all seven reads succeeded.
            return ret;
        }


        public Int32 iWeaponLevel;	// 等级
        public Int32 iLevelUpExp;	// 本级升级所需经验
        public Int32 iExpMargin;	// 经验余量
        public Int32 iAccumulationExp;	// 累计经验
        public Int32 iLevelUpMoney;	// 本级升级所需金钱
        public Int32 iMoneyMargin;	// 金钱余量
        public Int32 iAccumulationMoney;	// 累计金钱
    }
}
