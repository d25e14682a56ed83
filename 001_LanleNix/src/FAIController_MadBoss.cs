/*
 * Switches a boss between several behavior trees on its own object according to its health
 * percentage. Awake disables every tree and indexes it by its Group. Start and each OnHurt compute
 * health times 100 over maximum health, then scan blood2AI for entries whose inclusive range holds
 * that value, disabling the current tree and enabling the matching one.
 */
using System.Collections.Generic;

public class FAIController_MadBoss : FAIController
{
    /// <summary>
    /// Reads and writes curBt directly, so the base controller sees whichever tree is active.
    /// </summary>
    BehaviorDesigner.Runtime.BehaviorTree curAI
    {
        get { return curBt; }
        set { curBt = value; }
    }
    /// <summary>
    /// Keyed by each tree's Group value; Dictionary.Add throws if two trees share a group.
    /// </summary>
    Dictionary<int, BehaviorDesigner.Runtime.BehaviorTree> aiList = new Dictionary<int, BehaviorDesigner.Runtime.BehaviorTree>();
    [System.Serializable]
    public class Blood2AI
    {
        public int minBloodRatio;
        public int maxBloodRatio;
        public int aiTag;
    }
    public Blood2AI[] blood2AI;

    public override void Awake()
    {
        base.Awake();
        var components = GetComponents<BehaviorDesigner.Runtime.BehaviorTree>();
        if (components == null)
        {
            return;
        }
        for (int i = 0; i < components.Length; ++i)
        {
            var ai = components[i];
            ai.enabled = false;
            aiList.Add(ai.Group, ai);
        }
    }
    public override void Start()
    {
        base.Start();
        SetDefaultAI();
    }
    void SetDefaultAI()
    {
        OnBloodChange();
    }
    public override void OnHurt(UnityEngine.GameObject sender)
    {
        OnBloodChange();
    }
    public void OnBloodChange()
    {
        if (myPawn == null)
        {
            return;
        }
        // Example: with Health 60 and maxHealth 120 the ratio is 50, which matches an entry
        // spanning 30 to 50 because both ends are inclusive.
        var bloodRatio = myPawn.Health * 100 / myPawn.maxHealth;
        // Every entry is checked; when several ranges hold the ratio, each match switches in turn
        // and the last one stays active.
        for (int i = 0, max = blood2AI.Length; i < max; ++i)
        {
            var item = blood2AI[i];
            if (bloodRatio < item.minBloodRatio || bloodRatio > item.maxBloodRatio)
            {
                continue;
            }
            if (!aiList.ContainsKey(item.aiTag))
            {
                FDebug.LogError("FAIController_MadBoss: not found matched AI: group=" + item.aiTag);
                continue;
            }
            // Skipping the tree already running avoids disabling and re-enabling it on every hurt.
            if (curAI == aiList[item.aiTag])
            {
                continue;
            }
            DisableCurAI();
            curAI = aiList[item.aiTag];
            EnableCurAI();
        }
    }
    void DisableCurAI()
    {
        if (curAI == null)
        {
            return;
        }
        curAI.DisableBehavior(true);
        curAI.enabled = false;
    }
    void EnableCurAI()
    {
        if (curAI == null)
        {
            return;
        }
        curAI.EnableBehavior();
        curAI.enabled = true;
    }
}
