using UnityEngine;

/// <summary>
/// Holds no behaviour; the empty constructor and Start do nothing.
/// </summary>
public class FSwitchWeaponButton : MonoBehaviour {
	public FSwitchWeaponButton()
	{}
	// Use this for initialization
	void Start () {
	
	}
	

}
