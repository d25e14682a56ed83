/*
 * Animator parameter kinds: bool 0, int 1, float 2; the first two share AnimPropertyType's values.
 */
using UnityEngine;

public enum AnimatorPropertyType
{
    PROPERTY_TYPE_BOOL,
    PROPERTY_TYPE_INT,
    PROPERTY_TYPE_FLOAT
}
