using Xunit;

namespace LanleNix.Tests.Battle
{
    // The festival's unit pick mode keeps each unit's parallel attribute trigger time and tells
    // the time passed since it.
    public class FestivalModeTests
    {
        [Fact]
        public void AUnitsParallelStateReadTwiceGivesTheSameElapsedTime()
        {
            Game.Boot();                                // a frame has run: the game's time is past 0
            FPVPFestivalMode_SelectLansPK mode = new FPVPFestivalMode_SelectLansPK();
            mode.UpdateLanParallelAttrStateInfo(7, 0, true);

            int elapsed = mode.GetParallelStateData(7).passedTime;
            Assert.True(elapsed > 0);
            Assert.Equal(elapsed, mode.GetParallelStateData(7).passedTime);
        }
    }
}
