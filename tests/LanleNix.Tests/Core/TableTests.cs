/*
 * Both tests use a booted game to check the tables it loads: every public RecordTable field
 * filled, pop-up texts and types found by id, and what the lookups return for ids the table lacks.
 */
using System.Reflection;
using Xunit;

namespace LanleNix.Tests.Core
{
    public class TableTests
    {
        [Fact]
        public void TheBootedGameReadsEveryTableFromTheShippedDataAndFindsRecordsById()
        {
            FTableMgr tables = Game.Boot().tableMgr;

            // Reflection over FTableMgr's public fields, so a table field added later is checked
            // with no change here.
            foreach (FieldInfo field in typeof(FTableMgr).GetFields())
            {
                if (field.FieldType.Name.Contains("RecordTable"))
                {
                    Assert.True(field.GetValue(tables) != null, field.Name);
                }
            }
            Assert.True(tables.popMsgTable.Count >= 10, "the ten shipped pop-up texts and those the jobs add");
            Assert.Equal("秒", tables.GetPopMsgStr(FPopMsgID.Second_Tips_ID));
            Assert.Equal("重要通知", tables.GetPopMsgStr(FPopMsgID.Import_Mail_Send_Name_ID));
            Assert.Equal(POPMSG_TYPE.NONE, tables.GetPopMsgType(FPopMsgID.Second_Tips_ID));
        }

        [Fact]
        public void AnIdTheTableLacksHasNoTextAndNoPopUpAndATextThatIsAnIdStandsForItsMessage()
        {
            FTableMgr tables = Game.Boot().tableMgr;

            Assert.Equal(string.Empty, tables.GetPopMsgStr(1));
            Assert.Equal(POPMSG_TYPE.NONE, tables.GetPopMsgType(1));
            // A numeric string that is a table id gives that message's text; "1", which is absent,
            // and a non-numeric string come back unchanged.
            Assert.Equal("秒", tables.TryGetTranslation("198"));
            Assert.Equal("1", tables.TryGetTranslation("1"));
            Assert.Equal("go", tables.TryGetTranslation("go"));
        }
    }
}
