/*
 * Triggers a random effect player with its own play event while its one particle has a 0.1 s
 * delay, then expects that particle to be active after 60 frames.
 */
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // The in-level effect players, triggered by their in-level event and ticked by the frames.
    public class FXPlayerTests
    {
        [Fact]
        public void ARandomPlayersPickWithADelayPlaysOnceItsDelayHasPassed()
        {
            GameObject go = new GameObject("FX");
            go.SetActive(false);
            FFXRandomPlayer player = go.AddComponent<FFXRandomPlayer>();
            GameObject spark = new GameObject("Spark");
            spark.SetActive(false);
            FFXParticle particle = new FFXParticle();
            particle.particle = spark;
            particle.delay = 0.1f;
            player.audios = new FFXAudio[0];
            player.particles = new FFXParticle[] { particle };
            player.animators = new FFXAnimator[0];
            // Activated only after its arrays are filled, so its life-cycle methods see them.
            go.SetActive(true);
            try
            {
                player.OnInLevelEvent(player.playEventID);
                PlayerLoop.RunFrames(60);
                Assert.True(spark.activeSelf);
            }
            finally
            {
                Object.Destroy(go);
                Object.Destroy(spark);
                // A frame after Destroy lets both objects actually go before the next test.
                PlayerLoop.RunFrame();
            }
        }
    }
}
