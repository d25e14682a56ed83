/*
 * FPopMsgMgr is driven from a booted game and an instantiated pop-up prefab. Two tests queue boxes
 * with Show and answer them through the buttons' OnClick messages, running frames so the next
 * queued box can appear. The third feeds failed play-list replies through Game.Receive against a
 * pop-up table swapped in for the test. Each test destroys the prefab's parent and runs a frame so
 * the next test starts with no pop-up left over.
 */
using LanleNix.Tests.Jobs;
using protocol;
using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Core
{
    // Pop-ups show the texts of the pop-up message table: a box by message id through FPopMsgMgr,
    // and a failed server reply's error code as a tip when the table gives the code a pop-up type.
    public class PopMsgTests
    {
        /// <summary>
        /// A message body with only the add-play-list response set, its iEno holding the given
        /// code; this is the failed reply the third test sends.
        /// </summary>
        static CSMsgBody FailedPlayListReply(int errorCode)
        {
            CSMsgBody body = new CSMsgBody();
            body.stAddPlayListRsp = new CSAddPlayListRsp();
            body.stAddPlayListRsp.iEno = errorCode;
            return body;
        }

        [Fact]
        public void ABoxShowsItsMessageTextAndTheNextQueuedBoxFollowsOnceItIsConfirmed()
        {
            Game.Boot();
            FPopMsgMgr pop = PopMsgBoxPrefab.Instantiate();
            try
            {
                FPopMsgBox box = pop.popMsgBox;
                bool? answer = null;
                pop.Show(FPopMsgID.Day_Tips_ID2, POPMSG_TYPE.OK, null, delegate(bool yes) { answer = yes; });
                // 4040 is queued twice with the same type, yet after the cancel below the box is
                // expected hidden, so the second identical request brings up no further box.
                pop.Show(4040, POPMSG_TYPE.OK_NO);
                pop.Show(4040, POPMSG_TYPE.OK_NO);
                Assert.Equal("天", box.labContent.text);
                Assert.False(box.btnCancel.activeSelf);

                box.btnConfirm.SendMessage("OnClick");
                Assert.True(answer);
                // The next queued box appears only after frames run; 60 frames give it time to
                // replace the answered one.
                PlayerLoop.RunFrames(60);
                Assert.True(box.gameObject.activeSelf);
                Assert.Equal("ErrorCode：4040", box.labContent.text);
                Assert.True(box.btnCancel.activeSelf);

                box.btnCancel.SendMessage("OnClick");
                PlayerLoop.RunFrames(60);
                Assert.False(box.gameObject.activeSelf);
            }
            finally
            {
                // Object.Destroy takes effect at the end of the frame, so a frame runs before the
                // next test boots.
                Object.Destroy(pop.transform.parent.gameObject);
                PlayerLoop.RunFrame();
            }
        }

        [Fact]
        public void HidingTheWaitPanelKeepsTheShownBoxAndASecondTapDoesNotAnswerAgain()
        {
            Game.Boot();
            FPopMsgMgr pop = PopMsgBoxPrefab.Instantiate();
            try
            {
                FPopMsgBox box = pop.popMsgBox;
                int answers = 0;
                pop.Show(FPopMsgID.Day_Tips_ID2, POPMSG_TYPE.OK, null, delegate(bool yes) { answers++; });
                // Hiding the WAIT type must leave the shown OK box alone, so its text is still the
                // first message.
                pop.Hide(POPMSG_TYPE.WAIT);
                pop.Show(4040, POPMSG_TYPE.OK_NO);
                Assert.Equal("天", box.labContent.text);

                box.btnConfirm.SendMessage("OnClick");
                // A second tap on the already answered box must not reach the callback again.
                box.btnConfirm.SendMessage("OnClick");
                Assert.Equal(1, answers);
                PlayerLoop.RunFrames(60);
                Assert.Equal("ErrorCode：4040", box.labContent.text);
            }
            finally
            {
                Object.Destroy(pop.transform.parent.gameObject);
                PlayerLoop.RunFrame();
            }
        }

        [Fact]
        public void AFailedReplyShowsItsErrorTextAsATipOnlyWhenTheTableGivesTheErrorAPopUp()
        {
            FTableMgr tables = Game.Boot().tableMgr;
            RecordTable<ResPopMsgStrCfg> shipped = tables.popMsgTable;
            // Fields go as offset and value pairs: id at 0, pop-up type at 4, text at 8. Record
            // 4002 gives no type, so Game.Table leaves that field zero and no tip is expected for
            // it.
            tables.popMsgTable = Game.Table<ResPopMsgStrCfg>(
                new object[] { 0, 4001, 4, (int)POPMSG_TYPE.TIPS, 8, "出战格子已满" },
                new object[] { 0, 4002, 8, "不提示" });
            FPopMsgMgr pop = PopMsgBoxPrefab.Instantiate();
            try
            {
                FPopTips tips = pop.popTips;
                Game.Receive(tag_sc_Code.SC_ADD_PLAYLIST, FailedPlayListReply(4002));
                Assert.False(tips.gameObject.activeSelf);

                Game.Receive(tag_sc_Code.SC_ADD_PLAYLIST, FailedPlayListReply(4001));
                Assert.True(tips.gameObject.activeSelf);
                Assert.Equal("出战格子已满", tips.labTips.text);
            }
            finally
            {
                // The shipped table goes back so later tests see the real texts.
                tables.popMsgTable = shipped;
                Object.Destroy(pop.transform.parent.gameObject);
                PlayerLoop.RunFrame();
            }
        }
    }
}
