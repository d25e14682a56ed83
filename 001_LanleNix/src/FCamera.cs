/*
 * An empty MonoBehaviour with no fields and no behaviour.
 */
using Holoville.HOTween;

using UnityEngine;
public class FCamera : MonoBehaviour
{

}
