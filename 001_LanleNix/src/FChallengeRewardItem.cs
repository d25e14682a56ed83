/*
 * A reward entry of resource id, quality and count, where count defaults to 0. It comes with a
 * shared comparer that orders entries by quality.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FChallengeRewardItem
{
	public int resId;
	public int quality;
	public int count;
	
	public FChallengeRewardItem(int resId, int quality, int count=0)
	{
		this.resId = resId;
		this.quality = quality;
		this.count = count;
	}
}

public class FChallengeRewardItemQualityComparer : IComparer<FChallengeRewardItem> 
{
	private static FChallengeRewardItemQualityComparer instance = new FChallengeRewardItemQualityComparer();
	public static FChallengeRewardItemQualityComparer Instance
	{
		get {return instance;}
	}
	
	public int Compare(FChallengeRewardItem x, FChallengeRewardItem y)  
	{
		// Negating the ascending comparison gives descending order. For example, qualities 1, 3, 2
		// sort to 3, 2, 1. A null argument throws.
		return -x.quality.CompareTo(y.quality);
	} 
}
