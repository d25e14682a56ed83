/*
 * While this component is enabled in free-move mode, a synchronous event hides the normal
 * operation UI; disabling the component shows that UI again.
 */
using protocol;
using UnityEngine;
public class FShowJoystick : MonoBehaviour {

    void OnEnable()
    {
        FreeMoveModeShowJoystick(false);
    }

    void OnDisable()
    {
        FreeMoveModeShowJoystick(true);
    }

    private void FreeMoveModeShowJoystick(bool isShow)
    {
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EUIEvent_ShowNormalOP, isShow);
        }
    }

}
