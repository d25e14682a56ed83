/*
 * Activity type with only an empty constructor; FIDIPActiveBase does the work.
 */
using UnityEngine;

public class FActiveSpringFestival : FIDIPActiveBase
{
    public FActiveSpringFestival()
    { }
}
