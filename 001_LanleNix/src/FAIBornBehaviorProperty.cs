/*
 * Serializable record pairing a key name with a spawn behavior property type and a tree index.
 */
using UnityEngine;

[System.Serializable]
public class FAIBornBehaviorProperty
{
	public string keyName;
	public FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE pType;
    public int behaviortreeindex;
}
