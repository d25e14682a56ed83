/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;

#pragma warning disable 0649 // Never assigned to warning.

public class FWeaponHurt : MonoBehaviour
{
}
