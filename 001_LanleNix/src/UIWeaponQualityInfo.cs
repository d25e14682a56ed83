/*
 * Shows a weapon's quality-upgrade preview. This covers two rows of up to five star sprites, one
 * for the current quality and one for quality plus one, along with a tip, power, level and damage
 * rows, the weapon name, the quality colour and the type flag. Awake builds the star sprites once
 * from a prefab. UpdateWeaponQualityUpShow calls Awake itself if it has not run, so it can be used
 * before Unity activates the object. Star counts and levels come from FWeaponUtil, and the quality
 * limit decides how many background stars are shown.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UIWeaponQualityInfo : MonoBehaviour 
{
	public UILabel labelWeaponName;
	public UISprite spWeaponFlag;
	public UISprite spQualityColor;
	public UISprite spQualityColorEx;
	public UIGrid gdCurQuality;
	public UIGrid gdUpQuality;
	public UISprite spQualityPrefab;
	public UILabel labelTipText;

	public UIWeaponUpItemRender levelRenderer;
	public UIWeaponUpItemRender powerRenderer;
	public UIWeaponUpItemRender damageRenderer;


	private List<UISprite> listCurQuality;
	private List<UISprite> listUpQuality;
	/// <summary>
	/// Prevents a second set of stars from being created when Awake is called both manually and by
	/// Unity.
	/// </summary>
	protected bool isAwaked = false;

	void Awake()
	{
		if( isAwaked == true )
		{
			return ;
		}

		listCurQuality = new List<UISprite> ();
		listUpQuality = new List<UISprite> ();
		// init current quality
		GameObject goChild;
		// Each grid receives five hidden children named 0 to 4. The loop stops early if the grid
		// is missing or AddChild returns null. spQualityPrefab must be assigned.
		for( int i = 0; i < 5; i++ )
		{
			if( gdCurQuality == null )
				break;
			
			goChild = NGUITools.AddChild( gdCurQuality.gameObject, spQualityPrefab.gameObject );
			if( goChild == null )
				break;
			
			goChild.SetActive( false );
			goChild.name = i.ToString();
			
			listCurQuality.Add( goChild.GetComponent<UISprite>() );
		}
		if( gdCurQuality )
			gdCurQuality.Reposition();
		
		// up quality
		for( int i = 0; i < 5; i++ )
		{
			if( gdUpQuality == null )
				break;
			
			goChild = NGUITools.AddChild( gdUpQuality.gameObject, spQualityPrefab.gameObject );
			if( goChild == null )
				break;
			
			goChild.SetActive( false );
			goChild.name = i.ToString();
			
			listUpQuality.Add( goChild.GetComponent<UISprite>() );
		}
		if( gdUpQuality )
			gdUpQuality.Reposition();

		isAwaked = true;

	}

	public void UpdateWeaponQualityUpShow( WeaponDetail_TssSdt detail )
	{
		if( isAwaked == false )
		{
			Awake();
		}

		if( detail == null )
			return ;

		int iLevel = 0;
		int iPercent = 0;
		string strFGFlagName = string.Empty;
		string strBGFlagName = string.Empty;

		int iLevelOld = 0;
		int iPercentOld = 0;
		int iStarNum = 0;

		// calc cur quality level
		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo( detail.bQuality, out iLevel, out iPercent );
		// calc quality level limit
		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo( detail.bQualityLimit, out iLevelOld, out iPercentOld );
		// Level 0 and level 1 pick their foreground and background sprite pair. Any other level
		// leaves both names as they were, which is empty here.
		if( iLevel == 0 )
		{
			strFGFlagName = "T_Icon_Label_04";
			strBGFlagName = "T_Icon_Label_05";
		}
		else if( iLevel == 1)
		{
			strFGFlagName = "T_Icon_Label_06";
			strBGFlagName = "T_Icon_Label_07";
		}
		
		// 上限星级相同，显示星级数小的
		if( iLevel != iLevelOld )
		{
			iStarNum = 5;	
		}
		else
		{
			iStarNum = iPercentOld;
		}
		
		UISprite spData = null;
		for( int i = 0; i < 5 ; i++ )
		{
			if( listCurQuality == null || listCurQuality.Count <= 0 )
				break;
			
			// Indices 0 to 4 are read after only a Count check, so this relies on Awake having
			// added five sprites.
			spData = listCurQuality[i];
			if( spData == null )
				continue;
			
			if( i < iPercent )
			{
				spData.spriteName = strFGFlagName;
				spData.gameObject.SetActive( true );
			}
			else if( i < iStarNum )
			{
				spData.spriteName = strBGFlagName;
				spData.gameObject.SetActive( true );
			}
			else
			{
				spData.gameObject.SetActive( false );
			}
		}
		if( gdCurQuality )
			gdCurQuality.Reposition();
		
		// The second row repeats the same rule for quality plus one, still comparing against the
		// limit's level in iLevelOld. Levels other than 0 and 1 keep the sprite names chosen for
		// the first row.
		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo( (detail.bQuality+1), out iLevel, out iPercent );
		if( iLevel == 0 )
		{
			strFGFlagName = "T_Icon_Label_04";
			strBGFlagName = "T_Icon_Label_05";
		}
		else if( iLevel == 1 )
		{
			strFGFlagName = "T_Icon_Label_06";
			strBGFlagName = "T_Icon_Label_07";
		}
		
		// 上限星级相同，显示星级数小的
		if( iLevel != iLevelOld )
		{
			iStarNum = 5;
		}
		else
		{
			iStarNum = iPercentOld;
		}
		
		for( int i = 0; i < 5 ; i++ )
		{
			if( listUpQuality == null || listUpQuality.Count <= 0 )
				break;
			
			spData = listUpQuality[i];
			if( spData == null )
				continue;
			
			if( i < iPercent )
			{
				spData.spriteName = strFGFlagName;
				spData.gameObject.SetActive( true );
			}
			else if( i < iStarNum )
			{
				spData.spriteName = strBGFlagName;
				spData.gameObject.SetActive( true );
			}
			else
			{
				spData.gameObject.SetActive( false );
			}
		}
		if( gdUpQuality )
			gdUpQuality.Reposition();


		if( labelTipText )
		{
			int iSLevel = 0;
			// Pop message 618 is used as a format string whose {0} is filled with the level. The
			// tip is blanked when no level exists for the next quality.
			bool hasQualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevel( (detail.bQuality+1), out iSLevel );
			if( hasQualityLevel == true )
			{
				labelTipText.text = string.Format( FTableMgr.Instance.GetPopMsgStr(618), iSLevel.ToString() );
			}
			else
			{
				labelTipText.text = string.Empty;
			}
		}

		// power
		if( powerRenderer )
		{
			powerRenderer.PropertyName = FTableMgr.Instance.GetPopMsgStr( 130 ) + ":";
			powerRenderer.PropertyValue = FWeaponUtil.Instance.GetWeaponBattlePower( detail, true ).ToString();
			// Compares current power with power at quality plus one. The renderer hides the up
			// value when both strings match.
			powerRenderer.PropertyUpValue = FWeaponUtil.Instance.GetWeaponBattlePower( detail, 0, (detail.bQuality+1), 0 ).ToString();
		}
		// level
		if( levelRenderer )
		{
			levelRenderer.PropertyName = FTableMgr.Instance.GetPopMsgStr( 153 ) + ":";
			// The up value is set to empty before the current value, so the level row never shows
			// an upgrade.
			levelRenderer.PropertyUpValue = string.Empty;
			levelRenderer.PropertyValue = detail.nLevel.ToString();
		}
		
		// damage
		float fValue = 0;
		float fValueOld = 0;
		if( damageRenderer )
		{
			ValueType eValueType = ValueType.VALUE_TYPE_INT;
			damageRenderer.PropertyName = FTableMgr.Instance.GetPopMsgStr( 139 );
			fValue =  FWeaponUtil.Instance.GetWeaponAttrValue( detail, 1, out eValueType, true );

			damageRenderer.PropertyValue = FWeaponUtil.Instance.GetFormatValueString( fValue, eValueType );

			fValueOld = FWeaponUtil.Instance.GetWeaponUpValue( detail, (detail.bQuality+1), detail.nLevel, 1, out eValueType );
			// A result of zero or more from IsEqual blanks the up value. Only a negative result
			// shows the damage at the next quality.
			if( FMathTools.IsEqual( fValue, fValueOld, 2 ) >= 0 )
			{
				damageRenderer.PropertyUpValue = string.Empty;
			}
			else
			{
				damageRenderer.PropertyUpValue = FWeaponUtil.Instance.GetFormatValueString( fValueOld, eValueType );
			}
		}

		// 武器等级显示
		string strQualityDesc = string.Empty;
		int iQuality = FWeaponUtil.Instance.GetWeaponQualityLevelDesc( detail.bQuality, out strQualityDesc );
		// The sprite name is the fixed prefix followed by the returned number. For example, 3
		// gives "T_Icon_pvppinzhi_03".
		string strSpriteName = "T_Icon_pvppinzhi_0" + iQuality.ToString();
		if( spQualityColor )
		{
			spQualityColor.spriteName = strSpriteName;
		}

		tdrStruct.ResWeaponType stWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord( detail.iResId );
		if( stWeaponType != null )
		{
			string strWeaponName = string.Empty;
			// A skin's avatar name takes precedence over the weapon type name.
			tdrStruct.ResWeaponAvatarInfo avatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord( detail.iSkinAvatarId );
			if( avatarInfo != null )
			{
				strWeaponName = FTableMgr.BytesToString( ref avatarInfo.szAvatarName );
			}
			else
			{
				strWeaponName = FTableMgr.BytesToString( ref stWeaponType.szWeaponName );
			}
			if( labelWeaponName )
			{
				labelWeaponName.text = FWeaponUtil.Instance.GetWeaponQualityDesc( strWeaponName, detail.bQuality );
			}
			
			if( spWeaponFlag )
			{
				// Weapon types start at 1, so type 1 reads entry 0 of mWeaponTypeFlag.
				spWeaponFlag.spriteName = FWeaponUtil.mWeaponTypeFlag[stWeaponType.iWeaponType - 1];
			}
		}
	}
}
