/*
 * Edits one price-management filing record (header fields plus drug rows) in a FarPoint
 * spreadsheet form. The constructor stores the record id, the chosen catalog entries, the export
 * flag and the drug type. Load stamps the filing date, then binds the entries and loads saved data
 * through Global helpers. Save validates the header fields, then the drug rows, and only after
 * both pass writes the two tables through Global.SaveData. Once a record is exported, saving is
 * disabled and closing skips its prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace 药品资质备案信息采集
{
	public partial class PriceFiling : Form
	{
		private FarPoint.Win.Spread.FpSpread fpSpread1;
		private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;
		private Button btnSave;
		private Button button1;
		private Button buttonP;

		private ArrayList m_leechdom;


		private string m_sId;
		private enumDrugType m_eDrugType;

		private bool m_bHasExport;//是否已上报了数据,上报后只读
		//批准定价申请表
		private string[] m_sFields = new string[]{"Ak0901","AK0902",
													  "复合药/中药软胶囊","目录中对比参照目录编号1",
													  "目录中对比参照目录编号2","目录中对比参照目录名称1",
													  "目录中对比参照目录名称2","目录中对比参照目录剂型1",
													  "目录中对比参照目录剂型2","通用名称",
													  "商品名称","剂型","药品生产企业名称",
													  "药品申报企业名称","药品适应症","药品用法用量",
													  "申报人姓名",
													  "申报人联系电话","申报时间",
													  "市医保中心经办人姓名","市医保中心经办人联系方式",
													  "接收时间","备案生效时间",
													  "导出报盘标志","导出报盘时间"
												  };
		/// <summary>
		/// Names the header validator lets stay empty; it also lists "ID", which is not in
		/// m_sFields.
		/// </summary>
		private string[] m_sFieldsNullable = new string[]{"Ak0901","AK0902",
															 "ID","商品名称",
															 "目录中对比参照目录编号2",
															 "目录中对比参照目录名称2",
															 "目录中对比参照目录剂型1",
															 "目录中对比参照目录剂型2",
															 "市医保中心经办人姓名",
															 "市医保中心经办人联系方式",
															 "接收时间","备案生效时间",
															 "导出报盘标志","导出报盘时间"
														 };


		/// <summary>
		/// Field list for the drug rows, passed to ValidateDrugInfo, SaveData and LoadAndBind.
		/// </summary>
		private string[] m_sDrugFields = new string[]{"所属表ID","所属表类型","药品批准文号","规格","包材","装量","发改委定价","单位","中标价","中标零售价"};
		/// <summary>
		/// Subset of m_sDrugFields that may be left empty.
		/// </summary>
		private string[] m_sDrugFieldsNullable = new string[]{"中标价","中标零售价","发改委定价"};

        public PriceFiling(string sId,ArrayList Leechdom,bool bHasExport,enumDrugType drugType)
        {
            // Required designer support
            InitializeComponent();
            fpSpread1_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Cell;
            Global.SetTabStop(ref fpSpread1_Sheet1);
            m_leechdom = Leechdom;
            m_sId = sId;
            FarPoint.Win.Spread.Cell c1 = fpSpread1_Sheet1.GetCellFromTag(null, "通用名称");
            // Starts the cursor on the generic-name cell, found by its tag.
            fpSpread1_Sheet1.SetActiveCell(c1.Row.Index, c1.Column.Index);
            m_eDrugType = drugType;
            m_bHasExport = bHasExport;
            if (m_bHasExport)
            {
                // An exported record stays read-only, so saving is turned off; the other buttons
                // still work.
                btnSave.Enabled = false;
            }
            //根据药剂类型给"复合药/中药软胶囊"字段赋值
            if (string.IsNullOrEmpty(m_sId))
            {
                Cell cellTemp = fpSpread1_Sheet1.GetCellFromTag(null, "复合药/中药软胶囊");
                if (cellTemp != null)
                {
                    // Any type other than Compound, not just soft capsules, gets the soft-capsule
                    // text.
                    if (m_eDrugType == enumDrugType.Compound)
                    {
                        cellTemp.Text = "复合药";
                    }
                    else
                    {
                        cellTemp.Text = "中药软胶囊";
                    }
                }
            }
        }

		private void btnSave_Click(object sender, System.EventArgs e)
		{
            string sMsg = "";

            // Header checks run first and return on failure, so the drug-row checks never run on a
            // bad header.
            if (!Global.ValidateForm(fpSpread1_Sheet1, m_sFields, m_sFieldsNullable, ref sMsg, m_leechdom))
            {
                System.Windows.Forms.MessageBox.Show(sMsg, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            // The same 2 is passed to SaveData and LoadAndBind, so these calls must keep matching
            // values.
            if (!Global.ValidateDrugInfo(ref fpSpread1_Sheet1, m_sDrugFields, m_sDrugFieldsNullable, 2, out sMsg))
            {
                System.Windows.Forms.MessageBox.Show(sMsg, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            TextCellType t = new TextCellType();
            t.WordWrap = true;
            // m_sId is passed by ref, so SaveData can replace it and the form keeps the returned
            // id for later saves.
            Global.SaveData(ref fpSpread1_Sheet1, ref m_sId, enumTableType.PriceManager, "价格管理药品备案表", m_sFields, m_sFieldsNullable, "药品基本信息表", m_sDrugFields, m_sDrugFieldsNullable, 2, m_leechdom);
        }

		private void btnExit_Click(object sender, System.EventArgs e)
		{
		}


        private void PriceFiling_Load(object sender, EventArgs e)
        {
            // Fills the filing date with today's date as yyyy-MM-dd before any saved data is
            // loaded.
            fpSpread1_Sheet1.GetCellFromTag(null, "申报时间").Text = DateTime.Now.ToString("yyyy-MM-dd");
            fpSpread1.VerticalScrollBarPolicy = ScrollBarPolicy.AsNeeded;

            // With neither selected entries nor a saved id there is nothing to bind, so loading
            // stops after the prompt.
            if (m_leechdom == null && string.IsNullOrEmpty(m_sId)) //新增保存时必须先选定药剂或在已保存收据情况下有m_sId
            {
                MessageBox.Show("请选择目录数据", "问题", MessageBoxButtons.OK, MessageBoxIcon.Question);
                return;
            }
            // Entries are bound before LoadAndBind, which then loads the saved record for m_sId.
            Global.BindLeechdom(ref fpSpread1_Sheet1, enumTableType.PriceManager, m_leechdom);
            Global.LoadAndBind(ref fpSpread1_Sheet1, enumTableType.PriceManager, "价格管理药品备案表", "药品基本信息表", m_sId, m_leechdom, m_sFields, m_sDrugFields, 2);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // An exported record closes at once, without asking about more specifications.
            if (m_bHasExport)
            {
                this.Close();
                return;
            }
            // Answering Yes leaves the form open so another specification can be entered.
            if (MessageBox.Show("该药品是否还有其它规格需要输入?", "操作提示", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                this.Close();
            }
        }

        private void buttonP_Click(object sender, EventArgs e)
        {
            // The current colors are kept so they can be put back once printing finishes.
            Color lockColor = fpSpread1.ActiveSheet.LockBackColor;
            Color bgColor = fpSpread1.ActiveSheet.DefaultStyle.BackColor;
            fpSpread1.ActiveSheet.LockBackColor = Color.White;
            fpSpread1.ActiveSheet.DefaultStyle.BackColor = Color.White;
            // Hides the column that holds cell (3,10) so it does not appear on the printout, and
            // shows it again after printing.
            fpSpread1.ActiveSheet.Cells[3, 10].Column.Visible = false;
            fpSpread1.PrintSheet(0);
            fpSpread1.ActiveSheet.Cells[3, 10].Column.Visible = true;
            fpSpread1.ActiveSheet.LockBackColor = lockColor;
            fpSpread1.ActiveSheet.DefaultStyle.BackColor = bgColor;
        }
    }
}
