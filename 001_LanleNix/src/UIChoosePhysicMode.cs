/*
 * Reports the kinematic and gravity flags set in the inspector. At LOW or INVALID graphics level
 * it instead reports kinematic on and gravity off, whatever the inspector says.
 */
using UnityEngine;

public class UIChoosePhysicMode : MonoBehaviour
{
    public bool isKinematic = false;
    public bool useGravity = false;
    public bool GetKinematicCfg()
    {
        EGraphicLevel level = FSystemSetting.GetGraphicLevel();
        if (level == EGraphicLevel.LOW || level == EGraphicLevel.INVALID)
        {
            return true;
        }
        else
        {
            return isKinematic;
        }
    }
    public bool GetGravityCfg()
    {
        EGraphicLevel level = FSystemSetting.GetGraphicLevel();
        if (level == EGraphicLevel.LOW || level == EGraphicLevel.INVALID)
        {
            return false;
        }
        else
        {
            return useGravity;
        }
    }
}
