/*
 * Picks an AI shot direction. A roll against hitRate, then one against headShootRate, chooses
 * miss, body or head points, and the method returns the normalized vector toward one randomly
 * drawn weighted point.
 */
using UnityEngine;
using System.Collections.Generic;

public class FAIShootHelper
{
	public static Vector3 GetShootDir(Vector3 startPoint, float hitRate, float headShootRate, 
    	FAIShootPointContainer targetPointContainer)
	{
		var p = Random.Range(0f, 1f);
		List<Transform> weightPoints = null;
		if (p > hitRate)
		{
			weightPoints = targetPointContainer.WeightMissTransforms;
		}
		else if (Random.Range(0f, 1f) > headShootRate)
		{
			weightPoints = targetPointContainer.WeightOtherHitPoints;
		}
		else
		{
			weightPoints = targetPointContainer.WeightHeadHitTransforms;
		}
		
		// A zero vector means there was no usable point, for example when the container's Awake
		// has not built its lists yet.
		if (null == weightPoints || weightPoints.Count == 0)
			return Vector3.zero;
		
		var endPoint = weightPoints[Random.Range(0, weightPoints.Count)].position;
		return (endPoint - startPoint).normalized;
	}
}
