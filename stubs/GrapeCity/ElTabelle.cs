// Stand-in for GrapeCity's ElTabelle spreadsheet control (GrapeCity.Win.ElTabelle): a WorkBook holding
// one Sheet, built on a Panel and a DataGridView, with the members that eMetaEdit2 calls. Cells are
// addressed [column, row]; their editors (Editors.cs) decide the grid cell type and the stored value.
// The designer's SheetData is reduced to the column layout the forms rely on (see SheetData).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GrapeCity.Drawing;
using GrapeCity.Views.ElTabelle;
using GrapeCity.Win.Editors;

namespace GrapeCity.Win.ElTabelle {
// The book shows its one sheet over its whole client area; there are no sheet tabs.
public class WorkBook : Panel {
    ScrollBars _scrollBars = ScrollBars.Both;

    public ScrollBars ScrollBars
    {
        get { return _scrollBars; }
        set { _scrollBars = value; foreach (Control c in Controls) if (c is Sheet) ((Sheet)c).ScrollBars = value; }
    }
    public bool ShowTabs { get; set; }
    public bool AllowTabsResize { get; set; }
    public bool AutoCalculate { get; set; }

    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);
        if (e.Control is Sheet) {
            e.Control.Dock = DockStyle.Fill;
            ((Sheet)e.Control).ScrollBars = _scrollBars;
        }
    }
}

// The layout a form's designer stored for its sheet: one entry per column, "caption[:kind[:button text]]"
// joined by ';', where kind is "text" (the default), "check" (value 1 or 0) or "button" (raises
// CellNotify "Click"). Example: "Path;Value;Run:check". A .resx entry carries it as that string.
[TypeConverter(typeof(SheetData.Converter))]
public class SheetData {
    internal readonly string[] Captions;
    internal readonly CellEditor[] Editors;

    SheetData(string layout)
    {
        string[] cols = layout.Length == 0 ? new string[0] : layout.Split(';');
        Captions = new string[cols.Length];
        Editors = new CellEditor[cols.Length];
        for (int i = 0; i < cols.Length; i++) {
            string[] f = cols[i].Split(':');
            Captions[i] = f[0];
            string kind = f.Length > 1 ? f[1] : "text";
            if (kind == "check") Editors[i] = new CheckEditor();
            else if (kind == "button") Editors[i] = new ButtonEditor(f.Length > 2 ? f[2] : "");
            else if (kind != "text") throw new FormatException("unknown column kind: " + kind);
        }
    }

    internal class Converter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            return s != null ? new SheetData(s.Trim()) : base.ConvertFrom(context, culture, value);
        }
    }
}

public class Sheet : DataGridView {
    internal static readonly TextEditor DefaultEditor = new TextEditor();

    readonly ColumnHeaders _columnHeaders;
    readonly RowHeaders _rowHeaders;
    readonly Columns _columns;
    readonly Rows _rows;
    SheetData _data;
    Position _active;
    bool _protect;
    bool _redraw = true;
    int _byCode;        // > 0 while code, not the user, moves the current cell or changes values
    bool _raising;      // while ValueChanged handlers run

    public Sheet()
    {
        _columnHeaders = new ColumnHeaders(this);
        _rowHeaders = new RowHeaders(this);
        _columns = new Columns(this);
        _rows = new Rows(this);
        AllowUserToAddRows = false;
        AllowUserToDeleteRows = false;
        AllowUserToOrderColumns = false;
        ShowCellToolTips = false;
        ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
        SelectionMode = DataGridViewSelectionMode.CellSelect;
    }

    public event CellNotifyEventHandler CellNotify;
    public event ValueChangedEventHandler ValueChanged;
    public event EventHandler EnteredCell;

    // Applies the stored column layout; null changes nothing.
    public SheetData Data
    {
        get { return _data; }
        set {
            _data = value;
            if (value == null || value.Captions.Length == 0) return;
            MaxColumns = value.Captions.Length;
            for (int i = 0; i < value.Captions.Length; i++) {
                base.Columns[i].HeaderText = value.Captions[i];
                ColumnOf(i).Editor = value.Editors[i];
                if (value.Editors[i] != null) base.Columns[i].CellTemplate = value.Editors[i].NewCell();
                for (int r = 0; r < RowCount; r++) this[i, r].Editor = null;
            }
        }
    }

    // Shrinking drops the columns (with their cells and settings) beyond the new count; growing adds fresh ones.
    public int MaxColumns
    {
        get { return ColumnCount; }
        set {
            _byCode++;
            try {
                if (ColumnCount > value) LeaveCurrentCell();
                while (ColumnCount > value) base.Columns.RemoveAt(ColumnCount - 1);
                while (ColumnCount < value) {
                    DataGridViewColumn c = new DataGridViewColumn(new DataGridViewTextBoxCell());
                    c.SortMode = DataGridViewColumnSortMode.NotSortable;
                    c.Tag = new Column(c);
                    base.Columns.Add(c);
                }
                KeepActiveInside();
            }
            finally { _byCode--; }
        }
    }

    // Shrinking drops the last rows; growing adds rows of fresh cells.
    public int MaxRows
    {
        get { return RowCount; }
        set {
            _byCode++;
            try {
                if (RowCount > value) LeaveCurrentCell();
                while (RowCount > value) base.Rows.RemoveAt(RowCount - 1);
                if (RowCount < value) base.Rows.Add(value - RowCount);
                KeepActiveInside();
            }
            finally { _byCode--; }
        }
    }

    public Cell this[int column, int row]
    {
        get {
            DataGridViewCell c = base[column, row];
            Cell cell = c.Tag as Cell;
            if (cell == null || cell.Inner != c) {
                cell = new Cell(this, c);
                c.Tag = cell;
            }
            return cell;
        }
    }

    public new Columns Columns { get { return _columns; } }
    public new Rows Rows { get { return _rows; } }
    public ColumnHeaders ColumnHeaders { get { return _columnHeaders; } }
    public RowHeaders RowHeaders { get { return _rowHeaders; } }

    // With Protect on, locked cells (Cell.Lock, else Column.Lock) take no input.
    public bool Protect { get { return _protect; } set { _protect = value; } }

    public bool AllowClipboard
    {
        get { return ClipboardCopyMode != DataGridViewClipboardCopyMode.Disable; }
        set { ClipboardCopyMode = value ? DataGridViewClipboardCopyMode.EnableWithoutHeaderText : DataGridViewClipboardCopyMode.Disable; }
    }

    // While false, the sheet's layout is suspended.
    public bool Redraw
    {
        get { return _redraw; }
        set {
            if (value == _redraw) return;
            _redraw = value;
            if (value) { ResumeLayout(true); Invalidate(); }
            else SuspendLayout();
        }
    }

    // Setting true starts editing the active cell.
    public bool EditState
    {
        get { return IsCurrentCellInEditMode; }
        set {
            if (!value) EndEdit();
            else if (CurrentCell != null && CurrentCell.ColumnIndex == _active.Column && CurrentCell.RowIndex == _active.Row) BeginEdit(true);
        }
    }

    public Color GrayAreaColor { get { return BackgroundColor; } set { BackgroundColor = value; } }
    public AlternateColor AlternateColor { get; set; }
    public SelectionType SelectionType { get; set; }
    public SelectableArea SelectableArea { get; set; }
    public ViewMode ViewMode { get; set; }

    // The active cell. A change ends the edit in progress (committing it) and raises EnteredCell. It may
    // be a hidden cell; the grid's current cell follows only visible ones.
    public Position ActivePosition
    {
        get { return _active; }
        set {
            if (value.Column == _active.Column && value.Row == _active.Row) return;
            _active = value;
            if (!_raising) {
                EndEdit();
                _byCode++;
                try {
                    if (value.Column >= 0 && value.Column < ColumnCount && value.Row >= 0 && value.Row < RowCount
                        && base.Columns[value.Column].Visible)
                        CurrentCell = base[value.Column, value.Row];
                }
                finally { _byCode--; }
            }
            if (EnteredCell != null) EnteredCell(this, EventArgs.Empty);
        }
    }

    public void AutofitColumnWidth()
    {
        AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    // Client rectangle of the range's visible part.
    public Rectangle RangeToRectangle(Range range)
    {
        Rectangle a = GetCellDisplayRectangle(range.TopLeft.Column, range.TopLeft.Row, false);
        Rectangle b = GetCellDisplayRectangle(range.BottomRight.Column, range.BottomRight.Row, false);
        return Rectangle.Union(a, b);
    }

    public SheetArea HitTest(Point pt, out Range range)
    {
        HitTestInfo h = HitTest(pt.X, pt.Y);
        range = null;
        switch (h.Type) {
        case DataGridViewHitTestType.Cell:
            Position p = new Position(h.ColumnIndex, h.RowIndex);
            range = new Range(p, p);
            return SheetArea.Cells;
        case DataGridViewHitTestType.ColumnHeader: return SheetArea.ColumnHeaders;
        case DataGridViewHitTestType.RowHeader: return SheetArea.RowHeaders;
        default: return SheetArea.GrayArea;
        }
    }

    internal Column ColumnOf(int column) { return (Column)base.Columns[column].Tag; }

    // A value set by code replaces an edit in progress in that cell.
    internal void SetByCode(DataGridViewCell c, object value)
    {
        _byCode++;
        try {
            if (IsCurrentCellInEditMode && CurrentCell == c) { CancelEdit(); EndEdit(); }
            c.Value = value;
        }
        finally { _byCode--; }
    }

    // Mono's cell indexer setter misplaces the cells after the replaced one; remove and insert do not.
    internal void Replace(int column, int row, DataGridViewCell fresh)
    {
        DataGridViewCellCollection cells = base.Rows[row].Cells;
        cells.RemoveAt(column);
        cells.Insert(column, fresh);
    }

    // Ends the edit (dropping input that does not validate) and the grid's current cell before columns
    // or rows are removed.
    void LeaveCurrentCell()
    {
        if (!EndEdit()) { CancelEdit(); EndEdit(); }
        CurrentCell = null;
    }

    void KeepActiveInside()
    {
        if (_active.Column >= ColumnCount || _active.Row >= RowCount) _active = new Position(0, 0);
    }

    bool Locked(int column, int row)
    {
        Cell c = this[column, row];
        return c.Editor.ReadOnly || (_protect && c.Lock);
    }

    // A combo box cell is edited through its drop-down list (ShowList) instead of the grid's editor.
    protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
    {
        bool locked = Locked(e.ColumnIndex, e.RowIndex);
        if (locked || this[e.ColumnIndex, e.RowIndex].Editor is ComboBoxEditor) e.Cancel = true;
        base.OnCellBeginEdit(e);
        if (!locked) ShowList(e.ColumnIndex, e.RowIndex);
    }

    protected override void OnCellClick(DataGridViewCellEventArgs e)
    {
        base.OnCellClick(e);
        if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && !Locked(e.ColumnIndex, e.RowIndex)) ShowList(e.ColumnIndex, e.RowIndex);
    }

    // The items of a combo box cell under the cell; the user's pick is a user edit (ValueChanged).
    void ShowList(int column, int row)
    {
        Cell cell = this[column, row];
        ComboBoxEditor combo = cell.Editor as ComboBoxEditor;
        if (combo == null) return;
        ContextMenuStrip list = new ContextMenuStrip();
        foreach (object item in combo.Items) list.Items.Add(item.ToString());
        list.ItemClicked += delegate(object sender, ToolStripItemClickedEventArgs e) { cell.Inner.Value = e.ClickedItem.Text; };
        list.Closed += delegate { BeginInvoke((MethodInvoker)list.Dispose); };
        Rectangle rc = GetCellDisplayRectangle(column, row, false);
        list.Show(this, rc.Left, rc.Bottom);
    }

    // Enter ends the edit and Escape drops it (the grid leaves those keys to its editing control).
    protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
    {
        base.OnEditingControlShowing(e);
        if (e.Control != null) { e.Control.KeyDown -= EditingKeyDown; e.Control.KeyDown += EditingKeyDown; }
    }

    void EditingKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyData != Keys.Enter && e.KeyData != Keys.Escape) return;
        if (e.KeyData == Keys.Escape) CancelEdit();
        EndEdit();
        Focus();
        e.Handled = true;
    }

    // Numbers and dates that do not read as such are refused, and the edit stays open.
    protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
    {
        string s = e.FormattedValue as string;
        if (IsCurrentCellInEditMode && !string.IsNullOrEmpty(s) && e.ColumnIndex >= 0 && e.RowIndex >= 0) {
            CellEditor ed = this[e.ColumnIndex, e.RowIndex].Editor;
            if ((ed is NumberEditor || ed is DateEditor) && ed.ToValue(s) == null) e.Cancel = true;
        }
        base.OnCellValidating(e);
    }

    protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
    {
        if (e.ColumnIndex >= 0 && e.RowIndex >= 0) {
            CellEditor ed = this[e.ColumnIndex, e.RowIndex].Editor;
            string s = ed.Show(ed.ToValue(e.Value));
            if (s != null) { e.Value = s; e.FormattingApplied = true; }
        }
        base.OnCellFormatting(e);
    }

    // ValueChanged is raised for the user's edits only, not for values set by code.
    protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
    {
        base.OnCellValueChanged(e);
        if (_byCode > 0 || e.RowIndex < 0 || e.ColumnIndex < 0 || ValueChanged == null) return;
        _raising = true;
        try { ValueChanged(this, new ValueChangedEventArgs()); }
        finally { _raising = false; }
    }

    protected override void OnCurrentCellChanged(EventArgs e)
    {
        base.OnCurrentCellChanged(e);
        if (_byCode > 0 || CurrentCell == null) return;
        _active = new Position(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
        if (EnteredCell != null) EnteredCell(this, EventArgs.Empty);
    }

    // A check box commits with the click; a button cell raises CellNotify "Click".
    protected override void OnCellContentClick(DataGridViewCellEventArgs e)
    {
        base.OnCellContentClick(e);
        if (IsCurrentCellInEditMode && CurrentCell is DataGridViewCheckBoxCell) EndEdit();
        if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && this[e.ColumnIndex, e.RowIndex].Editor is ButtonEditor && CellNotify != null)
            CellNotify(this, new CellNotifyEventArgs("Click", new Position(e.ColumnIndex, e.RowIndex)));
    }
}

public class Cell {
    readonly Sheet _sheet;
    internal DataGridViewCell Inner;
    CellEditor _editor;
    bool _lock;
    bool _lockSet;

    internal Cell(Sheet sheet, DataGridViewCell inner) { _sheet = sheet; Inner = inner; }

    // The editor assigned to the cell, else its column's layout editor, else a TextEditor.
    public CellEditor Editor
    {
        get { return _editor ?? _sheet.ColumnOf(Inner.ColumnIndex).Editor ?? Sheet.DefaultEditor; }
        set {
            _editor = value;
            CellEditor ed = Editor;
            DataGridViewCell fresh = ed.NewCell();
            if (fresh.GetType() != Inner.GetType()) {
                int column = Inner.ColumnIndex, row = Inner.RowIndex;
                object v = Inner.Value;
                if (_sheet.IsCurrentCellInEditMode && _sheet.CurrentCell == Inner) _sheet.EndEdit();
                _sheet.Replace(column, row, fresh);
                fresh.Tag = this;
                Inner = fresh;
                _sheet.SetByCode(fresh, ed.ToCell(v));
            }
            ed.Setup(Inner);
        }
    }

    public object Value
    {
        get { return Editor.ToValue(Inner.Value); }
        set { _sheet.SetByCode(Inner, Editor.ToCell(value)); }
    }

    // The value as text ("" for none); setting it sets the value from that text.
    public string Text
    {
        get { object v = Value; return v == null ? "" : v.ToString(); }
        set { Value = value; }
    }

    // Effective while the sheet is protected; until set, the column's Lock.
    public bool Lock
    {
        get { return _lockSet ? _lock : _sheet.ColumnOf(Inner.ColumnIndex).Lock; }
        set { _lock = value; _lockSet = true; }
    }
}

public class Column {
    readonly DataGridViewColumn _column;

    internal Column(DataGridViewColumn column) { _column = column; }

    // The editor of the column's cells that have none of their own (from SheetData).
    internal CellEditor Editor;

    public bool Lock { get; set; }
    public bool Hidden { get { return !_column.Visible; } set { _column.Visible = !value; } }
    public int Width { get { return _column.Width; } set { _column.Width = value; } }
}

public class Columns {
    readonly Sheet _sheet;

    internal Columns(Sheet sheet) { _sheet = sheet; }

    public int Count { get { return _sheet.ColumnCount; } }
    public Column this[int column] { get { return _sheet.ColumnOf(column); } }
}

public class Row {
    readonly DataGridViewRow _row;

    internal Row(DataGridViewRow row) { _row = row; }

    public int Height { get { return _row.Height; } set { _row.Height = value; } }
}

public class Rows {
    readonly Sheet _sheet;

    internal Rows(Sheet sheet) { _sheet = sheet; }

    internal DataGridViewRow Grid(int row) { return ((DataGridView)_sheet).Rows[row]; }

    public int Count { get { return _sheet.RowCount; } }
    public Row this[int row] { get { return new Row(Grid(row)); } }
}

public class ColumnHeader {
    readonly DataGridViewColumn _column;

    internal ColumnHeader(DataGridViewColumn column) { _column = column; }

    public string Caption { get { return _column.HeaderText; } set { _column.HeaderText = value; } }
}

public class ColumnHeaders {
    readonly Sheet _sheet;

    internal ColumnHeaders(Sheet sheet) { _sheet = sheet; }

    public int Height { get { return _sheet.ColumnHeadersHeight; } set { _sheet.ColumnHeadersHeight = value; } }
    public string CaptionFormat { get; set; }
    public ColumnHeader this[int column] { get { return new ColumnHeader(((DataGridView)_sheet).Columns[column]); } }

    public AlignHorizontal AlignHorizontal
    {
        get { return RowHeaders.Horizontal(_sheet.ColumnHeadersDefaultCellStyle); }
        set { RowHeaders.Align(_sheet.ColumnHeadersDefaultCellStyle, value); }
    }
    public AlignVertical AlignVertical { get { return AlignVertical.Center; } set { } }
}

public class RowHeader {
    readonly DataGridViewRow _row;

    internal RowHeader(DataGridViewRow row) { _row = row; }

    public string Caption
    {
        get { return _row.HeaderCell.Value as string; }
        set { _row.HeaderCell.Value = value; }
    }
}

public class RowHeaders {
    readonly Sheet _sheet;

    internal RowHeaders(Sheet sheet) { _sheet = sheet; }

    public bool Visible { get { return _sheet.RowHeadersVisible; } set { _sheet.RowHeadersVisible = value; } }
    public int Width { get { return _sheet.RowHeadersWidth; } set { _sheet.RowHeadersWidth = value; } }
    public string CaptionFormat { get; set; }
    public RowHeader this[int row] { get { return new RowHeader(_sheet.Rows.Grid(row)); } }

    public bool AllowResize
    {
        get { return _sheet.RowHeadersWidthSizeMode == DataGridViewRowHeadersWidthSizeMode.EnableResizing; }
        set {
            _sheet.RowHeadersWidthSizeMode = value ? DataGridViewRowHeadersWidthSizeMode.EnableResizing
                                                   : DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        }
    }

    public AlignHorizontal AlignHorizontal
    {
        get { return Horizontal(_sheet.RowHeadersDefaultCellStyle); }
        set { Align(_sheet.RowHeadersDefaultCellStyle, value); }
    }
    // Captions are always centred vertically.
    public AlignVertical AlignVertical { get { return AlignVertical.Center; } set { } }

    internal static AlignHorizontal Horizontal(DataGridViewCellStyle style)
    {
        return style.Alignment == DataGridViewContentAlignment.MiddleLeft ? AlignHorizontal.Left : AlignHorizontal.Center;
    }

    internal static void Align(DataGridViewCellStyle style, AlignHorizontal h)
    {
        style.Alignment = h == AlignHorizontal.Left ? DataGridViewContentAlignment.MiddleLeft : DataGridViewContentAlignment.MiddleCenter;
    }
}
}
