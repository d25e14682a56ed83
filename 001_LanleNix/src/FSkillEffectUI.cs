/*
 * A pooled indicator that follows a world transform and drains a progress bar over a set time.
 * Show stores the mount, duration and reset counter and refills the bar. While shown, each Update
 * projects the mount from the main camera to the screen and back through the UI camera, then
 * advances the countdown. When time runs out it invokes OnShowTimeEnd, which its manager uses to
 * hide and despawn it.
 */
using UnityEngine;
using System;

public class FSkillEffectUI : MonoBehaviour
{
    public enum ShowType
    {
        Fix,     //固定挡墙位置
        LeftRight, //左右位置
    }

    [Tooltip("显示方式,挂载点的左右,或者挂载点上")]
    public ShowType showType;

    [Tooltip("相对屏幕X轴的偏移")]
    public float OffSetX;

    [Tooltip("相对屏幕Y轴的偏移")]
    public float OffSetY;

    [Tooltip("进度条")]
    public UISprite ProgressSprite;

    public FPawn Owner
    {
        get;
        set;
    }
    private Transform _mountTrans;
    
    private float _showTimeCount;

    private float _curDeltaTime;

    private bool _isShow;

    //主相机
    private Camera _mainCamera;

    //UI相机
    private Camera _uiCamera;

    public Action<FSkillEffectUI> OnShowTimeEnd;

    void Start()
    {
        _mainCamera = Camera.main;
        // Show can run before Start; Update's null checks on both cameras cover that gap.
        _uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
    }

    public void Show(Transform mountTrans, float showTimeCount)
    {
        _isShow = true;
        _mountTrans = mountTrans;        
        _showTimeCount = showTimeCount;

        _curDeltaTime = 0f;

        if (ProgressSprite != null)
        {
            ProgressSprite.fillAmount = 1f;
        }
    }

    public void Hide()
    {
        _isShow = false;
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (_isShow)
        {
            //设置UI起始位置
            if (_mountTrans != null && _mainCamera != null && _uiCamera != null)
            {
                Vector3 screenPos = _mainCamera.WorldToScreenPoint(_mountTrans.position);
                Vector3 uiPos = _uiCamera.ScreenToWorldPoint(screenPos);                
                //获取GameObject坐标
                Vector3 pos = this.transform.position;
                pos.x = uiPos.x;
                pos.y = uiPos.y;
                // x gets OffSetX added, y is the projected value unchanged, and z keeps the
                // object's current depth.
                this.transform.position = new Vector3(pos.x + OffSetX, pos.y, this.transform.position.z);
            }

            //显示时间进度条
            if (_showTimeCount > 0)
            {
                // Example: with showTimeCount 2, after 0.5 s the fill is 1 - 0.5/2 = 0.75. A
                // duration of zero or less skips the countdown, so the UI stays until hidden.
                // After expiry the callback is invoked every frame until it is cleared.
                if (_curDeltaTime < _showTimeCount)
                {
                    _curDeltaTime += Time.deltaTime;
                    if (ProgressSprite != null)
                    {
                        ProgressSprite.fillAmount = 1f - _curDeltaTime / _showTimeCount;
                    }
                }
                else
                {
                    if (OnShowTimeEnd != null)
                    {
                        OnShowTimeEnd(this);
                    }
                }
            }                     
        }
    }
}
