/*
 * Plain FIDIPActiveBase subclass with no overridden behavior.
 */
using UnityEngine;

public class FActiveYearActThree : FIDIPActiveBase
{
    public FActiveYearActThree()
    { }
}
