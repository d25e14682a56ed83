/*
 * Keeps at most one skill-effect UI per pawn, driven by the GE_UISKILLEFFNECTUI event. It attaches
 * to the root dispatcher in Awake and detaches in OnDestroy. A show event spawns the prefab from
 * the Effect pool, parents and scales it under this object, starts it on the pawn's parallel
 * attachment, and records it by owner. A hide event, or the UI's own time-end callback, removes
 * the record, clears the callback, hides the UI and returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSkillEffectUIMgr : MonoBehaviour, IEventListener
{
    //字典
    private Dictionary<FPawn, FSkillEffectUI> _effectUIDict = new Dictionary<FPawn, FSkillEffectUI>();

    private uint[] eventKeyArray = { FEventDefine.GE_UISKILLEFFNECTUI};

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length;++i )
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    void Awake()
    {
        AttachEvent();
    }

    private void OnDestroy()
    {
        DetachEvent();
    }


    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        // An event whose first parameter is not a UISkillEffectEvent is skipped; every path
        // returns true.
        UISkillEffectEvent eventParam = param1 as UISkillEffectEvent;
        if (eventParam == null)
        {
            return true;
        }

        switch (key)
        {

            case FEventDefine.GE_UISKILLEFFNECTUI:
                {
                    if (eventParam.IsShow)
                    {
                        ShowUI(eventParam.Owner, eventParam.MountPointType, eventParam.UIPrefab, eventParam.ShowTimeCount, eventParam.ScaleValue);
                    }
                    else
                    {
                        HideUI(eventParam.Owner);
                    }
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// 显示ui
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="mountPoint"></param>
    /// <param name="UIPrefab"></param>
    private void ShowUI(FPawn owner, FParallelAttachment.AttachmentPosType mountPointType, GameObject UIPrefab, float showTimeCount, float scaleValue)
    {
        if (_effectUIDict.ContainsKey(owner))
        {
            return;
        }

        //池子里面申请
        GameObject cmp = FPoolUtils.Spawn(UIPrefab, EPoolType.Effect);
        // Parented under the manager with local position and rotation reset. The scale is uniform,
        // so scaleValue 1.5 gives (1.5, 1.5, 1.5).
        cmp.transform.parent = this.transform;
        cmp.transform.localPosition = Vector3.zero;
        cmp.transform.localEulerAngles = Vector3.zero;
        cmp.transform.localScale = Vector3.one * scaleValue;
        FSkillEffectUI effectUI = cmp.GetComponent<FSkillEffectUI>();
        // The mount may be null when no attachment matches; the UI then keeps its place because
        // its Update skips repositioning.
        effectUI.Show(GetParaAttachmentTrans(owner, mountPointType), showTimeCount);
        // Owner is what OnEffectUIShowTimeEnd uses to find the dictionary key.
        effectUI.Owner = owner;
        effectUI.OnShowTimeEnd = OnEffectUIShowTimeEnd;

        _effectUIDict.Add(owner, effectUI);
    }

    /// <summary>
    /// 隐藏ui
    /// </summary>
    /// <param name="owner"></param>
    private void HideUI(FPawn owner)
    {
        if (!_effectUIDict.ContainsKey(owner))
        {
            return;
        }

        FSkillEffectUI effectUI = _effectUIDict[owner];
        // The entry is removed and the callback cleared before hiding, so the UI's per-frame
        // time-end calls cannot reach HideUI again.
        _effectUIDict.Remove(owner);
        effectUI.OnShowTimeEnd = null;
        effectUI.Hide();
        FPoolUtils.Despawn(effectUI.gameObject, EPoolType.Effect);
    }


    /// <summary>
    /// 显示时间到了,自动回收
    /// </summary>
    /// <param name="effectUI"></param>
    private void OnEffectUIShowTimeEnd(FSkillEffectUI effectUI)
    {
        HideUI(effectUI.Owner);
    }

    /// <summary>
    /// 获取并行挂点
    /// </summary>
    /// <param name="ownerPawn"></param>
    /// <param name="mountPointType"></param>
    /// <returns></returns>
    private Transform GetParaAttachmentTrans(FPawn ownerPawn, FParallelAttachment.AttachmentPosType mountPointType)
    {
        // Returns the first attachment whose type matches, or null when none matches or the array
        // is null.
        FParallelAttachment[] attachmensts = ownerPawn.ParallelAttachments;
        Transform tr = null;
        if (attachmensts != null)
        {
            for (int i = 0; i < attachmensts.Length; i++)
            {
                FParallelAttachment attach = attachmensts[i];
                if (attach.PosType == mountPointType)
                {
                    tr = attach.gameObject.transform;
                    break;
                }
            }
        }
        return tr;
    }
}
