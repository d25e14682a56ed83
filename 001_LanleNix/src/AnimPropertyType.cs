/*
 * Two animation parameter kinds: bool is 0 and int is 1, in declaration order.
 */
using UnityEngine;

public enum AnimPropertyType
{
    PROPERTY_TYPE_BOOL,
    PROPERTY_TYPE_INT
}
