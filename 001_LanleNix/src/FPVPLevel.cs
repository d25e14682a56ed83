/*
 * Level base component that sets the global game mode to Pvp on Awake, with overridable Start and
 * Update hooks.
 */
using UnityEngine;

public class FPVPLevel : MonoBehaviour
{

	public virtual void Awake()
	{
		FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
	}

	public virtual void Start()
	{

	}
	
	public virtual void Update()
	{

	}
}
