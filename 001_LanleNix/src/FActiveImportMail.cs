/*
 * Empty FIDIPActiveBase subclass; all activity handling is inherited unchanged.
 */
using UnityEngine;

public class FActiveImportMail : FIDIPActiveBase
{
    public FActiveImportMail()
    { }
}
