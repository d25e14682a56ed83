/*
 * Activity handler that relies fully on the FIDIPActiveBase implementation.
 */
using UnityEngine;

public class FActiveDropBox : FIDIPActiveBase
{
    public FActiveDropBox()
    { }
}
