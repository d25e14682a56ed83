/*
 * Lists route objects; GenRoute picks one at random.
 */
using UnityEngine;

public class FRouteGroup : MonoBehaviour
{
    public GameObject[] routes;
}
