/*
 * Activity type that inherits every behavior from FIDIPActiveBase unchanged.
 */
using UnityEngine;
public class FActiveLMRankMatchXX : FIDIPActiveBase
{
    public FActiveLMRankMatchXX()
    { }
}
