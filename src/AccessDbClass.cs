/*
 * Builds a Jet OLE DB connection string from a database file path and password, and runs SQL over
 * an OleDbConnection that the caller creates and owns. Each select method wraps the SQL in a
 * command on the caller's connection and fills a new or supplied DataTable or DataSet, or returns
 * an unfilled adapter. The non-query methods execute the SQL directly and return the affected row
 * count. Overloads that take a transaction attach it to the command before running.
 */
using System.Data;
using System.Data.OleDb;
namespace 药品资质备案信息采集
{
    /// <summary>
    /// AccessDbClass 的摘要说明
    /// </summary>
    public class AccessDbClass
    {
        /// <summary>
        /// Holds the connection string built by the constructor. No method here reads it; callers
        /// read it through the property to create the connection they pass in.
        /// </summary>
        string m_ConnString;
        /// <summary>
        /// 连接字符
        /// </summary>
        public string ConnString
        {
            get
            {
                return m_ConnString;
            }
            set
            {
                // Assigning replaces the whole string, so the path and password from the
                // constructor are no longer kept.
                m_ConnString = value;
            }
        }
        /// <summary>
        /// Access数据库连接字符
        /// </summary>
        /// <param name="path">要带文件名</param>
        /// <param name="password">数据库访问连接密码</param>
        public AccessDbClass(string path, string password)
        {
            //数据库连接验证方式
            m_ConnString = string.Format("Provider=Microsoft.Jet.OleDb.4.0;Data Source={0};Persist Security Info=False;Jet OLEDB:Database Password={1};", path, password);
        }
        #region Select

        /// <summary>
        /// 执行SQL语句，返回数据表
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="SQL"></param>
        /// <returns></returns>
        public DataTable SelectToDataTable(OleDbConnection conn, string SQL)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            da.SelectCommand = MyCmd;
            DataTable dt = new DataTable();
            // If conn is closed, Fill opens it and closes it again afterward; an open connection
            // stays open. When no rows match, the table still gets its columns but has zero rows.
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// 执行SQL语句，返回数据表
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="trans">oledb事务</param>
        /// <param name="SQL"></param>
        /// <returns></returns>
        public DataTable SelectToDataTable(OleDbConnection conn, OleDbTransaction trans,string SQL)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            // When conn has a pending transaction, OleDb only executes commands that are given
            // that transaction; without this assignment the fill throws.
            MyCmd.Transaction = trans;
            da.SelectCommand = MyCmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// 执行查询语句返回DATASET
        /// </summary>
        /// <param name="SQL"></param>
        /// <returns></returns>
        public DataSet SelectToDataSet(OleDbConnection conn, string SQL, string subtableName)
        {
            OleDbDataAdapter da = new OleDbDataAdapter();
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            da.SelectCommand = MyCmd;
            DataSet ds = new DataSet();
            // The named table is added first so Fill loads the rows into it rather than into a
            // default-named table.
            ds.Tables.Add(subtableName);
            da.Fill(ds, subtableName);
            return ds;
        }

        /// <summary>
        /// 执行查询语句返回DATASET
        /// </summary>
        /// <param name="SQL"></param>
        /// <returns></returns>
        public DataSet SelectToDataSet(OleDbConnection conn, string SQL, string subtableName,DataSet DataSetName)
        {
            // Fills the DataSet passed in and returns that same instance.
            OleDbDataAdapter da = new OleDbDataAdapter();
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            da.SelectCommand = MyCmd;
            // Rows go into the caller's table named subtableName, which is created if it is
            // missing. Existing rows stay; if the table has a primary key, incoming rows with
            // matching keys update those rows instead of being added.
            da.Fill(DataSetName, subtableName);
            return DataSetName;
        }

        /// <summary>
        /// 执行SQL查询语句返回oledb数据提供器
        /// </summary>
        /// <param name="SQL"></param>
        /// <returns></returns>
        public OleDbDataAdapter SelectToOleDbDataAdapter(OleDbConnection conn,string SQL)
        {
            OleDbDataAdapter oledb = new OleDbDataAdapter();
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            // Only the select command is set, so this adapter can Fill but has no insert, update
            // or delete commands for Update.
            oledb.SelectCommand = MyCmd;
            return oledb;
        }
        #endregion

        #region Update

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQL"></param>
        /// <returns></returns>
        public int ExecuteSQLNonquery(OleDbConnection conn, string SQL)
        {
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            // ExecuteNonQuery does not open the connection, so conn must already be open. An
            // UPDATE touching three rows returns 3; statements such as CREATE TABLE return -1.
            return MyCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="conn">connection对象</param>
        /// <param name="tran">连接事务</param>
        /// <param name="SQL">SQL语句</param>
        /// <returns></returns>
        public int ExecuteSQLNonquery(OleDbConnection conn, OleDbTransaction tran, string SQL)
        {
            OleDbCommand MyCmd = new OleDbCommand(SQL, conn);
            // Required when conn has a pending transaction; the statement then commits or rolls
            // back with it.
            MyCmd.Transaction = tran;
            return MyCmd.ExecuteNonQuery();
        }
        #endregion
    }
}
