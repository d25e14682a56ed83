/*
 * Declares an empty class with no fields, methods or behavior.
 */
using UnityEngine;

namespace Assets.ObleRo.Script.UI.MainPage.Active
{
    class FIndexActive
    {

    }
}
