/*
 * Turns designer-assigned head, body and miss aim points into weighted transform lists for random
 * picking. Awake expands each point into Weight copies of its transform, so a uniform random index
 * picks points in proportion to their weight; FAIShootHelper reads these lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FAIShootPointContainer : MonoBehaviour 
{
	public List<FAIShootPoint> HeadHitPoints;
	public List<FAIShootPoint> OtherHitPoints;
	public List<FAIShootPoint> MissPoints;

	private void Awake()
	{
		WeightHeadHitTransforms = new List<Transform>();
        GenWeightList(HeadHitPoints, WeightHeadHitTransforms);

		WeightOtherHitPoints = new List<Transform>();
        GenWeightList(OtherHitPoints, WeightOtherHitPoints);

		WeightMissTransforms = new List<Transform>();
        GenWeightList(MissPoints, WeightMissTransforms);
    }
    
    /// <summary>
    /// Appends to weighTransformList. For example, weights 1 and 3 give four entries, so the second
    /// point is chosen 3 times in 4. A null or empty source leaves the list empty.
    /// </summary>
    private void GenWeightList(List<FAIShootPoint> sourceList, List<Transform> weighTransformList)
    {
        if(null == sourceList || sourceList.Count == 0)
            return;
        
        for(int i = 0, listCount = sourceList.Count; i < listCount; ++ i) {
           var shootPoint = sourceList[i];
           // Null slots are logged, with the owning pawn's name when a damage part exists, and
           // then skipped.
           if(null == shootPoint) {
        		var damagePart = GetComponent<FDamagePart>();
        		FFileLogger.LogError("FAIShootPointContainer::GenWeightList" + "\t" + 
        		    "null == shootPoint,name = " + (null == damagePart ? "unknown" :damagePart.GetOwnerPawn().name));
               continue;
           }
           
           var weight = shootPoint.Weight;
           // A point with weight below 1 is skipped entirely, not clamped to 1.
           if(weight < 1 )
            {
                FDebug.LogError("FAIShootPoint.Weight can not smaller than 1");
                continue;
                
            }
        	var inTransform = shootPoint.transform;
        	for (var k = 0; k < shootPoint.Weight; k ++)
                weighTransformList.Add(inTransform);
        }
    }
	public List<Transform> WeightHeadHitTransforms { get; private set;}
    public List<Transform> WeightOtherHitPoints { get; private set;}
	public List<Transform> WeightMissTransforms { get; private set;}
}
