/*
 * Runs a horizontal carousel that slides this object's own transform between registered items
 * spaced ItemWidth apart. Valid x positions run from 0 (first item) down to -(count-1)*ItemWidth.
 * Items are registered with Add, which hooks their press and drag callbacks, and Run must come
 * after all Add calls because it fixes the total width and start position. In the Run state,
 * Update advances to the next item once its ShowTime elapses. A press pauses the carousel, a drag
 * moves it within bounds, and the release snaps to an item via ToItem. Update then tweens to that
 * item and returns the state to Run.
 */
using UnityEngine;
using System.Collections.Generic;
public class FBannerView : MonoBehaviour 
{
    public  enum State
    {
        Wait = 0,
        Run = 1,
        Pause = 2,
    }

    public float ItemWidth;
    public float AnimTime = 0.3f;
    public float MoveOverV = 300f;

    public State CurState { get; private set; }

    private bool _curPressState;
    /// <summary>
    /// Mirrors the transform's local x; drags and the tween both update it, so they must stay in
    /// step with the position they write.
    /// </summary>
    private float _curDetal; //当前位置
    private float _totalWidth;//总宽度
    private float _halfWidth;

    private bool _inToItemAnim; // 进入某个 Item 的动画中
    private float _toWidthDetal;//缓动目标位置
    /// <summary>
    /// Tween speed in units per second, fixed by ToItem from the distance and AnimTime, so each
    /// tween lasts about AnimTime whatever its length.
    /// </summary>
    private float _toWidthDetalPreCache;//缓动目标位置单位速度
    private float _animRunTime;

    private Vector3 _startPos;

    private List<FBannerViewItem> _itemList = new List<FBannerViewItem>();

    private int _showIdx;
    private float _showTime;
    private float _showedTime;

    //拖动计算
    private float _dragedX;
    private float _dragStartTime;

    public void Add(FBannerViewItem item)
    {
        // Assignment, not +=, so an item belongs to one banner at a time.
        item.OnItemPressedListener = OnItemPressed;
        item.OnItemDragedListener = OnItemDraged;
        _itemList.Add(item);
    }

    /// <summary>
    /// 运行着
    /// </summary>
    public void Run()
    {
        if (_itemList.Count == 0)
        {
            FDebug.LogError("FBannerView::Run  _itemList.Count == 0");
            return;
        }
        // Leftmost allowed x is -_totalWidth; with 4 items of width 200 that is -600.
        _totalWidth = ItemWidth * (_itemList.Count - 1);
        _halfWidth = ItemWidth/2;
        // Clear later restores the transform to this position.
        _startPos = gameObject.transform.localPosition;

        _showIdx = 0;
        _showTime = _itemList[0].ShowTime;

        CurState = State.Run;
        FDebug.Log("FBannerView::Run");
    }

    /// <summary>
    /// 结束暂停
    /// </summary>
    public void EndPause()
    {
        FDebug.Log("FBannerView::EndPause");
        if (CurState != State.Pause)
        {
            FDebug.LogError("FBannerView::EndPause  CurState != State.Pause");
            return;
        }

        CurState = State.Run;
    }
    
    /// <summary>
    /// 临时暂停
    /// </summary>
    public void Pause()
    {
        FDebug.Log("FBannerView::Pause");
        // Stops any running tween; ToItem sets the flag again when a new tween starts.
        _inToItemAnim = false;
        CurState = State.Pause;
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        Pause();
        for (int i = 0, imax = _itemList.Count; i < imax; ++i)
        {
            var item = _itemList[i];
            item.OnItemPressedListener = null;
            item.OnItemDragedListener = null;
        }
        _itemList.Clear();
        _totalWidth = 0;
        _curDetal = 0;
        _showIdx = 0;
        _showTime = 0;

        gameObject.transform.localPosition = _startPos;

        CurState = State.Wait;
    }

    /// <summary>
    /// The tween runs only while the state is not Run. Pause leaves that state, and EndPause at the
    /// end of the tween returns to it.
    /// </summary>
    void Update()
    {
        if (CurState == State.Run)
        {
            if (_itemList.Count > 1)
            {
                _showedTime += Time.deltaTime;

                // Items with a ShowTime of zero or less never auto-advance; after the last item
                // the carousel wraps to index 0.
                if (_showTime > float.Epsilon && _showedTime > _showTime)
                {
                    Pause();
                    ToItem(_showIdx == _itemList.Count - 1 ? 0 : _showIdx + 1);
                }
            }
        }
        else if (_inToItemAnim)
        {
            _animRunTime += Time.deltaTime;
            if (_animRunTime < AnimTime)
            {
                // Example: x = -150 moving to item 1 with ItemWidth 200 and AnimTime 0.3 gives a
                // speed of (-150 - -200)/0.3 ≈ 166.7, so x falls by 166.7*dt each frame toward
                // -200.
                var move = _toWidthDetalPreCache*Time.deltaTime;
                _curDetal -= move;
                var pos = gameObject.transform.localPosition;
                gameObject.transform.localPosition = new Vector3( _curDetal, pos.y, pos.z);
            }
            else
            {
                // Snaps exactly onto the target so accumulated frame steps cannot leave it off by
                // a fraction.
                _curDetal = _toWidthDetal;
                var pos = gameObject.transform.localPosition;
                // 动画结束，回归原位
                gameObject.transform.localPosition = new Vector3(_curDetal, pos.y, pos.z);
                EndPause();
                _inToItemAnim = false;
            }
        }
    }

    private void DragEndToItem()
    {
        // Drag speed in units per second, from the net horizontal drag since the press.
        var speed =
            System.Math.Abs(_dragedX)/(Time.time - _dragStartTime);
        bool isAddV = MoveOverV < speed;
        var abscurDetal = System.Math.Abs(_curDetal);
        // Index of the item at or left of the current position. Example: x = -250 with width 200
        // gives idx 1.
        var idx = (int)abscurDetal / (int)ItemWidth;
        int toIdx;
        if (isAddV)
        {
            // A fast leftward drag goes to the next item; a fast rightward drag falls back to idx,
            // the lower index.
            toIdx = _dragedX < 0 ? idx + 1 : idx;
        }
        else
        {
            // A slow drag snaps to the nearer item. For x = -250, the remainder 50 is not over the
            // half width of 100, so it stays at item 1.
            toIdx = abscurDetal - ItemWidth * idx > _halfWidth ? idx + 1 : idx;
        }
        ToItem(Mathf.Min(toIdx, _itemList.Count - 1));
    }

    private void ToItem(int idx)
    {
        var pos = gameObject.transform.localPosition;
        _toWidthDetal = -idx*ItemWidth;
        // A negative value when moving right, so subtracting it in Update still moves toward the
        // target.
        _toWidthDetalPreCache = (pos.x - _toWidthDetal)/AnimTime;
        _animRunTime = 0;
        _inToItemAnim = true;
        _showIdx = idx;
        _showTime = _itemList[idx].ShowTime;
        _showedTime = 0;
    }

    private void OnItemPressed(GameObject sender, bool state)
    {
        // A single item cannot scroll, so presses and drags are ignored.
        if (2 > _itemList.Count)
        {
            return;
        }
        // _curPressState pairs one press with one release, so repeated events of the same kind do
        // nothing.
        if (state && !_curPressState)
        {
            Pause();
            _curPressState = true;
            _dragedX = 0;
            _dragStartTime = Time.time;
        }
        else if (!state && _curPressState)
        {
            DragEndToItem();
            _curPressState = false;
        }
        
    }

    private void OnItemDraged(GameObject sender, Vector2 detal)
    {
        if (2 > _itemList.Count)
        {
            return;
        }
        var pos = gameObject.transform.localPosition;
        var x = pos.x + detal.x;
        // A step that would leave the range [-_totalWidth, 0] is dropped whole instead of clamped.
        if (x < -_totalWidth || x > 0)
        {
            return;
        }
        _dragedX += detal.x;
        _curDetal += detal.x;
        gameObject.transform.localPosition = new Vector3( x, pos.y, pos.z);
    }
}
