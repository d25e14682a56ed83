/*
 * Runs one timed stage of a skill. Each UpdateStage adds the frame time and checks an optional
 * condition. Once the condition passes, the stage's animation, audio, particle, pawn-action and
 * logic-effect parts each fire once when their playTime is reached. The stage finishes when
 * curTime reaches durationTime. Simulated pawns in a non-final stage outside free-move mode never
 * finish here unless the stage is the skill's break stage. Reset clears the timer and every done
 * flag, while DoActionAtOnce and OnFinished fire parts without waiting for their times.
 */
using UnityEngine;
using System;

namespace LanleNix
{
	[System.Serializable]
	public class SkillComponent
	{
		[HideInInspector]
		public CheckStageCondition conditionChecker;
		/// <summary>
		/// Seconds spent in this stage. It grows even while conditionChecker fails, so parts whose
		/// time has passed fire as soon as the condition passes.
		/// </summary>
		float curTime;
		[Tooltip("技能是够在运行中被打断")]
		public bool IsCanBreak = true;
		[Tooltip("时间到的时候是不是要停止Component")]
		public bool needFinishStop = false;
		[Tooltip("持续时间")]
		public float durationTime = 1.0f;
		[HideInInspector]
		public bool isFinished = false;
		[Tooltip("技能动作")]
		public AnimProperty animProperty = new AnimProperty();
		[Tooltip("技能音效")]
		public AudioProperty audioProperty = new AudioProperty();
		[Tooltip("技能特效")]
		public ParticleProperty particleProperty = new ParticleProperty();
		[Tooltip("产生效果的时候Pawn产生的变化")]
		public PawnActionProperty pawnActionProperty = new PawnActionProperty();
		[Tooltip("技能逻辑")]
		public EffectProperty effectProperty = new EffectProperty();
		[Tooltip("跳转阶段，默认下一个阶段为-1")]
		public int toStep = SkillBase.DEFAULT_NEXTSTEP;
		[HideInInspector]
		public SkillBase parentSkill;

		/// <summary>
		/// Each component owns a separate action manager.
		/// </summary>
		PawnActionManager actionManager = new PawnActionManager();
	    
	    public delegate bool CheckStageCondition();
		
		public SkillComponent()
		{
		}

	    public void UpdateStage(float dt)
		{
			if(isFinished)
			{
				return;
			}

			curTime += dt;

			if (conditionChecker != null)
			{
				// A failing condition skips every part and the finish check for this frame.
				if (!conditionChecker())
				{
					return;
				}
			}

			UpdateAnimation(dt);
			UpdateAudio(dt);
			UpdateParticle(dt);
			UpdatePawnAction(dt);
			UpdateLogicEffect(dt);

			// 对于模拟对战，技能的持续时间需要强制保持一致，否则角色巡场就会变得很奇怪
			if (parentSkill.OwnerPawn.IsSimPawn() && (false == parentSkill.IsLastStage()) && (false == FPVPManger.Instance.IsFreeMoveMode())
                && this != parentSkill.breakStage)
			{
				return;
			}

			if (curTime >= durationTime)
			{
				OnFinished();
			}
		}

	    void UpdateAnimation(float dt)
	    {
            if (parentSkill == null || parentSkill.ownerAnimator == null)
            {
                return;
            }

			// The isDone flags make each part fire at most once between Resets.
			if (curTime >= animProperty.playTime && !animProperty.isDone)
			{
				DoPawnAnimation();
			}
	    }

        void DoPawnAnimation()
        {
            // Marked done before the animator check, so a missing animator still counts as played.
            animProperty.isDone = true;

            if (parentSkill.ownerAnimator == null)
            {
                return;
            }

            for (int i=0; i<animProperty.param.Length; ++i)
            {
                if (animProperty.param[i].propertyType == AnimPropertyType.PROPERTY_TYPE_BOOL)
                {
                    parentSkill.ownerAnimator.SetBool(animProperty.param[i].propertyName, animProperty.param[i].boolValue);
                }
                else if (animProperty.param[i].propertyType == AnimPropertyType.PROPERTY_TYPE_INT)
                {
                    parentSkill.ownerAnimator.SetInteger(animProperty.param[i].propertyName, animProperty.param[i].intValue);
                }
                else 
                {
                    // Parameter types other than bool and int are only logged.
                    FDebug.Log("=Unkown propertyType=" + animProperty.param[i].propertyType);
                }
            }
        }

	    void UpdateAudio(float dt)
	    {
			// A missing clip or audio source leaves isDone false, so the check runs again every
			// frame.
			if(curTime >= audioProperty.playTime && !audioProperty.isDone 
                && audioProperty.audioClip != null && parentSkill.audio != null)
			{
				audioProperty.isDone = true;
                parentSkill.audio.PlayOneShot(audioProperty.audioClip);
			}
	    }

	    void UpdateParticle(float dt)
		{
			if(curTime >= particleProperty.playTime && !particleProperty.isDone)
			{
				particleProperty.isDone = true;
				DoParticle();
			}
		}

		void DoParticle()
		{
			for(int i=0; i<particleProperty.particleList.Length; ++i)
			{
				ParticleParameter pp = particleProperty.particleList[i];
				if(pp != null && pp.particle != null)
				{
					// Falls back to the pawn's own transform when no socket is found. An
					// FWeaponParticles already under the target is reused; otherwise the prefab is
					// instantiated.
					Transform targetTs = parentSkill.OwnerPawn.GetSocketTransform((HoldWeaponType)pp.unitSocket, pp.socketID);
					if(targetTs == null)
					{
						targetTs = parentSkill.OwnerPawn.transform;
					}
					
					FWeaponParticles weaponParticles = targetTs.GetComponentInChildren<FWeaponParticles>();
					if(weaponParticles == null)
					{
						GameObject newObj = GameObject.Instantiate(pp.particle);
						weaponParticles = newObj.GetComponentInChildren<FWeaponParticles>();
					}
					
					if(weaponParticles != null)
					{
						weaponParticles.transform.parent = targetTs;
						weaponParticles.transform.localPosition = Vector3.zero;

						weaponParticles.ChangeState(false);
						weaponParticles.ChangeState(true);
					}
				}
			}
		}
		
		void UpdatePawnAction(float dt)
		{
			// An empty action array leaves isDone false, so no action runs.
			if(curTime >= pawnActionProperty.playTime && !pawnActionProperty.isDone
                && pawnActionProperty.action.Length > 0)
			{
				DoPawnAction();
			}
		}

        void DoPawnAction()
        {
            pawnActionProperty.isDone = true;

            for (int i = 0; i < pawnActionProperty.action.Length; ++i)
            {
                actionManager.Play(parentSkill.OwnerPawn, pawnActionProperty.action[i]);
            }
        }

		void UpdateLogicEffect(float dt)
		{
			if(curTime >= effectProperty.playTime && !effectProperty.isDone)
			{
				effectProperty.isDone = true;
				if(effectProperty.effect != null)
				{
					effectProperty.effect.Execute(parentSkill != null && parentSkill.isServerNotify);

					if (parentSkill != null)
						parentSkill.skillEnv.sourceEffect = effectProperty;
				}
			}
			// Once fired, the effect gets RealUpdate every frame for the rest of the stage,
			// including the frame it fired.
			if(effectProperty.isDone && effectProperty.effect != null)
			{
				effectProperty.effect.RealUpdate(dt);
			}
		}

        void DoLogicEffectAtOnce()
        {
            if (!effectProperty.isDone)
            {
                effectProperty.isDone = true;
                if (effectProperty.effect != null)
                {
                    effectProperty.effect.Execute(parentSkill != null && parentSkill.isServerNotify);
                    if(parentSkill != null)
                        parentSkill.skillEnv.sourceEffect = effectProperty;
                }
            }
        }

		public void Reset()
		{
			curTime = 0.0f;
			isFinished = false;
			animProperty.isDone = false;
			audioProperty.isDone = false;
			particleProperty.isDone = false;
			pawnActionProperty.isDone = false;
			effectProperty.isDone = false;
		}

		public void OnFinished()
		{
			curTime = 0.0f;
			isFinished = true;

			// In PVP with the new sync notify, any part that has not fired yet fires now, so a
			// finished stage has played each part once.
			if(FGlobalMiscData.Instance.IsPVPMode() && parentSkill.isNewSyncSkillNotify)
			{
				if(!animProperty.isDone)
				{
                    animProperty.isDone = true;
					DoPawnAnimation();
				}

				if(!audioProperty.isDone)
				{
					audioProperty.isDone = true;

                    if (audioProperty.audioClip != null && parentSkill.audio != null)
                    {
                        parentSkill.audio.PlayOneShot(audioProperty.audioClip);
                    }
				}

				if(!particleProperty.isDone)
				{
					particleProperty.isDone = true;
					DoParticle();
				}				

				if(!pawnActionProperty.isDone)
				{
					pawnActionProperty.isDone = true;

                    DoPawnAction();
				}

				if(!effectProperty.isDone)
				{
					effectProperty.isDone = true;
					if(effectProperty.effect != null)
					{
						effectProperty.effect.Execute(parentSkill != null && parentSkill.isServerNotify);
                        if (parentSkill != null)
                            parentSkill.skillEnv.sourceEffect = effectProperty;
					}
				}
				if(effectProperty.isDone && effectProperty.effect != null)
				{
					// Passes playTime as the step length rather than a frame time.
					effectProperty.effect.RealUpdate(effectProperty.playTime);
				}
			}

			// Without needFinishStop, the effect's Finished is not called when the stage ends.
			if(needFinishStop)
			{
				StopComponent();
			}
		}

		void StopComponent()
		{
			if(effectProperty != null && effectProperty.effect != null)
			{
				effectProperty.effect.Finished();
			}
		}

        /// <summary>
        /// 保证被动，触发等技能立刻做完
        /// </summary>
        public void DoActionAtOnce()
        {
            // Animation and pawn actions here ignore their isDone flags and fire again even if
            // already done, while the logic effect still runs at most once.
            DoPawnAnimation();
            DoPawnAction();
            DoLogicEffectAtOnce();
        }

		public bool CanUseSkill()
		{
            if (effectProperty != null && effectProperty.effect != null)
            {
                // The stage's effect decides, and a stage without an effect is always usable.
                return effectProperty.effect.CanUseSkill();
            }

            return true;
		}

	}
}
