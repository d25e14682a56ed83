using UnityEngine;
using Xunit;

namespace LanleNix.Tests.FrontEnd
{
    // The notice list's detail button opens the notice panel as the main page does: with no
    // notices at hand it shows the loading text and asks for them; the answer replaces the text.
    public class NoticeTests
    {
        [Fact]
        public void TheDetailButtonShowsTheLoadingTextUntilTheNoticesAnswer()
        {
            GameObject scene = FrontEndScene.Open();
            string url = FGlobalMiscData.Instance.ActiveIdxUrl;
            GameObject panelObject = new GameObject("NoticePanel");
            GameObject item = new GameObject("NoticeItem");
            try
            {
                FGlobalMiscData.Instance.ActiveIdxUrl = "";     // no notice index to download
                panelObject.SetActive(false);
                FNoticePanel panel = panelObject.AddComponent<FNoticePanel>();
                panel.LoadingLayout = new GameObject("Loading");
                panel.LoadingLayout.transform.parent = panelObject.transform;
                panel.LoadingLayout.SetActive(false);
                panel.LoadingLabel = panel.LoadingLayout.AddComponent<UILabel>();
                panel.ImgLayout = panelObject.AddComponent<FActiveImgLayout>();
                panelObject.SetActive(true);                    // it registers on the HUD and hides
                new GameObject("TxtInfo").AddComponent<UILabel>().transform.parent = item.transform;

                item.AddComponent<FNoticeItem>().BtnDetailClicked();
                Assert.True(panelObject.activeSelf);
                Assert.True(panel.LoadingLayout.activeSelf);
                Assert.Equal(FTableMgr.Instance.GetPopMsgStr(408), panel.LoadingLabel.text);

                for (int i = 0; i < 400 && panel.LoadingLabel.text == FTableMgr.Instance.GetPopMsgStr(408); i++)
                {
                    PlayerLoop.RunFrame();
                    System.Threading.Thread.Sleep(5);
                }
                Assert.NotEqual(FTableMgr.Instance.GetPopMsgStr(408), panel.LoadingLabel.text);
            }
            finally
            {
                FGlobalMiscData.Instance.ActiveIdxUrl = url;
                Object.Destroy(item);
                Object.Destroy(panelObject);
                FrontEndScene.Close(scene);
            }
        }
    }
}
