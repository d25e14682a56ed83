/*
 * Repeats the parent's area hit as a tick: Execute only resets the timer, and RealUpdate runs
 * CheckIsHitted plus AreaDamageOnece every oneHitTime seconds.
 */
using UnityEngine;

namespace LanleNix
{
    public class SkillEffectAreaDamageDot : SkillEffectAreaDamage
    {
        [Tooltip("伤害的间隔时间")]
        public float oneHitTime;

        private float nowoffsetTime;
        public override bool Execute(bool isServerNotify = false)
        {
            nowoffsetTime = 0.0f;
            return true;
        }

        public override void RealUpdate(float dt)
        {
            nowoffsetTime += dt;
            if(nowoffsetTime >= oneHitTime)
            {
                AreaDamageOnece(CheckIsHitted());
                // Overshoot is dropped, so with oneHitTime 0.5 and dt 0.2 hits land at 0.6 and
                // 1.2.
                nowoffsetTime = 0.0f;
            }
        } 
    }
}
