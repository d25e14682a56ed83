/*
 * Shows one parallel attribute of a weapon (name, description and icon) by looking it up in the
 * tables from a weapon detail. The lookup finds a parallel record by skin id or resource id, picks
 * the entry for the weapon's quality, and reads the attribute record for that entry's first id. If
 * any step fails the whole object is hidden, so it is shown only after a complete lookup.
 */
using UnityEngine;


public class UIWeaponParallelAttr : MonoBehaviour
{
	public UISprite spParaAttrIcon;
	public UILabel labelAttrName;
	public UILabel labelAttrDesc;
	public Transform transParallelLimit;

	void Start ()
	{
		
	}
	
	public void UpdateWeaponParaAttrShow( WeaponDetail_TssSdt detail )
	{
		if( detail == null )
		{
			gameObject.SetActive( false );
			return ;
		}

		// resid
		tdrStruct.ResParallel stWeaponParallel = null;
		// The skin id is tried first. The resource id is the fallback when the skin id is zero or
		// has no parallel record.
		if( detail.iSkinAvatarId != 0 )
		{
			stWeaponParallel = FTableMgr.Instance.parallelTable.FindRecord( detail.iSkinAvatarId );
		}
		if( stWeaponParallel == null )
		{
			stWeaponParallel = FTableMgr.Instance.parallelTable.FindRecord( detail.iResId );
		}
		if( stWeaponParallel == null )
		{
			FDebug.Log( "[FWeapon]::InitWeaponParallelAttr parallels attr is null resid = " + detail.iResId );
			gameObject.SetActive( false );
			return ;
		}

		// total is valid
		if( detail.bQuality > stWeaponParallel.iTotal )
		{
			gameObject.SetActive( false );
			return ;
		}

		// quality = 0,1,2代表是原始武器，最小从3开始
		int iQualityMin = 3;
		// Qualities below 3 are raised to 3, so qualities 0, 1 and 2 all read astParallels[2].
		// Quality 5 reads astParallels[4].
		int iQuality = Mathf.Max( iQualityMin, detail.bQuality );
		tdrStruct.Parallels stParallels = stWeaponParallel.astParallels[iQuality - 1];
		if( stParallels == null )
		{
			gameObject.SetActive( false );
			return ;
		}
		if( stParallels.iParallelNum <= 0 )
		{
			gameObject.SetActive( false );
			return ;
		}

		tdrStruct.ResParallelAttr stParallelAttr = null;
		stParallelAttr = FTableMgr.Instance.parallelAttrTable.FindRecord( stParallels.ParallelIDs[0] );
		if( stParallelAttr == null )		
		{
			gameObject.SetActive( false );
			return ;
		}
				
		// set name and desc
		if( labelAttrName )
		{
			labelAttrName.text = FTableMgr.BytesToString( ref stParallelAttr.szName );
		}
		if( labelAttrDesc )
		{
			// Below quality 3 the limit marker is shown and the description is blanked. The name
			// and icon still come from the quality-3 entry.
			if( detail.bQuality < 3 )
			{
				if( transParallelLimit )
					transParallelLimit.gameObject.SetActive( true );
				labelAttrDesc.text = string.Empty;
			}
			else
			{
				if( transParallelLimit )
					transParallelLimit.gameObject.SetActive( false );
				labelAttrDesc.text = FTableMgr.BytesToString( ref stParallelAttr.szDesc );
			}
		}
		if( spParaAttrIcon )
		{
			spParaAttrIcon.spriteName = FTableMgr.BytesToString( ref stParallelAttr.szIconPath );
		}

		gameObject.SetActive( true );
	}
}
