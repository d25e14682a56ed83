/*
 * Drives the level progress HUD: escape and gold counters, plus flying coin effects. On Awake it
 * registers itself with the player's HUD when present, hides both tip panels and subscribes to
 * dispatcher events. The coin-move event spawns coin prefabs aimed at MoveTarget, and the coin-get
 * event pulses MoveTarget and refreshes the gold label from the game manager's gold count.
 */
using UnityEngine;

public class FLevelProcessTips : MonoBehaviour, IEventListener
{
    public GameObject EscapeTip;
    public UILabel EscapeNum;
    public UILabel EscapeTotalNum;
    public GameObject GetGoldTip;
    public UILabel GetGoldNum;
    public UILabel GetGoldTotalNum;
    [Tooltip("旋转金币Prefab")]
    public GameObject TemplatePrefab;
    [Tooltip("金币移动的目标对象")]
    public Transform MoveTarget;

    void Awake()
    {
        if (null != FPlayerController.Instance && null != FPlayerController.Instance.myHUD)
        {
            FPlayerController.Instance.myHUD.LevelProcessTips = this;
        }
        // Both tips start hidden; each becomes visible only once its total is set through
        // ShowEscapeTotal or ShowGetGoldTotal.
        EscapeTip.SetActive(false);
        GetGoldTip.SetActive(false);
        // 注册监听
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public void ShowEscapeProcess(int escapeNum)
    {
        EscapeNum.text = escapeNum.ToString();
    }

    public void ShowEscapeTotal(int totalNum)
    {
        EscapeTotalNum.text = totalNum.ToString();
        EscapeTip.SetActive(true);
    }

    public void ShowGetGoldProcess(int getGoldNum)
    {
    }

    public void ShowGetGoldTotal(int totalNum)
    {
        GetGoldTotalNum.text = totalNum.ToString();
        GetGoldTip.SetActive(true);
    }

    #region 监听服务器事件通知
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.EVENT_UI_PLAY_COINGET);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.PLAYER_SHOW_UI);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.EVENT_UI_PLAY_COINGET);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.PLAYER_SHOW_UI);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.EVENT_UI_PLAY_COINMOVE:
                // param1 selects the overload: a Transform or a boxed Vector3 gives the start
                // point, and any other type is ignored; param2 must be a boxed int count, since
                // the unboxing cast throws for null or other types.
                if (null != param1)
                {
                    if (param1 is Transform)
                    {
                        this.PlayGetCoinAction(param1 as Transform, (int)param2);
                    }
                    else if(param1 is Vector3)
                    {
                        this.PlayGetCoinAction((Vector3)param1, (int)param2);
                    }
                }
                
                break;
            case GameLogicEventDefs.EVENT_UI_PLAY_COINGET:
                this.PlayGetCoin(1);
                break;
        }
        return false;
    }

    public void PlayGetCoinAction(Transform begin, int count)
    {
        // Spawns one coin per count as a child of this object; with count 3 there are three coins,
        // each given its own random start delay between 0.8 and 1.2 seconds so they do not move
        // together.
        for(int i = 0; i < count; i++)
        {
            GameObject newCoinObj = NGUITools.AddChild(gameObject, this.TemplatePrefab);
            FUICoinMovePath coinMovePath = newCoinObj.GetComponent<FUICoinMovePath>();
            if(coinMovePath)
            {
                coinMovePath.delay = Random.Range(0.8f, 1.2f);
                coinMovePath.targetPos = this.MoveTarget;
                coinMovePath.sourcePos = begin;
                // Every coin gets the total count of the batch, not its own index.
                coinMovePath.nowGetCount = count;
            }
        }
    }

    public void PlayGetCoinAction(Vector3 begin, int count = 5)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject newCoinObj = NGUITools.AddChild(gameObject, this.TemplatePrefab);
            FUICoinMovePath coinMovePath = newCoinObj.GetComponent<FUICoinMovePath>();
            if (coinMovePath)
            {
                coinMovePath.delay = Random.Range(0.8f, 1.2f);
                coinMovePath.targetPos = this.MoveTarget;
                // sourcePos is cleared and the start point is passed through vsourcePos instead;
                // the default count is five coins.
                coinMovePath.sourcePos = null;
                coinMovePath.vsourcePos = begin;
                coinMovePath.nowGetCount = count;
            }
        }
    }

    private void PlayGetCoin(int nowGetCount = 1)
    {
        // Without a MoveTarget neither the pulse nor the gold label update happens.
        if (this.MoveTarget)
        {
            // Pulses the target by scaling it from 1.5 back to 1 on x and y over 0.3 seconds.
            TweenScale scale = UITweener.Begin<TweenScale>(this.MoveTarget.gameObject, 0.3f);
            if (scale)
            {
                scale.from = new Vector3(1.5f, 1.5f, 1.0f);
                scale.to = Vector3.one;
            }
            if(this.GetGoldNum)
            {
                // The label shows the game manager's running gold total rather than adding to its
                // own text.
                this.GetGoldNum.text = FGameManager.Instance.GoldCount.ToString();
            }
        }
    }
    #endregion
}
