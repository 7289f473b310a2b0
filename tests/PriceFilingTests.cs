/*
 * Checks the price filing form, which opens with the "price" argument, in the same way as the drug
 * tests, through FormDriver and Db. This form takes one or two entries and shows them in the
 * 目录中对比参照目录 cells numbered 1 and 2. "--capsule" changes what the 复合药/中药软胶囊 cell shows. The drug
 * rows here carry a 中标价 column. A saved filing goes to 价格管理药品备案表, and its drug rows carry 所属表类型 2.
 */
using System;
using System.Data;
using Xunit;

namespace 药品资质备案信息采集.Tests
{
    public class PriceFilingTests
    {
        /// <summary>
        /// The tests expect the last fields, 123 and 124, to be saved in the filing's Ak0901 and
        /// AK0902 columns.
        /// </summary>
        const string Entry1 = "X001|阿莫西林胶囊|胶囊剂|123", Entry2 = "X002|头孢氨苄片|片剂|124";

        public PriceFilingTests()
        {
            // Runs before every test, so each test starts with all filing tables empty.
            Db.Clear();
        }

        static void FillComplete(FormDriver form)
        {
            form.Fill("通用名称", "复方丹参", "剂型", "软胶囊", "药品生产企业名称", "甲制药厂", "药品申报企业名称", "乙公司",
                "药品适应症", "胸痹", "药品用法用量", "口服", "申报人姓名", "张三", "申报人联系电话", "13800000000");
            // Row 5 is the row the reopen test reads back, including its 中标价.
            form.FillDrugRow(5, "药品批准文号", "国药准字Z1", "规格", "0.5g", "包材", "铝塑", "装量", "12", "单位", "粒", "中标价", "9.80");
        }

        [Fact]
        public void NewPriceFilingShowsBothEntriesLockedTheKindAndToday()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("price", Entry1, Entry2))
                {
                    // Takes entry 1's number and entry 2's name and form to show that each entry
                    // went to its own numbered set of cells.
                    Assert.Equal(new[] { "X001", "头孢氨苄片", "片剂" },
                        new[] { form["目录中对比参照目录编号1"].Text, form["目录中对比参照目录名称2"].Text, form["目录中对比参照目录剂型2"].Text });
                    Assert.True(form["目录中对比参照目录编号1"].Locked && form["目录中对比参照目录剂型2"].Locked);
                    // Without "--capsule" the cell shows 复合药.
                    Assert.Equal("复合药", form["复合药/中药软胶囊"].Text);
                    Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), form["申报时间"].Text);
                }
                using (FormDriver form = new FormDriver("price", "--capsule", Entry1))
                {
                    Assert.Equal("中药软胶囊", form["复合药/中药软胶囊"].Text);
                    // With only one entry, the cells of the second set stay empty.
                    Assert.Equal("", form["目录中对比参照目录编号2"].Text);
                }
            });
        }

        [Fact]
        public void SaveRefusesAnIncompletePriceFiling()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("price", Entry1))
                {
                    FillComplete(form);
                    form["申报人姓名"].Text = "";
                    form.Press("btnSave");
                    // Only the emptied field is listed, because all other required fields are
                    // still filled.
                    Assert.Equal("必须输入以下信息:\r\n\"申报人姓名\"\r\n", form.LastMessage);

                    form["申报人姓名"].Text = "张三";
                    // Row 6 gets only its 规格, so the check lists the four other columns still
                    // empty in that row, 药品批准文号 first.
                    form.FillDrugRow(6, "规格", "1g");
                    form.Press("btnSave");
                    Assert.Equal("必须填写药品信息：\r\n\"药品批准文号\"\r\n\"包材\"\r\n\"装量\"\r\n\"单位\"\r\n", form.LastMessage);
                    // Neither refused save may have written a filing or a drug row.
                    Assert.Equal(0L, Db.Count("价格管理药品备案表") + Db.Count("药品基本信息表"));
                }
            });
        }

        [Fact]
        public void CompletePriceFilingSavesAndOpensAgain()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("price", Entry1, Entry2))
                {
                    FillComplete(form);
                    form.Press("btnSave");
                    Assert.Equal("保存成功", form.LastMessage);
                }
                DataRow filing = Db.Query("SELECT * FROM 价格管理药品备案表").Rows[0];
                // The kind saved is the cell's default, 复合药, because no "--capsule" was passed.
                Assert.Equal(new object[] { 123L, 124L, "复合药" }, new[] { filing["Ak0901"], filing["AK0902"], filing["复合药/中药软胶囊"] });
                DataRow drug = Db.Query("SELECT * FROM 药品基本信息表").Rows[0];
                // 中标价 is stored as the text "9.80" as it was typed, and 发改委定价 stays NULL because
                // it was never filled.
                Assert.Equal(new object[] { filing["ID"], 2L, "9.80", DBNull.Value }, new[] { drug["所属表ID"], drug["所属表类型"], drug["中标价"], drug["发改委定价"] });

                // Reopening by ID fills both entries and the drug row from the database.
                using (FormDriver form = new FormDriver("price", "--id", filing["ID"].ToString()))
                {
                    Assert.Equal("X002", form["目录中对比参照目录编号2"].Text);
                    Assert.Equal("复方丹参", form["通用名称"].Text);
                    Assert.Equal("9.80", form.Sheet.Cells[5, form["中标价"].Column.Index].Text);
                    Assert.Empty(form.Messages);
                }
            });
        }

        [Fact]
        public void ExitAsksForAnotherSpecificationUnlessExported()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("price", "--exported", Entry1))
                {
                    Assert.False(form.Form.Controls["btnSave"].Enabled);
                    form.Press("button1");
                    Assert.True(form.Form.IsDisposed);
                    Assert.Empty(form.Messages);
                }
                using (FormDriver form = new FormDriver("price", Entry1))
                {
                    // With the answer No, the form asks once and then closes.
                    form.Answer = System.Windows.Forms.DialogResult.No;
                    form.Press("button1");
                    Assert.Equal("该药品是否还有其它规格需要输入?", form.LastMessage);
                    Assert.True(form.Form.IsDisposed);
                }
            });
        }

        [Fact]
        public void PrintLeavesOutTheNoteColumnAndShowsItAgain()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("price", Entry1))
                {
                    bool? noteShownInPreview = null;
                    // Records whether column 10 is visible while the preview is open. Afterward
                    // the test checks that the column is visible again.
                    form.OnPreview = delegate { noteShownInPreview = form.Sheet.Columns[10].Visible; };
                    // The print handler is called by name, with the form as the sender.
                    form.Invoke("buttonP_Click");
                    Assert.Equal(false, noteShownInPreview);
                    Assert.True(form.Sheet.Columns[10].Visible);
                }
            });
        }
    }
}
