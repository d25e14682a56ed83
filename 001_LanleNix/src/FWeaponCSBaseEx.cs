/*
 * Replaces the base gun's recoil with a randomly signed kick that grows with the square root of
 * the shot count, and makes crosshair shrink speed come from config. KickBack draws a separate
 * sign (-1, +1 or 0) for the up and lateral growth terms, adds them to the base kick, clamps both
 * axes symmetrically and writes the camera punch directly. This variant does not throttle writes
 * and does not use the base direction field.
 */
using UnityEngine;

public class FWeaponCSBaseEx : FWeaponCSBase 
{
    // 向hit 方向的offset
    float[] _flKickLateral = new float[2];
    float[] _flKickUp = new float[2];
    int iSmoothBuffLen = 2;

    #region Modify Method
    public FWeaponCSBaseEx()
        : base()
    { }	
    

    /// <summary>
    /// Random.Range(0, n) gives -1 on 0, +1 on 1 and 0 otherwise. With n = 3 each outcome has
    /// chance 1/3, n = 2 never gives 0, and n of 1 or less always gives -1. Growth example: 9
    /// shots, upModifier 0.2 and sign +1 give upBase + 0.6. Bots start from zero and only update
    /// lastKickBack.
    /// </summary>
    protected override void KickBack()
    {
        if (bulletTrackInfo == null)
            return;

        float upBase = bulletTrackInfo.upBase;
        float lateralBase = bulletTrackInfo.lateralBase;

        float upModifier = bulletTrackInfo.upModifier;
        float lateralModifier = bulletTrackInfo.lateralModifier;

        float upMax = bulletTrackInfo.upMax;
        float lateralMax = bulletTrackInfo.lateralMax;

        float newPunchUpValue;
        float newPunchLateralValue;

        int directionChangeUp = 0;
        int directionChangeLateral = 0;
        int directionCheck = 0;

        directionCheck = UnityEngine.Random.Range(0, bulletTrackInfo.upDirection_change);
        if (directionCheck == 0)
        {
            directionChangeUp = -1;
        }
        else if (directionCheck == 1)
        {
            directionChangeUp = 1;
        }
        else
        {
            directionChangeUp = 0;
        }
        
        directionCheck = UnityEngine.Random.Range(0, bulletTrackInfo.direction_change);
        if (directionCheck == 0)
        {
            directionChangeLateral = -1;
        }
        else if (directionCheck == 1)
        {
            directionChangeLateral = 1;
        }
        else
        {
            directionChangeLateral = 0;
        }
        
        if (shotsFired <= 1)
        {
            newPunchUpValue = upBase;
            newPunchLateralValue = lateralBase;
        }
        else
        {
            newPunchUpValue = upBase + Mathf.Sqrt(shotsFired) * upModifier * directionChangeUp;
            newPunchLateralValue = lateralBase + Mathf.Sqrt(shotsFired) * lateralModifier * directionChangeLateral;
        }

        Vector3 punchAngle;
        if (!bBotOwnnedWeapon)
            punchAngle = cameraController.GetPunchAngle();
        else
            punchAngle = Vector3.zero;

        punchAngle.y += newPunchLateralValue;

        // Clamps to ±lateralMax on whichever side the yaw sits.
        if (Mathf.Abs(punchAngle.y) > lateralMax)
        {
            if (punchAngle.y < 0.0f)
            {
                punchAngle.y = -1 * lateralMax;
            }
            else
            {
                punchAngle.y = lateralMax;
            }
        }

        punchAngle.x -= newPunchUpValue;

        if (Mathf.Abs(punchAngle.x) > upMax)
        {
            if (punchAngle.x < 0.0f)
            {
                punchAngle.x = -1 * upMax;
            }
            else
            {
                punchAngle.x = upMax;
            }

        }        

        if (!bBotOwnnedWeapon)
            cameraController.SetPunchAngle(punchAngle);
        
        // 保存最近一次的量化值的根值， 衡量 枪口的抖动
        this.lastKickBack = Mathf.Sqrt(newPunchUpValue * newPunchUpValue + newPunchLateralValue * newPunchLateralValue);
        this.lastCalcuKickBackShotsFired = this.shotsFired;
    }

    // 计算 准心大小
    // 基于 自然消减
    protected override void RecalculateCrosshairAccuracy()
    {
        if (bulletTrackInfo == null)   
            return;

        inAccuracy -= Time.deltaTime * bulletTrackInfo.crosshairShrinkSpeed;
        inAccuracy = Mathf.Clamp(inAccuracy, 0f, 1f);
    }

    #endregion

    #region Internal
    override public bool Reload()
    {
        bool ret = base.Reload();
        return ret;
    }


    protected void ResetSmoothBuffer()
    {
        for (int i = 0; i < iSmoothBuffLen; i++)
        {
            _flKickUp[i] = 0.0f;
            _flKickLateral[i] = 0.0f;
        }
    }


    #endregion

}
