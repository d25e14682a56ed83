/*
 * Holds a team number for a fractured object, default 1.
 */
using UnityEngine;

public class FFracturedObjectInfo : MonoBehaviour
{
    public int teamNum = 1;
}
