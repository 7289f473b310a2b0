using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using System.Collections;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System.Drawing.Printing;

namespace 药品资质备案信息采集
{
    public partial class DrugFiling : Form
    {
        /// <summary>
        /// form的内容是药品备案及药品基本信息的内容
        /// </summary>

        //每个字段都要和一个数据库里的字段相对应
        //当增加字段时，列是从tag位置从左向右走，行是字段位置最大的在上方最小的在后面
        private string[] m_sFields = new string[] { "AK090", "备案标识", "目录编号", "目录名称", "目录剂型", "通用名称", "商品名称", "剂型", "药品生产企业名称", "药品适应症", "药品用法用量", "药品申报企业名称"
            , "申报人姓名", "申报人联系电话", "申报时间", "接收人姓名", "接收时间", "备案生效时间", "导出报盘标志", "导出报盘时间"};

        /// <summary>
        /// Fields listed here may be left empty on save; the rest of m_sFields must be filled, and
        /// names are matched as plain strings against the sheet tags.
        /// </summary>
        private string[] m_sFieldsNullable = new string[] { "AK090","ID", "备案标识", "目录剂型", "商品名称", "接收人姓名", "接收时间", "备案生效时间", "导出报盘标志", "导出报盘时间" };

        /// <summary>
        /// Drug detail fields checked and saved for the second table; m_sDrugFieldsNullable must
        /// list any of these that may stay empty, in the same order and without duplicates.
        /// </summary>
        private string[] m_sDrugFields = new string[] { "所属表ID", "所属表类型","药品批准文号", "规格", "包材", "装量", "单位" };

        //可以为null的字段，自己要维护
        //注意要和对应的m_fieldsTableType中的字段一致及顺序，不要出现重复
        private string[] m_sDrugFieldsNullable = new string[] { };

        private FpSpread fpSpread1;
        private SheetView fpSpread1_Sheet1;
        private Button btnSave;

        private ArrayList m_leechdom = null;                  //这个药品类别相对应的内容
        private string m_sId;                                 //因为这个药品的id与字典表目录药品明细相对应，所以逻辑上防止出现不必要的错误

        /// <summary>
        /// True when the form was opened for a drug already exported: saving is disabled and both
        /// exit buttons close without asking about another specification.
        /// </summary>
        private bool m_bHasExport;                            //这个是针对不同的申报方式的，如果从导入列表中，就是true,此时按钮变为关闭按钮；如果从选择下一种规格，那就是false,此时也就确定要保存并增加药品信息；也就是False的话，备案标识不可以为空；不然为空

        /// <summary>
        /// The four state fields keep the two filing-mode checkboxes mutually exclusive; the
        /// previous values let the click handler tell which box changed.
        /// </summary>
        private bool m_currentState1;                         //记录当前复选框新申报的值
        private bool m_currentState2;                         //记录当前复选框已备案药品信息的值
        private bool m_previousState1;                        //记录复选框新申报之前的值
        private bool m_previousState2;                        //记录复选框已备案药品信息之前的值


        public DrugFiling(string sId, ArrayList Leechdom, bool bHasExport)
        {
            InitializeComponent();
            // Cell selection is set before tab stops so that keyboard movement goes cell by cell.
            this.fpSpread1_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Cell;         //按单元格选择
            Global.SetTabStop(ref this.fpSpread1_Sheet1);
          
            m_leechdom = Leechdom;
            m_sId = sId;

            //将光标定位于备案标识的复选框上面
            Cell c = this.fpSpread1_Sheet1.GetCellFromTag(null, "新申报");
            this.fpSpread1_Sheet1.SetActiveCell(c.Row.Index, c.Column.Index);

            // Set after InitializeComponent so btnSave exists when it is disabled below.
            m_bHasExport = bHasExport;                                                                     //如果没有日期，说明没有导出        
            if (m_bHasExport )                                                                             //已经有了日期，不能再被修改，也不能被删除
            {
                btnSave.Enabled = false;                                                                   //当已经导出完成，点击消息一开始导出的界面，不应该能修改保存的内容
            }
                     
        }

        private void fpSpread1_EditError(object sender, FarPoint.Win.Spread.EditErrorEventArgs e)
        {
            // Only parse errors are reported; other edit errors pass silently.
            if (e.EditError == FarPoint.Win.Spread.EditError.ParseError)
            {
                MessageBox.Show("输入数据不正确，请重新输入", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }

        //保存信息,如果ID为null,则会生成新的ID
        private void btnSave_Click(object sender, EventArgs e)
        {
            string stemp = "";

            #region 在点击保存前将文本类型转换为多行类型

            TextCellType textMultiLineCellCellType = new TextCellType();                    //文本类型的单元格
            textMultiLineCellCellType.WordWrap = true;                                      //使文本内容能够换行输出;如此设置后，只能保证运行时每次的样式，但是打开之后就只能显示一行，如果覆盖源文件，也要保证字体大小固定，最小单元格字体保存好，固定死，其它的单元格也是这样，那多次测量就可以了
            // Wrap is applied right before validation and save so the long text in this cell is
            // kept on several lines at save time.
            fpSpread1_Sheet1.Cells.Get(1, 8).CellType = textMultiLineCellCellType;           //将其转化为多行类型

            #endregion

            // Exactly one of the two filing-mode checkboxes must be ticked before anything else is
            // validated.
            if (!(Global.ValidateBAFlag(fpSpread1_Sheet1)))
            {
                stemp = "备案标识选择存在错误，请必须选择“新申报”或者“已备案药品信息变更”其中的一项。";
                MessageBox.Show(stemp, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Checks the filing fields; stemp receives the message shown on failure.
            if (!(Global.ValidateForm(fpSpread1_Sheet1, m_sFields, m_sFieldsNullable, ref stemp,m_leechdom)))        //检测药品备案是否为空
            {
                MessageBox.Show(stemp, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The value 2 is passed to both ValidateDrugInfo and SaveData and must stay the same
            // in both, and in LoadAndBind.
            if (!(Global.ValidateDrugInfo(ref fpSpread1_Sheet1, m_sDrugFields, m_sDrugFieldsNullable, 2, out stemp)))   //检测药品信息表是否为空，如果不为空，要获得日期，获得医疗机构名称
            {
                MessageBox.Show(stemp, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            //将药品备案和药品基本信息表相应字段的值插到相应位置
            Global.SaveData(ref fpSpread1_Sheet1, ref m_sId, enumTableType.Register, "药品备案表", m_sFields, m_sFieldsNullable, "药品基本信息表", m_sDrugFields, m_sDrugFieldsNullable, 2, m_leechdom);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // An exported record cannot take another specification, so the form closes without
            // asking.
            if (m_bHasExport)                                                                                     //已经有了日期
            {
                this.Close();
                return;
            }

            // Answering Yes keeps the form open so another specification of the same drug can be
            // entered.
            if (MessageBox.Show("该药品是否还有其它规格需要输入?", "操作提示", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                this.Close();
            }

        }

        #region 这里打开后保存一直用一个ID(考虑到之后修改也在该窗口中进行)

        private void DrugFiling_Load(object sender, EventArgs e)
        {
            // The filing date is always reset to today's date on load, in yyyy-MM-dd format.
            fpSpread1_Sheet1.GetCellFromTag(null, "申报时间").Text = DateTime.Now.ToString("yyyy-MM-dd");             //将申报时间赋值

            #region 在文本类型单元格改变前就将单元格改变

            TextCellType textMultiLineCellCellType = new TextCellType();                    //文本类型的单元格
            textMultiLineCellCellType.WordWrap = true;                                      //使文本内容能够换行输出;如此设置后，只能保证运行时每次的样式，但是打开之后就只能显示一行，如果覆盖源文件，也要保证字体大小固定，最小单元格字体保存好，固定死，其它的单元格也是这样，那多次测量就可以了
            fpSpread1_Sheet1.Cells.Get(0, 0).CellType = textMultiLineCellCellType;           //将其转化为多行类型

            #endregion

            //将药品基本信息从数据库下载下来并将目录编号和目录名称绑定到相应的单元格
            if (m_leechdom == null && String.IsNullOrEmpty(m_sId))
            {
                MessageBox.Show("请选择目录数据", "问题", MessageBoxButtons.OK, MessageBoxIcon.Question);
                return;
            }

            #region 将目录数据绑定到相应位置

            // Catalogue data is bound before LoadAndBind so the stored record can fill or
            // overwrite those cells.
            Global.BindLeechdom(ref fpSpread1_Sheet1, enumTableType.Register, m_leechdom);   

            #endregion

            #region 将药品备案表和药品基本信息表相应位置绑定（从数据库取出或者新增空行）

            //将药品备案表和药品目录明细绑定并赋值
            Global.LoadAndBind(ref fpSpread1_Sheet1, enumTableType.Register,            //要查找的表的类型
                               "药品备案表",                                              //在数据库中取出该表
                               "药品基本信息表",
                               m_sId,                                                  //要查询的相应ID
                               m_leechdom,
                               m_sFields,                                              //绑定后表中并没有对应数据，将对应数据赋上        
                               m_sDrugFields,
                               2);       

            #endregion
        }

        private void DrugFiling_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// 不同的设计和初衷
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Same behaviour as btnExit_Click.
            if (m_bHasExport)
            {
                this.Close();
                return;
            }

            if (MessageBox.Show("该药品是否还有其它规格需要输入?", "操作提示", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                this.Close();
            }
        }

        #region 打印药品备案表

        /// <summary>
        /// 打印当前控件内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            //隐藏冻结行的背景颜色
            Color LockBackColorOld = this.fpSpread1.ActiveSheet.LockBackColor;
            Color DefaultStyleColorOld = this.fpSpread1.ActiveSheet.DefaultStyle.BackColor;

            this.fpSpread1.ActiveSheet.LockBackColor = Color.White;
            this.fpSpread1.ActiveSheet.DefaultStyle.BackColor = Color.White;
            
            // Prints sheet 0, which is the sheet whose colours were changed only while it is the
            // active sheet.
            this.fpSpread1.PrintSheet(0);

            this.fpSpread1.ActiveSheet.LockBackColor = LockBackColorOld;
            this.fpSpread1.ActiveSheet.DefaultStyle.BackColor = DefaultStyleColorOld;
        }
        #endregion

        private void fpSpread1_CheckBoxClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            Cell c1 = fpSpread1_Sheet1.GetCellFromTag(null, "新申报");
            Cell c2 = fpSpread1_Sheet1.GetCellFromTag(null, "已备案药品信息变更");

            // Both checkboxes must exist; otherwise the click is ignored.
            if (c1 != null && c2 != null)
            {

                // A null value leaves the last known state as it was, so an unset box counts as
                // its previous value.
                if (c1.Value != null)
                {
                    m_currentState1 = (bool)c1.Value;
                }

                if (c2.Value != null)
                {
                    m_currentState2 = (bool)c2.Value;
                }

                //每当一个复选框被选中时，将另一个复选框取消选中
                if ((m_currentState1 ^ m_previousState1))                                                                   //说明选择项改变（点击的都是不同的复选框）
                {
                    if (m_currentState1 == true)
                    {
                        c2.Value = false;                                                                                   //当更改值是True,要对应的变成false

                        m_previousState1 = m_currentState1;
                        m_previousState2 = false;
                    }
                }

                // This runs after box 1 was handled, so if both appear newly checked, box 2 wins
                // and box 1 is cleared.
                if ((m_currentState2 ^ m_previousState2))                                                                   //说明选择项改变（点击的都是不同的复选框）
                {
                    if (m_currentState2 == true)
                    {
                        c1.Value = false;                                                                                   //当更改值是True,要对应的变成false

                        m_previousState2 = m_currentState2;
                        m_previousState1 = false;
                    }
                }
            }
        }

     
    }
}
