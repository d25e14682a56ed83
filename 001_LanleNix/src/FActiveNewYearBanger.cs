/*
 * No logic of its own; every behavior is inherited from FIDIPActiveBase.
 */
using UnityEngine;

public class FActiveNewYearBanger : FIDIPActiveBase
{
    public FActiveNewYearBanger()
    { }
}
