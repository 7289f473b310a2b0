/*
 * Static helpers for a FarPoint Spread form that edits one main record plus a block of drug rows,
 * stored in an Access database file. Cells are found by their Tag. The drug block is the rows
 * strictly between the rows tagged "DrugBegin" and "DrugEnd", and its columns come from the Tags
 * of the child field names from nFieldStart onward. LoadAndBind reads the main row and its child
 * rows into the sheet, and BindDrugRows stores each child record's ID in its row's Tag. SaveData
 * builds the main statement, runs it in a transaction, and then runs one statement per drug row,
 * updating those Tags as it goes. A non-empty row Tag therefore means the row already has a saved
 * record with that ID, and the SQL builders choose UPDATE or DELETE over INSERT from it.
 */
using System;
using System.Collections.Generic;
using FarPoint.Win.Spread;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections;
using System.IO;
using System.Data;

namespace 药品资质备案信息采集
{
    public class Global
    {
        /// <summary>
        /// 设置单元格TabStop属性，使只有未锁住的单元格可以使用键盘导航
        /// </summary>
        /// <param name="fpSpread"></param>
        public static void SetTabStop(ref SheetView fpSpread)
        {
            // Visits every cell column by column. A locked cell is removed from Tab navigation. An
            // unlocked cell keeps its TabStop value, gets a text cell type if it has none, and is
            // aligned left and centred vertically. Locked is read only at the time of this call,
            // so cells locked afterwards keep their old TabStop.
            for (int i = 0; i < fpSpread.ColumnCount; i++)
            {
                for (int j = 0; j < fpSpread.RowCount; j++)
                {
                    // Any exception raised for one cell is swallowed, and the loop goes on with
                    // the next cell.
                    try
                    {
                        Cell cell = fpSpread.Cells[j, i];
                        if (cell.Locked)
                            cell.TabStop = false;
                        else
                        {
                            // Only a missing cell type is replaced, so cells that already have a
                            // type, such as check boxes, keep it.
                            if (cell.CellType == null)
                            {
                                cell.CellType = new FarPoint.Win.Spread.CellType.TextCellType();
                            }
                            cell.HorizontalAlignment = CellHorizontalAlignment.Left;
                            cell.VerticalAlignment = CellVerticalAlignment.Center;
                        }
                    }
                    catch (SystemException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 验证表单是否有效
        /// </summary>
        /// <param name="fpSpread"></param>
        /// <param name="sFields"></param>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        public static bool ValidateForm(SheetView fpSpread, string[] sFields,string[] sFieldsNullable, ref string sMsg, ArrayList leechdom)
        {
            // The header is always assigned, even when the method returns true. A field counts as
            // missing when no cell has its Tag or the cell's text is empty, and it is not listed
            // in sFieldsNullable. For example, with sFields {"A","B"}, sFieldsNullable {"B"} and
            // both cells empty, the result is false and the message ends with the line "A" in
            // quotes.
            bool bRet = true;
            sMsg = "必须输入以下信息:\r\n";
            foreach (string s in sFields)
            {
                Cell cell = fpSpread.GetCellFromTag(null, s);
                if (cell == null || string.IsNullOrEmpty(cell.Text))
                {
                    {
                        bool bIsInArray = false;
                        // Same exact, case-sensitive match as IsInArray, written inline.
                        foreach (string ss in sFieldsNullable)
                        {
                            if (s == ss)
                            {
                                bIsInArray = true;
                                break;
                            }
                        }
                        if (!bIsInArray)
                        {
                            sMsg += "\"" + s + "\"\r\n";
                            bRet = false;
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Exact, case-sensitive string comparison; an empty array gives false.
        /// </summary>
        public static bool IsInArray(string sFind, string[] sArray)
        {
            bool bRet = false;
            foreach (string s in sArray)
            {
                if (s == sFind)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// 验证新申报和已备案药品信息变更是否至少选了一个
        /// </summary>
        /// <param name="fpSpread"></param>
        /// <returns></returns>
        public static bool ValidateBAFlag(SheetView fpSpread)
        {
            // Both cells are looked up by Tag. If either Tag is missing, both flags stay false and
            // the method returns false, so the check fails instead of throwing.
            Cell cell1 = fpSpread.GetCellFromTag(null, "新申报");
            Cell cell2 = fpSpread.GetCellFromTag(null, "已备案药品信息变更");
            bool bNewFiling = false,bChangeFiling=false;
            if (cell1 != null && cell2 != null)
            {
                // A cell that was never ticked has a null Value and counts as unchecked. The cast
                // expects a boolean, as a check-box cell holds.
                if (cell1.Value != null)
                    bNewFiling = (bool)cell1.Value;
                if (cell2.Value != null)
                    bChangeFiling = (bool)cell2.Value;                
            }
            if (bNewFiling == false && bChangeFiling == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查药品信息是否有效
        /// </summary>
        /// <param name="fpSpread"></param>
        /// <returns></returns>
        public static bool ValidateDrugInfo(ref SheetView fpSpread,string[] sFields, string[] sFieldsNullable, int nFieldStart, out string sMessage)
        {
            int nBegin, nEnd;
            bool bRet = true;
            sMessage = "必须填写药品信息：\r\n";
            // Throws when either marker row is missing.
            GetChildRow(ref fpSpread, out nBegin, out nEnd);

            int[] nChildColumn = GetChildColumn(ref fpSpread, sFields, nFieldStart);
            // Covers each drug row between the markers; the marker rows themselves are not
            // checked.
            for (int i = nBegin; i < nEnd; i++)
            {
                // A row is checked only if at least one of its field cells has text. Fully blank
                // rows are ignored, so unused lines in the block never fail validation.
                bool bRowValid = false;
                for (int j = nFieldStart; j < sFields.Length; j++)
                {
                    Cell cell = fpSpread.Cells[i, nChildColumn[j - nFieldStart]];
                    if (cell != null)
                    {
                        if (!string.IsNullOrEmpty(cell.Text))
                        {
                            bRowValid = true;
                            break;
                        }
                    }
                }

                // In a row that has been started, each empty field not listed as nullable is
                // reported. The same name is added once for each incomplete row, so two rows both
                // missing "X" list "X" twice.
                if (bRowValid)
                {
                    for (int j = nFieldStart; j < sFields.Length; j++)
                    {
                        Cell cell = fpSpread.Cells[i, nChildColumn[j - nFieldStart]];
                        if (cell != null)
                        {
                            string sText = cell.Text;
                            if (string.IsNullOrEmpty(sText))
                            {
                                if (!IsInArray(sFields[j], sFieldsNullable))
                                {
                                    bRet = false;
                                    sMessage += "\"" + sFields[j] + "\"\r\n";
                                }
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Maps each field from nFieldStart onward to the column index of the cell tagged with its
        /// name. The result is indexed by j - nFieldStart. For example, five fields with
        /// nFieldStart 2 give a three-element array for sFields[2] through sFields[4].
        /// </summary>
        public static int[] GetChildColumn(ref SheetView fpSpread, string[] sFields,int nFieldStart)
        {
            int[] r = new int[sFields.Length - nFieldStart];
            for (int j = nFieldStart; j < sFields.Length; j++)
            {
                Cell cell = fpSpread.GetCellFromTag(null, sFields[j]);
                if (cell != null)
                {
                    r[j - nFieldStart] = cell.Column.Index;
                }
                else
                {
                    // One missing Tag shows a message and drops the whole mapping by returning
                    // null.
                    MessageBox.Show("没有找到数据项\"" + sFields[j] + "\"");
                    return null;
                }
            }

            return r;
        }

        /// <summary>
        /// Returns a half-open range that excludes both marker rows. For example, DrugBegin at
        /// index 10 and DrugEnd at index 16 give 11 and 16, so loops written as i &lt; nRowEnd
        /// cover rows 11 to 15.
        /// </summary>
        public static void GetChildRow(ref SheetView fpSpread, out int nRowBegin, out int nRowEnd)
        {
            Row rowBegin = fpSpread.GetRowFromTag(null, "DrugBegin");
            Row rowEnd = fpSpread.GetRowFromTag(null, "DrugEnd");
            if (rowBegin == null || rowEnd == null)
                throw (new Exception("无法获取药品信息设置！"));
            nRowBegin = rowBegin.Index + 1;
            nRowEnd = rowEnd.Index;
        }

        /// <summary>
        /// 得到药品信息的INSERT或UPDATE语句
        /// </summary>
        /// <param name="fpSpread">电子表格控件</param>
        /// <param name="sId">登记表中的编号</param>
        /// <returns></returns>
        public static List<string> GetChildrenInsertOrUpdateSQL(ref SheetView fpSpread, string sId, enumTableType sType, int nFieldStart, string sTableName, string[] sFields, string[] sFieldsNullable)
        {
            int nBegin,nEnd;
            // Throws if the marker rows are missing, and the exception goes to the caller.
            GetChildRow(ref fpSpread, out nBegin, out nEnd);

            int[] nChildColumn = GetChildColumn(ref fpSpread, sFields, nFieldStart);

           
            List<string> sRet = new List<string>();
            for (int i = nBegin; i < nEnd; i++)
            {
                string sSql;
                string sValues;
                // The row Tag holds the ID of the saved drug record; null or empty means the row
                // has never been saved.
                string sUpdateId = fpSpread.Rows[i].Tag==null?null:fpSpread.Rows[i].Tag.ToString();
                bool bUpdate = true;
                if (string.IsNullOrEmpty(sUpdateId))
                {
                    bUpdate = false;
                }
                if (!bUpdate)
                {
                    // A new drug record is tied to its owner by the main record ID and the table
                    // type's integer value, both written as quoted literals. For example, with sId
                    // "3", a type value of 1 and one filled field "规格" = "10mg", the result is
                    // INSERT INTO T (所属表ID,所属表类型,规格)VALUES('3','1','10mg').
                    sSql = "INSERT INTO " + sTableName + " (所属表ID,所属表类型";
                    sValues = "VALUES('" + sId + "','" + ((int)sType).ToString() + "'";
                }
                else
                {
                    // For a saved row, the statement becomes, for example, UPDATE T SET[规格]='10mg'
                    // WHERE ID=7 when the Tag is 7. The bracketed name follows SET directly.
                    sSql = "UPDATE " + sTableName + " SET";
                    sValues = "";
                }
                bool bNeedSave = false;
                // Only cells with text become columns. An INSERT omits empty columns, and an
                // UPDATE leaves the columns of empty cells unchanged, so clearing one cell of a
                // saved row does not clear that column.
                for (int j = nFieldStart; j < sFields.Length; j++)
                {
                    Cell cell = fpSpread.Cells[i, nChildColumn[j - nFieldStart]];
                    if (cell != null)
                    {
                        if (!string.IsNullOrEmpty(cell.Text))
                        {
                            string item = sFields[j];
                            string value = cell.Text;
                            bNeedSave = true;
                            if (!bUpdate)
                            {
                                sSql += ",";
                                sValues += ",";
                                sSql += item;
                                sValues += "'" + EscapeString(value) + "'";
                            }
                            else
                            {
                                // A comma is needed only after the first assignment, which is the
                                // only time the text still ends with " SET".
                                if (!sSql.EndsWith(" SET"))
                                    sSql += ",";
                                sSql += "["+item+"]='" + EscapeString(value) + "'";
                            }
                        }
                    }
                }

                if (!bUpdate)
                {
                    sSql += ")";
                    sValues += ")";
                }
                else
                    sSql += " WHERE ID=" + sUpdateId;

                // A row with a Tag and no filled cells is deleted from the drug table, so clearing
                // a row removes its saved record. A row without a Tag and no filled cells gets a
                // null entry, so the list keeps one entry for each drug row.
                if (bNeedSave)
                    sRet.Add(sSql + sValues);
                else if (!string.IsNullOrEmpty(sUpdateId))
                {
                    // Built when a saved row has no text left; it uses the same Tag value as the
                    // WHERE clause of an UPDATE.
                    string sSqlDelete = String.Format("DELETE from {0} where ID={1}", sTableName, sUpdateId);
                    sRet.Add(sSqlDelete);
                }
                else
                    sRet.Add(null);
            }

            return sRet;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal. For
        /// example, it's becomes it''s.
        /// </summary>
        public static string EscapeString(string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Returns its argument as it is. The doubled quotes added by EscapeString exist only in
        /// the SQL literal, and the database stores a single quote.
        /// </summary>
        public static string UnEscapeString(string s)
        {
            return s;
        }

        public static string EscapeStringForSearch(string s)
        {
            // Escapes text for use in a LIKE pattern as well as a quoted literal. "[" is replaced
            // before "%" and "?", so the brackets added around those characters are not escaped
            // again. For example, 50% becomes 50[%] and a[b becomes a[[]b.
            string sNew = s.Replace("'", "''");
            sNew = sNew.Replace("[", "[[]");
            sNew = sNew.Replace("%", "[%]");
            sNew = sNew.Replace("?", "[?]");
            return sNew;
        }

        /// <summary>
        /// 得到模版的INSERT或UPDATE SQL语句
        /// </summary>
        /// <param name="fpSpread"></param>
        /// <returns></returns>
        public static string GetInsertOrUpdateSQL(ref SheetView fpSpread, string sId, string sTableName, string[] sFields, string[] sFieldsNullable,ArrayList leechdom)
        {
            // A non-empty sId selects an UPDATE of that record; otherwise an INSERT is built. For
            // an INSERT, sValues collects the values in the same order as the column list.
            bool bUpdate = false;
            string sSql = "";
            string sValues = "";
            if (!string.IsNullOrEmpty(sId))
            {
                bUpdate = true;
                // The mixed-case "Update" prefix does not pass SaveData's case-sensitive
                // StartsWith("INSERT") test, so an update never reads a new ID.
                sSql = "Update " + sTableName + " SET ";
            }
            else
            {
                sSql = "INSERT INTO " + sTableName + "(";
                sValues = " VALUES(";
            }

            // nStep counts the columns written so far and decides whether a comma goes before the
            // next one; it is also the signal, at the end, that anything was written at all.
            int nStep = 0;
            foreach (string sField in sFields)
            {
                // The ID column is never written, in either case.
                if (sField.ToUpper() == "ID")
                    continue;
                if (sField.ToUpper() == "AK090")
                {
                    // AK090 is written only when exactly one catalog entry is selected. Its
                    // sAKA090 value goes into the SQL without quotes.
                    if (leechdom != null && leechdom.Count == 1)
                    {
                        LeechdomInfo li = (LeechdomInfo)leechdom[0];
                        if (!string.IsNullOrEmpty(li.sAKA090))
                        {
                            if (nStep > 0)
                            {
                                sSql += ",";
                                sValues += ",";
                            }

                            // An UPDATE takes the "AK090=value" form; an INSERT puts the value in
                            // the VALUES list.
                            sSql += bUpdate ? sField + "=" + li.sAKA090 : sField;
                            // In an UPDATE, sValues still grows here, but only sSql is returned,
                            // so the extra text is dropped.
                            sValues += li.sAKA090;
                            nStep++;
                        }
                    }

                    continue;
                }

                if (sField == "备案标识")
                {
                    // 备案标识 is always written. Its value is "新申报" when that check cell is ticked
                    // and "已备案药品信息变更" otherwise, so a missing or unticked cell stores the second
                    // value. The stored text is also the Tag of the matching check cell, which
                    // LoadAndBind uses to tick it again.
                    Cell c = fpSpread.GetCellFromTag(null, "新申报");
                    bool bNewFiling = false;
                    if (c != null && c.Value != null)
                        bNewFiling = (bool)c.Value;
                    string sValue = bNewFiling ? "新申报" : "已备案药品信息变更";


                    if (nStep > 0)
                    {
                        sSql += ",";
                        sValues += ",";
                    }
                    if (!bUpdate)
                    {
                        sSql += "[" + sField + "]";
                        sValues += "'" + sValue + "'";
                    }
                    else
                        sSql += "[" + sField + "]='" + sValue + "'";

                    nStep++;

                    continue;
                }

                if (sField.ToUpper() == "AK0901")
                {
                    // AK0901 takes the first catalog entry whenever there is at least one.
                    if (leechdom != null && leechdom.Count >= 1)
                    {
                        LeechdomInfo li = (LeechdomInfo)leechdom[0];
                        if (!string.IsNullOrEmpty(li.sAKA090))
                        {
                            if (nStep > 0)
                            {
                                sSql += ",";
                                sValues += ",";
                            }
                            
                            sSql += bUpdate ? sField + "=" + li.sAKA090 : sField;
                            sValues += li.sAKA090;
                            nStep++;
                        }
                    }

                    continue;
                }
                if (sField.ToUpper() == "AK0902")
                {
                    // AK0902 needs at least two entries and takes the second.
                    if (leechdom != null && leechdom.Count >= 2)
                    {
                        LeechdomInfo li = (LeechdomInfo)leechdom[1];
                        if (!string.IsNullOrEmpty(li.sAKA090))
                        {
                            if (nStep > 0)
                            {
                                sSql += ",";
                                sValues += ",";
                            }

                            sSql += bUpdate ? sField + "=" + li.sAKA090 : sField;
                            sValues += li.sAKA090;
                            nStep++;
                        }
                    }

                    continue;
                }

                {
                    // Every other field comes from the cell with its Tag. Missing or empty cells
                    // are left out, so an UPDATE does not clear those columns.
                    Cell cell = fpSpread.GetCellFromTag(null, sField);
                    if (cell != null && !string.IsNullOrEmpty(cell.Text))
                    {
                        if (nStep > 0)
                        {
                            sSql += ",";
                            sValues += ",";
                        }

                        if (!bUpdate)
                        {
                            sSql += "[" + sField + "]";
                            sValues += "'" + EscapeString(cell.Text) + "'";
                        }
                        else
                            sSql += "[" + sField + "]='" + EscapeString(cell.Text) + "'";
                        nStep++;
                    }
                }
            }

            // Null means there was nothing to write.
            if (nStep == 0)
                return null;

            // For example, the fields ID and 名称, with "x" typed into the 名称 cell, give INSERT INTO
            // T([名称]) VALUES('x').
            if (!bUpdate)
            {
                sSql += ")";
                sValues += ")";
                return sSql + sValues;
            }
            else
            {
                sSql += " WHERE ID=" + sId;
                return sSql;
            }
        }

       
        /// <summary>
        /// 锁住目录相关绑定单元格
        /// </summary>
        /// <param name="fpSpread"></param>
        /// <param name="tableType"></param>
        public static void LockLeechdom(ref FarPoint.Win.Spread.SheetView fpSpread,enumTableType tableType)
        {
            // Normal and Alteration lock the three catalog cells, and PriceManager locks both sets
            // of comparison cells. Any other type locks nothing, and Tags that are not found are
            // skipped.
            if (tableType == enumTableType.Normal || tableType == enumTableType.Alteration)
            {
                Cell cell1 = fpSpread.GetCellFromTag(null, "目录编号");
                Cell cell2 = fpSpread.GetCellFromTag(null, "目录名称");
                Cell cell3 = fpSpread.GetCellFromTag(null, "目录剂型");
                if (cell1 != null)
                    cell1.Locked = true;
                if (cell2 != null)
                    cell2.Locked = true;
                if (cell3 != null)
                    cell3.Locked = true;
            }
            if (tableType == enumTableType.PriceManager)
            {
                Cell cell1 = fpSpread.GetCellFromTag(null, "目录中对比参照目录编号1");
                Cell cell2 = fpSpread.GetCellFromTag(null, "目录中对比参照目录名称1");
                Cell cell3 = fpSpread.GetCellFromTag(null, "目录中对比参照目录剂型1");
                Cell cell4 = fpSpread.GetCellFromTag(null, "目录中对比参照目录编号2");
                Cell cell5 = fpSpread.GetCellFromTag(null, "目录中对比参照目录名称2");
                Cell cell6 = fpSpread.GetCellFromTag(null, "目录中对比参照目录剂型2");
                if (cell1 != null)
                    cell1.Locked = true;
                if (cell2 != null)
                    cell2.Locked = true;
                if (cell3 != null)
                    cell3.Locked = true;
                if (cell4 != null)
                    cell4.Locked = true;
                if (cell5 != null)
                    cell5.Locked = true;
                if (cell6 != null)
                    cell6.Locked = true;
            }
        }

        /// <summary>
        /// One selected catalog entry. sCode, sName and sDosage fill the catalog cells, and sAKA090
        /// is written unquoted into the AK090, AK0901 and AK0902 columns.
        /// </summary>
        public struct LeechdomInfo
        {
            public string sCode;
            public string sName;
            public string sDosage;
            public string sAKA090;
        }
        public static void BindLeechdom(ref FarPoint.Win.Spread.SheetView fpSpread, enumTableType tableType, ArrayList leechdom)
        {
            // With no list, nothing is filled and nothing is locked.
            if (leechdom == null)
                return;
             if(tableType == enumTableType.Normal || tableType == enumTableType.Alteration)
             {
                 // The first entry fills the single catalog block.
                 Cell cell1 = fpSpread.GetCellFromTag(null, "目录编号");
                 Cell cell2 = fpSpread.GetCellFromTag(null, "目录名称");
                 Cell cell3 = fpSpread.GetCellFromTag(null, "目录剂型");
                 if (cell1 != null)
                     cell1.Text = ((LeechdomInfo)leechdom[0]).sCode;
                 if (cell2 != null)
                     cell2.Text = ((LeechdomInfo)leechdom[0]).sName;
                 if (cell3 != null)
                     cell3.Text = ((LeechdomInfo)leechdom[0]).sDosage;
             }
             if (tableType == enumTableType.PriceManager)
             {
                 // For PriceManager, the first entry fills comparison set 1 and the second fills
                 // set 2; further entries are ignored.
                 if (leechdom.Count >= 1)
                 {
                     Cell cell1 = fpSpread.GetCellFromTag(null, "目录中对比参照目录编号1");
                     Cell cell2 = fpSpread.GetCellFromTag(null, "目录中对比参照目录名称1");
                     Cell cell3 = fpSpread.GetCellFromTag(null, "目录中对比参照目录剂型1");
                     
                     if (cell1 != null)
                         cell1.Text = ((LeechdomInfo)leechdom[0]).sCode;
                     if (cell2 != null)
                         cell2.Text = ((LeechdomInfo)leechdom[0]).sName;
                     if (cell3 != null)
                         cell3.Text = ((LeechdomInfo)leechdom[0]).sDosage;
                 }
                 if (leechdom.Count >= 2)
                 {
                     Cell cell4 = fpSpread.GetCellFromTag(null, "目录中对比参照目录编号2");
                     Cell cell5 = fpSpread.GetCellFromTag(null, "目录中对比参照目录名称2");
                     Cell cell6 = fpSpread.GetCellFromTag(null, "目录中对比参照目录剂型2");
                     if (cell4 != null)
                         cell4.Text = ((LeechdomInfo)leechdom[1]).sCode;
                     if (cell5 != null)
                         cell5.Text = ((LeechdomInfo)leechdom[1]).sName;
                     if (cell6 != null)
                         cell6.Text = ((LeechdomInfo)leechdom[1]).sDosage;
                 }
             }
             // Locking happens even when some Tags are not found or some entries are absent.
             LockLeechdom(ref fpSpread,tableType);
            
        }

        /// <summary>
        /// 根据ID加载记录
        /// </summary>
        /// <param name="fpSpread">电子表格控件</param>
        /// <param name="sTableName">记录登记表名</param>
        /// <param name="sTableChild">记录子表名</param>
        /// <param name="sId">记录登记表中的ID</param>
        /// <param name="sFields">登记表中的数据项</param>
        /// <param name="sChildFields">子表中的数据项</param>
        /// <param name="nFieldStart">数据项开始</param>
        public static void LoadAndBind(ref SheetView fpSpread, enumTableType tableType, string sTableName, string sTableChild, string sId, 
            ArrayList leechdom, string[] sFields, string[] sChildFields, int nFieldStart)
        {
            // With no ID, nothing is loaded. The message appears only when no catalog entry is
            // selected either.
            if (string.IsNullOrEmpty(sId))
            {
                if (leechdom == null || leechdom.Count==0)
                    MessageBox.Show("请先选择目录数据或列表项");
                return;
            }

            // The database file is Data\data.mdb under the application's base directory.
            AccessDbClass dbo = new AccessDbClass(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data\\data.mdb"), "");
            using (OleDbConnection db = new OleDbConnection(dbo.ConnString))
            {
                try
                {
                    db.Open();
                    DataTable dt = dbo.SelectToDataTable(db, "SELECT * from " + sTableName + " where ID=" + sId);
                    if (dt == null)
                    {
                        MessageBox.Show("没有找到数据!");
                        return;
                    }

                    // Child rows are selected by owner ID and table type, the same pair that
                    // GetChildrenInsertOrUpdateSQL writes into new drug records.
                    DataTable dtChild = dbo.SelectToDataTable(db, "SELECT * from " + sTableChild + " where 所属表ID=" + sId+" and 所属表类型="+((int)tableType).ToString());
                    if (dtChild == null)
                    {
                        MessageBox.Show("没有找到药品数据，请重新录入!");
                        return;
                    }

                    foreach (string sField in sFields)
                    {
                        // The stored 备案标识 text is used as a Tag to find the matching check cell,
                        // which is then ticked. The other check cell is not changed.
                        if (sField == "备案标识")
                        {
                            Cell cell = fpSpread.GetCellFromTag(null, dt.Rows[0][sField].ToString());
                            if (cell != null)
                                cell.Value = true;
                        }
                        else
                        {
                            // Every other field is copied as text into the cell with that Tag, and
                            // fields without a cell are skipped.
                            Cell cell = fpSpread.GetCellFromTag(null, sField);
                            if (cell != null)
                                cell.Text = UnEscapeString(dt.Rows[0][sField].ToString());
                        }
                    }

                    // Drug rows are bound after the main fields, and the catalog cells are locked
                    // last.
                    BindDrugRows(ref fpSpread, dtChild, sChildFields, nFieldStart);
                    LockLeechdom(ref fpSpread,tableType);
                }
                catch (Exception ex)
                {
                    // Any failure from the queries or the binding, including missing marker rows,
                    // ends up here as a message, and the load stops where it failed.
                    MessageBox.Show("加载失败，错误原因：\r\n" + ex.Message);
                }
                
                // The connection is closed here and disposed again when the using block ends.
                db.Close();
            }
        }

        /// <summary>
        /// 将药品数据写入DrugBegin和DrugEnd之间的药品行
        /// </summary>
        public static void BindDrugRows(ref SheetView fpSpread, DataTable dtChild, string[] sChildFields, int nFieldStart)
        {
            // Writes the child records in order into the drug block. Each filled grid row gets its
            // record's ID as its Tag, so a later save updates that record instead of inserting a
            // new one.
            int[] nChildColumn = GetChildColumn(ref fpSpread,sChildFields, nFieldStart);

            Row rowBegin = fpSpread.GetRowFromTag(null, "DrugBegin");
            Row rowEnd = fpSpread.GetRowFromTag(null, "DrugEnd");
            // Unlike GetChildRow, this reads the marker rows directly.
            int nBegin = rowBegin.Index + 1;
            int nEnd = rowEnd.Index;

            for (int i = nBegin; i < nEnd; i++)
            {
                // Stops when the records run out. Grid rows below that keep their current text and
                // Tag, and records beyond the block's size are not shown.
                if (i - nBegin >= dtChild.Rows.Count)
                    break;

                // The Tag holds the ID column's value as it comes from the table; the SQL builder
                // converts it with ToString.
                fpSpread.Rows[i].Tag = dtChild.Rows[i - nBegin]["ID"];

                for (int j = nFieldStart; j < sChildFields.Length; j++)
                {
                    Cell cell = fpSpread.Cells[i, nChildColumn[j - nFieldStart]];
                    if (cell != null)
                    {
                        // A database null converts to an empty string, so it becomes an empty
                        // cell.
                        cell.Text = UnEscapeString(dtChild.Rows[i - nBegin][sChildFields[j]].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 取得刚插入记录的ID
        /// </summary>
        /// <param name="dbo"></param>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static string GetLastInsertId(AccessDbClass dbo, OleDbConnection db, OleDbTransaction trans, string sTableName)
        {
            // Takes the highest ID in the table, read through the same transaction so it sees the
            // row just inserted. It is called right after an INSERT, so that row is included.
            DataTable dt = dbo.SelectToDataTable(db, trans,
                "select max(ID) as ID from " + sTableName);
            if (dt == null || dt.Rows[0][0]==null)
            {
                MessageBox.Show("保存失败，无法取得记录编号");
                return null;
            }

            return dt.Rows[0][0].ToString();
        }
        /// <summary>
        /// 请求保存记录
        /// </summary>
        /// <param name="fpSpread"></param>
        /// <param name="sId"></param>
        /// <param name="sTableName"></param>
        /// <param name="sDrugTableName"></param>
        public static void SaveData(ref SheetView fpSpread, ref string sId,enumTableType tableType, 
            string sTableName, string[] sFields,string[] sFieldsNullable, string sDrugTableName,string[] sDrugFields,string[] sDrugFieldsNullable,
            int nFieldStart,ArrayList leechdom)
        {
            // The main statement is built from the sheet before any connection is opened.
            string sSql = GetInsertOrUpdateSQL(ref fpSpread, sId, sTableName, sFields, sFieldsNullable,leechdom);

            AccessDbClass dbo = new AccessDbClass(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data\\data.mdb"), "");
            using (OleDbConnection db = new OleDbConnection(dbo.ConnString))
            {
                db.Open();
                // The main statement and every drug statement share one transaction, so any
                // exception below rolls back all of them.
                OleDbTransaction trans = db.BeginTransaction();
                try
                {
                    // The new ID is read only when an INSERT changed exactly one row. The row
                    // count of an UPDATE is not checked. Because sId is passed by ref, the caller
                    // receives the new ID.
                    if (dbo.ExecuteSQLNonquery(db, trans, sSql) == 1 && sSql.StartsWith("INSERT"))
                    {
                        // When the form statement inserts a new row, sId becomes the highest ID
                        // in the form table, read inside the same transaction, and the drug
                        // statements below are linked to that ID. An UPDATE keeps sId.
                        sId = GetLastInsertId(dbo, db, trans,sTableName);
                    }


                    // The drug statements are built only now, so new drug records are tied to the
                    // ID just obtained.
                    List<string> sSQLChildren = GetChildrenInsertOrUpdateSQL(ref fpSpread, sId, tableType, nFieldStart, sDrugTableName, sDrugFields, sDrugFieldsNullable);

                    Row rowBegin = fpSpread.GetRowFromTag(null, "DrugBegin");
                    Row rowEnd = fpSpread.GetRowFromTag(null, "DrugEnd");
                    // nBegin follows the grid row of each statement in the list. It advances for
                    // null entries and for each successful statement, so the Tag is written to the
                    // right row.
                    int nBegin = rowBegin.Index + 1;
                    int nEnd = rowEnd.Index;
                    // Statements arrive in grid order, one for each drug row; a row with neither
                    // text nor a row Tag has a null entry and is skipped.
                    foreach (string item in sSQLChildren)
                    {
                        if (item == null)
                        {
                            nBegin++;
                            continue;
                        }
                        int nRet = dbo.ExecuteSQLNonquery(db, trans, item);
                        // A statement must change one row. An INSERT stores the new ID in that
                        // row's Tag, so the next save issues an UPDATE for the row instead of a
                        // second INSERT; a DELETE clears it, so the next save does not delete the
                        // row again.
                        if (nRet == 1)
                        {
                            if (item.ToUpper().StartsWith("INSERT"))
                            {
                                string sNewDrugID = GetLastInsertId(dbo, db, trans, sDrugTableName);
                                // The new drug ID is stored as a string in the row's Tag.
                                fpSpread.Rows[nBegin].Tag = sNewDrugID;
                            }
                            else if (item.ToUpper().StartsWith("DELETE"))
                                fpSpread.Rows[nBegin].Tag = null;
                            nBegin++;
                        }
                        else
                        {
                            // Leaves the loop and goes to the general handler below, which rolls
                            // back.
                            throw new Exception("保存药品数据失败");
                        }
                    }
                    // A statement that affects no rows throws above, so the save is rolled back
                    // instead of committed.
                    trans.Commit();                        
                    // Shown only after the commit has succeeded.
                    MessageBox.Show("保存成功");
                }
                catch (OleDbException ex)
                {
                    // Database errors are handled the same way as other exceptions: roll back,
                    // then show the message.
                    trans.Rollback();
                    MessageBox.Show("保存失败，错误原因：\r\n" + ex.Message);
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    MessageBox.Show("保存失败，错误原因：\r\n" + ex.Message);
                }
            }
        }

    }
}
