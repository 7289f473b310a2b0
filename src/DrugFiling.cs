/*
 * Shows and edits one drug filing sheet in a FarPoint Spread grid: InitializeComponent lays out a
 * fixed 17-row, 9-column form and puts string tags on cells, which the Global helpers and this
 * class use to find each field. On Load, DrugFiling_Load stamps the filing date, binds catalogue
 * data and loads or creates records through Global.LoadAndBind. DrugFiling_LoadState then runs as
 * the second Load handler and sets which buttons, menus and grid are enabled from the static
 * flags, Flags and the MDI parent. Save runs three Global validations in order, then
 * Global.SaveData, which receives m_sId by ref. The check-box handler keeps the two filing-type
 * boxes exclusive through four state fields, and the public static fields are shared by every
 * instance.
 */
using System;
using System.Configuration;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using SideStyle = FarPoint.Win.ComplexBorderSideStyle;

namespace 药品资质备案信息采集
{
    public partial class DrugFiling : Form
    {
        /// <summary>
        /// Read by the data-loading constructor and by DrugFiling_LoadState to decide whether Save,
        /// Print and the grid stay enabled; it starts false and no code in this class assigns it.
        /// </summary>
        public bool Flags = false;
        private DataSet ds;
        /// <summary>
        /// Read by the two-string constructor right after layout; rows of its first table become
        /// drug rows.
        /// </summary>
        public DataSet Ds
        {
            get { return ds; }
            set { ds = value; }
        }

        //药品的生成企业
        public static String _DRUG_SCPROC = null;

        //当前药品的产品代码
        public static String _DRUG_CPDM = null;

        /// <summary>
        /// Grid row indexes of the rows tagged DrugBegin (5) and DrugEnd (10); JudgeDataValid reads
        /// the first approval number at _DRUG_BEGIN + 1 and the confirmation cell on row _DRUG_END,
        /// and being static they change for every open form at once.
        /// </summary>
        public static int _DRUG_BEGIN = 5;
        public static int _DRUG_END = 10;

        /// <summary>
        /// When true, DrugFiling_LoadState enables the grid; when false and Flags is also false it
        /// disables Save and Print instead.
        /// </summary>
        public static bool _DRUG_SAVE_FLAG = false;

        public static bool PreviewFlag = false;

        /// <summary>
        /// Builds the layout, makes both filing-type boxes three-state through SpreadOper and
        /// starts with Print disabled; data arrives only through the Load handlers.
        /// </summary>
        public DrugFiling()
        {
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Font;
            SpreadOper();
            this.btnPrint.Enabled = false;
        }

        /// <summary>
        /// Both arguments go into static fields, so any other DrugFiling instance sees these values
        /// as well.
        /// </summary>
        public DrugFiling(String drugName, String drugCode)
        {
            _DRUG_CPDM = drugName;
            _DRUG_SCPROC = drugCode;
            InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.Font;
            SpreadOper();
            //查询要打印的药品
            if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = Ds.Tables[0];
                // With rows to show, the grid and Save are locked so the form only displays and
                // prints.
                fpSpread1.Enabled = false;
                btnSave.Enabled = false;
                // Each data row counts 16 against (302 - 5) + (302 - 10) = 589; 37 rows give 592
                // and insert 37 rows before DrugEnd, while 36 rows give 576 and insert none.
                int num = dt.Rows.Count * 16;
                if (num >= (302 - _DRUG_BEGIN) + (302 - _DRUG_END))
                {
                    AddDrugRows(dt.Rows.Count);
                }
                else
                {
                    AddDrugRows(0);
                }
                // Untyped drug-row cells get a text type before BindDrugRows writes the values
                // into them.
                CreateDrugCell();
                InitDrugData(dt);
                if (!Flags) { this.btnPrint.Enabled = true; }
            }
            
        }
      
        /// <summary>
        /// form的内容是药品备案及药品基本信息的内容
        /// </summary>

        //每个字段都要和一个数据库里的字段相对应
        //当增加字段时，列是从tag位置从左向右走，行是字段位置最大的在上方最小的在后面
        private string[] m_sFields = new string[] { "AK090", "备案标识", "目录编号", "目录名称", "目录剂型", "通用名称", "商品名称", "剂型", "药品生产企业名称", "药品适应症", "药品用法用量", "药品申报企业名称"
            , "申报人姓名", "申报人联系电话", "申报时间", "接收人姓名", "接收时间", "备案生效时间", "导出报盘标志", "导出报盘时间"};

        /// <summary>
        /// Fields ValidateForm and SaveData may leave empty; "ID" is listed here although m_sFields
        /// does not contain it.
        /// </summary>
        private string[] m_sFieldsNullable = new string[] { "AK090","ID", "备案标识", "目录剂型", "商品名称", "接收人姓名", "接收时间", "备案生效时间", "导出报盘标志", "导出报盘时间" };

        /// <summary>
        /// The last five names are the same strings as the tags on header row 5 (DrugBegin),
        /// matching the drug detail columns.
        /// </summary>
        private string[] m_sDrugFields = new string[] { "所属表ID", "所属表类型","药品批准文号", "规格", "包材", "装量", "单位" };

        //可以为null的字段，自己要维护
        //注意要和对应的m_fieldsTableType中的字段一致及顺序，不要出现重复
        private string[] m_sDrugFieldsNullable = new string[] { };

        private FpSpread fpSpread1;
        private SheetView fpSpread1_Sheet1;
        private Button btnSave;
        private Button button1;
        private Button btnPrint;
        private Label label1;

        /// <summary>
        /// Passed unchanged to BindLeechdom, LoadAndBind, ValidateForm and SaveData; when it is
        /// null and m_sId is empty, Load stops before binding.
        /// </summary>
        private ArrayList m_leechdom = null;                  //这个药品类别相对应的内容
        /// <summary>
        /// Handed to SaveData by ref, so the helper can replace it and later saves from this form
        /// use the new value.
        /// </summary>
        private string m_sId;                                 //因为这个药品的id与字典表目录药品明细相对应，所以逻辑上防止出现不必要的错误

        /// <summary>
        /// When true, Save is disabled at construction and both exit handlers close without asking.
        /// </summary>
        private bool m_bHasExport;                            //这个是针对不同的申报方式的，如果从导入列表中，就是true,此时按钮变为关闭按钮；如果从选择下一种规格，那就是false,此时也就确定要保存并增加药品信息；也就是False的话，备案标识不可以为空；不然为空

        /// <summary>
        /// These four fields start false; fpSpread1_CheckBoxClicked XORs each current value with
        /// its previous one to see which box just changed.
        /// </summary>
        private bool m_currentState1;                         //记录当前复选框新申报的值
        private bool m_currentState2;                         //记录当前复选框已备案药品信息的值
        private bool m_previousState1;                        //记录复选框新申报之前的值
        private bool m_previousState2;                        //记录复选框已备案药品信息之前的值


        /// <summary>
        /// Unlike the other constructors this one does not call SpreadOper, so the two filing-type
        /// boxes keep their two-state types here.
        /// </summary>
        public DrugFiling(string sId, ArrayList Leechdom, bool bHasExport)
        {
            InitializeComponent();
            this.fpSpread1_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Cell;         //按单元格选择
            Global.SetTabStop(ref this.fpSpread1_Sheet1);
          
            m_leechdom = Leechdom;
            m_sId = sId;

            //将光标定位于备案标识的复选框上面
            Cell c = this.fpSpread1_Sheet1.GetCellFromTag(null, "新申报");
            // The 新申报 tag must stay on a cell, since c is used without a null check.
            this.fpSpread1_Sheet1.SetActiveCell(c.Row.Index, c.Column.Index);

            m_bHasExport = bHasExport;                                                                     //如果没有日期，说明没有导出        
            if (m_bHasExport )                                                                             //已经有了日期，不能再被修改，也不能被删除
            {
                btnSave.Enabled = false;                                                                   //当已经导出完成，点击消息一开始导出的界面，不应该能修改保存的内容
            }
                     
        }

        /// <summary>
        /// Only parse errors raise a message; every other edit error passes silently.
        /// </summary>
        private void fpSpread1_EditError(object sender, FarPoint.Win.Spread.EditErrorEventArgs e)
        {
            if (e.EditError == FarPoint.Win.Spread.EditError.ParseError)
            {
                MessageBox.Show("输入数据不正确，请重新输入", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }

        //保存信息,如果ID为null,则会生成新的ID
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Receives the message text from each validation step, by ref or out.
            string stemp = "";

            #region 在点击保存前将文本类型转换为多行类型

            TextCellType textMultiLineCellCellType = new TextCellType();                    //文本类型的单元格
            textMultiLineCellCellType.WordWrap = true;                                      //使文本内容能够换行输出;如此设置后，只能保证运行时每次的样式，但是打开之后就只能显示一行，如果覆盖源文件，也要保证字体大小固定，最小单元格字体保存好，固定死，其它的单元格也是这样，那多次测量就可以了
            // Row 1, column 8 gets a fresh wrapping text type on every click, before any
            // validation runs.
            fpSpread1_Sheet1.Cells.Get(1, 8).CellType = textMultiLineCellCellType;           //将其转化为多行类型

            #endregion

            // The three checks run in this order and the first failure returns, so SaveData only
            // runs after all three pass.
            if (!(Global.ValidateBAFlag(fpSpread1_Sheet1)))
            {
                stemp = "备案标识选择存在错误，请必须选择“新申报”或者“已备案药品信息变更”其中的一项。";
                MessageBox.Show(stemp, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (!(Global.ValidateForm(fpSpread1_Sheet1, m_sFields, m_sFieldsNullable, ref stemp,m_leechdom)))        //检测药品备案是否为空
            {
                MessageBox.Show(stemp, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The literal 2 here is the same value given to SaveData, LoadAndBind and
            // BindDrugRows.
            if (!(Global.ValidateDrugInfo(ref fpSpread1_Sheet1, m_sDrugFields, m_sDrugFieldsNullable, 2, out stemp)))   //检测药品信息表是否为空，如果不为空，要获得日期，获得医疗机构名称
            {
                MessageBox.Show(stemp, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            //将药品备案和药品基本信息表相应字段的值插到相应位置
            Global.SaveData(ref fpSpread1_Sheet1, ref m_sId, enumTableType.Register, "药品备案表", m_sFields, m_sFieldsNullable, "药品基本信息表", m_sDrugFields, m_sDrugFieldsNullable, 2, m_leechdom);
        }

        /// <summary>
        /// After export it closes at once; otherwise it closes only on No, so Yes keeps the form
        /// open for another specification.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            if (m_bHasExport)                                                                                     //已经有了日期
            {
                this.Close();
                return;
            }

            if (MessageBox.Show("该药品是否还有其它规格需要输入?", "操作提示", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                this.Close();
            }

        }

        #region 这里打开后保存一直用一个ID(考虑到之后修改也在该窗口中进行)

        /// <summary>
        /// Subscribed before DrugFiling_LoadState, so it runs first; its early return does not stop
        /// that second handler.
        /// </summary>
        private void DrugFiling_Load(object sender, EventArgs e)
        {
            // Throws if no cell carries the 申报时间 tag; the date is written as text in yyyy-MM-dd
            // form.
            fpSpread1_Sheet1.GetCellFromTag(null, "申报时间").Text = DateTime.Now.ToString("yyyy-MM-dd");             //将申报时间赋值

            #region 在文本类型单元格改变前就将单元格改变

            TextCellType textMultiLineCellCellType = new TextCellType();                    //文本类型的单元格
            textMultiLineCellCellType.WordWrap = true;                                      //使文本内容能够换行输出;如此设置后，只能保证运行时每次的样式，但是打开之后就只能显示一行，如果覆盖源文件，也要保证字体大小固定，最小单元格字体保存好，固定死，其它的单元格也是这样，那多次测量就可以了
            // Cell (0, 0) is the title, which spans all nine columns.
            fpSpread1_Sheet1.Cells.Get(0, 0).CellType = textMultiLineCellCellType;           //将其转化为多行类型

            #endregion

            //将药品基本信息从数据库下载下来并将目录编号和目录名称绑定到相应的单元格
            if (m_leechdom == null && String.IsNullOrEmpty(m_sId))
            {
                // With neither a catalogue list nor an ID there is nothing to bind, so the sheet
                // keeps only the date.
                MessageBox.Show("请选择目录数据", "问题", MessageBoxButtons.OK, MessageBoxIcon.Question);
                return;
            }

            #region 将目录数据绑定到相应位置

            // Catalogue values are placed before LoadAndBind fills the filing and drug rows.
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
            // Same flow as btnExit_Click: closes directly after export, else closes only when the
            // user answers No.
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

            // White backgrounds keep the locked cells and light green data area from showing on
            // paper; both colours are put back after PrintSheet returns.
            this.fpSpread1.ActiveSheet.LockBackColor = Color.White;
            this.fpSpread1.ActiveSheet.DefaultStyle.BackColor = Color.White;
            
            // Sheet 0 is the only sheet; PrintInfo turns on preview and the print dialog.
            this.fpSpread1.PrintSheet(0);

            this.fpSpread1.ActiveSheet.LockBackColor = LockBackColorOld;
            this.fpSpread1.ActiveSheet.DefaultStyle.BackColor = DefaultStyleColorOld;
        }
        #endregion

        /// <summary>
        /// Wired to ButtonClicked. Trace from all false: ticking 新申报 sets current1 true, XOR with
        /// false is true, so c2 is cleared and previous1 becomes true; ticking the other box then
        /// sets current2 true against previous2 false, clears c1 and resets previous1.
        /// </summary>
        private void fpSpread1_CheckBoxClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            Cell c1 = fpSpread1_Sheet1.GetCellFromTag(null, "新申报");
            Cell c2 = fpSpread1_Sheet1.GetCellFromTag(null, "已备案药品信息变更");

            if (c1 != null && c2 != null)
            {

                // A null value keeps the last recorded state instead of being cast.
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
                        m_currentState2 = false;
                    }
                }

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

        /// <summary>
        /// For any log value other than the two listed, the window-update menu is enabled again.
        /// Then the float form being visible with Flags false disables everything; otherwise both
        /// flags false disables Save and Print, and in all remaining cases the grid's enabled state
        /// follows _DRUG_SAVE_FLAG.
        /// </summary>
        private void DrugFiling_LoadState(object sender, EventArgs e)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ControlBox = false;
            if (this.MdiParent != null && this.MdiParent is MdiFiling)
            {
                MdiFiling mdf = (MdiFiling)this.MdiParent;
                MdiFiling.Menu_Save.Enabled = !mdf._Flag;
                MdiFiling.Menu_Save_N.Enabled = false;
                MdiFiling.Menu_WinUpdate.Enabled = false;
                string Elog = mdf.myGetVar(Almighty._USER_ELOG);
                if (Elog != "1011" && Elog != "1014")
                {
                    MdiFiling.Menu_WinUpdate.Enabled = true;
                }
            }
            if ((!this.Flags) && floatform.Visible)
            {
                this.btnSave.Enabled = false;
                this.btnPrint.Enabled = false;
                this.fpSpread1.Enabled = false;
            }
            else
            {
                if (((!_DRUG_SAVE_FLAG) && (!this.Flags)))
                {
                    this.btnSave.Enabled = false;
                    this.btnPrint.Enabled = false;
                }
                else
                {
                    this.fpSpread1.Enabled = _DRUG_SAVE_FLAG;
                }
            }
            this.fpSpread1.Focus();
            // Maximizing last means the form opens full size although the layout uses fixed sizes.
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// 系统初始化
        /// </summary>
        private void SpreadOper()
        {
            // Turning automatic cell types off keeps bound data from replacing the check-box, text
            // and date types set in InitializeComponent.
            this.fpSpread1.Sheets[0].DataAutoCellTypes = false;
            // The two filing-type check boxes (新申报, 已备案药品信息变更) are row 1, columns 0 and 1.
            FarPoint.Win.Spread.CellType.CheckBoxCellType newFilingType = (CheckBoxCellType)this.fpSpread1.Sheets[0].Cells[1, 0].CellType;
            // The cast throws if the cell at row 1, column 0 stops being a check box.
            newFilingType.ThreeState = true;
            FarPoint.Win.Spread.CellType.CheckBoxCellType changeFilingType = (CheckBoxCellType)this.fpSpread1.Sheets[0].Cells[1, 1].CellType;
            changeFilingType.ThreeState = true;
            // Puts the cursor on the catalogue number input at row 2, column 1.
            fpSpread1.Sheets[0].ActiveRowIndex = 2;
            fpSpread1.Sheets[0].ActiveColumnIndex = 1;
        }

        /// <summary>
        /// 提示输入参数是否正确
        /// </summary>
        private bool JudgeDataValid()
        {
            // The catalogue number in row 2, column 1 is required in every mode. This check runs
            // first, so it is the first message a user sees.
            if (fpSpread1.Sheets[0].Cells[2, 1].Value == null)
            {
                MessageBox.Show("药品目录编号不能为空,请输入药品目录编号!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Row 10 (_DRUG_END), column 8 must hold exactly 1, or both saving and printing are
            // refused. An empty cell counts as 0.
            if (Convert.ToInt32(fpSpread1.Sheets[0].Cells[_DRUG_END, 8].Value) != 1)
            {
                MessageBox.Show("申报人未确认或企业未盖章不能操作,请谨慎打印或保存!", "企业确认提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            //网络服务模式下的校验
            if (Almighty.NET_SERVICE_FLAG)
            {
               // Applicant name (row 14, column 2) and phone (row 14, column 5) are only required
               // in network service mode.
               if (fpSpread1.Sheets[0].Cells[14, 2].Text == null || fpSpread1.Sheets[0].Cells[14, 2].Text == "")
               {
                  MessageBox.Show("申报人为必须项请输入该内容！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                  return false;
               }
               if (fpSpread1.Sheets[0].Cells[14, 5].Text == null || fpSpread1.Sheets[0].Cells[14, 5].Text == "")
               {
                  MessageBox.Show("申报人联系电话为必须项请输入该内容！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                  return false;
               }
               // The lookup key is the generic name plus "_?" plus the catalogue number, with "/"
               // turned into "$" because "/" cannot appear in a Windows file name. Example: "A"
               // and "X/1" give "A_?X$1".
               if (!Almighty.NETFileExists(fpSpread1.Sheets[0].Cells[2, 7].Text.Trim() + "_?" + fpSpread1.Sheets[0].Cells[2, 1].Text.Trim().Replace("/", "$"), GetPath() + "\\Profiles", "*"))
               {
                  MessageBox.Show("您申报的'通用名' + '药品目录编号' 在 网络库中不存在不存在请选择'新申报'或'查看'按钮!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                  return false;
               }
            }
            //判断是否为新申报
            if (Convert.ToInt32(fpSpread1.Sheets[0].Cells[1, 0].Value) == 1)
            {
                // A new filing needs the trade name in row 3, column 7 and an approval number. No
                // other field is checked for it.
                if (fpSpread1.Sheets[0].Cells[3, 7].Value == null || fpSpread1.Sheets[0].Cells[3, 7].Value.ToString() == "")
                {
                    MessageBox.Show("商品名称不能为空,请输入企业申报的商品名称!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Row _DRUG_BEGIN + 1, column 0 is the approval number of the first drug detail
                // row.
                if (fpSpread1.Sheets[0].Cells[_DRUG_BEGIN + 1, 0].Value == null || fpSpread1.Sheets[0].Cells[_DRUG_BEGIN + 1, 0].Value.ToString() == "")
                {
                    MessageBox.Show("药品批准文号不能为空,请输入药品的批准文号!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            else  //变更申报
            {
                // Both cells are unboxed straight to int, so they must hold int values when this
                // branch runs; it passes when either one is nonzero.
                if ((int)fpSpread1.Sheets[0].Cells[_DRUG_BEGIN, 1].Value == 0 && (int)fpSpread1.Sheets[0].Cells[_DRUG_BEGIN, 2].Value == 0)
                {
                    MessageBox.Show("请至少选择一项变更项目,否则无法保存或打印!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
        }

        public string myGetVar(string key)
        {
            // Returns null when the key is not in appSettings.
            return ConfigurationSettings.AppSettings[key];
        }

        /// <summary>
        /// 在DrugEnd行之前增加药品行
        /// </summary>
        private void AddDrugRows(int count)
        {
            // Zero or less adds nothing. Rows go in at DrugEnd's index and push it down: with
            // DrugEnd at 10 and count 3, rows 10 to 12 are new and DrugEnd moves to 13.
            if (count > 0)
                fpSpread1_Sheet1.AddRows(fpSpread1_Sheet1.GetRowFromTag(null, "DrugEnd").Index, count);
        }

        /// <summary>
        /// 药品行的单元格设为文本类型
        /// </summary>
        private void CreateDrugCell()
        {
            int nBegin, nEnd;
            // Global.GetChildRow sets the drug-row range, and the loop treats nEnd as exclusive.
            Global.GetChildRow(ref fpSpread1_Sheet1, out nBegin, out nEnd);
            for (int i = nBegin; i < nEnd; i++)
            {
                for (int j = 0; j < fpSpread1_Sheet1.ColumnCount; j++)
                {
                    // Only untyped cells are changed, so cells that already have a type keep it.
                    if (fpSpread1_Sheet1.Cells[i, j].CellType == null)
                        fpSpread1_Sheet1.Cells[i, j].CellType = new TextCellType();
                }
            }
        }

        /// <summary>
        /// 将药品数据写入药品行
        /// </summary>
        private void InitDrugData(DataTable dt)
        {
            Global.BindDrugRows(ref fpSpread1_Sheet1, dt, m_sDrugFields, 2);
        }

        /// <summary>
        /// 程序所在目录
        /// </summary>
        private string GetPath()
        {
            // JudgeDataValid appends \Profiles to this directory for the network lookup.
            return Application.StartupPath;
        }

        /// <summary>
        /// Applies one style to all four sides of the border.
        /// </summary>
        private static FarPoint.Win.ComplexBorder MakeBorder(SideStyle all)
        {
            return new FarPoint.Win.ComplexBorder(new FarPoint.Win.ComplexBorderSide(all));
        }

        /// <summary>
        /// Sides are given as left, top, right, bottom; layout calls often pass none on the left so
        /// adjacent cells don't draw the same edge twice.
        /// </summary>
        private static FarPoint.Win.ComplexBorder MakeBorder(SideStyle left, SideStyle top, SideStyle right, SideStyle bottom)
        {
            return new FarPoint.Win.ComplexBorder(
                new FarPoint.Win.ComplexBorderSide(left),
                new FarPoint.Win.ComplexBorderSide(top),
                new FarPoint.Win.ComplexBorderSide(right),
                new FarPoint.Win.ComplexBorderSide(bottom));
        }

        /// <summary>
        /// Each call returns a new instance; MaxLength caps the characters a cell accepts.
        /// </summary>
        private static TextCellType CreateWrapTextType(int maxLength)
        {
            TextCellType textType = new TextCellType();
            textType.MaxLength = maxLength;
            textType.Multiline = true;
            textType.WordWrap = true;
            return textType;
        }

        /// <summary>
        /// One value sets both the default date and the default time; dates show with "-" and a
        /// drop-down calendar.
        /// </summary>
        private static DateTimeCellType CreateDateType(System.Globalization.Calendar calendar, DateTime defaultValue)
        {
            DateTimeCellType dateType = new DateTimeCellType();
            dateType.Calendar = calendar;
            dateType.CalendarSurroundingDaysColor = SystemColors.GrayText;
            dateType.DateDefault = defaultValue;
            dateType.DateSeparator = "-";
            dateType.DropDownButton = true;
            dateType.MaximumTime = TimeSpan.Parse("23:59:59.9999999");
            dateType.SimpleEdit = true;
            dateType.TimeDefault = defaultValue;
            return dateType;
        }

        /// <summary>
        /// 设置单元格边框、字体并居中
        /// </summary>
        private Cell FormatCell(int row, int column, FarPoint.Win.IBorder border, float fontSize)
        {
            // A null border or a size of zero or less keeps the cell's current setting; both
            // alignments are always centred, so callers set another alignment after this call.
            Cell cell = this.fpSpread1_Sheet1.Cells.Get(row, column);
            if (border != null)
            {
                cell.Border = border;
            }
            if (fontSize > 0F)
            {
                cell.Font = new Font("宋体", fontSize);
            }
            cell.HorizontalAlignment = CellHorizontalAlignment.Center;
            cell.VerticalAlignment = CellVerticalAlignment.Center;
            return cell;
        }

        /// <summary>
        /// 设置只读的标题单元格
        /// </summary>
        private Cell CaptionCell(int row, int column, FarPoint.Win.IBorder border, float fontSize, string caption)
        {
            // Labels are locked and skipped by Tab; a null caption leaves the cell's value as it
            // is.
            Cell cell = FormatCell(row, column, border, fontSize);
            cell.Locked = true;
            cell.TabStop = false;
            if (caption != null)
            {
                cell.Value = caption;
            }
            return cell;
        }

        /// <summary>
        /// Cell tags set here are what GetCellFromTag and the Global helpers look for: 新申报 and
        /// 已备案药品信息变更 on row 1, field names on the inputs, DrugBegin on row 5 and DrugEnd on row 10.
        /// Merged areas use ColumnSpan on the first cell, while the covered cells are still
        /// formatted so their borders print. Load gets two handlers, DrugFiling_Load and then
        /// DrugFiling_LoadState, in that order.
        /// </summary>
        private void InitializeComponent()
        {
            System.Globalization.CultureInfo chineseCulture = new System.Globalization.CultureInfo("zh-CN", false);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrugFiling));
            SideStyle none = SideStyle.None;
            SideStyle thin = SideStyle.ThinLine;
            SideStyle medium = SideStyle.MediumLine;
            SideStyle twin = SideStyle.DoubleLine;
            Cell cell;

            this.fpSpread1 = new FpSpread();
            this.fpSpread1_Sheet1 = new SheetView();
            this.btnSave = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // fpSpread1
            // 
            this.fpSpread1.AccessibleDescription = "fpSpread1, 药品备案表, Row 0, Column 0, 北京市基本医疗保险、工伤保险和生育保险药品备案表";
            this.fpSpread1.AllowUserZoom = false;
            this.fpSpread1.ClipboardPasteToFill = true;
            this.fpSpread1.EditModePermanent = true;
            this.fpSpread1.EditModeReplace = true;
            this.fpSpread1.EnableCrossSheetReference = false;
            this.fpSpread1.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            this.fpSpread1.Location = new Point(0, 0);
            this.fpSpread1.MoveActiveOnFocus = false;
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.SelectionBlockOptions = SelectionBlockOptions.Cells;
            this.fpSpread1.Sheets.AddRange(new SheetView[] { this.fpSpread1_Sheet1 });
            this.fpSpread1.Size = new Size(814, 650);
            this.fpSpread1.TabIndex = 0;
            this.fpSpread1.TabStripInsertTab = false;
            this.fpSpread1.TabStripPolicy = TabStripPolicy.Always;
            this.fpSpread1.VerticalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
            this.fpSpread1.ButtonClicked += new EditorNotifyEventHandler(this.fpSpread1_CheckBoxClicked);
            this.fpSpread1.EditError += new EditErrorEventHandler(this.fpSpread1_EditError);
            // 
            // fpSpread1_Sheet1
            // 
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.SheetName = "药品备案表";
            this.fpSpread1_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;
            this.fpSpread1_Sheet1.ColumnCount = 9;
            this.fpSpread1_Sheet1.RowCount = 17;
            this.fpSpread1_Sheet1.AllowNoteEdit = false;
            this.fpSpread1_Sheet1.AllowTableCorner = true;
            this.fpSpread1_Sheet1.AutoCalculation = false;
            this.fpSpread1_Sheet1.AutoGenerateColumns = false;
            this.fpSpread1_Sheet1.AutoSortFrozenRows = false;
            this.fpSpread1_Sheet1.AutoSortTrailingFrozenRows = false;
            this.fpSpread1_Sheet1.AutoUpdateNotes = false;

            //标题行
            cell = CaptionCell(0, 0, MakeBorder(none), 0F, "北京市基本医疗保险、工伤保险和生育保险药品备案表");
            cell.ColumnSpan = 9;
            cell.Font = new Font("宋体", 16F, FontStyle.Bold);
            FormatCell(0, 1, MakeBorder(none, thin, thin, thin), 11F);
            FormatCell(0, 2, MakeBorder(none, thin, thin, thin), 0F);
            FormatCell(0, 3, MakeBorder(none, thin, thin, thin), 11F);
            FormatCell(0, 4, MakeBorder(none, thin, thin, thin), 11F);
            FormatCell(0, 5, MakeBorder(none, none, thin, none), 11F);
            for (int column = 6; column <= 8; column++)
            {
                FormatCell(0, column, null, 11F);
            }

            //申报类型
            CheckBoxCellType newFilingType = new CheckBoxCellType();
            newFilingType.BackgroundImage = new FarPoint.Win.Picture((Image)null, FarPoint.Win.RenderStyle.Normal, Color.White, 0, FarPoint.Win.HorizontalAlignment.Left, FarPoint.Win.VerticalAlignment.Top);
            newFilingType.Caption = " 新申报";
            newFilingType.TextIndeterminate = "新申报";
            cell = FormatCell(1, 0, null, 0F);
            cell.BackColor = Color.White;
            cell.CellType = newFilingType;
            cell.Font = new Font("宋体", 11F, FontStyle.Bold);
            cell.Tag = "新申报";
            CheckBoxCellType changeFilingType = new CheckBoxCellType();
            changeFilingType.Caption = " 已备案药品信息变更";
            cell = FormatCell(1, 1, null, 0F);
            cell.BackColor = Color.White;
            cell.CellType = changeFilingType;
            cell.ColumnSpan = 4;
            cell.Font = new Font("宋体", 11F, FontStyle.Bold);
            cell.HorizontalAlignment = CellHorizontalAlignment.Left;
            cell.Tag = "已备案药品信息变更";
            for (int column = 2; column <= 4; column++)
            {
                FormatCell(1, column, null, 0F);
            }
            CaptionCell(1, 5, null, 0F, null).ColumnSpan = 4;
            for (int column = 6; column <= 8; column++)
            {
                FormatCell(1, column, null, 0F);
            }

            //目录编号、通用名称
            CaptionCell(2, 0, MakeBorder(medium), 12F, "目录编号");
            cell = FormatCell(2, 1, MakeBorder(none, medium, medium, medium), 12F);
            cell.CellType = new TextCellType();
            cell.ColumnSpan = 3;
            cell.NoteIndicatorColor = Color.Blue;
            cell.Tag = "目录编号";
            FormatCell(2, 2, MakeBorder(none, medium, medium, medium), 12F);
            FormatCell(2, 3, MakeBorder(none, medium, medium, medium), 12F);
            CaptionCell(2, 4, MakeBorder(none, medium, medium, medium), 12F, "通用名称").ColumnSpan = 3;
            CaptionCell(2, 5, MakeBorder(none, medium, medium, medium), 12F, null);
            cell = FormatCell(2, 6, MakeBorder(none, medium, medium, medium), 12F);
            cell.NoteIndicatorColor = Color.Blue;
            cell.TabStop = false;
            cell.Tag = "";
            cell = FormatCell(2, 7, MakeBorder(none, medium, medium, medium), 12F);
            cell.ColumnSpan = 2;
            cell.Tag = "通用名称";
            FormatCell(2, 8, MakeBorder(none, medium, medium, medium), 12F);

            //目录名称、商品名称
            CaptionCell(3, 0, MakeBorder(medium, none, medium, medium), 12F, "目录名称");
            cell = FormatCell(3, 1, MakeBorder(none, none, medium, medium), 12F);
            cell.ColumnSpan = 3;
            cell.Tag = "目录名称";
            FormatCell(3, 2, MakeBorder(none, none, medium, medium), 12F);
            FormatCell(3, 3, MakeBorder(none, none, medium, medium), 12F);
            CaptionCell(3, 4, MakeBorder(none, none, medium, medium), 12F, "商品名称").ColumnSpan = 3;
            CaptionCell(3, 5, MakeBorder(none, none, medium, medium), 12F, null);
            cell = FormatCell(3, 6, MakeBorder(none, none, medium, medium), 12F);
            cell.NoteIndicatorColor = Color.Blue;
            cell.TabStop = false;
            cell.Tag = "";
            cell = FormatCell(3, 7, MakeBorder(none, none, medium, medium), 12F);
            cell.ColumnSpan = 2;
            cell.Tag = "商品名称";
            FormatCell(3, 8, MakeBorder(none, none, medium, medium), 12F);

            //目录剂型、剂型
            CaptionCell(4, 0, MakeBorder(medium, none, medium, none), 12F, "目录剂型");
            cell = FormatCell(4, 1, MakeBorder(none, none, medium, none), 12F);
            cell.ColumnSpan = 3;
            cell.Tag = "目录剂型";
            FormatCell(4, 2, MakeBorder(none, none, medium, none), 12F);
            FormatCell(4, 3, MakeBorder(none, none, medium, none), 12F);
            CaptionCell(4, 4, MakeBorder(none, none, medium, none), 12F, "剂型").ColumnSpan = 3;
            CaptionCell(4, 5, MakeBorder(none, none, medium, none), 12F, null);
            cell = FormatCell(4, 6, MakeBorder(none, none, medium, none), 12F);
            cell.TabStop = false;
            cell.Tag = "";
            cell = FormatCell(4, 7, MakeBorder(none, none, medium, none), 12F);
            cell.ColumnSpan = 2;
            cell.Tag = "剂型";
            FormatCell(4, 8, MakeBorder(none, none, medium, medium), 12F);

            //药品明细表头
            CaptionCell(5, 0, MakeBorder(medium, twin, medium, medium), 12F, "药品批准文号").Tag = "药品批准文号";
            cell = CaptionCell(5, 1, MakeBorder(none, twin, medium, medium), 12F, "规格");
            cell.ColumnSpan = 3;
            cell.Tag = "规格";
            FormatCell(5, 2, MakeBorder(none, twin, medium, medium), 12F);
            CaptionCell(5, 3, MakeBorder(none, twin, medium, medium), 12F, null).Tag = "";
            cell = CaptionCell(5, 4, MakeBorder(none, twin, medium, medium), 12F, "包材");
            cell.ColumnSpan = 3;
            cell.Tag = "包材";
            CaptionCell(5, 5, MakeBorder(none, twin, medium, medium), 12F, null).Tag = "";
            CaptionCell(5, 6, MakeBorder(none, twin, medium, medium), 12F, null).Tag = "";
            CaptionCell(5, 7, MakeBorder(none, twin, medium, medium), 12F, "装量").Tag = "装量";
            CaptionCell(5, 8, MakeBorder(none, twin, medium, medium), 12F, "单位").Tag = "单位";

            //药品明细行
            for (int row = 6; row <= 9; row++)
            {
                SideStyle bottom = row == 9 ? twin : medium;
                FormatCell(row, 0, MakeBorder(medium, none, medium, bottom), 12F).CellType = new TextCellType();
                for (int column = 1; column <= 5; column++)
                {
                    cell = FormatCell(row, column, MakeBorder(none, none, medium, bottom), 12F);
                    cell.CellType = CreateWrapTextType(65535);
                    if (column == 1 || column == 4)
                    {
                        cell.ColumnSpan = 3;
                    }
                }
                for (int column = 6; column <= 8; column++)
                {
                    TextCellType shortTextType = new TextCellType();
                    shortTextType.MaxLength = 55;
                    FormatCell(row, column, MakeBorder(none, none, medium, bottom), 12F).CellType = shortTextType;
                }
            }

            //适应症
            TextCellType indicationCaptionType = new TextCellType();
            indicationCaptionType.Multiline = true;
            cell = CaptionCell(10, 0, MakeBorder(medium, none, medium, none), 12F, "药品说明书\r\n适应症");
            cell.CellType = indicationCaptionType;
            cell = FormatCell(10, 1, MakeBorder(none, none, medium, none), 12F);
            cell.CellType = CreateWrapTextType(65556);
            cell.ColumnSpan = 8;
            cell.Tag = "药品适应症";
            for (int column = 2; column <= 5; column++)
            {
                FormatCell(10, column, MakeBorder(none, none, medium, none), 12F);
            }
            for (int column = 6; column <= 8; column++)
            {
                FormatCell(10, column, MakeBorder(none, none, medium, medium), 12F);
            }

            //用法用量
            TextCellType dosageCaptionType = new TextCellType();
            dosageCaptionType.Multiline = true;
            cell = CaptionCell(11, 0, MakeBorder(medium), 12F, "药品说明书\r\n用法用量");
            cell.CellType = dosageCaptionType;
            cell = FormatCell(11, 1, MakeBorder(none, medium, medium, medium), 12F);
            cell.CellType = CreateWrapTextType(65536);
            cell.ColumnSpan = 8;
            cell.Tag = "药品用法用量";
            for (int column = 2; column <= 5; column++)
            {
                FormatCell(11, column, MakeBorder(none, medium, medium, medium), 12F);
            }
            for (int column = 6; column <= 8; column++)
            {
                FormatCell(11, column, MakeBorder(none, none, medium, medium), 12F);
            }

            //生产企业
            CaptionCell(12, 0, MakeBorder(medium, none, medium, medium), 12F, "药品生产企业名称");
            cell = FormatCell(12, 1, MakeBorder(none, none, medium, medium), 12F);
            cell.ColumnSpan = 8;
            cell.Tag = "药品生产企业名称";
            for (int column = 2; column <= 7; column++)
            {
                FormatCell(12, column, MakeBorder(none, none, medium, medium), 12F);
            }
            cell = FormatCell(12, 8, MakeBorder(none, none, medium, medium), 12F);
            cell.BackColor = Color.White;
            cell.Locked = false;

            //申报企业
            CaptionCell(13, 0, MakeBorder(medium, none, medium, medium), 12F, "药品申报企业名称");
            cell = FormatCell(13, 1, MakeBorder(none, none, none, medium), 12F);
            cell.ColumnSpan = 6;
            cell.Tag = "药品申报企业名称";
            for (int column = 2; column <= 5; column++)
            {
                FormatCell(13, column, MakeBorder(none, none, medium, medium), 12F);
            }
            CaptionCell(13, 6, MakeBorder(none, none, medium, medium), 12F, null).HorizontalAlignment = CellHorizontalAlignment.Left;
            CaptionCell(13, 7, MakeBorder(none, none, none, medium), 12F, "（盖章）");
            cell = FormatCell(13, 8, MakeBorder(none, none, medium, medium), 12F);
            cell.HorizontalAlignment = CellHorizontalAlignment.Left;
            cell.Locked = true;

            //申报人
            CaptionCell(14, 0, MakeBorder(medium, none, medium, medium), 12F, "申报人");
            cell = FormatCell(14, 1, MakeBorder(none, none, none, medium), 12F);
            cell.HorizontalAlignment = CellHorizontalAlignment.General;
            cell.Locked = true;
            cell.Value = "姓名：     ";
            cell = FormatCell(14, 2, MakeBorder(none, none, none, medium), 12F);
            cell.Locked = false;
            cell.Tag = "申报人姓名";
            cell = FormatCell(14, 3, MakeBorder(none, none, none, medium), 12F);
            cell.ColumnSpan = 2;
            cell.HorizontalAlignment = CellHorizontalAlignment.Left;
            cell.Locked = true;
            cell.Value = "联系电话：";
            cell = FormatCell(14, 4, MakeBorder(none, none, none, medium), 12F);
            cell.HorizontalAlignment = CellHorizontalAlignment.General;
            cell.Locked = true;
            cell = FormatCell(14, 5, MakeBorder(none, none, medium, medium), 12F);
            cell.ColumnSpan = 2;
            System.Globalization.NumberFormatInfo phoneFormat = (System.Globalization.NumberFormatInfo)chineseCulture.NumberFormat.Clone();
            cell.ParseFormatInfo = phoneFormat;
            phoneFormat.NumberDecimalDigits = 0;
            phoneFormat.NumberGroupSizes = new int[] { 0 };
            cell.ParseFormatString = "n";
            cell.Tag = "申报人联系电话";
            CaptionCell(14, 6, MakeBorder(none, none, medium, medium), 12F, null);
            CaptionCell(14, 7, MakeBorder(none, none, medium, medium), 12F, "申报时间");
            cell = FormatCell(14, 8, MakeBorder(none, none, medium, medium), 12F);
            cell.CellType = CreateDateType((System.Globalization.Calendar)resources.GetObject("dateTimeCellType3.Calendar"), new DateTime(2011, 3, 8, 0, 0, 0, 0));
            cell.TabStop = false;
            cell.Tag = "申报时间";

            //接收人
            CaptionCell(15, 0, MakeBorder(medium, none, medium, medium), 12F, "接收人");
            cell = FormatCell(15, 1, MakeBorder(none, none, none, medium), 12F);
            cell.HorizontalAlignment = CellHorizontalAlignment.General;
            cell.Locked = true;
            cell.Value = "姓名：      ";
            cell = FormatCell(15, 2, MakeBorder(none, none, medium, medium), 12F);
            cell.ColumnSpan = 5;
            cell.Locked = true;
            cell.Tag = "接收人姓名";
            FormatCell(15, 3, MakeBorder(none, none, medium, medium), 12F);
            FormatCell(15, 4, MakeBorder(none, none, medium, medium), 12F).Locked = true;
            cell = FormatCell(15, 5, MakeBorder(none, none, medium, medium), 12F);
            cell.Locked = true;
            cell.Tag = "市医保中心经办人联系方式";
            CaptionCell(15, 6, MakeBorder(none, none, medium, medium), 12F, null);
            CaptionCell(15, 7, MakeBorder(none, none, medium, medium), 12F, "接收时间").Tag = "";
            cell = FormatCell(15, 8, MakeBorder(none, none, medium, medium), 12F);
            cell.CellType = CreateDateType((System.Globalization.Calendar)resources.GetObject("dateTimeCellType4.Calendar"), new DateTime(2011, 3, 8, 17, 31, 1, 0));
            cell.Locked = true;
            cell.TabStop = false;
            cell.Tag = "接收时间";

            //填表说明
            TextCellType noteType = new TextCellType();
            noteType.Multiline = true;
            noteType.WordWrap = true;
            cell = this.fpSpread1_Sheet1.Cells.Get(16, 0);
            cell.CellType = noteType;
            cell.ColumnSpan = 9;
            cell.Font = new Font("宋体", 11F);
            cell.HorizontalAlignment = CellHorizontalAlignment.Left;
            cell.Locked = true;
            cell.TabStop = false;
            cell.Value = resources.GetString("resource.Value");

            this.fpSpread1_Sheet1.ColumnFooterSheetCornerStyle.HorizontalAlignment = CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.ColumnFooterSheetCornerStyle.NoteIndicatorColor = Color.Red;
            this.fpSpread1_Sheet1.ColumnFooterSheetCornerStyle.Parent = "CornerEnhanced";
            this.fpSpread1_Sheet1.ColumnFooterSheetCornerStyle.VerticalAlignment = CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.ColumnHeader.DefaultStyle.HorizontalAlignment = CellHorizontalAlignment.Center;
            this.fpSpread1_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = Color.Red;
            this.fpSpread1_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
            this.fpSpread1_Sheet1.ColumnHeader.DefaultStyle.VerticalAlignment = CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.ColumnHeader.Visible = false;
            float[] columnWidths = new float[] { 138F, 42F, 72F, 35F, 39F, 29F, 73F, 123F, 87F };
            for (int column = 0; column < columnWidths.Length; column++)
            {
                this.fpSpread1_Sheet1.Columns.Get(column).Width = columnWidths[column];
            }
            this.fpSpread1_Sheet1.DefaultStyle.BackColor = Color.FromArgb(192, 255, 192);
            this.fpSpread1_Sheet1.DefaultStyle.NoteIndicatorColor = Color.Red;
            this.fpSpread1_Sheet1.DefaultStyle.Parent = "DataAreaDefault";
            this.fpSpread1_Sheet1.HorizontalGridLine = new GridLine(GridLineType.None);
            this.fpSpread1_Sheet1.LockBackColor = Color.White;
            this.fpSpread1_Sheet1.NullBackColor = SystemColors.Window;
            this.fpSpread1_Sheet1.PrintInfo.Centering = Centering.Both;
            this.fpSpread1_Sheet1.PrintInfo.Preview = true;
            this.fpSpread1_Sheet1.PrintInfo.ShowBorder = false;
            this.fpSpread1_Sheet1.PrintInfo.ShowColumnFooterEachPage = false;
            this.fpSpread1_Sheet1.PrintInfo.ShowGrid = false;
            this.fpSpread1_Sheet1.PrintInfo.ShowPrintDialog = true;
            this.fpSpread1_Sheet1.PrintInfo.ShowShadows = false;
            this.fpSpread1_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread1_Sheet1.RowHeader.Visible = false;
            this.fpSpread1_Sheet1.Rows.Get(0).Height = 34F;
            this.fpSpread1_Sheet1.Rows.Get(0).VerticalAlignment = CellVerticalAlignment.Center;
            this.fpSpread1_Sheet1.Rows.Get(1).Font = new Font("宋体", 11F);
            this.fpSpread1_Sheet1.Rows.Get(1).Height = 60F;
            this.fpSpread1_Sheet1.Rows.Get(1).HorizontalAlignment = CellHorizontalAlignment.Center;
            for (int row = 2; row <= 4; row++)
            {
                this.fpSpread1_Sheet1.Rows.Get(row).Height = 34F;
                this.fpSpread1_Sheet1.Rows.Get(row).VerticalAlignment = CellVerticalAlignment.Center;
            }
            this.fpSpread1_Sheet1.Rows.Get(5).Height = 55F;
            this.fpSpread1_Sheet1.Rows.Get(5).Tag = "DrugBegin";
            this.fpSpread1_Sheet1.Rows.Get(5).VerticalAlignment = CellVerticalAlignment.Center;
            for (int row = 6; row <= 9; row++)
            {
                this.fpSpread1_Sheet1.Rows.Get(row).Height = 34F;
                this.fpSpread1_Sheet1.Rows.Get(row).Tag = "";
            }
            this.fpSpread1_Sheet1.Rows.Get(10).Height = 145F;
            this.fpSpread1_Sheet1.Rows.Get(10).Tag = "DrugEnd";
            this.fpSpread1_Sheet1.Rows.Get(11).Height = 145F;
            for (int row = 12; row <= 15; row++)
            {
                this.fpSpread1_Sheet1.Rows.Get(row).Height = 34F;
            }
            this.fpSpread1_Sheet1.Rows.Get(16).Height = 153F;
            this.fpSpread1_Sheet1.Rows.Get(16).Locked = true;
            this.fpSpread1_Sheet1.SelectionBackColor = Color.FromArgb(255, 255, 192);
            this.fpSpread1_Sheet1.SelectionForeColor = Color.Black;
            this.fpSpread1_Sheet1.SelectionStyle = SelectionStyles.Both;
            this.fpSpread1_Sheet1.VerticalGridLine = new GridLine(GridLineType.None);
            this.fpSpread1_Sheet1.ReferenceStyle = ReferenceStyle.A1;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(504, 665);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(666, 665);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "退出";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(585, 665);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(75, 23);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.PaleGreen;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Font = new Font("宋体", 11F);
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(639, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(158, 650);
            this.label1.TabIndex = 5;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // DrugFiling
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(810, 699);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.fpSpread1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "DrugFiling";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "药品备案表";
            this.FormClosing += new FormClosingEventHandler(this.DrugFiling_FormClosing);
            this.Load += new EventHandler(this.DrugFiling_Load);
            this.Load += new EventHandler(this.DrugFiling_LoadState);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).EndInit();
            this.ResumeLayout(false);
        }

   }
}
