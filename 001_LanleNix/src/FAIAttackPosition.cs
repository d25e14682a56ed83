/*
 * Attack point data holding a pose type, an optional bunker and the one dodger that currently
 * occupies it; Clear extends the base reset by dropping the dodger and the seek result.
 */
using UnityEngine;

[System.Serializable]
public class FAIAttackPosition : FAttackPoint
{
	public enum ESeekBunkerType
	{
		ESeekResultType_None = 0,
		ESeekResultType_Pos = 1,
		ESeekResultType_Bunker = 2,
	}

	public EAttackPoseType attackPoseType;
	
	public GameObject bunker=null;
	
	[HideInInspector]
	public ESeekBunkerType seekBunkerType;
	
	protected GameObject dodgerObj = null;

	protected Vector3 dodgerPos;

	public int widgetID = -1;
	public bool hasBunker = true;
	protected MeshRenderer mesh = null;

	public override void Clear()
	{
		base.Clear ();
		dodgerObj = null;
		seekBunkerType = ESeekBunkerType.ESeekResultType_None;
	}
					
	public bool HasBunker()
	{
		return hasBunker;
	}
	
	public void EnterDodger(GameObject dodgerObj)
	{
		this.dodgerObj=dodgerObj;
	}
	
	/// <summary>
	/// Clears the occupant whichever object is passed in.
	/// </summary>
	public void LeaveDodger(GameObject dodgerObj)
	{
		this.dodgerObj=null;
	}
}
