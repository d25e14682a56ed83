using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Jobs
{
    /// <summary>
    /// Story progress of a guest's new role, signed in as LoginTests does: the levels of the story
    /// chapters played in the order their records chain them, and the modes the role's passed
    /// levels open at its sign-in (FSysAccessController).
    /// </summary>
    public class ProgressJobTests : JobTest
    {
        readonly GameObject scene = new GameObject("Scene");

        public ProgressJobTests()
        {
            server.Start();
            TapGuestButton(scene);
            server.CreateRole(server.GetAccount(MSDK.Instance.loginRetInfo.openid), "Climber");
            Assert.True(SignIn());
        }

        protected override void TearDown()
        {
            UnityEngine.Object.Destroy(scene);
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
        }

        static bool SignIn()
        {
            FGameRoot.Instance.gcpConnection.CloseConnection();
            PlayerLoop.RunFrame();
            EventCatcher loggedIn = Catch(FEventDefine.GE_NET_LOGIN_SUCCESSED);
            PressStart();
            return RunUntil(() => loggedIn.count > 0 && FGameRoot.Instance.loginMgr.monthSignInfo != null, 300);
        }

        /// <summary>The level's start as the level select asks for it; true when it was answered with a start.</summary>
        static bool Start(int levelID)
        {
            EventCatcher started = Catch(LobbyUIEventDefs.Lobby_GameStart_Success), refused = Catch(FEventDefine.CLOSE_WAIT_PANEL_EVENT);
            FGlobalMiscData.ProgressInfo.CurLevelID = levelID;
            FGameRoot.Instance.levelMgr.HandleGameStartReq();
            Assert.True(RunUntil(() => started.count > 0 || refused.count > 0, 200));
            return started.count > 0;
        }

        static protocol.CSGameEndRsp GameEndAnswer()
        {
            FTempCacheGameEnd cache = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA) as FTempCacheGameEnd;
            return cache == null ? null : cache.rspData;
        }

        /// <summary>A level started and won: the level scene's game manager reports its end.</summary>
        void Pass(int levelID)
        {
            Assert.True(Start(levelID));
            GameObject manager = Child(scene, "GameManager");
            manager.AddComponent<FGameManager>();
            PlayerLoop.RunFrame();
            FGameManager.Instance.GameEndReq_C2S(true);
            Assert.True(RunUntil(() => GameEndAnswer() != null, 200));
            Assert.Equal(0, GameEndAnswer().iEno);
            UnityEngine.Object.Destroy(manager);
            FGlobalMiscData.Instance.isLoadingLevel = false;
            FGlobalMiscData.Instance.gameState = JalvoLiaState.FrontEnd;
            PlayerLoop.RunFrame();
        }

        [Fact]
        public void TheChallengeOpensAtTheSignInAfterTheFirstChaptersLastLevelIsPassedAndNotBefore()
        {
            FSection chapter = FSectionMgr.Instance.GetSection(FSectionMgr.Instance.sectionIndexs[1].normal);
            FSubLevel last = chapter.subLevels[chapter.subLevelCount - 1];
            FSubLevel next = FSectionMgr.Instance.GetSection(FSectionMgr.Instance.sectionIndexs[2].normal).subLevels[0];
            Assert.Equal(last.subLevelId, next.requiredSubLevelID);
            for (int i = 0; i < chapter.subLevelCount - 1; i++)
            {
                Pass(chapter.subLevels[i].subLevelId);
            }

            // All but the chapter's last level passed: the challenge stays shut, and the next
            // chapter's first level, which requires the last, is refused.
            Assert.True(SignIn());
            Assert.Equal(FSysAccessController.AccessState.FSAS_DISABLE, FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge));
            Assert.False(Start(next.subLevelId));

            Pass(last.subLevelId);
            Assert.True(SignIn());
            Assert.Equal(last.subLevelId, FGlobalMiscData.ProgressInfo.MaxPassedLevelID);
            Assert.NotEqual(FSysAccessController.AccessState.FSAS_DISABLE, FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_Challenge));
            Assert.True(Start(next.subLevelId));
            Assert.DoesNotContain("[Exception]", output.ToString());
        }
    }
}
