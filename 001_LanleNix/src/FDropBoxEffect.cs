/*
 * Drives the HUD drop display in the new challenge mode: boxes drop as world models, while gold
 * and gem appear as icons in the UI, each held as an FDropBoxUnit with a lifeTime. Drop events
 * create units, and Update counts their lifeTime down and starts one float effect per unit once it
 * expires. The effect's finishing tween calls OnTweenComplete, which bumps the box counter,
 * despawns the unit and removes it; Update turns the component off again when no units remain. A
 * level-start event resets everything and loads the level's count of normal drops, and whatever
 * part of that count the kill events did not use drops as boxes at game end.
 */
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;
using UnityEngine;

public class FDropBoxEffect : MonoBehaviour, IEventListener
{
    /// <summary>
    /// One pending drop. type 0 is a box, 1 a gem and 2 gold; lifeTime is the delay before its
    /// float effect starts, and itemNum is the amount shown for gem and gold.
    /// </summary>
    public class FDropBoxUnit
    {
        public int itemNum;

        public int type;

        public GameObject model;

        public GameObject floatEffect;

        public float lifeTime;

        /// <summary>
        /// Set when the float effect starts, so the finishing tween can report back.
        /// </summary>
        public FDropBoxEffect uiDropBox;

        public void OnTweenComplete()
        {
            if (uiDropBox != null)
            {
                uiDropBox.OnTweenComplete(this);
            }
        }
    }

    public UILabel boxNum;

    public GameObject boxIcon;

    public UITweener boxTween;

    public GameObject flashEffct;

    public Transform effectRoot;

    public UILabel floatTxt;

    public FUITweenOrder floatTxtTween;

    /// <summary>
    /// The counter label's TweenRotation, replayed with each counted box; it may be absent.
    /// </summary>
    private UITweener numTween;

    private List<FDropBoxUnit> listDropBox;

    /// <summary>
    /// Special drop record keyed "DropBox" that gives the box model and UI effect prefabs; without
    /// it every event is ignored.
    /// </summary>
    private ResSpecialDropItemResCfg resCfg;

    /// <summary>
    /// Boxes counted so far this level, shown as "x" followed by the number.
    /// </summary>
    private int dropBoxNum;

    /// <summary>
    /// Normal drops still owed for the current level; each PropItem drop event uses one.
    /// </summary>
    private int normalDropSum;

    private void Awake()
    {
        // Registers with the HUD before the mode checks, so the HUD holds this component even when
        // it is then hidden.
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.dropBoxEffect = this;
        }
        // Outside the new challenge mode, and on its award level, the panel is hidden and
        // listDropBox stays null, which makes OnFireEvent and Update return early.
        if (!FGlobalMiscData.Instance.IsChallengeNewMode() || FChallengeNewManager.Instance.IsCurrentAwardLevel())
        {
            base.gameObject.SetActive(false);
            return;
        }
        UIWidget widget = base.gameObject.GetComponent<UIWidget>();
        if (widget == null)
        {
            base.gameObject.SetActive(false);
            return;
        }
        // Grows the widget to cover the screen beyond the manual layout size. Example: for a
        // 1280x720 layout on a 1440x1080 screen, max(720/1080, 1280/1440) = 0.889, times 1080
        // gives 960, so the height grows by 240.
        float ajustWidth = UIRoot.GetAjustWidth();
        float manualWidth = UIRoot.manualWidth;
        float extraHeight = Mathf.Max(UIRoot.manualHeight / (float)Screen.height, UIRoot.manualWidth / (float)Screen.width) * Screen.height;
        extraHeight -= UIRoot.manualHeight;
        widget.width += (int)(ajustWidth - manualWidth);
        widget.height += (int)extraHeight;
        listDropBox = new List<FDropBoxUnit>();
        for (int i = 0; i < FTableMgr.Instance.specialDropItemResCfg.Count; i++)
        {
            ResSpecialDropItemResCfg record = FTableMgr.Instance.specialDropItemResCfg.GetRecord(i);
            if (record != null && FTableMgr.BytesToString(ref record.szKey).Equals("DropBox"))
            {
                resCfg = record;
                break;
            }
        }
        numTween = boxNum.GetComponent<TweenRotation>();
        if (numTween)
        {
            numTween.enabled = false;
        }
        boxTween.enabled = false;
        boxNum.text = "x0";
        flashEffct.SetActive(false);
        effectRoot.gameObject.SetActive(false);
        floatTxt.gameObject.SetActive(false);
    }

    private void Start()
    {
        AttachEvent();
        // Update stays off until a unit is created, which turns it back on.
        base.enabled = false;
    }

    private void OnDestroy()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.dropBoxEffect = null;
        }
        DetachEvent();
    }

    public void AttachEvent()
    {
        // Events are only attached in the new challenge mode, while DetachEvent removes all three
        // unconditionally.
        if (FGlobalMiscData.Instance.IsChallengeNewMode())
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_DropBox_Effect);
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_New_ChlgLevel_Start);
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, GameLogicEventDefs.Event_Level_Game_End);
        }
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_DropBox_Effect);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_New_ChlgLevel_Start);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, GameLogicEventDefs.Event_Level_Game_End);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Ignored unless the mode is active and Awake finished its setup and found the DropBox
        // record.
        if (!FGlobalMiscData.Instance.IsChallengeNewMode() || listDropBox == null || resCfg == null)
        {
            return false;
        }
        switch (key)
        {
            case GameLogicEventDefs.Event_DropBox_Effect:
                OnHandleDropBoxEvent(param1, param2);
                break;
            case GameLogicEventDefs.Event_New_ChlgLevel_Start:
                // Resets the display for a new level: the counter returns to x0, and every pending
                // unit's model and effect go back to the pool.
                flashEffct.SetActive(false);
                effectRoot.gameObject.SetActive(false);
                boxTween.enabled = false;
                boxNum.text = "x0";
                dropBoxNum = 0;
                for (int i = 0; i < listDropBox.Count; i++)
                {
                    FPoolUtils.Despawn(listDropBox[i].model);
                    FPoolUtils.Despawn(listDropBox[i].floatEffect);
                }
                listDropBox.Clear();
                normalDropSum = 0;
                if (FChallengeNewManager.Instance != null)
                {
                    // The level's normal drop count; it stays 0 when the manager or its drop data
                    // is missing.
                    ChlgDropUnit levelDropItems = FChallengeNewManager.Instance.GetLevelDropItems(FChallengeNewManager.Instance.CurrentLevelIndex, FChallengeNewManager.eDropItemsType.Level);
                    if (levelDropItems != null)
                    {
                        normalDropSum = levelDropItems.wCnt;
                    }
                }
                break;
            case GameLogicEventDefs.Event_Level_Game_End:
                // Drops all the normal drops no kill event used, together, 8 units in front of the
                // main camera at the centre of the screen.
                if (normalDropSum > 0)
                {
                    CreateDropBox(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 8f)), Quaternion.identity, normalDropSum);
                }
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    private void OnHandleDropBoxEvent(object param1, object param2)
    {
        // param1 must be the pawn the drop comes from, since its position places the drop.
        if (param1 == null || !(param1 is FPawn) || param2 == null)
        {
            return;
        }
        int goldSum = 0;
        int gemSum = 0;
        int boxCount = 0;
        FPawn fPawn = param1 as FPawn;
        if (param2 is DropItem)
        {
            DropItem dropItem = param2 as DropItem;
            // Resource ID 1000 is summed by wNum as gold and 1001 as gem, while every other entry
            // counts as one box whatever its wNum. Example: entries 1000 x50, 1001 x2 and one
            // other x3 give gold 50, gem 2 and one box.
            for (int i = 0; i < dropItem.wCnt; i++)
            {
                PropItem propItem = dropItem.astItem[i];
                if (propItem.wResID == 1000)
                {
                    goldSum += propItem.wNum;
                }
                else if (propItem.wResID == 1001)
                {
                    gemSum += propItem.wNum;
                }
                else
                {
                    boxCount++;
                }
            }
        }
        else if (param2 is PropItem && normalDropSum > 0)
        {
            // A single PropItem is shown only while normal drops are still owed, and it uses one
            // of them. Example: with 3 owed, two such events leave 1 for the game-end drop.
            normalDropSum--;
            PropItem propItem2 = param2 as PropItem;
            if (propItem2.wResID == 1000)
            {
                goldSum += propItem2.wNum;
            }
            else if (propItem2.wResID == 1001)
            {
                gemSum += propItem2.wNum;
            }
            else
            {
                boxCount++;
            }
        }
        if (boxCount > 0)
        {
            CreateDropBox(fPawn.transform.position, fPawn.transform.rotation, boxCount);
        }
        if (gemSum > 0)
        {
            CreateDropGem(fPawn.transform.position, gemSum);
        }
        if (goldSum > 0)
        {
            CreateDropGold(fPawn.transform.position, goldSum);
        }
    }

    /// <summary>
    /// Spawns count box models from the pool at position. With more than one, each box gets a
    /// random offset on its rotation's y component and tweens to a random point up to 2 units away
    /// horizontally and up to 2 units up; a single box stays still. Each box waits 1 second before
    /// its float effect.
    /// </summary>
    private void CreateDropBox(Vector3 position, Quaternion rotation, int count = 1)
    {
        Quaternion r = rotation;
        for (int i = 0; i < count; i++)
        {
            if (count > 1)
            {
                r = rotation;
                r.y += UnityEngine.Random.Range(-100f, 100f);
            }
            FDropBoxUnit fDropBoxUnit = new FDropBoxUnit();
            fDropBoxUnit.model = FPoolUtils.Spawn(FTableMgr.BytesToString(ref resCfg.szModelPrefabPath), position, r);
            // A failed spawn drops the unit without tracking it.
            if (!(fDropBoxUnit.model == null))
            {
                fDropBoxUnit.type = 0;
                fDropBoxUnit.lifeTime = 1f;
                listDropBox.Add(fDropBoxUnit);
                base.enabled = true;
                TweenPosition tween = fDropBoxUnit.model.GetComponent<TweenPosition>();
                if (tween != null)
                {
                    if (count > 1)
                    {
                        tween.from = position;
                        tween.to = position + new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(0f, 2f), UnityEngine.Random.Range(-2f, 2f));
                        tween.ResetToBeginning();
                        tween.enabled = true;
                    }
                    else
                    {
                        tween.enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the gem icon under effectRoot at the UI point matching the world position: world to
    /// screen through the main camera, then screen to world through the UI camera at depth 0. The
    /// icon waits 0.3 seconds before its float text.
    /// </summary>
    private void CreateDropGem(Vector3 position, int gem)
    {
        ResInGameDropItemMappingCfg resInGameDropItemMappingCfg = FTableMgr.Instance.inGameDropItemMappingCfg.FindRecord(1001);
        if (resInGameDropItemMappingCfg != null)
        {
            FDropBoxUnit fDropBoxUnit = new FDropBoxUnit();
            fDropBoxUnit.model = FPoolUtils.Spawn(FTableMgr.BytesToString(ref resInGameDropItemMappingCfg.szPrefabPath));
            if (!(fDropBoxUnit.model == null))
            {
                fDropBoxUnit.type = 1;
                fDropBoxUnit.itemNum = gem;
                fDropBoxUnit.model.transform.parent = effectRoot;
                Vector3 position2 = Camera.main.WorldToScreenPoint(position);
                position2.z = 0f;
                fDropBoxUnit.model.transform.position = UICamera.mainCamera.camera.ScreenToWorldPoint(position2);
                fDropBoxUnit.model.transform.localRotation = Quaternion.identity;
                fDropBoxUnit.model.transform.localScale = Vector3.one;
                fDropBoxUnit.lifeTime = 0.3f;
                listDropBox.Add(fDropBoxUnit);
                base.enabled = true;
                effectRoot.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same steps as CreateDropGem, using the gold record and type 2.
    /// </summary>
    private void CreateDropGold(Vector3 position, int gold)
    {
        ResInGameDropItemMappingCfg resInGameDropItemMappingCfg = FTableMgr.Instance.inGameDropItemMappingCfg.FindRecord(1000);
        if (resInGameDropItemMappingCfg != null)
        {
            FDropBoxUnit fDropBoxUnit = new FDropBoxUnit();
            fDropBoxUnit.model = FPoolUtils.Spawn(FTableMgr.BytesToString(ref resInGameDropItemMappingCfg.szPrefabPath));
            if (!(fDropBoxUnit.model == null))
            {
                fDropBoxUnit.type = 2;
                fDropBoxUnit.itemNum = gold;
                fDropBoxUnit.model.transform.parent = effectRoot;
                Vector3 position2 = Camera.main.WorldToScreenPoint(position);
                position2.z = 0f;
                fDropBoxUnit.model.transform.position = UICamera.mainCamera.camera.ScreenToWorldPoint(position2);
                fDropBoxUnit.model.transform.localRotation = Quaternion.identity;
                fDropBoxUnit.model.transform.localScale = Vector3.one;
                fDropBoxUnit.lifeTime = 0.3f;
                listDropBox.Add(fDropBoxUnit);
                base.enabled = true;
                effectRoot.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Starts the float effect that ends a unit. A box gets a UI effect at its on-screen position
    /// that flies to effectRoot in 1 second, while gem and gold share the single floatTxt label.
    /// </summary>
    private void CreateFloatEffect(FDropBoxUnit unit)
    {
        if (unit == null)
        {
            return;
        }
        switch (unit.type)
        {
            case 0:
                {
                    unit.floatEffect = FPoolUtils.Spawn(FTableMgr.BytesToString(ref resCfg.szUIEffectPrefabPath), effectRoot);
                    if (!(unit.floatEffect != null))
                    {
                        break;
                    }
                    unit.uiDropBox = this;
                    Transform effectTransform = unit.floatEffect.transform;
                    Vector3 position = Camera.main.WorldToScreenPoint(unit.model.transform.position);
                    position.z = 0f;
                    effectTransform.position = UICamera.mainCamera.camera.ScreenToWorldPoint(position);
                    effectTransform.localRotation = Quaternion.identity;
                    effectTransform.localScale = Vector3.one;
                    TweenPosition tween = effectTransform.GetComponent<TweenPosition>();
                    if (tween != null)
                    {
                        tween.duration = 1f;
                        tween.from = effectTransform.localPosition;
                        tween.to = effectRoot.localPosition;
                        tween.ResetToBeginning();
                        tween.enabled = true;
                        // Registered as one-shot, so the delegate is removed after it fires and a
                        // pooled effect reused later does not call back an old unit.
                        EventDelegate.Add(tween.onFinished, unit.OnTweenComplete, true);
                    }
                    effectRoot.gameObject.SetActive(true);
                    break;
                }
            case 1:
                unit.uiDropBox = this;
                if ((bool)floatTxtTween)
                {
                    floatTxt.gameObject.SetActive(true);
                    floatTxtTween.SetOnPlayFinished(unit.OnTweenComplete);
                    floatTxtTween.Play();
                }
                floatTxt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001009), unit.itemNum);
                break;
            case 2:
                unit.uiDropBox = this;
                if ((bool)floatTxtTween)
                {
                    floatTxt.gameObject.SetActive(true);
                    floatTxtTween.SetOnPlayFinished(unit.OnTweenComplete);
                    floatTxtTween.Play();
                }
                floatTxt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1001010), unit.itemNum);
                break;
        }
    }

    /// <summary>
    /// Finishes a unit. For a box, it returns the effect to the pool, restarts the flash by
    /// toggling it off and on, replays the box and counter tweens and increments dropBoxNum; for
    /// gem or gold, it hides the float text. In every case the unit's model goes back to the pool
    /// and the unit leaves listDropBox.
    /// </summary>
    public void OnTweenComplete(FDropBoxUnit unit)
    {
        if (unit == null)
        {
            return;
        }
        switch (unit.type)
        {
            case 0:
                unit.floatEffect.SetActive(false);
                FPoolUtils.Despawn(unit.floatEffect);
                flashEffct.SetActive(false);
                flashEffct.SetActive(true);
                boxTween.ResetToBeginning();
                boxTween.enabled = true;
                if ((bool)numTween)
                {
                    numTween.ResetToBeginning();
                    numTween.enabled = true;
                }
                dropBoxNum++;
                boxNum.text = "x" + dropBoxNum;
                break;
            case 1:
            case 2:
                floatTxt.gameObject.SetActive(false);
                break;
        }
        unit.lifeTime = 0f;
        unit.uiDropBox = null;
        unit.floatEffect = null;
        FPoolUtils.Despawn(unit.model);
        unit.model = null;
        listDropBox.Remove(unit);
    }

    private void Update()
    {
        if (listDropBox == null)
        {
            return;
        }
        for (int i = 0; i < listDropBox.Count; i++)
        {
            FDropBoxUnit fDropBoxUnit = listDropBox[i];
            // Only units with a non-negative lifeTime count down, so each unit starts its float
            // effect once: on the frame its lifeTime falls below 0.
            if (fDropBoxUnit != null && fDropBoxUnit.lifeTime >= 0f)
            {
                fDropBoxUnit.lifeTime -= Time.deltaTime;
                if (fDropBoxUnit.lifeTime < 0f && fDropBoxUnit.floatEffect == null)
                {
                    CreateFloatEffect(fDropBoxUnit);
                }
            }
        }
        // With no pending units, the effect root is hidden and Update stops until the next unit is
        // created.
        if (listDropBox.Count <= 0)
        {
            effectRoot.gameObject.SetActive(false);
            base.enabled = false;
        }
    }
}
