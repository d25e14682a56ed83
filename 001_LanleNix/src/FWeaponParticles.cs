/*
 * Drives the particle systems under a weapon object. Turning them on activates and plays them at
 * once. Turning them off waits resetTime, then DelayCheckStop stops the particles and deactivates
 * the object. ChangeState is the entry point, and switching back on before the delay ends cancels
 * the pending stop.
 */
using UnityEngine;

/// <summary>
/// 武器特效
/// </summary>
public class FWeaponParticles : MonoBehaviour
{
    private bool cState;
    private ParticleSystem[] ParticleSystems;
    /// <summary>
    /// 粒子运行参数
    /// </summary>
    private float emissionRate = 1.0f;
    /// <summary>
    /// 重置状态时间
    /// </summary>
    public float resetTime = 0.1f;

    void Start()
    {
        cState = true;
        // Includes inactive children, so systems under disabled objects are also controlled.
        ParticleSystems = GetComponentsInChildren<ParticleSystem>(true);
        SetParticleSystemEmissionRate(emissionRate);
        // cState was just set to true, so this call is not skipped and schedules the initial hide.
        ChangeState(false);
    }

    public void SetParticleSystemEmissionRate(float newRate)
    {
        // The rate is kept within 1 to 8: 0.5 becomes 1 and 12 becomes 8. When called before Start
        // the value is only stored, and Start applies it.
        emissionRate = Mathf.Clamp(newRate, 1.0f, 8.0f);

        if (ParticleSystems == null)
        {
            return;
        }

        for (int i = 0; i < ParticleSystems.Length; i++)
        {
            if (ParticleSystems[i] != null)
            {
                ParticleSystems[i].emissionRate = emissionRate;
            }
        }
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    public void ChangeState(bool p_newState)
    {
        // 设置相同的状态
        if (cState == p_newState && p_newState)
        {
            // Only a repeated switch to on is skipped. Repeated off calls go on and rely on the
            // IsInvoking check below so the stop is not scheduled twice.
            return;
        }
        cState = p_newState;

        //实现不同状态的切换
        if (cState)
        {
            // 启用启用状态
            CancelInvoke("DelayCheckStop");

            gameObject.SetActive(true);

            if (ParticleSystems != null)
            {
                for (int i = 0; i < ParticleSystems.Length; i++)
                {
                    if (ParticleSystems[i] == null)
                    {
                        continue;
                    }

                    if (p_newState)
                    {
                        // 播放刷新
                        ParticleSystems[i].Play();
                    }
                }
            }
        }
        else
        {
            // 禁用状态没有活动执行计划程序
            if (!IsInvoking("DelayCheckStop"))
            {
                Invoke("DelayCheckStop", resetTime);
            }
        }
    }
    protected void DelayCheckStop()
    {
        if (ParticleSystems != null)
        {
            for (int i = 0, iMax = ParticleSystems.Length; i < iMax; i++)
            {
                if (ParticleSystems[i] == null)
                {
                    continue;
                }

                if (!cState)
                {
                    // 停止粒子
                    ParticleSystems[i].Stop();
                }
            }
        }
        gameObject.SetActive(false);
        CancelInvoke("DelayCheckStop");
    }
}
