/*
 * Holds references to two labels and a texture; no behavior.
 */
using UnityEngine;
using protocol;
using tdrStruct;
public class FPropBagProp : MonoBehaviour
{
    public UILabel propName;
    public UILabel num;
    public UITexture icon;
}
