/*
 * Attaches a plain integer ID to a game object.
 */
using UnityEngine;

public class FAttackPointID : MonoBehaviour
{
    public int ID;
}
