// Stand-in for the FarPoint Spread grid control (namespace FarPoint.Win.Spread): the sheet model,
// its rows, columns and cells. Written from the program's calls only.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread.Model
{
    public enum SelectionUnit { Cell }
    public enum SelectionPolicy { MultiRange }
    public enum ReferenceStyle { A1, R1C1 }
}

namespace FarPoint.Win.Spread
{
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }
    public enum GridLineType { None, Flat }
    public enum Centering { None, Both }
    public enum PrintOrientation { Auto, Portrait, Landscape }
    public enum SelectionStyles { Both }

    public class GridLine
    {
        public GridLineType Type { get; private set; }

        public GridLine(GridLineType type)
        {
            Type = type;
        }
    }

    /// <summary>Style settings of a sheet or header; only BackColor is drawn.</summary>
    public class StyleInfo
    {
        public Color BackColor { get; set; }
        public Color NoteIndicatorColor { get; set; }
        public string Parent { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
    }

    public class PrintInfo
    {
        public Centering Centering { get; set; }
        public PrintOrientation Orientation { get; set; }
        public bool Preview { get; set; }
        public bool ShowBorder { get; set; }
        public bool ShowColumnFooterEachPage { get; set; }
        public bool ShowGrid { get; set; }
        public bool ShowPrintDialog { get; set; }
        public bool ShowShadows { get; set; }
    }

    public class HeaderColumnDefault
    {
        public bool Resizable { get; set; }
    }

    public class HeaderColumns
    {
        HeaderColumnDefault def = new HeaderColumnDefault();

        public HeaderColumnDefault Default { get { return def; } }
    }

    /// <summary>The row or column header; the stand-in never draws headers.</summary>
    public class HeaderInfo
    {
        StyleInfo style = new StyleInfo();
        HeaderColumns columns = new HeaderColumns();

        public StyleInfo DefaultStyle { get { return style; } }
        public HeaderColumns Columns { get { return columns; } }
        public bool Visible { get; set; }
    }

    /// <summary>Settings a row or column can give all its cells.</summary>
    public abstract class Band
    {
        internal SheetView sheet;
        bool? locked;
        Font font;
        Color backColor;
        CellHorizontalAlignment horizontal;
        CellVerticalAlignment vertical;
        object tag;

        internal Band(SheetView sheet)
        {
            this.sheet = sheet;
        }

        internal bool? OwnLocked { get { return locked; } }

        public bool Locked { get { return locked ?? false; } set { locked = value; sheet.Changed(); } }
        public Font Font { get { return font; } set { font = value; sheet.Changed(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; sheet.Changed(); } }
        public CellHorizontalAlignment HorizontalAlignment { get { return horizontal; } set { horizontal = value; sheet.Changed(); } }
        public CellVerticalAlignment VerticalAlignment { get { return vertical; } set { vertical = value; sheet.Changed(); } }
        public object Tag { get { return tag; } set { tag = value; } }
    }

    public class Row : Band
    {
        internal Dictionary<Column, Cell> cells = new Dictionary<Column, Cell>();
        float height = SheetView.DefaultRowHeight;

        internal Row(SheetView sheet) : base(sheet)
        {
        }

        public int Index { get { return sheet.rows.IndexOf(this); } }
        public float Height { get { return height; } set { height = value; sheet.Changed(); } }
    }

    public class Column : Band
    {
        float width = SheetView.DefaultColumnWidth;
        bool visible = true;

        internal Column(SheetView sheet) : base(sheet)
        {
        }

        public int Index { get { return sheet.columns.IndexOf(this); } }
        public float Width { get { return width; } set { width = value; sheet.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; sheet.Changed(); } }
    }

    public class Cell
    {
        Row row;
        Column column;
        object value;
        bool? locked;
        bool tabStop = true;
        ICellType cellType;
        CellHorizontalAlignment horizontal;
        CellVerticalAlignment vertical;
        IBorder border;
        Font font;
        Color backColor, foreColor;
        int columnSpan = 1, rowSpan = 1;

        internal Cell(Row row, Column column)
        {
            this.row = row;
            this.column = column;
        }

        void Changed()
        {
            row.sheet.Changed();
        }

        public Row Row { get { return row; } }
        public Column Column { get { return column; } }
        public object Value { get { return value; } set { this.value = value; Changed(); } }

        /// <summary>The Value as text, "" when there is none; setting it stores the string.</summary>
        public string Text
        {
            get { return value == null ? "" : value.ToString(); }
            set { Value = value; }
        }

        public object Tag { get; set; }

        /// <summary>The cell's own setting, else its row's, else its column's, else false.</summary>
        public bool Locked
        {
            get { return locked ?? row.OwnLocked ?? column.OwnLocked ?? false; }
            set { locked = value; Changed(); }
        }

        public bool TabStop { get { return tabStop; } set { tabStop = value; } }
        public ICellType CellType { get { return cellType; } set { cellType = value; Changed(); } }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return horizontal != CellHorizontalAlignment.General ? horizontal : row.HorizontalAlignment; }
            set { horizontal = value; Changed(); }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { return vertical != CellVerticalAlignment.General ? vertical : row.VerticalAlignment; }
            set { vertical = value; Changed(); }
        }

        public IBorder Border { get { return border; } set { border = value; Changed(); } }
        public Font Font { get { return font ?? row.Font ?? column.Font; } set { font = value; Changed(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
        public Color NoteIndicatorColor { get; set; }
        public int ColumnSpan { get { return columnSpan; } set { columnSpan = value; Changed(); } }
        public int RowSpan { get { return rowSpan; } set { rowSpan = value; Changed(); } }

        /// <summary>With a ParseFormatString, edited text must parse as a number with this format.</summary>
        public IFormatProvider ParseFormatInfo { get; set; }
        public string ParseFormatString { get; set; }
    }

    public class Cells
    {
        SheetView sheet;

        internal Cells(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column] { get { return Get(row, column); } }

        /// <summary>The same Cell each time for the same place.</summary>
        public Cell Get(int row, int column)
        {
            Row r = sheet.rows[row];
            Column c = sheet.columns[column];
            Cell cell;
            if (!r.cells.TryGetValue(c, out cell))
            {
                cell = new Cell(r, c);
                r.cells[c] = cell;
            }
            return cell;
        }
    }

    public class Rows
    {
        SheetView sheet;

        internal Rows(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Row this[int index] { get { return sheet.rows[index]; } }
        public Row Get(int index) { return sheet.rows[index]; }
    }

    public class Columns
    {
        SheetView sheet;

        internal Columns(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Column this[int index] { get { return sheet.columns[index]; } }
        public Column Get(int index) { return sheet.columns[index]; }
    }

    /// <summary>One sheet: RowCount x ColumnCount cells and the settings the forms give it.</summary>
    public class SheetView : ISupportInitialize
    {
        internal const float DefaultRowHeight = 20F, DefaultColumnWidth = 60F;
        internal List<Row> rows = new List<Row>();
        internal List<Column> columns = new List<Column>();
        internal FpSpread owner;
        Cells cells;
        Rows rowsView;
        Columns columnsView;
        StyleInfo defaultStyle;
        PrintInfo printInfo;
        HeaderInfo rowHeader, columnHeader;
        StyleInfo cornerStyle;
        Color lockBackColor;
        int activeRow, activeColumn;

        public SheetView()
        {
            cells = new Cells(this);
            rowsView = new Rows(this);
            columnsView = new Columns(this);
            Reset();
        }

        internal void Changed()
        {
            if (owner != null)
                owner.Invalidate();
        }

        /// <summary>Empties the sheet and puts every setting back to its default.</summary>
        public void Reset()
        {
            rows.Clear();
            columns.Clear();
            defaultStyle = new StyleInfo();
            defaultStyle.BackColor = SystemColors.Window;
            printInfo = new PrintInfo();
            rowHeader = new HeaderInfo();
            columnHeader = new HeaderInfo();
            cornerStyle = new StyleInfo();
            lockBackColor = Color.Empty;
            activeRow = activeColumn = 0;
            Changed();
        }

        public int RowCount
        {
            get { return rows.Count; }
            set
            {
                while (rows.Count < value)
                    rows.Add(new Row(this));
                if (rows.Count > value)
                    rows.RemoveRange(value, rows.Count - value);
                Changed();
            }
        }

        public int ColumnCount
        {
            get { return columns.Count; }
            set
            {
                while (columns.Count < value)
                    columns.Add(new Column(this));
                if (columns.Count > value)
                    columns.RemoveRange(value, columns.Count - value);
                Changed();
            }
        }

        /// <summary>Inserts count empty rows before the row at index row.</summary>
        public void AddRows(int row, int count)
        {
            for (int i = 0; i < count; i++)
                rows.Insert(row, new Row(this));
            Changed();
        }

        public Cells Cells { get { return cells; } }
        public Rows Rows { get { return rowsView; } }
        public Columns Columns { get { return columnsView; } }

        /// <summary>The first cell, row by row, whose Tag equals tag; null when there is none.</summary>
        public Cell GetCellFromTag(Cell start, object tag)
        {
            foreach (Row row in rows)
                foreach (Column column in columns)
                {
                    Cell cell;
                    if (row.cells.TryGetValue(column, out cell) && Equals(cell.Tag, tag))
                        return cell;
                }
            return null;
        }

        /// <summary>The first row whose Tag equals tag; null when there is none.</summary>
        public Row GetRowFromTag(Row start, object tag)
        {
            foreach (Row row in rows)
                if (Equals(row.Tag, tag))
                    return row;
            return null;
        }

        public int ActiveRowIndex { get { return activeRow; } set { activeRow = value; Changed(); } }
        public int ActiveColumnIndex { get { return activeColumn; } set { activeColumn = value; Changed(); } }

        public void SetActiveCell(int row, int column)
        {
            activeRow = row;
            activeColumn = column;
            Changed();
        }

        public StyleInfo DefaultStyle { get { return defaultStyle; } }
        public PrintInfo PrintInfo { get { return printInfo; } }
        public HeaderInfo RowHeader { get { return rowHeader; } }
        public HeaderInfo ColumnHeader { get { return columnHeader; } }
        public StyleInfo ColumnFooterSheetCornerStyle { get { return cornerStyle; } }

        /// <summary>Background of locked cells that have no colour of their own.</summary>
        public Color LockBackColor { get { return lockBackColor; } set { lockBackColor = value; Changed(); } }

        public string SheetName { get; set; }
        public ReferenceStyle ReferenceStyle { get; set; }
        public bool DataAutoCellTypes { get; set; }
        public SelectionUnit SelectionUnit { get; set; }
        public SelectionPolicy SelectionPolicy { get; set; }
        public SelectionStyles SelectionStyle { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public Color NullBackColor { get; set; }
        public GridLine HorizontalGridLine { get; set; }
        public GridLine VerticalGridLine { get; set; }
        public bool AllowNoteEdit { get; set; }
        public bool AllowTableCorner { get; set; }
        public bool AutoCalculation { get; set; }
        public bool AutoGenerateColumns { get; set; }
        public bool AutoSortFrozenRows { get; set; }
        public bool AutoSortTrailingFrozenRows { get; set; }
        public bool AutoUpdateNotes { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
