/*
 * Declares an empty class with no base type and no members.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class FFELansquenetSelectState
{
}
