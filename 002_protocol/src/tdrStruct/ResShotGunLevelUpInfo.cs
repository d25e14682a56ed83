using System;
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// Decodes one shotgun level-up record from a TDR read buffer into twelve fields: nine Int32
    /// and three float. The byte-array load rejects bad buffer arguments, builds a TdrReadBuf and
    /// calls the buffer-based load. That load brings the cut version into range and reads each
    /// field in turn. The first failing read ends decoding and its error is returned.
    /// </summary>
    public class ResShotGunLevelUpInfo : tsf4g_csharp_interface {
        public ResShotGunLevelUpInfo() {
        }

        /// <summary>
        /// With both constants at 1, only version 1 is ever decoded.
        /// </summary>
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;

        /// <summary>
        /// No setup is needed here; the method just returns TDR_NO_ERROR.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Bad buffer arguments fail fast and leave usedSize unchanged.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            // usedSize is taken from the reader once load returns, successful or not.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


            // 0 means use CURRVERSION, and larger values are clamped to it; 4 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // This order is the encoded layout. An error at any step returns at once, keeping
            // values already read and leaving later fields as they were.
            ret = srcBuf.readInt32(ref iWeaponLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iDamage);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readFloat(ref fCriticalRate);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iReloadTime);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iHitRate);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iAmmoPerCharge);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readFloat(ref fFireInterval);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iPenetrate);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iKickBackFactor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iRange);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readFloat(ref fCriticalDmgFactor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iWeaponGrade);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // Reaching this line means all twelve reads succeeded.
            return ret;
        }


        /// <summary>
        /// Declarations follow the same order as the reads in load, though only load fixes the byte
        /// layout.
        /// </summary>
        public Int32 iWeaponLevel;	// 武器等级
        public Int32 iDamage;	// 攻击力
        public float fCriticalRate;	// 暴击率
        public Int32 iReloadTime;	// 换弹时间
        public Int32 iHitRate;	// 命中率
        public Int32 iAmmoPerCharge;	// 弹容量
        public float fFireInterval;	// 射击间隔
        public Int32 iPenetrate;	// 穿透率
        public Int32 iKickBackFactor;	// 后坐力
        public Int32 iRange;	// 射程
        public float fCriticalDmgFactor;	// 暴击伤害系数
        public Int32 iWeaponGrade;	// 武器分类
    }
}
