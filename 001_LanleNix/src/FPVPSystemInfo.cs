/*
 * Component with an empty Awake; it holds no state and has no behaviour of its own.
 */
using UnityEngine;

public class FPVPSystemInfo : MonoBehaviour
{
    private void Awake()
    {
    }
}
