/*
 * Activity type whose behavior comes entirely from FIDIPActiveBase.
 */
using UnityEngine;

public class FActiveCDKey : FIDIPActiveBase
{
    public FActiveCDKey()
    { }
}
