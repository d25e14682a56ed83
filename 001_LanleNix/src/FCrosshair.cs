/*
 * Draws a four-arm crosshair whose gap follows weapon inaccuracy. Start finds the Left, Right, Up
 * and Down children and takes the top arm's y position as the base gap. Each Update moves the
 * current inaccuracy toward the target set by DrawCSCrosshair, then places every arm at base gap
 * plus inaccuracy times enlargeDistance plus a short firing burst offset. ShrinkCrosshair rescales
 * both the gap and the spread for scopes. Hit notices are passed on to the FCrosshairHitShow
 * component on a scene object named HitShow.
 */
using UnityEngine;
using Log = FFileLogger;

public class FCrosshair : MonoBehaviour
{
    #region Public Member

    public const float CrosshairHitShowTime = 0.15f;    //显示命中目标的时间

    protected Transform leftPart;
    protected Transform rightPart;
    protected Transform topPart;
    protected Transform bottomPart;
    protected GameObject hitShow;

    protected float curEnlargeDistance;
    protected float enlargeDistanceBase;
    protected float originalDistanceBase;

    private float targetInaccuracy;
    private float curInaccuracy;

    public float CrosshairEnlargeSpeed = 100.0f;
    public float CrosshairShrinkSpeed = 100.0f;

    public float enlargeDistance = 40.0f;   //侧边灵敏度
    protected float originalDistance = 4.0f;    //中心准星大小

    protected float lastFireTime = -10f;    //上一次开火的时间

    //scroll游戏准星设置 
    public float csCrosshairSpeed = 2.0f;   //scroll游戏准星的收缩速率
    private bool isCSCrosshairMode = true;
    public float fireBurstDuration = 0.1f;      //开火准星动画时间
    public float fireBurstDistance = 8;         ////开火准星动画变化距离（在enlargeDistance之外）
    private float curFireBurstDistance = 0;
    private float burstStartTime;   //准星burst开始时间
    private Color lastSetCrossHairColor = new Color();      //缓存最近一次设置颜色
    #endregion

    #region 准星组件逻辑
    void Start()
    {
        leftPart = transform.FindChild("Left");
        rightPart = transform.FindChild("Right");
        topPart = transform.FindChild("Up");
        bottomPart = transform.FindChild("Down");
        // GameObject.Find searches the whole scene by name, not just this crosshair's children.
        hitShow = GameObject.Find("HitShow");
        
        //设置初始值
        originalDistanceBase = topPart.localPosition.y;
        originalDistance = originalDistanceBase;
        enlargeDistanceBase = enlargeDistance;

        if(leftPart != null)
        {
            // Caches the starting arm colour, so a first SetCrosshairColor call with that same
            // colour changes nothing.
            lastSetCrossHairColor = leftPart.gameObject.GetComponent<UISprite>().color;
        }
    }

    /// <summary>
    /// Re-enabling snaps the crosshair back to zero spread. On the first enable this runs before
    /// Start, so topPart is still null and ApplyEnlargeDistance returns without moving the arms.
    /// </summary>
    void OnEnable()
    {
        targetInaccuracy = 0;
        curInaccuracy = 0;
        ApplyEnlargeDistance(curInaccuracy * enlargeDistance + curFireBurstDistance);
        UpdateBurstDistance();
    }

    /// <summary>
    /// 开火准星burst效果
    /// </summary>
    public void OnFireAmmo()
    {
        if (isCSCrosshairMode)
        {
            burstStartTime = Time.time;
        }    
    }

    //更新burst动画距离
    public void UpdateBurstDistance()
    {
        // A burstStartTime of 0 means no burst. The offset grows at fireBurstDistance divided by
        // half the duration (8 / 0.05 = 160 per second by default) during the first half and
        // shrinks during the second. It is clamped to 0–8 and reset to 0 once the duration has
        // passed.
        if (burstStartTime > 0)
        {
            float runTime = Time.time - burstStartTime;
            if (runTime > fireBurstDuration)
            {
                burstStartTime = 0;
                curFireBurstDistance = 0;
                return;
            }
            float speed = fireBurstDistance / (fireBurstDuration / 2);
            if (runTime < fireBurstDuration / 2)
            {
                curFireBurstDistance += speed * Time.deltaTime;
            }
            else
            {
                curFireBurstDistance -= speed * Time.deltaTime;
            }
            curFireBurstDistance = Mathf.Clamp(curFireBurstDistance, 0, fireBurstDistance);
        }
    }

    void Update()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (isCSCrosshairMode)
        {
            //中心准星和四个边同时变化
            if (curInaccuracy < targetInaccuracy)
            {
                curInaccuracy += csCrosshairSpeed * Time.deltaTime;
                if (curInaccuracy > targetInaccuracy)
                {
                    curInaccuracy = targetInaccuracy;
                }
            }
            else if (curInaccuracy > targetInaccuracy)
            {
                curInaccuracy -= csCrosshairSpeed * Time.deltaTime;
                if (curInaccuracy < targetInaccuracy)
                {
                    curInaccuracy = targetInaccuracy;
                }
            }

            // For example, an inaccuracy of 0.5 with enlargeDistance 40 and no burst adds 20 to
            // the base gap of every arm.
            ApplyEnlargeDistance(curInaccuracy * enlargeDistance + curFireBurstDistance);
            UpdateBurstDistance();
            return;
        }
    }
#endregion
    #region 准星状态逻辑

    //枪开火 传过来的参数和当前武器准星状态有关
    public void DrawCSCrosshair(float inaccuracy)
    {
        isCSCrosshairMode = true;
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Calls made while the object is inactive are dropped, and OnEnable resets the target to 0
        // anyway.
        targetInaccuracy = inaccuracy;
    }


    //根据扩大系数设置准星大小
    //curDistance为上下左右边准星的扩散程度
    private void ApplyEnlargeDistance(float curDistance)
    {
        if (topPart == null)
        {
            return;
        }

        // The arms mirror each other along the two axes at the same distance from the centre.
        topPart.localPosition = new Vector3(0, originalDistance + curDistance, 0);
        bottomPart.localPosition = new Vector3(0, (originalDistance + curDistance) * -1, 0);
        rightPart.localPosition = new Vector3(originalDistance + curDistance, 0, 0);
        leftPart.localPosition = new Vector3((originalDistance + curDistance) * -1, 0, 0);
    }

    //修改灵敏度，即四周扩散的倍率
    public void SetCrosshairDistance(float newDistance)
    {
        enlargeDistance = newDistance;
    }

    //设置准星颜色接口
    public void SetCrosshairColor(Color c)
    {
        if (c == lastSetCrossHairColor)
        {
            return;
        }
        lastSetCrossHairColor = c;
        // The cache is updated even when an arm is missing, so a later call with the same colour
        // will not repaint.
        if (leftPart != null && rightPart != null && topPart != null && bottomPart != null)
        {
            leftPart.gameObject.GetComponent<UISprite>().color = c;
            rightPart.gameObject.GetComponent<UISprite>().color = c;
            topPart.gameObject.GetComponent<UISprite>().color = c;
            bottomPart.gameObject.GetComponent<UISprite>().color = c;
        }
    }
    
    //这里用于在使用瞄准镜时缩小准星
    public void ShrinkCrosshair(float scale)
    {
        // A scale of 0.5 halves both the base gap and the spread; a scale of 1 restores the values
        // captured in Start.
        originalDistance = originalDistanceBase * scale;
        enlargeDistance = enlargeDistanceBase * scale;
    }
    #endregion

    /// <summary>
    /// 初始化武器开火前后准星收缩变化参数
    /// </summary>
    /// <param name="weapon"></param>
    public void InitCrosshairShrinkInfo(FWeapon weapon)
    {
    }

    /// <summary>
    /// 命中目标的通知 出准星图片
    /// </summary>
    public void OnHitTarget(FPawn OwnerPawn, DamageType damageType, bool isHeadShoot)
    {
        if (hitShow != null)
        {
            FCrosshairHitShow crosshiairShow = hitShow.GetComponent<FCrosshairHitShow>();
            if (crosshiairShow)
            {
                crosshiairShow.OnHitTarget(OwnerPawn, damageType, isHeadShoot);
            }
        }
    }
}
