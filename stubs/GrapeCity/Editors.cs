// Stand-in for GrapeCity's ElTabelle cell editors (GrapeCity.Win.Editors). Each editor picks the
// DataGridView cell type of the Sheet stand-in (ElTabelle.cs) and says how a value assigned to the cell
// is stored and shown: text as given, numbers as decimal or null, dates as DateTime or null, combo
// boxes as the chosen text, check boxes as 1 or 0, buttons by their caption.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GrapeCity.Win.Editors {
// The type of Cell.Editor.
public abstract class CellEditor {
    internal virtual DataGridViewCell NewCell() { return new DataGridViewTextBoxCell(); }

    // Called after the cell of this editor is in place (new or kept).
    internal virtual void Setup(DataGridViewCell cell) { }

    // The cell's value for one assigned by code or typed by the user.
    internal virtual object ToValue(object value) { return value; }

    // What the grid cell holds for a value.
    internal virtual object ToCell(object value) { return ToValue(value); }

    // The text the cell shows for its value; null leaves the grid's own display.
    internal virtual string Show(object value) { return null; }

    // Cells of the editor that never take input.
    internal virtual bool ReadOnly { get { return false; } }
}

public class TextEditor : CellEditor {
}

public class LabelEditor : CellEditor {
    internal override bool ReadOnly { get { return true; } }
}

public class ButtonEditor : CellEditor {
    string _text;

    public ButtonEditor(string text) { _text = text; ForeColor = Color.Black; }

    public string Text { get { return _text; } set { _text = value; } }
    public bool ShowFocusRectangle { get; set; }
    public Color ForeColor { get; set; }

    internal override DataGridViewCell NewCell() { return new DataGridViewButtonCell(); }
    internal override void Setup(DataGridViewCell cell) { cell.Style.ForeColor = ForeColor; }
    internal override string Show(object value) { return _text; }
    internal override bool ReadOnly { get { return true; } }
}

// The cell shows the chosen text; the Sheet opens the list of Items when the user edits it.
public class ComboBoxEditor : CellEditor {
    readonly ArrayList _items = new ArrayList();

    public bool Editable { get; set; }
    public ArrayList Items { get { return _items; } }

    // The value is the chosen item's text; "" or null is no choice.
    internal override object ToValue(object value)
    {
        return value == null || value.ToString() == "" ? null : value.ToString();
    }
}

public class NumberEditor : CellEditor {
    public NumberFormat Format { get; set; }

    // Strings become decimal ("" is null); the value's ToString stays a plain decimal.
    internal override object ToValue(object value)
    {
        if (value == null || value is decimal) return value;
        string s = value as string;
        if (s == null) return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        decimal d;
        if (decimal.TryParse(s.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d)) return d;
        return null;
    }

    internal override string Show(object value)
    {
        if (!(value is decimal) || Format == null) return null;
        return ((decimal)value).ToString(Format.Pattern, CultureInfo.InvariantCulture);
    }
}

public class DateEditor : CellEditor {
    public bool ShowDropDown { get; set; }
    public DateFormat Format { get; set; }

    // Strings in the editor's pattern or any date form DateTime reads become DateTime ("" is null).
    internal override object ToValue(object value)
    {
        string s = value as string;
        if (s == null) return value;
        DateTime d;
        if (Format != null && DateTime.TryParseExact(s.Trim(), Format.Pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
        if (DateTime.TryParse(s, out d)) return d;
        return null;
    }

    internal override string Show(object value)
    {
        if (!(value is DateTime) || Format == null) return null;
        return ((DateTime)value).ToString(Format.Pattern, CultureInfo.InvariantCulture);
    }
}

// Check box cells come only from a sheet's SheetData layout; their value is 1 or 0, held by the grid
// cell as a bool.
internal class CheckEditor : CellEditor {
    internal override DataGridViewCell NewCell() { return new DataGridViewCheckBoxCell(); }
    internal override object ToCell(object value) { return (int)ToValue(value) == 1; }

    internal override object ToValue(object value)
    {
        if (value is bool) return (bool)value ? 1 : 0;
        if (value is CheckState) return (CheckState)value == CheckState.Checked ? 1 : 0;
        if (value == null || value.ToString() == "") return 0;
        return Convert.ToInt32(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0;
    }
}

// Display format of a number: arg 0 is the .NET numeric pattern; the prefixes, suffixes and the texts
// for zero and null that follow it are not drawn by the stand-in.
public class NumberFormat {
    internal readonly string Pattern;

    public NumberFormat(string pattern, string positivePrefix, string positiveSuffix, string negativePrefix,
                        string negativeSuffix, string zeroText, string nullText)
    {
        Pattern = pattern;
    }
}

// Input and display format of a date: arg 0 is the .NET date pattern; the other two are always "".
public class DateFormat {
    internal readonly string Pattern;

    public DateFormat(string pattern, string literal, string era) { Pattern = pattern; }
}
}
