/*
 * Declares an empty MonoBehaviour with no members.
 */
using protocol;
using UnityEngine;

public class FInGamePVPConsole : MonoBehaviour
{
}
