/*
 * Integer-keyed unit search filters. Init ORs each filter's include and exclude flag lists into
 * bit masks. A unit then passes if its controller's Flag shares at least one include bit and no
 * exclude bit. FTemplateManager indexes the configured filters by key in Start and looks them up,
 * treating key 0 as no filter.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FSearchUnitFilter
{
	public int key;
	public EFlagType[] includeFlags;
	private int includeFlag;
	public EFlagType[] excludeFlags;
	private int excludeFlag;

	List<GameObject> _retObjs=new List<GameObject>();


	/// <summary>
	/// Must run before filtering; with both masks at 0, no unit passes. Include flags 1 and 4 give
	/// a mask of 5.
	/// </summary>
	public void Init()
	{
		includeFlag = 0;
		for (int i = 0; i < includeFlags.Length; ++i)
		{
			includeFlag|=(int)includeFlags[i];
		}

		excludeFlag = 0;
		for (int i = 0; i < excludeFlags.Length; ++i)
		{
			excludeFlag |= (int)excludeFlags[i];
		}
	}

	public List<GameObject> FilterUnits(List<GameObject> objs)
	{
		// The same list instance is returned and cleared on the next call, so callers that keep
		// results must copy them.
		_retObjs.Clear();

		FController playerController = null;
		for (int i = 0; i < objs.Count; ++i)
		{
			playerController=objs[i].GetComponent<FController>();
			// Flag 6 with include mask 5 and exclude mask 8: 6&5 is 4, which is above 0, and 6&8
			// is 0, so the unit is kept.
			if(null!=playerController && (playerController.Flag&includeFlag)>0&&(playerController.Flag&excludeFlag)==0)
			{
				_retObjs.Add(playerController.gameObject);
			}
		}	

		return _retObjs;
	}

	public List<GameObject> FilterUnits(List<FBotPawn> botPawns)
	{
		_retObjs.Clear();		
		
		FController playerController = null;
		for (int i = 0; i < botPawns.Count; ++i)
		{
			playerController=botPawns[i].controller;
			if(null!=playerController && (playerController.Flag&includeFlag)>0&&(playerController.Flag&excludeFlag)==0)
			{
				_retObjs.Add(playerController.gameObject);
			}
		}	
		
		return _retObjs;
	}
}

public class FTemplateManager : MonoBehaviour
{	
	public FSearchUnitFilter[] searchUnitFilters;
	Dictionary<int, FSearchUnitFilter> key2SearchFilterDict=new Dictionary<int, FSearchUnitFilter>();

	public static FTemplateManager Instance
	{
		get{return FGameRoot.Instance.templateManager;}
	}

	public void InstanceInit()
	{
	}
	void Start()
	{
		if (searchUnitFilters != null) {
			for(int i=0;i<searchUnitFilters.Length;++i)
			{
				// Dictionary.Add throws on a duplicate key, so each configured filter needs a
				// distinct key.
				key2SearchFilterDict.Add(searchUnitFilters[i].key,searchUnitFilters[i]);
			}
		}
	}

	public FSearchUnitFilter FindSearchFilter(int key)
	{
		if (key == 0) {
			return null;
		}
		if (key2SearchFilterDict.ContainsKey (key)) {
			return key2SearchFilterDict[key];
		}
		return null;
	}
}
