/*
 * Flash-blind overlay that registers itself with the player HUD on Start. ShowEffect enables the
 * sprite and cancels any fade in progress. EndEffect starts a linear alpha fade that Update
 * advances each frame until the sprite is hidden and its alpha is restored to 1.
 */
using System;
using UnityEngine;

//闪光弹效果

public class FBlindEffect : MonoBehaviour
{

    public UISprite BlindSprite;


    private bool _isInFaceOut = false;
    private float _calcPreTimeFade = 0f;

    void Start()
    {
        if (null != FPlayerController.Instance && null != FPlayerController.Instance.myHUD)
        {
            FPlayerController.Instance.myHUD.blindEffect = this;
        }
    }

    void Update()
    {
        if (!_isInFaceOut)
        {
            return;
        }

        float newValue = BlindSprite.alpha - _calcPreTimeFade * Time.deltaTime;
        if (newValue >= 0f)
        {
            BlindSprite.alpha = newValue;
        }
        else
        {
            FadeOutEnd();
        }
    }

    public void ShowEffect()
    {
        if (_isInFaceOut)
        {
            FadeOutEnd();
        }
        BlindSprite.enabled = true;
    }

    public void EndEffect(float fadeOut)
    {
        if (_isInFaceOut)
        {
            FFileLogger.LogError("FBlindEffect::EndEffect _isInFaceOut == true");
            return;
        }

        if (Math.Abs(fadeOut) < float.Epsilon)
        {
            FadeOutEnd();
            return;
        }
        // Alpha drops by 1/fadeOut per second: fadeOut 0.5 removes 2 per second, so from alpha 1
        // the sprite hides after about half a second. A zero duration hides it at once.
        _calcPreTimeFade = 1.0f / fadeOut;
        _isInFaceOut = true;
    }

    private void FadeOutEnd()
    {
        _isInFaceOut = false;
        BlindSprite.enabled = false;
        BlindSprite.alpha = 1.0f;
    }
}
