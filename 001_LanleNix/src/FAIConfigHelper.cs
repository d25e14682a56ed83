/*
 * Records when the soldier last threw a grenade, launched a rocket or sought an attack bunker.
 * Only bunker seeking is rate-limited, by aiConfig.fSeekAttackBunkerInterval; the grenade and
 * rocket checks return true unconditionally. OnStart sets every timestamp to -9999 so the first
 * check passes.
 */
using UnityEngine; using System.Collections;

public class FAIConfigHelper
{
	public tdrStruct.ResSoldierAIConfig aiConfig;

	float lastThrowGrenadeTime = -9999;
	float lastLanchRocketTime = -9999;
	float lastSeekAttackBunkerTime = -9999;
	
	public void OnStart()
	{
		lastThrowGrenadeTime = -9999;
		lastLanchRocketTime = -9999;
		this.lastSeekAttackBunkerTime = -9999;
	}
	
	//-----throw grenade;
	public bool OnThrowGrenade()
	{
		lastThrowGrenadeTime = Time.time;
		return true;
	}

	public bool CanThrowGrenade()
	{
		return true;
	}
	
	//-----launch rocket;
	public bool OnLanuchRocket()
	{
		lastLanchRocketTime = Time.time;
		return true;
	}
	
	public bool CanLanuchRocket()
	{
		return true;
	}
				
	public bool OnSeekAttackBunker()
	{
		this.lastSeekAttackBunkerTime = Time.time;
		return true;
	}
	
	public bool CanSeekAttackBunker()
	{
		// aiConfig must be assigned first. With an interval of 5 and a last seek at t=10, this
		// passes once Time.time exceeds 15.
		if ((Time.time - this.lastSeekAttackBunkerTime) > aiConfig.fSeekAttackBunkerInterval)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
