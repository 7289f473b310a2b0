/*
 * Drives the program's forms for the tests. FormDriver builds a form with Program.CreateForm from
 * command-line style arguments and shows it. A Forms timer ticks every 50 ms on the same thread,
 * closes print previews, and answers message boxes while recording their text. A modal box runs
 * its own message loop, so the timer keeps ticking while a button handler waits on it, and
 * PerformClick returns once the box has its answer. Db opens the database file beside the test
 * binaries straight through SQLite to clear it and read results. The assembly attribute runs tests
 * one at a time because they all share that file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 药品资质备案信息采集.Tests
{
    /// <summary>
    /// Drives a form as the start creates it: runs it on its own UI thread, answers the modal
    /// message boxes and print previews it opens, and keeps their text.
    /// </summary>
    public class FormDriver : IDisposable
    {
        public readonly Form Form;
        /// <summary>
        /// The text of each message box, in the order the boxes were seen.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        public int Previews;
        /// <summary>The answer the next message boxes get.</summary>
        public DialogResult Answer = DialogResult.OK;
        /// <summary>Runs while a print preview is open, before it is closed.</summary>
        public Action OnPreview;
        /// <summary>
        /// A Forms timer raises Tick on the thread that created it, which is the test's STA thread
        /// that owns the form and its dialogs.
        /// </summary>
        readonly System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer();

        public FormDriver(params string[] args)
        {
            // The timer starts before the form exists, so boxes opened while the form is created
            // or shown are also answered.
            watcher.Interval = 50;
            watcher.Tick += delegate { CloseDialogs(); };
            watcher.Start();
            try
            {
                Form = Program.CreateForm(args);
                Form.Show();
            }
            catch
            {
                // Stops the timer of a driver that never came to exist, then rethrows the creation
                // error.
                watcher.Dispose();
                throw;
            }
        }

        /// <summary>Runs a test body on a new STA thread, as the program runs its forms.</summary>
        public static void Run(Action body)
        {
            // The thread's failure is kept here. After Join, Run rethrows it with the original as
            // the inner exception so the test fails with its message.
            Exception error = null;
            Thread thread = new Thread(delegate()
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
            });
            // WinForms controls and their modal dialogs expect a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception(error.Message, error);
        }

        void CloseDialogs()
        {
            // Works on a copied list, because closing a form changes Application.OpenForms while
            // the loop runs.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open is PrintPreviewDialog)
                {
                    // A preview is counted and OnPreview runs while the dialog is still open. Only
                    // then is it closed.
                    Previews++;
                    if (OnPreview != null)
                        OnPreview();
                    open.Close();
                }
                else if (open.GetType().Name == "MessageBoxForm")
                {
                    // Reads the box's text by reflection from its private msgbox_text field.
                    // Setting DialogResult ends the modal box with Answer.
                    Messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                    open.DialogResult = Answer;
                }
            }
        }

        /// <summary>
        /// The form's grid must be the control named fpSpread1, and only its first sheet is used.
        /// </summary>
        public SheetView Sheet { get { return Grid.Sheets[0]; } }
        public FpSpread Grid { get { return (FpSpread)Form.Controls["fpSpread1"]; } }
        /// <summary>
        /// Looks a cell up by its Tag. The tests use tags that match the form's labels.
        /// </summary>
        public Cell this[string tag] { get { return Sheet.GetCellFromTag(null, tag); } }
        /// <summary>
        /// Null when no box has opened yet.
        /// </summary>
        public string LastMessage { get { return Messages.Count == 0 ? null : Messages[Messages.Count - 1]; } }

        /// <summary>
        /// PerformClick runs the button's Click handler at once, on this thread.
        /// </summary>
        public void Press(string button)
        {
            ((Button)Form.Controls[button]).PerformClick();
        }

        /// <summary>A left click in a cell, as the mouse gives it.</summary>
        public void Click(int row, int column)
        {
            // The point lies 5 px inside the column and half a row down, moved by the scroll
            // offset. Visible column widths and row heights before the cell are added on. With
            // visible columns 80 and 60 wide, column 2 gets x = 5 + 80 + 60 = 145. A hidden column
            // adds nothing.
            float x = Grid.AutoScrollPosition.X + 5, y = Grid.AutoScrollPosition.Y + Sheet.Rows[row].Height / 2;
            for (int c = 0; c < column; c++)
                x += Sheet.Columns[c].Visible ? Sheet.Columns[c].Width : 0;
            for (int r = 0; r < row; r++)
                y += Sheet.Rows[r].Height;
            // OnMouseDown is protected, so it is invoked by reflection on the grid, the same way a
            // real left press would arrive.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0) });
        }

        public void Click(string tag)
        {
            Cell cell = this[tag];
            Click(cell.Row.Index, cell.Column.Index);
        }

        /// <summary>Calls a handler of the form that no visible control reaches.</summary>
        public void Invoke(string handler)
        {
            // The handler must take (object, EventArgs). The form is passed as the sender.
            Form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });
        }

        /// <summary>Fills the cells of one drug row, by the Tags of its header cells.</summary>
        public void FillDrugRow(int row, params string[] tagAndText)
        {
            // The arguments come in tag and text pairs. Each tag finds a header cell only for its
            // column, and the text goes into the given row.
            for (int i = 0; i < tagAndText.Length; i += 2)
                Sheet.Cells[row, this[tagAndText[i]].Column.Index].Text = tagAndText[i + 1];
        }

        public void Fill(params string[] tagAndText)
        {
            // Unlike FillDrugRow, sets the text of the tagged cells themselves.
            for (int i = 0; i < tagAndText.Length; i += 2)
                this[tagAndText[i]].Text = tagAndText[i + 1];
        }

        public void Dispose()
        {
            // The timer is stopped first. The form is disposed unless it already closed itself,
            // for example through its exit button.
            watcher.Dispose();
            if (!Form.IsDisposed)
                Form.Dispose();
        }
    }

    /// <summary>The database beside the tests, read with SQLite.</summary>
    public static class Db
    {
        static string Path
        {
            // The file is opened directly as an SQLite database, whatever its extension.
            get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "data.mdb"); }
        }

        public static DataTable Query(string sql)
        {
            // The adapter opens and closes the connection around Fill by itself, so Query needs no
            // Open call.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, connection))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public static void Execute(string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        public static void Clear()
        {
            // Empties the three filing tables but keeps the tables, and drops a trigger named fail
            // if one was left behind.
            Execute("DELETE FROM 药品备案表; DELETE FROM 价格管理药品备案表; DELETE FROM 药品基本信息表; DROP TRIGGER IF EXISTS fail;");
        }

        public static long Count(string table)
        {
            // SQLite returns count(*) as a long, which is what the cast expects.
            return (long)Query("SELECT count(*) FROM " + table).Rows[0][0];
        }
    }
}
