/*
 * An empty MonoBehaviour with no members, so adding it to a GameObject adds no behavior.
 */
using UnityEngine;

public class FCameraTrget : MonoBehaviour {
}
