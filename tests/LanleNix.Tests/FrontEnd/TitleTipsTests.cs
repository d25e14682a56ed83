using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.FrontEnd
{
    // The title screen's tips for a title, as a tap on a title row opens them: the title's validity
    // interval shown in its largest whole unit.
    public class TitleTipsTests
    {
        [Fact]
        public void AnIntervalOfHoursIsShownWithTheHoursText()
        {
            FTableMgr tables = Game.Boot().tableMgr;
            RecordTable<ResTitleCfg> shippedTitles = tables.resTitleInfoCfg;
            // Title 9001 (at 0) valid for 7200 s (iInterval, at 2064).
            tables.resTitleInfoCfg = Game.Table<ResTitleCfg>(new object[] { 0, 9001, 2064, 7200 });
            GameObject screen = new GameObject("Title");
            try
            {
                FTitleUIView view = screen.AddComponent<FTitleUIView>();
                GameObject time = new GameObject("Time");
                time.transform.parent = screen.transform;
                view.titleTipsTime = time.AddComponent<UILabel>();
                view.ShowTitleTips(9001);
                Assert.Equal("有效期2小时", view.titleTipsTime.text);
            }
            finally
            {
                tables.resTitleInfoCfg = shippedTitles;
                Object.Destroy(screen);
                PlayerLoop.RunFrame();
            }
        }
    }
}
