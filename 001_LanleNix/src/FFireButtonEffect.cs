/*
 * Click feedback for the fire button. It registers with the player HUD, hides every effect object
 * on Start, and on each press restarts the next effect in turn, cycling 0, 1, 2, 0 for three
 * effects.
 */
using UnityEngine;

/// <summary>
/// 射击按键 特效
/// </summary>
public class FFireButtonEffect : MonoBehaviour
{
    [Tooltip("点击的特效")]
    public GameObject[] EffectObject;

    private int _index = 0;

    void Start()
    {
        if (null != FPlayerController.Instance && null != FPlayerController.Instance.myHUD)
        {
            FPlayerController.Instance.myHUD.fireClickEffect = this;
        }

        int nCount = EffectObject.Length;
        for (int i = 0; i < nCount; ++i )
        {
            if(null != EffectObject[i])
            {
                EffectObject[i].SetActive(false);
            }
        }
        _index = 0;
    }

    protected void OnPress(bool isPressed)
    {
        // NGUI sends OnPress on both press and release; only the press plays an effect.
        if (false == isPressed)
        {
            return;
        }

        if(_index >= EffectObject.Length)
        {
            return;
        }

        if (null != EffectObject[_index])
        {
            // Deactivating first re-enables an effect that is still active from an earlier press.
            EffectObject[_index].SetActive(false);
            EffectObject[_index].SetActive(true);
        }

        ++_index;
        if(_index >= EffectObject.Length)
        {
            _index = 0;
        }
    }
}
