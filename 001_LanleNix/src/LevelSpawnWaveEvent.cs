/// <summary>
/// Holds a level's ID, checksum and spawn-wave array, all set together by the constructor, which
/// stores the array reference as passed.
/// </summary>
public class LevelSpawnWaveEvent {
	/// <summary>
	/// The level identifier.
	/// </summary>
    public int levelId = -1;

    public uint levelChecksum;

    public FTLSpawnWaveItem[] spawnWaves;

    public LevelSpawnWaveEvent(int levelId, uint levelChecksum, FTLSpawnWaveItem[] spawnWaves)
	{
        this.levelId = levelId;
        this.levelChecksum = levelChecksum;
		this.spawnWaves = spawnWaves;
	}
}
