/*
 * Drives the drug filing form through repeated saves and checks the two tables it writes: 药品备案表
 * for filings and 药品基本信息表 for drug rows linked back by 所属表ID. Each test fills and saves through
 * FormDriver inside FormDriver.Run, then reads the database through Db. The checks confirm that
 * rows are updated, added or deleted in place rather than duplicated, and that a failed save
 * leaves no filing behind.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace 药品资质备案信息采集.Tests
{
    public class SaveAgainTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from an empty database.
        /// </summary>
        public SaveAgainTests()
        {
            Db.Clear();
        }

        [Fact]
        public void SavingAgainChangesTheSameRecordInPlace()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", DrugFilingTests.Entry))
                {
                    DrugFilingTests.FillComplete(form);
                    form.Press("btnSave");
                    form["通用名称"].Text = "阿莫西林钠";
                    form.FillDrugRow(6, "规格", "0.5g");
                    // This second save must update the filing saved above rather than insert
                    // another, so each table is expected to hold exactly one row carrying the
                    // edited values.
                    form.Press("btnSave");
                    Assert.Equal(new[] { "保存成功", "保存成功" }, form.Messages.ToArray());
                }
                DataTable filings = Db.Query("SELECT * FROM 药品备案表");
                DataTable drugs = Db.Query("SELECT * FROM 药品基本信息表");
                Assert.Equal(1, filings.Rows.Count);
                Assert.Equal("阿莫西林钠", filings.Rows[0]["通用名称"]);
                // AK090 must still read 123 after the resave.
                Assert.Equal(123L, filings.Rows[0]["AK090"]);
                Assert.Equal(1, drugs.Rows.Count);
                Assert.Equal("0.5g", drugs.Rows[0]["规格"]);
            });
        }

        [Fact]
        public void SavingAnOlderFilingChangesThatFilingAlone()
        {
            FormDriver.Run(delegate
            {
                // Two identical filings are saved so the later asserts can show that editing the
                // first leaves the second untouched.
                for (int i = 0; i < 2; i++)
                    using (FormDriver form = new FormDriver("drug", DrugFilingTests.Entry))
                    {
                        DrugFilingTests.FillComplete(form);
                        form.Press("btnSave");
                    }
                DataTable ids = Db.Query("SELECT ID FROM 药品备案表 ORDER BY ID");
                string first = ids.Rows[0]["ID"].ToString(), second = ids.Rows[1]["ID"].ToString();
                // The --id option reopens the older, already saved filing by its ID instead of a
                // catalogue entry.
                using (FormDriver form = new FormDriver("drug", "--id", first))
                {
                    form["商品名称"].Text = "阿莫仙";
                    form.FillDrugRow(7, "药品批准文号", "国药准字H2", "规格", "0.5g", "包材", "瓶", "装量", "12", "单位", "粒");
                    form.Press("btnSave");
                    // Row 6 was loaded from the database, so this change must update its existing
                    // record in the first filing only.
                    form.FillDrugRow(6, "规格", "1g");
                    form.Press("btnSave");
                    Assert.Equal(new[] { "保存成功", "保存成功" }, form.Messages.ToArray());
                }
                Assert.Equal("阿莫仙", Db.Query("SELECT 商品名称 FROM 药品备案表 WHERE ID=" + first).Rows[0][0]);
                Assert.Equal(System.DBNull.Value, Db.Query("SELECT 商品名称 FROM 药品备案表 WHERE ID=" + second).Rows[0][0]);
                // The first filing now has its original row plus row 7, while the second keeps its
                // single row. Exactly one row holds 1g, and it belongs to the first filing.
                Assert.Equal(2L, Db.Query("SELECT count(*) FROM 药品基本信息表 WHERE 所属表ID=" + first).Rows[0][0]);
                Assert.Equal(1L, Db.Query("SELECT count(*) FROM 药品基本信息表 WHERE 所属表ID=" + second).Rows[0][0]);
                Assert.Equal(first, Db.Query("SELECT 所属表ID FROM 药品基本信息表 WHERE 规格='1g'").Rows[0][0].ToString());
                Assert.Equal(1L, Db.Query("SELECT count(*) FROM 药品基本信息表 WHERE 规格='1g'").Rows[0][0]);
            });
        }

        [Fact]
        public void ClearingASavedDrugRowDeletesIt()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", DrugFilingTests.Entry))
                {
                    DrugFilingTests.FillComplete(form);
                    form.FillDrugRow(7, "药品批准文号", "国药准字H2", "规格", "0.5g", "包材", "瓶", "装量", "12", "单位", "粒");
                    form.Press("btnSave");
                    // Blanking every field of a saved row clears it. The next save must delete
                    // that record, and the extra save after it must neither recreate the record
                    // nor fail.
                    form.FillDrugRow(7, "药品批准文号", "", "规格", "", "包材", "", "装量", "", "单位", "");
                    form.Press("btnSave");
                    form.Press("btnSave");
                    Assert.Equal(new[] { "保存成功", "保存成功", "保存成功" }, form.Messages.ToArray());
                }
                // Only the H1 row is left.
                Assert.Equal("国药准字H1", Db.Query("SELECT 药品批准文号 FROM 药品基本信息表").Rows[0][0]);
                Assert.Equal(1L, Db.Count("药品基本信息表"));
            });
        }

        [Fact]
        public void ABlankDrugRowBetweenFilledRowsKeepsEachRowsID()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", DrugFilingTests.Entry))
                {
                    DrugFilingTests.FillComplete(form);
                    // Row 8 is filled while row 7 stays blank, leaving a gap between filled rows.
                    form.FillDrugRow(8, "药品批准文号", "国药准字H3", "规格", "1g", "包材", "瓶", "装量", "6", "单位", "粒");
                    form.Press("btnSave");
                    // After saving, the blank row's Tag is an empty string and the filled row's
                    // Tag holds its database ID. The resave below must then leave the list of IDs
                    // unchanged instead of reinserting rows.
                    Assert.Equal("", form.Sheet.Rows[7].Tag);
                    Assert.Equal(Db.Query("SELECT ID FROM 药品基本信息表 WHERE 规格='1g'").Rows[0][0].ToString(), Convert.ToString(form.Sheet.Rows[8].Tag));
                    string ids = string.Join(",", Db.Query("SELECT ID FROM 药品基本信息表 ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0]));
                    form.Press("btnSave");
                    Assert.Equal(ids, string.Join(",", Db.Query("SELECT ID FROM 药品基本信息表 ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0])));
                    Assert.Equal(new[] { "保存成功", "保存成功" }, form.Messages.ToArray());
                }
            });
        }

        [Fact]
        public void AFailingStatementSavesNothing()
        {
            // The trigger aborts every insert into the drug table, so the save fails while writing
            // drug rows.
            Db.Execute("CREATE TRIGGER fail BEFORE INSERT ON 药品基本信息表 BEGIN SELECT RAISE(ABORT, '药品数据不能写入'); END;");
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", DrugFilingTests.Entry))
                {
                    DrugFilingTests.FillComplete(form);
                    form.Press("btnSave");
                    Assert.StartsWith("保存失败，错误原因：\r\n", form.LastMessage);
                    Assert.Contains("药品数据不能写入", form.LastMessage);
                }
            });
            // The filing table is empty too, so the failure kept the filing out as well.
            Assert.Equal(0L, Db.Count("药品备案表"));
        }
    }
}
