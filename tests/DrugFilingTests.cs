/*
 * Checks the drug filing form, which opens with the "drug" argument. Each test runs its body on an
 * STA thread through FormDriver.Run and opens the form with FormDriver. It then works the grid
 * cells and buttons, and asserts on the cells, on the message-box texts the driver caught, and on
 * the rows Db reads back from the database. The tests share one database file, and the constructor
 * empties it before each test, so counts start at zero and row 0 is the row the test saved.
 */
using System;
using System.Data;
using FarPoint.Win.Spread;
using Xunit;

namespace 药品资质备案信息采集.Tests
{
    public class DrugFilingTests
    {
        /// <summary>
        /// The four fields are split by '|'. The tests expect the first three in the 目录编号, 目录名称 and
        /// 目录剂型 cells, and the fourth, 123, stored in the filing's AK090 column.
        /// </summary>
        public const string Entry = "X001|阿莫西林胶囊|胶囊剂|123";

        /// <summary>
        /// xUnit makes a new instance for every test, so Db.Clear runs before each one and no test
        /// sees another's rows.
        /// </summary>
        public DrugFilingTests()
        {
            Db.Clear();
        }

        /// <summary>Fills every required field of a new filing for Entry and one drug row.</summary>
        internal static void FillComplete(FormDriver form)
        {
            // Ticks the 新申报 filing type. A later Click on the same cell unticks it, which is how
            // the save test produces a filing with no type chosen.
            form.Click("新申报");
            form.Fill("通用名称", "阿莫西林", "剂型", "胶囊", "药品生产企业名称", "甲制药厂", "药品适应症", "感染",
                "药品用法用量", "口服", "药品申报企业名称", "乙公司", "申报人姓名", "张三", "申报人联系电话", "13800000000");
            // The arguments after the row are tag and text pairs. The test that reopens the filing
            // reads row 6 back at the same index.
            form.FillDrugRow(6, "药品批准文号", "国药准字H1", "规格", "0.25g", "包材", "铝塑", "装量", "24", "单位", "粒");
        }

        [Fact]
        public void NewFilingShowsTheEntryLockedAndToday()
        {
            // The body runs on its own STA thread. Run rethrows any failed assertion on the test
            // thread.
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    Assert.Equal(new[] { "X001", "阿莫西林胶囊", "胶囊剂" }, new[] { form["目录编号"].Text, form["目录名称"].Text, form["目录剂型"].Text });
                    Assert.True(form["目录编号"].Locked && form["目录名称"].Locked && form["目录剂型"].Locked);
                    Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), form["申报时间"].Text);
                    // No message box may open while the form loads and shows.
                    Assert.Empty(form.Messages);
                }
            });
        }

        [Fact]
        public void TickingOneFilingTypeClearsTheOther()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    // Each Click is a simulated mouse-down in the cell. The two filing-type cells
                    // act as a pair: ticking one unticks the other, and ticking the first again
                    // restores it.
                    form.Click("新申报");
                    Assert.Equal(true, form["新申报"].Value);
                    form.Click("已备案药品信息变更");
                    Assert.Equal(true, form["已备案药品信息变更"].Value);
                    Assert.Equal(false, form["新申报"].Value);
                    form.Click("新申报");
                    Assert.Equal(false, form["已备案药品信息变更"].Value);
                    Assert.Equal(true, form["新申报"].Value);
                }
            });
        }

        [Fact]
        public void SaveRefusesAnIncompleteFiling()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    FillComplete(form);
                    form.Click("新申报");
                    form.Press("btnSave");
                    // With no filing type ticked, the save stops at the 备案标识 check before it
                    // checks the fields.
                    Assert.StartsWith("备案标识选择存在错误", form.LastMessage);

                    // Ticks the type again so that the next save gets past the type check and
                    // reaches the required-field check.
                    form.Click("新申报");
                    form["药品适应症"].Text = "";
                    form.Press("btnSave");
                    // The message is a header line, then each missing field's tag in double
                    // quotes, with every line ending in CRLF.
                    Assert.Equal("必须输入以下信息:\r\n\"药品适应症\"\r\n", form.LastMessage);

                    form["药品适应症"].Text = "感染";
                    // Row 7 gets only its 药品批准文号, so the drug-row check lists the four other
                    // columns still empty in that row.
                    form.FillDrugRow(7, "药品批准文号", "国药准字H2");
                    form.Press("btnSave");
                    Assert.Equal("必须填写药品信息：\r\n\"规格\"\r\n\"包材\"\r\n\"装量\"\r\n\"单位\"\r\n", form.LastMessage);
                    // The sum is 0 only if none of the three refused saves wrote a filing or a
                    // drug row.
                    Assert.Equal(0L, Db.Count("药品备案表") + Db.Count("药品基本信息表"));
                }
            });
        }

        [Fact]
        public void CompleteFilingSavesAndOpensAgain()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    FillComplete(form);
                    form.Press("btnSave");
                    Assert.Equal("保存成功", form.LastMessage);
                }
                DataRow filing = Db.Query("SELECT * FROM 药品备案表").Rows[0];
                // SQLite hands integers back as long, so the expected value is written 123L.
                Assert.Equal(123L, filing["AK090"]);
                Assert.Equal("新申报", filing["备案标识"]);
                DataRow drug = Db.Query("SELECT * FROM 药品基本信息表").Rows[0];
                // The drug row points back to its filing through 所属表ID and carries 所属表类型 0. The
                // price tests expect 2 there.
                Assert.Equal(new object[] { filing["ID"], 0L, "国药准字H1", "粒" }, new[] { drug["所属表ID"], drug["所属表类型"], drug["药品批准文号"], drug["单位"] });

                // Reopens the saved filing by passing "--id" and its ID, so the cells are filled
                // from the database, not from an entry.
                using (FormDriver form = new FormDriver("drug", "--id", filing["ID"].ToString()))
                {
                    Assert.Equal("X001", form["目录编号"].Text);
                    Assert.Equal("13800000000", form["申报人联系电话"].Text);
                    Assert.Equal(true, form["新申报"].Value);
                    Assert.Equal("0.25g", form.Sheet.Cells[6, form["规格"].Column.Index].Text);
                    // The Tag of the drug row in the grid holds the ID of the database row it came
                    // from.
                    Assert.Equal(drug["ID"], form.Sheet.Rows[6].Tag);
                    Assert.Empty(form.Messages);
                }
            });
        }

        [Fact]
        public void ExitAsksForAnotherSpecificationUnlessExported()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", "--exported", Entry))
                {
                    // "--exported" disables saving. The exit button then closes the form without
                    // asking anything.
                    Assert.False(form.Form.Controls["btnSave"].Enabled);
                    form.Press("button1");
                    Assert.True(form.Form.IsDisposed);
                    Assert.Empty(form.Messages);
                }
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    // Answer is set before the press because the watcher gives it to the box while
                    // the handler waits. Yes keeps the form open and No closes it.
                    form.Answer = System.Windows.Forms.DialogResult.Yes;
                    form.Press("button1");
                    Assert.Equal("该药品是否还有其它规格需要输入?", form.LastMessage);
                    Assert.False(form.Form.IsDisposed);
                    form.Answer = System.Windows.Forms.DialogResult.No;
                    form.Press("button1");
                    Assert.True(form.Form.IsDisposed);
                }
            });
        }

        [Fact]
        public void PrintShowsThePreview()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    // Previews counts the print previews the watcher closed, so exactly one
                    // preview opened.
                    form.Press("btnPrint");
                    Assert.Equal(1, form.Previews);
                    Assert.Empty(form.Messages);
                }
            });
        }

        [Fact]
        public void LettersInThePhoneNumberAreRefused()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug", Entry))
                {
                    // Clicking the phone cell starts editing in it, and Grid.Controls[0] is taken
                    // as the editor. Clicking another cell ends the edit, and the form refuses the
                    // letters and empties the cell.
                    form.Click("申报人联系电话");
                    form.Grid.Controls[0].Text = "abc";
                    form.Click("申报人姓名");
                    Assert.Equal("输入数据不正确，请重新输入", form.LastMessage);
                    Assert.Equal("", form["申报人联系电话"].Text);
                }
            });
        }
    }
}
