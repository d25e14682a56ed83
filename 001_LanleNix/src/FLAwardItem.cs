/*
 * Single slot in an award list. SetData fills the inner FUIItem. AnimShow either sends guns and
 * lansquenets at or above a quality threshold to a flaunt popup, or reveals the slot with an
 * effect, a scale tween and a delayed sound. OnFlauntViewOKClick resumes that reveal after the
 * weapon flaunt closes, and QuickShow jumps straight to the end state.
 */
using UnityEngine;

public class FLAwardItem : MonoBehaviour
{
    public FUIItem item;
    public GameObject inner;
    public GameObject effect;

    private TweenScale twnSca;
    private FSoundDelay soundDelay;

    void Awake()
    {
        twnSca = inner.GetComponent<TweenScale>();
        // The tween is disabled so it plays only when PlayTweener resets and enables it.
        twnSca.enabled = false;
        soundDelay = inner.GetComponent<FSoundDelay>();
    }

    public void SetData(int resId, int revId, int num)
    {
        item.SetData(resId, revId, num);
    }

    public void AnimShow(GameObject target = null, string callBack = null)
    {
        if (item != null && item.res != null)
        {
            // When the tween finishes, the given callback name is sent to the target.
            twnSca.eventReceiver = target;
            twnSca.callWhenFinished = callBack;

            //武器，炮台，高级品质展示
            int showOffQuality = 2;

            if (FGameRoot.Instance.lotteryMgr.lotteryInfo != null && FGameRoot.Instance.lotteryMgr.lotteryInfo.cfg != null)
            {
                showOffQuality = FGameRoot.Instance.lotteryMgr.lotteryInfo.cfg.iShowOffQuality;
            }

            // For example, with a threshold of 3, a quality 4 gun opens the flaunt popup and
            // returns, leaving this slot as it was and its tween not started.
            if (item.quality >= showOffQuality)
            {
                if (item.res.iType == (int)ItemResType.Item_Gun)
                {
                    FGameRoot.Instance.popUIMgr.PopExist(new FPopUIWeaponFlaunt(item.res.iItemResId, item.quality, item.level, null));
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_SHOW_NEW_ITEM_COMPLETE, FTutorialWeaponSelect.ShopSysOp.TSOP_Show_Flaunt, null);
                    return;
                }

                if (item.res.iType == (int)ItemResType.Item_Lansquenet)
                {
                    FGameRoot.Instance.popUIMgr.PopExist(new FPopUILansquenetFlaunt(item.res.iItemResId, item.quality, item.level));
                    return;
                }
            }

            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_SHOW_NEW_ITEM_COMPLETE, FTutorialWeaponSelect.ShopSysOp.TSOP_Show_AwardList, null);
            gameObject.SetActive(true);

            PlayTweener();
        }
    }

    public void QuickShow()
    {
        twnSca.enabled = false;
        // Jumps the tween to its end and clears its receiver and callback, so skipping fires no
        // finish callback.
        twnSca.OnResetToEnd();
        twnSca.eventReceiver = null;
        twnSca.callWhenFinished = null;

        effect.SetActive(false);
        gameObject.SetActive(true);

        soundDelay.Stop();
    }

    public void OnFlauntViewOKClick()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_SHOW_NEW_ITEM_COMPLETE, FTutorialWeaponSelect.ShopSysOp.TSOP_Show_AwardList, null);
        gameObject.SetActive(true);
        PlayTweener();
    }

    private void PlayTweener()
    {
        // Restarts the sound delay and the effect together with the scale tween.
        soundDelay.Reset();
        effect.SetActive(true);
        twnSca.ResetToBeginning();
        twnSca.enabled = true;
    }
}
