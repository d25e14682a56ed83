/*
 * A distinct component type that inherits every FCameraProperty field unchanged.
 */
using UnityEngine;

public class FCameraProtertyCrouch : FCameraProperty {
}
