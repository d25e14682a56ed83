/*
 * All behavior comes from FIDIPActiveBase; nothing is overridden.
 */
using UnityEngine;

public class FActiveYearActTwo : FIDIPActiveBase
{
    public FActiveYearActTwo()
    { }
}
