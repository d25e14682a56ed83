using UnityEngine;

public class FTimeBomb : FProjectile
{

    /// <summary>
    /// 开始爆炸时间，策划指定几秒爆炸
    /// </summary>
    [Tooltip("几秒后爆炸")]
    public int ExplodePreTime;

    /// <summary>
    /// 炸药
    /// </summary>
    [Tooltip("爆炸后消失")]
    public GameObject Mesh;

    /// <summary>
    /// 炸药
    /// </summary>
    [Tooltip("爆炸后消失")]
    public GameObject redEffect;

    /// <summary>
    /// 爆炸特效
    /// </summary>
    [Tooltip("爆炸时显示")]
    public GameObject ExplodeEffect;

    /// <summary>
    /// 是否爆炸了
    /// </summary>
    bool isExplode;

    /// <summary>
    /// 大概爆炸时间
    /// </summary>
    float ExpladeTime;

    /// <summary>
    /// Runs from Awake and again for each pooled reuse (OnSpawned), so a reused bomb shows its
    /// charge and waits for its countdown like a new one.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        if (Mesh)
        {
            Mesh.SetActive(true);
        }

        if (redEffect)
        {
            redEffect.SetActive(true);
        }

        if (ExplodeEffect)
        {
            ExplodeEffect.SetActive(false);
        }

        //倒计时爆炸时间
        ExpladeTime = Time.time + ExplodePreTime;
        isExplode = false;
    }

    /// <summary>
    /// base.Update is not called, so timing here is purely by the clock.
    /// </summary>
    protected override void Update()
    {
        //如果时间到
        if (ExpladeTime <= Time.time && isExplode == false)
        {
            ExplodeByTime();
        }
    }

    private void ExplodeByTime()
    {
        //隐藏炸药
        if (Mesh)
        {
            Mesh.SetActive(false);
        }

        if (redEffect)
        {
            redEffect.SetActive(false);
        }

        //显示爆炸
        if (ExplodeEffect)
        {
            ExplodeEffect.SetActive(true);
        }

        //播放爆炸声音
        PlaySound(10f);

        //实际delay实在这段代码比较晚才执行的原因
        //因为要爆炸时候才显示爆炸效果
        ExplodeLogic();

        // Set after the explosion so the Update check fires only once.
        isExplode = true;

        //2秒消失隐藏炸弹
        Invoke("DestroyMySelf", 2.0f);
    }

    /// <summary>
    /// 设置回收
    /// </summary>
    public void DestroyMySelf()
    {
        // Clears the owner's reference before returning the bomb to the pool, so the player no
        // longer points at a recycled object.
        FPlayerPawn pawn = ownerPawn as FPlayerPawn;
        if (pawn != null)
        {
            pawn.timebomb = null;
        }

        FPoolUtils.Despawn(gameObject, EPoolType.Projectile);
    }

}
