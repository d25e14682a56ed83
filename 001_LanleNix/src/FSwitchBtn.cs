/*
 * A two-state toggle that shows onObj and hides offOgj when true, does the reverse when false, and
 * starts in the on state.
 */
using UnityEngine;


public class FSwitchBtn : MonoBehaviour 
{

	public GameObject onObj;
	public GameObject offOgj;

	[HideInInspector]
	public bool value;

	// Use this for initialization
	void Awake ()
	{
		SetState(true);
	}
	
	void Start () 
	{
	
	}

	public void SetState(bool state)
	{
		value = state;
		if ( onObj )
		{
			onObj.SetActive(state);
		}
		if ( offOgj )
		{
			offOgj.SetActive(!state);
		}
	}

}
