/*
 * Holds keyed wave groups; FTLSpawnWaveItem.RandomSpawnGroupItem picks one by key and adopts its
 * spawn items and vehicle settings.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSpawnWaveGroup
{
    public int key;
    public FTLSpawnItem[] spawnItems;
    public bool startVehicle;
    public FVehicleSpawnItem[] vehicleSpawns;
};
public class FRandomSpawnWaveTempleate : MonoBehaviour
{
    public FSpawnWaveGroup[] spawnWaveGroups;
	
}
