using System;
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// Decodes one player-property row from a TDR read buffer: a level, a float critical rate and
    /// five Int32 values. The byte-array load checks its arguments, wraps them in a TdrReadBuf,
    /// delegates to the buffer-based load and reports how many bytes the reader consumed. The
    /// buffer-based load fixes the cut version and reads the seven fields in order, stopping at the
    /// first error.
    /// </summary>
    public class ResPlayerProperty : tsf4g_csharp_interface {
        public ResPlayerProperty() {
        }

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            // size must not exceed the array length. A null or zero-length array fails with the
            // same error.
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


            // Out-of-range cut versions fall back to CURRVERSION; both 0 and 2 become 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readInt32(ref iLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // fCriticalRate is the only float in this record and sits second in the layout,
            // between two Int32 reads.
            ret = srcBuf.readFloat(ref fCriticalRate);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iSpeed);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iWeaponSkill);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iTacticsSkill);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iSkill);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iBuff);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // ret can only be TDR_NO_ERROR here, since every failed read returned early.
            return ret;
        }


        public Int32 iLevel;	// 等级
        public float fCriticalRate;	// 暴击率
        public Int32 iSpeed;	// 速度
        public Int32 iWeaponSkill;	// 武器技能
        public Int32 iTacticsSkill;	// 战术技能
        public Int32 iSkill;	// 天赋
        public Int32 iBuff;	// 状态属性
    }
}
