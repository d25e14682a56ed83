/*
 * Forwards NGUI press and drag events on its own GameObject to two assignable delegates, which
 * FBannerView fills in Add. Subscribes in Start and unsubscribes in OnDestroy. Also holds the
 * per-item ShowTime that the banner reads to time auto-advancing.
 */
using System;
using UnityEngine;
public class FBannerViewItem : MonoBehaviour
{
    public Action<GameObject,bool> OnItemPressedListener;
    public Action<GameObject,Vector2> OnItemDragedListener;
    private UIEventListener _uiEventListener;
    /// <summary>
    /// Seconds the banner stays on this item before auto-advancing; zero or less disables it.
    /// </summary>
    public float ShowTime = 5f;

    void Start()
    {
        _uiEventListener = UIEventListener.Get(gameObject);
        _uiEventListener.onPress += OnItemPressed;
        _uiEventListener.onDrag += OnItemDraged;
    }

    void OnDestroy()
    {
        if (null != _uiEventListener)
        {
            _uiEventListener.onPress -= OnItemPressed;
            _uiEventListener.onDrag -= OnItemDraged;
            _uiEventListener = null;
        }
        OnItemPressedListener = null;
        OnItemDragedListener = null;
    }

    private void OnItemPressed(GameObject go, bool state)
    {
        // With no listener assigned, events are silently dropped.
        if (null != OnItemPressedListener)
        {
            OnItemPressedListener(go,state);
        }
    }

    private void OnItemDraged(GameObject go,Vector2 delta)
    {
        if (null != OnItemDragedListener)
        {
            OnItemDragedListener(go, delta);
        }
    }
}
