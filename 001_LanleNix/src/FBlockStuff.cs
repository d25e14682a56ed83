/*
 * When a trigger collider touches an object that has an FDamagePart, this damages the pawn that
 * owns it, unless that pawn is an FLansquenetPawn. It pushes the pawn along dir, normalised and
 * scaled by power, reports the hit as a block skill result, and then plays collideSound if sound
 * is enabled.
 */
using UnityEngine;
public class FBlockStuff : MonoBehaviour
{
	public AudioClip collideSound;
	public int damage =10;
	public int power =10;
	public Vector3 dir = Vector3.forward;

	private void OnTriggerEnter(Collider other)
	{
		FDamagePart part =other.GetComponent<FDamagePart>();
		if(part == null)	return;
		FPawn pawn = part.GetOwnerPawn();
		if(pawn == null || pawn is FLansquenetPawn)	return;
		pawn.TakeDamage(damage,null,Vector3.zero,dir.normalized*power,DamageType.DAMAGETYPE_BLOCK,0f);
		LanleNix.SkillEffect.SendSkillResult(null, pawn, (int)LanleNix.SkillEffectType.SET_BLOCK, damage, DamageType.DAMAGETYPE_BLOCK);
		
		// Damage and the report come before these checks, so a missing AudioSource or clip only
		// silences the hit.
		if (audio == null)	return;
		if (collideSound == null)	return;

		if(FGlobalMiscData.IsPlaySound){
			audio.PlayOneShot(collideSound);
		}
		
	}
}
