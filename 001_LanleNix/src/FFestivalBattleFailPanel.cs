/*
 * Holds an empty Start hook and does nothing else.
 */
using UnityEngine;

public class FFestivalBattleFailPanel : MonoBehaviour
{
	void Start ()
    {
	}	
}
