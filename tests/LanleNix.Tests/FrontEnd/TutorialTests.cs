using UnityEngine;
using Xunit;

namespace LanleNix.Tests.FrontEnd
{
    // The skill tutorial of the front end, as the tutorial object runs it: entering the fight
    // preparation screen at the heal skill's level starts the heal purchase step; without a
    // preparation panel to guide the player through, the step ends after its delay and the saved
    // phase moves on to the next skill's purchase.
    public class TutorialTests
    {
        [Fact]
        public void EnteringThePreparationScreenAtTheHealSkillsLevelRunsItsStepThenMovesOnToTheFocusAttack()
        {
            GameObject scene = FrontEndScene.Open();
            GameObject tutorial = new GameObject("Tutorial");
            try
            {
                FGlobalMiscData.ProgressInfo.MaxPassedLevelID = 1001006;
                FGlobalMiscData.ProgressInfo.CurLevelID = 1001007;
                FGlobalMiscData.TutorialPhase = TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT;
                FGlobalMiscData.Instance.IsShowUITutorialTips = true;
                tutorial.AddComponent<FTutorial>();
                PlayerLoop.RunFrames(2);

                // The screen change as FFEStateManager announces it (the preparation screen itself
                // shows panels this scene does not hold).
                FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UIPAGECHANGE_OPERATING, typeof(FFEFightPrepareState), null);
                Assert.False(FGlobalMiscData.Instance.IsShowUITutorialTips);
                Assert.Equal(TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT, FGlobalMiscData.TutorialPhase);

                PlayerLoop.RunFrames(45);
                Assert.Equal(TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT, FGlobalMiscData.TutorialPhase);
                Assert.Equal((int)TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT, PlayerPrefs.GetInt("TutorialPhase" + FGlobalMiscData.gTutorialGIDStr));
                Assert.Equal(TutorialStatus.PAUSE, FGlobalMiscData.TutorialStatus);
                Assert.True(FGlobalMiscData.TutorialDisabled);
            }
            finally
            {
                Object.Destroy(tutorial);
                FrontEndScene.Close(scene);
            }
        }

        // A tip whose time runs out calls its callback after closing, so a tip the callback shows
        // stays up.
        [Fact]
        public void ATipShownByTheCloseCallbackStaysUp()
        {
            GameObject box = new GameObject("TopTips");
            FUITutorialTopTips tips = box.AddComponent<FUITutorialTopTips>();
            tips.SpriteContainer = box.AddComponent<UISprite>();
            tips.LabelTipsContext = new GameObject("Text").AddComponent<UILabel>();
            tips.ShowAssisterTips("first", 0.1f, () => tips.ShowAssisterTips("second"));
            PlayerLoop.RunFrames(10);
            Assert.True(box.activeSelf);
            Assert.Equal("second", tips.LabelTipsContext.text);
            Object.Destroy(box);
            Object.Destroy(tips.LabelTipsContext.gameObject);
        }
    }
}
