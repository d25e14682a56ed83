using System;
using Xunit;

namespace LanleNix.Tests.Core
{
    // The dates a replay list request asks for, as the request sends them: server time in seconds.
    public class ReplayDateTests
    {
        [Fact]
        public void ADateIsSentAsTheServerSecondsOfItsStart()
        {
            uint time;
            Assert.True(FReplayManager.ParserDate("2016/1/2", out time));
            // 2016-01-02 00:00 in the server's UTC+8, counted in seconds from the epoch.
            Assert.Equal(1451664000u, time);
        }
    }
}
