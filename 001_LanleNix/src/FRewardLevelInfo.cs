/*
 * Shows a level-reward info card. The first SetData or Show call wires the click and press
 * handlers and adds a 0.3-second position tween. Show then stores the level, sets the title,
 * activates this object and its parent, and can slide the card in horizontally. Hide deactivates
 * both objects again, and OnDestroy detaches the press handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class FRewardLevelInfo : MonoBehaviour
{
    public GameObject btnRestart;
    public GameObject btnStart;
    public UILabel title;
    public UILabel desc;

    public UISprite[] items;
    /// <summary>
    /// Maps each item sprite's GameObject to its position in items, and is filled once by Init.
    /// </summary>
    private Dictionary<GameObject, int> item2Index = new Dictionary<GameObject, int>();

    private FSubLevel info;
    private TweenPosition twPos;
    /// <summary>
    /// Makes Init run only once; a second run would add duplicate keys to item2Index, and
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    private bool isInit;

    private void Init()
    {
        UIEventListener.Get(btnRestart).onClick = OnBtnRestartClick;
        UIEventListener.Get(btnStart).onClick = OnBtnStartClick;

        // The tween is created disabled, so it does not play until TweenPos sets it up.
        twPos = gameObject.AddComponent<TweenPosition>();
        twPos.duration = 0.3f;
        twPos.enabled = false;

        for (int i = 0; i < items.Length; ++i)
        {
            UIEventListener.Get(items[i].gameObject).onPress = OnItemPress;
            item2Index.Add(items[i].gameObject, i);
        }
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
        for (int i = 0; i < items.Length; ++i)
        {
            UIEventListener.Get(items[i].gameObject).onPress = null;
        }

        this.info = null;
        item2Index.Clear();
    }

    public void SetData(FSubLevel info, int index, string title = null)
    {
        if (!isInit)
        {
            Init();
            isInit = true;
        }

        if (info == null || this.title == null)
        {
            return;
        }


        this.info = info;
        this.title.text = title;
    }

    public void Show(FSubLevel info, int index, string title = null, bool tweenShow = false)
    {
        if (!isInit)
        {
            Init();
            isInit = true;
        }

        if (info == null || title == null)
        {
            return;
        }

        this.info = info;
        this.title.text = title;

        // The parent is activated as well, because an inactive parent would keep this object
        // hidden in the hierarchy.
        transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);

        if (tweenShow)
        {
            // Slides the local x position from 800 to 0, so the card enters from the right.
            TweenPos(800f, 0f);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }

    private void TweenPos(float fX, float tX)
    {
        twPos.from.x = fX;
        twPos.to.x = tX;
        twPos.ResetToBeginning();
        twPos.enabled = true;
    }

    private void TweenEnd()
    {
        if (transform.localPosition.y > 700f || transform.localPosition.y < -700f)
        {
            Hide();
        }
    }

    private void OnBtnStartClick(GameObject btn)
    {
    }

    private void OnBtnRestartClick(GameObject btn)
    {
	}

    private void OnItemPress(GameObject item, bool isPress)
    {

    }
}
