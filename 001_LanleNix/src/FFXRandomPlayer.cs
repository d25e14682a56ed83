/*
 * Variant of the effect player that, each frame, advances one randomly chosen component and stops
 * once that component reports Played.
 */
using UnityEngine;
using System;

public class FFXRandomPlayer : FFXPlayer 
{
	protected override void Update ()
	{
		if(!isTriggered || allPlayed)
		{
			return;
		}
		
		System.Random random=new System.Random();
		int index = random.Next(0,allFXComponets.Count);
		if(allFXComponets[index]!=null )
		{
			allFXComponets[index].UpdatePlay(this);
			allPlayed = allFXComponets[index].Played;
		}
	}
}
