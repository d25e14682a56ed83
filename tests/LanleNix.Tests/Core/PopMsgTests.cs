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
        // The pop-up prefab (Reserved/PopMsgBox) as FPopMsgMgr.TryLoadRes instantiates it: the
        // manager under a kept parent, one child panel of each kind.
        static GameObject PopMsgBox()
        {
            GameObject prefab = new GameObject("PopMsgBox");
            prefab.SetActive(false);
            FPopMsgMgr pop = Child(prefab, "Mgr").AddComponent<FPopMsgMgr>();
            pop.popMsgBox = Child(pop.gameObject, "MsgBox").AddComponent<FPopMsgBox>();
            pop.popMsgBox.MsgBoxView = Child(pop.popMsgBox.gameObject, "View");
            pop.popMsgBox.MsgBoxView.AddComponent<TweenPosition>();
            pop.popMsgBox.btnConfirm = Child(pop.popMsgBox.MsgBoxView, "Confirm");
            pop.popMsgBox.btnCancel = Child(pop.popMsgBox.MsgBoxView, "Cancel");
            UILabel[] labels = new UILabel[6];
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i] = Child(pop.popMsgBox.MsgBoxView, "Label" + i).AddComponent<UILabel>();
            }
            pop.popMsgBox.labContent = labels[0];
            pop.popMsgBox.labTitle = labels[1];
            pop.popMsgBox.labConfirm = labels[2];
            pop.popMsgBox.labCancel = labels[3];
            pop.popMsgBox.labCancelText = labels[4];
            pop.popMsgBox.labConfirmText = labels[5];
            pop.popTips = Child(pop.gameObject, "Tips").AddComponent<FPopTips>();
            pop.popTips.view = Child(pop.popTips.gameObject, "View");
            pop.popTips.labTips = Child(pop.popTips.view, "Label").AddComponent<UILabel>();
            pop.popTips.labTips.gameObject.AddComponent<TweenAlpha>();
            pop.popTips.labTips.gameObject.AddComponent<TweenPosition>();
            pop.popPowerBox = Child(pop.gameObject, "Power").AddComponent<FPopPowerBox>();
            pop.popWait = Child(pop.gameObject, "Wait").AddComponent<FPopWait>();
            pop.popItemTips = Child(pop.gameObject, "ItemTips").AddComponent<FPopItemTips>();
            pop.popPowerBox.gameObject.SetActive(false);
            pop.popWait.gameObject.SetActive(false);
            pop.popItemTips.gameObject.SetActive(false);
            prefab.SetActive(true);
            return prefab;
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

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
            GameObject prefab = PopMsgBox();
            try
            {
                FPopMsgMgr pop = FPopMsgMgr.Instance;
                FPopMsgBox box = pop.popMsgBox;
                bool? answer = null;
                pop.Show(FPopMsgID.Day_Tips_ID2, POPMSG_TYPE.OK, null, delegate(bool yes) { answer = yes; });
                pop.Show(4040, POPMSG_TYPE.OK_NO);
                pop.Show(4040, POPMSG_TYPE.OK_NO);
                Assert.Equal("天", box.labContent.text);
                Assert.False(box.btnCancel.activeSelf);

                box.btnConfirm.SendMessage("OnClick");
                Assert.True(answer);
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
                Object.Destroy(prefab);
                PlayerLoop.RunFrame();
            }
        }

        [Fact]
        public void AFailedReplyShowsItsErrorTextAsATipOnlyWhenTheTableGivesTheErrorAPopUp()
        {
            FTableMgr tables = Game.Boot().tableMgr;
            RecordTable<ResPopMsgStrCfg> shipped = tables.popMsgTable;
            tables.popMsgTable = Game.Table<ResPopMsgStrCfg>(
                new object[] { 0, 4001, 4, (int)POPMSG_TYPE.TIPS, 8, "出战格子已满" },
                new object[] { 0, 4002, 8, "不提示" });
            GameObject prefab = PopMsgBox();
            try
            {
                FPopTips tips = FPopMsgMgr.Instance.popTips;
                Game.Receive(tag_sc_Code.SC_ADD_PLAYLIST, FailedPlayListReply(4002));
                Assert.False(tips.gameObject.activeSelf);

                Game.Receive(tag_sc_Code.SC_ADD_PLAYLIST, FailedPlayListReply(4001));
                Assert.True(tips.gameObject.activeSelf);
                Assert.Equal("出战格子已满", tips.labTips.text);
            }
            finally
            {
                tables.popMsgTable = shipped;
                Object.Destroy(prefab);
                PlayerLoop.RunFrame();
            }
        }
    }
}
