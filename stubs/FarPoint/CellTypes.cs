// Stand-in for the FarPoint Spread grid control (namespace FarPoint.Win.Spread.CellType): the cell
// types the forms set. FpSpread reads them to draw and edit a cell.
using System;
using System.Drawing;
using System.Globalization;

namespace FarPoint.Win.Spread.CellType
{
    public interface ICellType
    {
    }

    /// <summary>A cell edited as text in a text box.</summary>
    public class EditBaseCellType : ICellType
    {
        public int MaxLength { get; set; }
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; }
    }

    public class TextCellType : EditBaseCellType
    {
    }

    public class RichTextCellType : EditBaseCellType
    {
    }

    /// <summary>A date cell; edited as text like a text cell.</summary>
    public class DateTimeCellType : EditBaseCellType
    {
        public Calendar Calendar { get; set; }
        public Color CalendarSurroundingDaysColor { get; set; }
        public DateTime DateDefault { get; set; }
        public string DateSeparator { get; set; }
        public bool DropDownButton { get; set; }
        public TimeSpan MaximumTime { get; set; }
        public bool SimpleEdit { get; set; }
        public DateTime TimeDefault { get; set; }
    }

    /// <summary>A check box; its cell's Value is true, false or (with ThreeState) null.</summary>
    public class CheckBoxCellType : ICellType
    {
        public Picture BackgroundImage { get; set; }
        public string Caption { get; set; }
        public string TextIndeterminate { get; set; }
        public bool ThreeState { get; set; }
    }

    /// <summary>A row of option buttons; the cell's Text names the chosen item.</summary>
    public class MultiOptionCellType : ICellType
    {
        public string[] Items { get; set; }
        public RadioOrientation Orientation { get; set; }
    }
}
