/*
 * Front-end state that always enters successfully and does nothing on exit.
 */
using UnityEngine;

public class FFEChallengeSkipLvEffectState : FFEStateBase
{
	public override bool OnEnter()
    {
		return true;
	}
	
	public override void OnExit()
    {
		
	}
	
	void Start ()
    {
	}
}
