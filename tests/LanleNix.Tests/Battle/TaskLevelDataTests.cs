/*
 * Round-trips one spawn wave through FTaskLevelData. An inactive scene object carries an
 * FTaskLevel whose single wave has no spawn items. save_level_data writes it after a 40-byte gap
 * and returns the header, which is then written into that gap. load_level_data reads the stream
 * back from the start, and the wave's flag must come back set.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // A level's spawn waves written to the level file and read back as the team PVE bots read it.
    public class TaskLevelDataTests
    {
        [Fact]
        public void AWaveThatMovesThePlayerOnceAllDiedLoadsWithThatSetting()
        {
            GameObject scene = new GameObject("Level");
            scene.SetActive(false);
            FTLSpawnWaveItem wave = new FTLSpawnWaveItem();
            wave.spawnItems = new FTLSpawnItem[0];
            wave.notifyPlayerMoveOnWaveAllDied = true;
            FTaskLevelData.sLevelData level = new FTaskLevelData.sLevelData();
            level.in_level = scene.AddComponent<FTaskLevel>();
            level.in_level.spawnWaves = new[] { wave };
            level.in_spawn_points = new FSpawnPoint[0];
            level.in_spawn_point_groups = new FSpawnPointGroup[0];
            try
            {
                MemoryStream file = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(file);
                // The header goes first, once the sections after it have been written.
                writer.Write(new byte[40]);
                FTaskLevelData.sHeadInfo head;
                Assert.True(new FTaskLevelData().save_level_data(writer, ref level, out head));
                // Rewinding lets head.write fill the zeroed gap, so the gap's 40 bytes must hold
                // the whole header or it would spill into the saved sections.
                file.Position = 0;
                head.write(writer);

                file.Position = 0;
                FTaskLevelData.sLevelData loaded;
                Assert.True(new FTaskLevelData().load_level_data(new BinaryReader(file), out loaded));
                // The bool set on the wave is read back as the int 1.
                Assert.Equal(1, loaded.out_spawn_wave_items[0].notify_player_move_wave_all_died);
            }
            finally
            {
                Object.Destroy(scene);
            }
        }
    }
}
