/*
 * Holds a challenge stage's reward results: gold, level type, protocol drop data, challenge money
 * and score.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FChallengeStageRewardData
{
	public int levelIdx4Show;
	public int gold;

	public ELevelType levelType;
	public ChlgDropUnit rewardItems;
	public List<DropItem> dropItems;
	public int chlgMoney;
	public int iScore;
	public CSItemEntry[] astItemsDropUnit;

	public FChallengeStageRewardData()
	{
		// Fills five CSItemEntry slots up front, so those elements are never null. rewardItems and
		// dropItems stay unset.
		astItemsDropUnit = new CSItemEntry[5];
		for (int i = 0; i < astItemsDropUnit.Length; ++i)
		{
			astItemsDropUnit[i] = new CSItemEntry();
		}
	}
}
