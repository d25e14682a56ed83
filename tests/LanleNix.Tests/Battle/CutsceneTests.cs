/*
 * Builds a small level by hand (a game manager, a tagged main camera with its controller, and a
 * player with a HUD, crosshairs and a disabled controller), adds FCutscenes and runs one frame. It
 * then fires the won-end event and expects the time scale to drop to 0.2 at once.
 */
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // The level's cutscenes take the game's end from the event that reports it: a won end slows
    // the game down as it blends in.
    public class CutsceneTests
    {
        [Fact]
        public void AWonEndSlowsTheGameByItsOwnResult()
        {
            Game.Boot();
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Level;
            GameObject level = new GameObject("Level");
            new GameObject("GameManager").AddComponent<FGameManager>().transform.parent = level.transform;
            GameObject camera = new GameObject("Main Camera");
            camera.transform.parent = level.transform;
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<FCameraController>();
            GameObject player = new GameObject("DefaultPlayer");
            player.transform.parent = level.transform;
            player.SetActive(false);
            // The HUD's crosshairs, beside the default one they show.
            new GameObject("DefaultCrosshair").transform.parent = level.transform;
            GameObject crosshairs = new GameObject("Crosshairs");
            crosshairs.transform.parent = level.transform;
            player.AddComponent<FHUD>().crosshairMgr = crosshairs.AddComponent<FCrosshairMgr>();
            player.AddComponent<FInGameLansquenetManager>().enabled = false;
            FPlayerController controller = player.AddComponent<FPlayerController>();
            controller.enabled = false;
            controller.flags = new EFlagType[0];
            // The player is activated only after every component is set, so, as in Unity, their
            // Awake sees the filled fields.
            player.SetActive(true);
            level.AddComponent<FCutscenes>();
            PlayerLoop.RunFrame();

            // The event is fired synchronously, so the time scale is read straight after with no
            // frame between.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGAME_EVENT_KEY_PLAYER_CUTSCECES_GAMEEND, new PlayerCutscecesGameEnd(true, controller), null);
            try
            {
                Assert.Equal(0.2f, Time.timeScale);
            }
            finally
            {
                // Time.timeScale carries over to later tests in the process, so it is put back
                // whatever the assertion gave; the frame after Destroy lets the removal take
                // place.
                FGameRoot.SetTimeScale(1f);
                Object.Destroy(level);
                PlayerLoop.RunFrame();
            }
        }
    }
}
