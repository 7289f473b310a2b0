// Stand-in for System.Data.OleDb with the Jet 4.0 provider, which this machine lacks: the classes
// AccessDbClass and Global use, handing the SQL to SQLite (Mono.Data.Sqlite). The database file
// named by the connection string's Data Source is an SQLite file.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>Every database error, with SQLite's message.</summary>
    public class OleDbException : DbException
    {
        public OleDbException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection sqlite;
        string path;

        /// <summary>Takes the Data Source of a Jet connection string.</summary>
        public OleDbConnection(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    path = pair[1].Trim().Replace('\\', Path.DirectorySeparatorChar);
            }
        }

        public ConnectionState State { get { return sqlite == null ? ConnectionState.Closed : ConnectionState.Open; } }

        /// <summary>Opens the file; one that does not exist fails, as with Jet.</summary>
        public void Open()
        {
            if (path == null || !File.Exists(path))
                throw new OleDbException("Could not find file '" + path + "'.", null);
            SqliteConnection connection = new SqliteConnection("Data Source=" + path);
            OleDbCommand.Run(delegate { connection.Open(); return 0; });
            sqlite = connection;
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(OleDbCommand.Run(delegate { return sqlite.BeginTransaction(); }));
        }

        public void Close()
        {
            if (sqlite != null)
                sqlite.Dispose();
            sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbTransaction
    {
        internal SqliteTransaction sqlite;

        internal OleDbTransaction(SqliteTransaction transaction)
        {
            sqlite = transaction;
        }

        public void Commit()
        {
            OleDbCommand.Run(delegate { sqlite.Commit(); return 0; });
        }

        public void Rollback()
        {
            OleDbCommand.Run(delegate { sqlite.Rollback(); return 0; });
        }
    }

    public class OleDbCommand
    {
        string sql;
        OleDbConnection connection;

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            this.sql = sql;
            this.connection = connection;
        }

        /// <summary>The transaction the command runs in.</summary>
        public OleDbTransaction Transaction { get; set; }
        internal OleDbConnection Connection { get { return connection; } }

        /// <summary>Runs an SQLite call and turns its errors into OleDbException.</summary>
        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }

        /// <summary>An SQLite command for this SQL; the connection must be open.</summary>
        internal SqliteCommand Create()
        {
            if (connection.sqlite == null)
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            SqliteCommand command = new SqliteCommand(sql, connection.sqlite);
            if (Transaction != null)
                command.Transaction = Transaction.sqlite;
            return command;
        }

        /// <summary>Runs the statement and returns the rows it affected.</summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Create())
                return Run(delegate { return command.ExecuteNonQuery(); });
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable table)
        {
            return Fill(delegate(SqliteDataAdapter adapter) { return adapter.Fill(table); });
        }

        public int Fill(DataSet dataSet, string tableName)
        {
            return Fill(delegate(SqliteDataAdapter adapter) { return adapter.Fill(dataSet, tableName); });
        }

        /// <summary>Opens and closes a closed connection itself and leaves an open one open.</summary>
        int Fill(Func<SqliteDataAdapter, int> fill)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                using (SqliteCommand command = SelectCommand.Create())
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                    return OleDbCommand.Run(delegate { return fill(adapter); });
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }
    }
}
