using UnityEngine;

/// <summary>
/// Empty component with no fields or behaviour.
/// </summary>
public class FUIWeaponProp : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
		
}
