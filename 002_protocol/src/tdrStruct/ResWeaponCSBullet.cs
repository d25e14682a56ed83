/*
 * Holds one bullet and recoil tuning record and fills it from a binary buffer. The raw-buffer load
 * validates the array, wraps it in a TdrReadBuf and calls the buffer load. That load reads two
 * ints, a run of floats, two ints, a float, a 16-bit value, a float, the nested ResCSDamageFactor,
 * two more floats and a final unsigned 16-bit value. Every read shares one buffer position, so the
 * order of the calls is the record layout. The first failing read ends the load, and its error
 * code is returned.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
public class ResWeaponCSBullet : tsf4g_csharp_interface {
	/// <summary>
	/// Only the damage record needs allocating, since every other member is a value type; load
	/// calls into it without a null check.
	/// </summary>
	public ResWeaponCSBullet() {
		stWeaponHurtInfo = new ResCSDamageFactor();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Leaves every field untouched and always returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType construct() {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}
	/**
	* load from raw buffer
	* \param buffer raw buffer
	* \param size raw buffer size
	* \param usedSize the number of bytes used
	* \return error code
	*/
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		// Rejects a null or empty array, and a size beyond the array's length; a smaller size is
		// accepted.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType ret = load(ref srcBuf, cutVer);

		// usedSize is assigned even when ret reports an error.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}
	/**
	* load from TdrReadBuf
	* \param cutVer the cut version 
	*/
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
		srcBuf.disableEndian();
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION; for example, 0 and
		// 3 both become 1 before the check below and the nested damage load.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Each read returns as soon as one fails. A short buffer then leaves the later fields at
		// their previous values, which are 0 on a fresh instance.
		ret = srcBuf.readInt32(ref iWeaponResIdLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iWeaponLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fStandBulletTrackScaleFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fCrouchBulletTrackScaleFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fJumpBulletTrackScaleFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fMoveBulletTrackScaleFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fCrosshairMaxScaleFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fCameraShakeFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fAccuracyDivisor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fAccuracyOffset);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fMaxInaccuracy);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fUpBase);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fUpModifier);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fUpMax);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fLateralBase);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fLateralModifier);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fLateralMax);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fPUNCH_DAMPING);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fPUNCH_SPRING_CONSTANT);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// These two counts are 32-bit ints placed inside the float run, so their position and
		// width are part of the layout.
		ret = srcBuf.readInt32(ref iDirChange);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readInt32(ref iUpDirchange);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fCrosshairShrinkSpeed);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// nIgnoreGunShake is read as a signed 16-bit value, unlike the 32-bit ints around it, so
		// changing its type shifts every later field.
		ret = srcBuf.readInt16(ref nIgnoreGunShake);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fCrosshairResetTime);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// The nested damage record sits between fCrosshairResetTime and fAssitAnimSpeed and
		// consumes however many bytes its own load reads.
		ret = stWeaponHurtInfo.load(ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fAssitAnimSpeed);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		ret = srcBuf.readFloat(ref fAssitAnimSpeedInside);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		// The last field is an unsigned 16-bit read. Nothing is read after it, so in the
		// raw-buffer form usedSize reports where this record ended.
		ret = srcBuf.readUInt16(ref wCameraShakeBulletFactor);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret; 
		return ret;
	}

	public int iWeaponResIdLevel;	/**<武器合成配方,相同ID表示合成表现需的所有材料,等级(0-16)在这个ID的基础上加上等级*/
	public int iWeaponLevel;	/**<武器等级*/
	public float fStandBulletTrackScaleFactor;	/**<站立子弹轨迹偏移缩放因子*/
	public float fCrouchBulletTrackScaleFactor;	/**<蹲下子弹轨迹偏移缩放因子*/
	public float fJumpBulletTrackScaleFactor;	/**<跳跃子弹轨迹偏移缩放因子*/
	public float fMoveBulletTrackScaleFactor;	/**<移动子弹轨迹偏移缩放因子*/
	public float fCrosshairMaxScaleFactor;	/**<准星大小的缩放因子*/
	public float fCameraShakeFactor;	/**<镜头震动的缩放因子*/
	public float fAccuracyDivisor;	/**<武器*/
	public float fAccuracyOffset;	/**<武器*/
	public float fMaxInaccuracy;	/**<武器*/
	public float fUpBase;	/**<武器*/
	public float fUpModifier;	/**<武器*/
	public float fUpMax;	/**<武器*/
	public float fLateralBase;	/**<武器*/
	public float fLateralModifier;	/**<武器*/
	public float fLateralMax;	/**<武器*/
	public float fPUNCH_DAMPING;	/**<武器ocphysics damping*/
	public float fPUNCH_SPRING_CONSTANT;	/**<武器ocphysics spring_constan*/
	public int iDirChange;	/**<武器左右方向后坐力变化的次数，之后强制改变方向*/
	public int iUpDirchange;	/**<武器上下方向后坐力变化的次数，之后强制改变方向*/
	public float fCrosshairShrinkSpeed;	/**<武器gun shake时准星收缩速度*/
	public short nIgnoreGunShake;	/**<忽略准心控制shake; 1:忽略控制，2:等于神速;*/
	public float fCrosshairResetTime;	/**<武器gunshake停止后，准星恢复耗费的时间*/
	public ResCSDamageFactor stWeaponHurtInfo;	/**<武器伤害信息*/
	public float fAssitAnimSpeed;	/**<主射击动画速度的倍数*/
	public float fAssitAnimSpeedInside;	/**<辅射击动画速度的倍数*/
	public ushort wCameraShakeBulletFactor;	/**<镜头震动*/
}
} // endof namespace
