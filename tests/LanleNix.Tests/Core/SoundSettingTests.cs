using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Core
{
    // The sound switch, kept in the device's preferences so it holds over a restart.
    public class SoundSettingTests
    {
        [Fact]
        public void SoundTurnedOffOnADeviceWithNoSavedChoiceIsSaved()
        {
            PlayerPrefs.DeleteKey("IsPlaySound");
            try
            {
                FGlobalMiscData.IsPlaySound = false;
                Assert.Equal(0, PlayerPrefs.GetInt("IsPlaySound", 1));
            }
            finally
            {
                FGlobalMiscData.IsPlaySound = true;
                PlayerPrefs.DeleteKey("IsPlaySound");
            }
        }
    }
}
