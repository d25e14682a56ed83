/*
 * Builds activity list replies and feeds them through the client's raw message dispatch, then asks
 * the booted game's activity manager which PVP activity is in force.
 */
using protocol;
using Xunit;

namespace LanleNix.Tests.Core
{
    // The server-configured activities as the activity list reply hands them to the client.
    public class ActivityTests
    {
        /// <summary>
        /// Each type becomes one config with ID 100 plus its index and an end timestamp of
        /// uint.MaxValue, the latest the field holds; iNum tells how many entries count.
        /// </summary>
        static CSMsgBody ActivityList(params WFActivityType[] types)
        {
            CSMsgBody body = new CSMsgBody();
            body.stActivityRes = new CSActivityRes();
            body.stActivityRes.stActivityCfgList.iNum = types.Length;
            for (int i = 0; i < types.Length; i++)
            {
                ActivityCfg cfg = body.stActivityRes.stActivityCfgList.astActivityCfg[i];
                cfg.iActivityID = 100 + i;
                cfg.chType = (sbyte)types[i];
                cfg.dwEndTimeStamp = uint.MaxValue;
            }
            return body;
        }

        [Fact]
        public void APVPWinActivityIsTheWinActivityAndNotTheJoinOne()
        {
            FIDIPActiveMgr activities = Game.Boot().idipActiveMgr;
            FNetMsgManager.Instance.HandleRawMsg((ushort)SvrMsg.SVRMSG_ACTIVITYRES, ActivityList(WFActivityType.WF_ACTIVITY_TYPE_PK_WIN));
            Assert.True(activities.CheckPVPWinState());
            Assert.False(activities.CheckPVPJoinState());
            // An empty list goes last so this activity does not carry into other tests on the
            // shared booted game.
            FNetMsgManager.Instance.HandleRawMsg((ushort)SvrMsg.SVRMSG_ACTIVITYRES, ActivityList());
        }
    }
}
