/*
 * Checks how Program starts: the drug command alone opens an empty DrugFiling that prompts for a
 * catalogue entry, and malformed argument lists yield no form.
 */
using Xunit;

namespace 药品资质备案信息采集.Tests
{
    public class StartTests
    {
        [Fact]
        public void DrugAloneOpensAnEmptyFilingThatAsksForAnEntry()
        {
            FormDriver.Run(delegate
            {
                using (FormDriver form = new FormDriver("drug"))
                {
                    Assert.IsType<DrugFiling>(form.Form);
                    Assert.Equal("请选择目录数据", form.LastMessage);
                    Assert.Equal("", form["目录编号"].Text);
                }
            });
        }

        [Fact]
        public void WrongArgumentsGiveNoForm()
        {
            // CreateForm returns null for empty arguments, an unknown command, an unknown option
            // and a second entry.
            Assert.Null(Program.CreateForm(new string[0]));
            Assert.Null(Program.CreateForm(new[] { "list" }));
            Assert.Null(Program.CreateForm(new[] { "drug", "--capsule" }));
            Assert.Null(Program.CreateForm(new[] { "drug", DrugFilingTests.Entry, DrugFilingTests.Entry }));
        }
    }
}
