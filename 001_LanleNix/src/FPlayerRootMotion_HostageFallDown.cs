/*
 * Fall-down root-motion helper that sets BeFall and CapturedType 0 when played.
 */
using UnityEngine;

/// <summary>
/// ４结绑人质摔到地的表演.
/// </summary>
public class FPlayerRootMotion_HostageFallDown : FPlayRootMotionHelper
{
	public override void PlayAnim ()
	{
		objAnimator.SetBool("BeFall", true);
		objAnimator.SetInteger("CapturedType", 0);
	}

}
