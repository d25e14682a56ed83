/*
 * Shrinks and restores a character's collision capsule for crouching, and keeps the hips bone and
 * the two top markers in step with it. Init records the standing height, center, hips position and
 * top marker height. Crouch and StandUp both work out offsets from those recorded values, so Init
 * must run first.
 */
using UnityEngine;

public class FBlockRelationExportHelper : MonoBehaviour
{
	public GameObject SoldierHips;
	public GameObject eyePosition;
	
	public GameObject topLeft;		
	public GameObject topRight;
	
	public GameObject bottomLeft;	
	public GameObject bottomRight;	

	private float originalTopHeight = 1.7f;
	
	public CharacterController charController;
	
	private float originalCharHeight;
	private Vector3 originalCharCenter;
	private Vector3 originalHipsLocalPosition;
	
	public void Init()
	{
		originalHipsLocalPosition = SoldierHips.transform.localPosition;
		if (charController == null)
		{
			charController = GetComponent<CharacterController>();
		}
		if (charController != null)
		{
			originalCharHeight = charController.height;
			originalCharCenter = charController.center;
		}
		
		originalTopHeight = topLeft.transform.localPosition.y;
	}
	
	public void Crouch()
	{
		RefreshCharactorControllerHeight(true);
		
		Vector3 newPosition = originalHipsLocalPosition;
		newPosition.y -= (originalCharHeight - charController.height);
		SoldierHips.transform.localPosition = newPosition;
		
		RefreshTopPartPosition();
	}
	
	public void StandUp()
	{
		RefreshCharactorControllerHeight(false);
		
		// restore hips position
		SoldierHips.transform.localPosition = originalHipsLocalPosition;
		
		RefreshTopPartPosition();
	}

	private void RefreshTopPartPosition()
	{
		//restore manually position
		Vector3 newPosition = topLeft.transform.localPosition;
		// The top markers drop by the same amount the capsule shrank. With a standing height of 2,
		// the crouch height is 1.1, so a marker at 1.7 moves to 0.8. Standing gives a zero
		// difference and puts it back at 1.7.
		newPosition.y = originalTopHeight - (originalCharHeight - charController.height);
		topLeft.transform.localPosition = newPosition;
		
		Vector3 newPosition2 = topRight.transform.localPosition;
		newPosition2.y = originalTopHeight - (originalCharHeight - charController.height);
		topRight.transform.localPosition = newPosition2;
	}

	private void RefreshCharactorControllerHeight(bool bCrouch)
	{
		if (charController == null)
			return;
		
		if (!bCrouch)
		{
			charController.height = originalCharHeight;
			charController.center = originalCharCenter;
		}
		else
		{
			// Height and center.y shrink by the same factor. A capsule whose bottom sits at its
			// origin (center.y equal to half the height) keeps its bottom there.
			charController.height = originalCharHeight * 0.55f;
			
			Vector3 newCenter = originalCharCenter;
			newCenter.y *= 0.55f;
			charController.center = newCenter;
		}
	}
}
