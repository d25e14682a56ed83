/*
 * Shows a weapon level-up preview: current and target power, level and damage taken from
 * FWeaponUtil's consume info, plus a current-experience bar and a gained-experience bar. It also
 * animates the current bar when an upgrade happens. UpdateWeaponLvlUpShow records the bar's old
 * value as startValue and its new value as endValue. OnBeginAnimate rewinds the bar to startValue,
 * and Update then advances it each frame, wrapping once per extra level, then moving to endValue
 * and invoking the callback. OnDisable stops any running animation.
 */
using System;

using UnityEngine;

public class UIWeaponUpLvlInfo : MonoBehaviour 
{
	/// <summary>
	/// Called with true once the bar has reached endValue.
	/// </summary>
	public delegate void ANIMATE_CALLBACK ( bool value );

	public UIWeaponDetailCard detailCard;
	public UIWeaponUpItemRender levelUpRender;
	public UIWeaponUpItemRender powerUpRender;
	public UIWeaponUpItemRender damageUpRender;
	public UILabel labelGetExp;
	public UILabel labelMaxExp;
	public UISlider sdCurExp;
	public UISlider sdUpExp;
	public GameObject levelEffectOb;
	protected ParticleSystem[] effectParticals;
	protected UIPlaySound soundPlayer;

	protected Transform transTab;

	private bool bPlay = false;
	/// <summary>
	/// The number of bar passes still to play. Values above 1 mean whole passes that wrap the bar.
	/// </summary>
	private int playTimes = 0;
	private float endValue = 0f;
	private float startValue = 0f;

	private ANIMATE_CALLBACK callFun;


	protected bool isAwaked = false;

	void Awake()
	{
		transTab = transform.FindChild( "Tab" );
		isAwaked = true;
		soundPlayer = gameObject.GetComponent<UIPlaySound>();
		if( levelEffectOb )
		{
			effectParticals = levelEffectOb.GetComponentsInChildren<ParticleSystem> (true);
			// Particle systems are gathered including inactive children and stopped, so the effect
			// starts idle.
			PlayLevelUpEffect( false );
		}
	}

	#region "Weapon Info Update"
	
	public void UpdateWeaponLvlUpShow( WeaponDetail_TssSdt detail )
	{
		if( isAwaked == false )
		{
			Awake();
		}

		if( detail == null )
			return ;
		
		// Without consume info nothing is updated, not even the detail card.
		UpgradeConsumeInfo stConsumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();
		if( stConsumeInfo == null )
		{
			return ;
		}

		if( detailCard )
		{
			detailCard.UpdateWeaponDetailShow( detail, false );
		}

		// power
		int iPower = 0;
		int iPower2 = 0;
		iPower = FWeaponUtil.Instance.GetWeaponBattlePower( detail, 0, 0, 0 );
		// Power at the target level iToLevel, with the other two arguments left at 0 as in the
		// current-power call.
		iPower2 = FWeaponUtil.Instance.GetWeaponBattlePower( detail, stConsumeInfo.iToLevel, 0, 0 );
		if( powerUpRender )
		{
			powerUpRender.PropertyName = FTableMgr.Instance.GetPopMsgStr( 130 ) + ":";
			powerUpRender.PropertyValue = iPower.ToString();
			if( iPower2 <= iPower )
			{
				powerUpRender.PropertyUpValue = string.Empty;
			}
			else
			{
				powerUpRender.PropertyUpValue = iPower2.ToString();
			}
		}
		// level
		if( levelUpRender )
		{
			levelUpRender.PropertyName = FTableMgr.Instance.GetPopMsgStr( 153 ) + ":";
			levelUpRender.PropertyValue = detail.nLevel.ToString();
			if( stConsumeInfo.iToLevel <= detail.nLevel )
			{
				levelUpRender.PropertyUpValue = string.Empty;
			}
			else
			{
				levelUpRender.PropertyUpValue = stConsumeInfo.iToLevel.ToString();
			}
		}

		// damage
		float fValue = 0f;
		float fValue2 = 0f;
		if( damageUpRender )
		{
			ValueType eValueType = ValueType.VALUE_TYPE_INT;
			damageUpRender.PropertyName = FTableMgr.Instance.GetPopMsgStr( 139 );
			fValue = FWeaponUtil.Instance.GetWeaponAttrValue( detail, 1, out eValueType,true );
						
			damageUpRender.PropertyValue = FWeaponUtil.Instance.GetFormatValueString( fValue, eValueType );
			
			fValue2 = FWeaponUtil.Instance.GetWeaponUpValue( detail, detail.bQuality, stConsumeInfo.iToLevel, 1, out eValueType );
			if( FMathTools.IsEqual( fValue, fValue2, 2 ) >= 0 )
			{
				damageUpRender.PropertyUpValue = string.Empty;
			}
			else
			{
				damageUpRender.PropertyUpValue = FWeaponUtil.Instance.GetFormatValueString( fValue2, eValueType );
			}
		}

		int iCurLevelExp = FWeaponUtil.Instance.GetWeaponLevelExpThreshold( detail.nLevel );
		int iCurExp = (int)detail.dwExp;


		// extern exp
		if( labelGetExp )
		{
			labelGetExp.text = stConsumeInfo.iGetExp.ToString();
		}
		if( labelMaxExp )
		{
			labelMaxExp.text = stConsumeInfo.iMaxLevelExp.ToString();
		}

		// The experience span of the current level. For example, with a threshold of 100, a
		// next-level threshold of 300 and 150 experience, the bar shows (150-100)/200 = 0.25.
		float fDiffExp = stConsumeInfo.iNextLevelExp - iCurLevelExp;
		UISprite spTemp = null;
		if( sdCurExp )
		{
			// The old value must be read before it is overwritten, because OnBeginAnimate replays
			// from it.
			startValue = sdCurExp.value;
			sdCurExp.value = Mathf.Min( ( iCurExp-iCurLevelExp )/fDiffExp, 1.0f );
			endValue = sdCurExp.value;

			spTemp = sdCurExp.foregroundWidget as UISprite;
			if( spTemp )
			{
				if( iCurExp == 0 )
				{
					spTemp.gameObject.SetActive( false );
				}
				else
				{
					spTemp.gameObject.SetActive( true );
				}
			}
		}
		if( sdUpExp )
		{
			spTemp = sdUpExp.foregroundWidget as UISprite;
			if( stConsumeInfo.iGetExp == 0 )
			{
				sdUpExp.value = 0;
				if( spTemp )
				{
					spTemp.gameObject.SetActive( false );
				}
			}
			else
			{
				// Includes the gained experience, capped at 1. With the numbers above and 100
				// gained, (150+100-100)/200 = 0.75.
				sdUpExp.value = Mathf.Min( ( iCurExp+stConsumeInfo.iGetExp-iCurLevelExp )/fDiffExp, 1.0f );
				if( spTemp )
				{
					spTemp.gameObject.SetActive( true );
				}
			}
		}

		gameObject.SetActive( true );
	}

	#endregion

	#region "Property Up Animation"
	/// <summary>
	/// Clears the gained-experience bar and rewinds the current bar so Update can animate from the
	/// old value.
	/// </summary>
	public void OnBeginAnimate( int times, ANIMATE_CALLBACK fun )
	{
		bPlay = true;
		playTimes = times;
		callFun = fun;

		if( sdUpExp )
		{
			sdUpExp.value = 0f;
			UISprite spTemp = sdUpExp.foregroundWidget as UISprite;
			if( spTemp )
			{
				spTemp.gameObject.SetActive( false );
			}
		}

		if( sdCurExp )
		{
			sdCurExp.value = startValue;
		}
	}

	public void OnEndAnimate()
	{
		bPlay = false;
		playTimes = 0;
	}

	void Update()
	{
		// Does nothing unless an animation was started and passes remain.
		if( bPlay == false || playTimes < 0 )
		{
			return ;
		}

		if( sdCurExp == null )
		{
			return ;
		}

		// 处于动画播放时屏幕任何地点点击过后 直接转换
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				// A tap drops straight to the final pass, which eases to endValue.
				playTimes = 1;
			}
		}

		// 满级情况下播放完整动画
		if( playTimes > 1 )
		{
			// The bar fills at 3 per second, so a full pass takes about a third of a second. At 1
			// it resets to 0, uses up a pass, and plays the effect and sound. The effect is
			// stopped again once the bar passes 0.8.
			sdCurExp.value += 3 * Time.deltaTime;
			if( sdCurExp.value > 0.8f )
			{
				PlayLevelUpEffect( false );
			}
			if( FMathTools.isEqualFloat( sdCurExp.value, 1.0f ) || sdCurExp.value > 1f )
			{
				sdCurExp.value = 0f;
				playTimes--;

				PlayLevelUpEffect( true );
				PlayOneLevelUpSound();
			}
		}
		else
		{
			// The final pass moves at 0.5 per second. For example, going from 0 to 0.5 takes one
			// second. It then snaps to endValue, stops and calls back.
			sdCurExp.value += 0.5f * Time.deltaTime;
			if( FMathTools.isEqualFloat( sdCurExp.value, endValue ) || sdCurExp.value > endValue )
			{
				sdCurExp.value = endValue;
				bPlay = false;

				if( callFun != null )
				{
					callFun( true );
				}
			}
		}
	}

	public void SetWeaponUpLevelInfoShow( bool bShow )
	{
		if( transTab == null )
		{
			// The Tab child is found again here in case this is called before Awake has run.
			transTab = transform.FindChild("Tab");
		}
		
		if( transTab )
		{
			transTab.gameObject.SetActive( bShow );
		}
	}

	void OnDisable()
	{
		OnEndAnimate();
	}

	void PlayOneLevelUpSound()
	{
		// The sound plays only when the global sound flag is on.
		if( soundPlayer == null || FGlobalMiscData.IsPlaySound == false )
			return ;
		
		soundPlayer.Play();
	}

	void PlayLevelUpEffect( bool bPlay )
	{
		if( effectParticals == null || effectParticals.Length == 0 )
			return ;

		int iTotal = effectParticals.Length;
		ParticleSystem effect = null;
		for( int i = 0; i < iTotal; i++ )
		{
			effect = effectParticals[i];
			if( effect == null )
				continue;
						
			if( bPlay == true )
			{
				effect.Play();
			}
			else
			{
				effect.Stop();
			}
		}
	}

	#endregion
}
