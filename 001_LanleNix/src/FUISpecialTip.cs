/*
 * Shows a timed progress bar above a game character when the special-tip UI event arrives. Start
 * subscribes to the event and caches the main and UI cameras. Show and Hide set or clear the
 * owner, mount transform and duration taken from the event. Update fills the bar and follows the
 * mount point until the time runs out or the owner dies.
 */
using UnityEngine;

public class FUISpecialTip : MonoBehaviour, IEventListener
{
    public int tagID = -1;//标识，用于自动寻路下一地图；特殊提示
    public UISprite progressSprite;
    public GameObject rootObject;

    //被指向的目标类
    FPawn ownerPawn;
    Transform mountTrans;
    bool isShow = false;
    float progressTime = 0;
    float curDeltaTime = 0;

    Camera mainCamera;
    Camera uiCamera;

    uint[] eventKeyArray = new uint[]
		{ 
			FEventDefine.FMSG_SHOW_UI_SOECIALTIP,
		};

    public virtual int GetListenerPriority(uint eventKey) { return 0; }
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
    }
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
    }
    /// <summary>
    /// param1 must be a UISpecialTipEvent, and anything else is ignored; the method returns true in
    /// every case.
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FMSG_SHOW_UI_SOECIALTIP:
                {
                    UISpecialTipEvent tip = param1 as UISpecialTipEvent;
                    if (tip != null)
                    {
                        if (tip.isShow)
                            Show(tip);
                        else
                            Hide();
                    }
                }
                break;
        }
        return true;
    }

    void Show(UISpecialTipEvent tip)
    {
        if (rootObject != null)
            rootObject.SetActive(true);

        progressTime = tip.progressTime;
        curDeltaTime = 0;

        if (progressSprite != null)
            progressSprite.fillAmount = 0;

        isShow = true;

		// Without an owner in the event, the previous owner is kept; if there is none, the next
		// Update hides the tip.
		if (tip.owner != null)
		{ 
			ownerPawn = tip.owner;
			mountTrans = tip.owner.GetWeponSocketTransform(tip.mountPointType);
		}

        //缩放
        transform.localScale = Vector3.one * tip.scaleValue;
    }

    void Hide()
    {
        isShow = false;

        if (rootObject != null)
            rootObject.SetActive(false);

        ownerPawn = null;
        mountTrans = null;
    }

    void Start()
    {
        AttachEvent();
        mainCamera = Camera.main;
        uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
    }

    void OnDestroy()
    {
        DetachEvent();

        ownerPawn = null;
        mountTrans = null;
    }

    void Update()
    {
        if (isShow)
        {
            // The tip hides once elapsed time reaches progressTime, so a progressTime of 0 hides
            // it on the first frame and the fill never divides by zero; with 2 s, after 0.5 s the
            // fill is 0.25.
            curDeltaTime += Time.deltaTime;
            //隐藏条件判断
            if (ownerPawn != null && !ownerPawn.isDead && curDeltaTime < progressTime)
            {
                if (progressSprite != null)
                    progressSprite.fillAmount = curDeltaTime / progressTime;

                if (mountTrans != null && mainCamera != null && uiCamera != null)
                {
                    // The mount point is projected to screen space by the main camera and back
                    // into world space by the UI camera; the tip keeps its own z, so its depth in
                    // the UI is unchanged.
                    Vector3 pos = mainCamera.WorldToScreenPoint(mountTrans.position);
                    Vector3 newValue = uiCamera.ScreenToWorldPoint(pos);
                    transform.position = new Vector3(newValue.x, newValue.y, transform.position.z);
                }
            }
            else
                Hide();
        }
    }
    
}
