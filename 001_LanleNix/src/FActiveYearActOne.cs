/*
 * Inherits all activity handling from FIDIPActiveBase without changes.
 */
using UnityEngine;

public class FActiveYearActOne : FIDIPActiveBase
{
    public FActiveYearActOne()
    { }
}
