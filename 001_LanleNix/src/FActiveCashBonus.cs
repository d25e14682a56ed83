/*
 * Adds nothing to FIDIPActiveBase; only an empty constructor is defined.
 */
using UnityEngine;

public class FActiveCashBonus : FIDIPActiveBase
{
    public FActiveCashBonus()
    {  
    }
}
