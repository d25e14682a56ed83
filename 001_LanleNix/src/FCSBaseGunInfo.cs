/*
 * Holds recoil, spread and crosshair tuning for a gun. Init overwrites the defaults from a bullet
 * record when that record looks valid. It then derives one spread factor from stance and movement
 * mode and scales the accuracy and recoil fields by it, so callers read values that are already
 * scaled.
 */
using UnityEngine;

[System.Serializable]
public class FCSBaseGunInfo {
	public float standBulletTrackScaleFactor = 1.0f;
	public float crouchBulletTrackScaleFactor = 0.8f;
	public float moveBulletTrackScaleFactor = 1.2f;
	public float jumpBulletTrackScaleFactor = 1.2f;
	public float maxCrosshairScaleFactor = 6f;

	public float fovFactor = 0.444444f;
	public float accuracyDivisor = 200f;
	public float accuracyOffset = 0.09f;
	public float maxInaccuracy = 1.25f;
	public int penetrationCount = 2;
	public float rangeModifier = 0.98f;
	public float upBase = 0.2f;
	public float upModifier = 0.175f;
	public float upMax = 6f;
	public float lateralBase = 0.1f;
	public float lateralModifier = 0.0375f;
	public float lateralMax = 2.1f;
	public int direction_change = 8;
	public int upDirection_change = 2;
	public float crosshairShrinkSpeed = 2f;

	public float cameraShakeFactor = 1.0f;     //生成CS资源文件的相机颤动效果编辑器参数1或0；内部用实际0.5或1；

	public float PUNCH_DAMPING = 4.5f;
	public float PUNCH_SPRING_CONSTANT = 15.0f;
	public ushort MAX_SETPAUNCH_FIRATE = 13;

	public void Init(tdrStruct.ResWeaponCSBullet csTrace, bool isStand = true, 
		bool isMove = false, bool isJump = false)
	{
		if (null == csTrace)
			return;
		// A record with a zero accuracy divisor or zero punch damping counts as invalid, and the
		// fields keep whatever values they already hold.
		if (csTrace.fAccuracyDivisor != 0 && csTrace.fPUNCH_DAMPING != 0)
		{
			cameraShakeFactor = csTrace.fCameraShakeFactor;
			standBulletTrackScaleFactor = csTrace.fStandBulletTrackScaleFactor;
			moveBulletTrackScaleFactor = csTrace.fMoveBulletTrackScaleFactor;
			jumpBulletTrackScaleFactor = csTrace.fJumpBulletTrackScaleFactor;
			crouchBulletTrackScaleFactor = csTrace.fCrouchBulletTrackScaleFactor;
			maxCrosshairScaleFactor = csTrace.fCrosshairMaxScaleFactor;
			accuracyDivisor = csTrace.fAccuracyDivisor;
			accuracyOffset = csTrace.fAccuracyOffset;
			maxInaccuracy = csTrace.fMaxInaccuracy;
			upBase = csTrace.fUpBase;
			upMax = csTrace.fUpMax;
			upModifier = csTrace.fUpModifier;
			lateralBase = csTrace.fLateralBase;
			lateralMax = csTrace.fLateralMax;
			lateralModifier = csTrace.fLateralModifier;
			
			PUNCH_DAMPING = csTrace.fPUNCH_DAMPING;
			PUNCH_SPRING_CONSTANT = csTrace.fPUNCH_SPRING_CONSTANT;
			
			direction_change = csTrace.iDirChange;
			upDirection_change = csTrace.iUpDirchange;
			
			crosshairShrinkSpeed = csTrace.fCrosshairShrinkSpeed;
			// A zero bullet factor falls back to the default of 13.
			if (csTrace.wCameraShakeBulletFactor > 0)
			{
				MAX_SETPAUNCH_FIRATE = csTrace.wCameraShakeBulletFactor;
			}
			else
			{
				MAX_SETPAUNCH_FIRATE = 13;
			}
		}
		else
		{
			FDebug.Log(csTrace + " is not a valid ResWeaponCSBullet data!");
		}
		// In free-move mode the factor combines stance, movement and jump; otherwise only the
		// stand factor is used. Crouching ignores isMove, while jumping scales either stance.
		float footBulletSpreadFactor = 0;
		if (FGlobalMiscData.Instance.isFreeMoveMode)
		{
			if (isStand)
			{
				footBulletSpreadFactor = standBulletTrackScaleFactor;
				if (isMove)
				{
					footBulletSpreadFactor *= moveBulletTrackScaleFactor;
				}
			}
			else
			{
				footBulletSpreadFactor = crouchBulletTrackScaleFactor;
			}
			if (isJump)
			{
				footBulletSpreadFactor *= jumpBulletTrackScaleFactor;
			}
		}
		else
		{
			footBulletSpreadFactor = standBulletTrackScaleFactor;
		}
		// Example with defaults, free move, standing and moving: 1.0 × 1.2 × 0.444444 ≈ 0.533.
		// accuracyDivisor then becomes 200 / 0.533 ≈ 375, and maxInaccuracy becomes 1.25 × 0.533 ≈
		// 0.667.
		footBulletSpreadFactor *= fovFactor;
		// The divisor is divided rather than multiplied, so it moves opposite to the other scaled
		// fields as the spread factor grows.
		accuracyDivisor /= footBulletSpreadFactor;
		accuracyOffset *= footBulletSpreadFactor;
		maxInaccuracy *= footBulletSpreadFactor;
		upBase *= footBulletSpreadFactor;
		upModifier *= footBulletSpreadFactor;
		upMax *= footBulletSpreadFactor;
		lateralBase *= footBulletSpreadFactor;
		lateralModifier *= footBulletSpreadFactor;
		lateralMax *= footBulletSpreadFactor;
	}
}
