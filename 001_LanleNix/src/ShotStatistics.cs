/*
 * Holds shot counters, a start time and two per-weapon shoot-stat records.
 */
using protocol;

public class ShotStatistics
{
    public float startTime;

    public int shotCount;

    public int hitCount;

    public int critCount;

    public int damageCount;

    public CSMatchShootStat[] weaponShootStatList = new CSMatchShootStat[2];

    /// <summary>
    /// Creates both weapon slots so neither entry starts null.
    /// </summary>
    public ShotStatistics()
    {
        for (int i = 0; i < weaponShootStatList.Length; i++)
        {
            weaponShootStatList[i] = new CSMatchShootStat();
        }
    }
}
