/*
 * Turns its methods into dispatcher events. AnimaterEnd fires the animation-end event and ignores
 * its code. ShowNameEffect sends the effect index with the name texture paths that FCutSceneCamera
 * sets, and HideNameEffect fires the hide event.
 */
using UnityEngine;

using protocol;

/// <summary>
/// 控制转场动画的controller
/// 转场动画播放完时回调一些方法
/// </summary>
public class FCutSceneCameraController : MonoBehaviour {
    public GameObject defaultParent;
    public string nameTexPath;
    public string namebgTextpath;

    void Awake () {
    }

    public void AnimaterEnd(int code) {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EID_CutScenCameraAnimationEnd, null, null);
    }

    public void ShowNameEffect(int effectType)
    {
        FCutSceneShowNameEvent evt = new FCutSceneShowNameEvent();
        evt.effcetIndex = effectType;
        evt.nametexPath = nameTexPath;
        evt.namebgPath = namebgTextpath;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EID_SHOW_EFFECT, evt, null);
    }

    public void HideNameEffect(int effectType)
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EID_HIDE_EFFECT, null, null);
    }
}

/// <summary>
/// Payload read by listeners of EID_SHOW_EFFECT.
/// </summary>
public class FCutSceneShowNameEvent
{
    public string nametexPath;
    public int effcetIndex;
    public string namebgPath;
}
