/*
 * Marks an aim point; Weight sets how often it gets picked.
 */
using UnityEngine;

public class FAIShootPoint : MonoBehaviour 
{
	public int Weight = 1;
}
