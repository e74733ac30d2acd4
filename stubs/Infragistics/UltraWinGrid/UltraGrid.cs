// Stand-in for the Infragistics UltraGrid control (Infragistics.Win.UltraWinGrid), built on the WinForms DataGridView.
// It shows one table of its data source with columns made from the designer's band (UltraGridLayout.cs). A click
// on a cell edits it; keys only move the active cell, and the grid's key events also come while a cell is edited,
// so the forms' handlers start and end editing themselves. Delete removes the selected rows, with one
// BeforeRowsDeleted and one AfterRowsDeleted.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid {
public enum UltraGridAction { EnterEditMode, ExitEditMode }

public enum UpdateMode { OnCellChangeOrLostFocus, OnUpdate }

public class BeforeRowsDeletedEventArgs : CancelEventArgs {
    public UltraGridRow[] Rows { get; }

    internal BeforeRowsDeletedEventArgs(UltraGridRow[] rows)
    {
        Rows = rows;
    }
}

public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

/// <summary>
/// Binding and layout: the grid shows one table, DataMember's of a DataSet or, with no DataMember, its first.
/// </summary>
public class UltraGridBase : DataGridView, ISupportInitialize {
    object _source;
    string _member;
    bool _bInit;
    // Above 0 between BeginUpdate and EndUpdate, while layout changes wait.
    int _iUpdate;

    public UltraGridBase()
    {
        AutoGenerateColumns = false;
        DisplayLayout = new UltraGridLayout(this);
    }

    public UltraGridLayout DisplayLayout { get; }

    public LayoutsCollection Layouts { get; } = new LayoutsCollection();

    /// <summary>
    /// Holds back the layout's changes until the matching EndUpdate, which applies them at once.
    /// </summary>
    public void BeginUpdate()
    {
        _iUpdate++;
    }

    public void EndUpdate()
    {
        if (--_iUpdate == 0)
            ApplyLayout();
    }

    public new object DataSource
    {
        get { return _source; }
        set
        {
            _source = value;
            ApplyLayout();
        }
    }

    public new string DataMember
    {
        get { return _member; }
        set
        {
            _member = value;
            ApplyLayout();
        }
    }

    void ISupportInitialize.BeginInit()
    {
        _bInit = true;
    }

    void ISupportInitialize.EndInit()
    {
        _bInit = false;
        ApplyLayout();
    }

    DataTable Table
    {
        get
        {
            DataSet ds = _source as DataSet;
            if (ds == null)
                return _source as DataTable;
            if (string.IsNullOrEmpty(_member))
                return ds.Tables.Count > 0 ? ds.Tables[0] : null;
            return ds.Tables[_member];
        }
    }

    /// <summary>
    /// Applies the layout and binds the table again with a column for each of its columns.
    /// </summary>
    internal void ApplyLayout()
    {
        if (_bInit || _iUpdate > 0)
            return;
        UltraGridLayout l = DisplayLayout;
        AutoSizeColumnsMode = l.AutoFitColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        ScrollBars = l.Scrollbars == Scrollbars.Vertical ? ScrollBars.Vertical : ScrollBars.Both;
        if (l.Override.NullText != null)
            DefaultCellStyle.NullValue = l.Override.NullText;
        DataTable t = Table;
        base.DataSource = null;
        Columns.Clear();
        if (t == null)
            return;
        UltraGridBand band = l.BandsSerializer.Find(t.TableName);
        foreach (DataColumn dc in t.Columns)
        {
            UltraGridColumn c = band == null ? null : band.Columns.Find(dc.ColumnName);
            DataGridViewColumn col = c == null ? new DataGridViewTextBoxColumn() : c.CreateColumn(l);
            col.Name = col.DataPropertyName = col.HeaderText = dc.ColumnName;
            Columns.Add(col);
        }
        base.DataSource = t;
    }
}

[Designer(typeof(Design.UltraGridDesigner))]
public class UltraGrid : UltraGridBase {
    // True while DataGridView.OnKeyDown runs, which has already raised KeyDown.
    bool _bInKeyDown;

    public new event KeyEventHandler KeyDown;
    public new event KeyPressEventHandler KeyPress;
    public new event KeyEventHandler KeyUp;
    public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
    public event EventHandler AfterRowsDeleted;

    public UltraGrid()
    {
        AllowUserToAddRows = false;
        EditMode = DataGridViewEditMode.EditOnF2;
        Rows = new RowsCollection(this);
    }

    /// <summary>
    /// The data rows (there is no new-row placeholder).
    /// </summary>
    public new RowsCollection Rows { get; }

    public UpdateMode UpdateMode { get; set; }

    public AlphaBlendMode AlphaBlendMode { get; set; }

    public bool AlphaBlendEnabled { get; set; }

    public bool FlatMode { get; set; }

    public bool ExitEditModeOnLeave { get; set; }

    /// <summary>
    /// The current cell; setting null ends the edit, keeping the value.
    /// </summary>
    public UltraGridCell ActiveCell
    {
        get { return CurrentCell == null ? null : new UltraGridCell(this, CurrentCell); }
        set
        {
            if (value == null)
                EndEdit();
            CurrentCell = value == null ? null : value.Cell;
        }
    }

    /// <summary>
    /// Commits the edited cell and the current row to the data source.
    /// </summary>
    public void UpdateData()
    {
        EndEdit();
        object table = ((DataGridView)this).DataSource;
        if (table != null && BindingContext != null)
            BindingContext[table].EndCurrentEdit();
    }

    public bool PerformAction(UltraGridAction action)
    {
        return PerformAction(action, false, false);
    }

    public bool PerformAction(UltraGridAction action, bool shift, bool ctrl)
    {
        if (action == UltraGridAction.ExitEditMode)
            return EndEdit();
        return CurrentCell != null && (IsCurrentCellInEditMode || BeginEdit(true));
    }

    // A click on a cell edits it.
    protected override void OnCellClick(DataGridViewCellEventArgs e)
    {
        base.OnCellClick(e);
        if (e.RowIndex >= 0 && CurrentCell != null && CurrentCell.ColumnIndex == e.ColumnIndex && !IsCurrentCellInEditMode)
            BeginEdit(true);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (KeyDown != null)
            KeyDown(this, e);
        if (e.Handled)
            return;
        _bInKeyDown = true;
        try
        {
            base.OnKeyDown(e);
        }
        finally
        {
            _bInKeyDown = false;
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        if (KeyPress != null)
            KeyPress(this, e);
        if (!e.Handled)
            base.OnKeyPress(e);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        if (KeyUp != null)
            KeyUp(this, e);
        if (!e.Handled)
            base.OnKeyUp(e);
    }

    // While no cell is edited a key is only the grid's key event: it starts no edit (Mono's DataGridView would
    // start one on any typed key, whatever EditMode says).
    protected override bool ProcessKeyEventArgs(ref Message m)
    {
        if (IsCurrentCellInEditMode)
            return base.ProcessKeyEventArgs(ref m);
        switch (m.Msg)
        {
            case 0x100: // WM_KEYDOWN
            case 0x104: // WM_SYSKEYDOWN
                KeyEventArgs down = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
                OnKeyDown(down);
                return down.Handled;
            case 0x102: // WM_CHAR
                KeyPressEventArgs press = new KeyPressEventArgs((char)(int)m.WParam);
                OnKeyPress(press);
                return press.Handled;
            case 0x101: // WM_KEYUP
            case 0x105: // WM_SYSKEYUP
                KeyEventArgs up = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
                OnKeyUp(up);
                return up.Handled;
        }
        return base.ProcessKeyEventArgs(ref m);
    }

    // Tab and Enter come here without OnKeyDown, also while a cell is edited.
    protected override bool ProcessDataGridViewKey(KeyEventArgs e)
    {
        if (!_bInKeyDown && (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter) && KeyDown != null)
        {
            KeyDown(this, e);
            if (e.Handled)
                return true;
        }
        if (e.KeyCode == Keys.Delete && !IsCurrentCellInEditMode && SelectedRows.Count > 0)
        {
            DeleteSelectedRows();
            return true;
        }
        return base.ProcessDataGridViewKey(e);
    }

    // The editor's keys go to the grid's key events too.
    protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
    {
        base.OnEditingControlShowing(e);
        e.Control.KeyDown -= EditorKeyDown;
        e.Control.KeyDown += EditorKeyDown;
        e.Control.KeyPress -= EditorKeyPress;
        e.Control.KeyPress += EditorKeyPress;
        e.Control.KeyUp -= EditorKeyUp;
        e.Control.KeyUp += EditorKeyUp;
    }

    void EditorKeyDown(object sender, KeyEventArgs e)
    {
        if (KeyDown != null)
            KeyDown(this, e);
    }

    void EditorKeyPress(object sender, KeyPressEventArgs e)
    {
        if (KeyPress != null)
            KeyPress(this, e);
    }

    void EditorKeyUp(object sender, KeyEventArgs e)
    {
        if (KeyUp != null)
            KeyUp(this, e);
    }

    void DeleteSelectedRows()
    {
        List<DataGridViewRow> selected = new List<DataGridViewRow>();
        foreach (DataGridViewRow r in SelectedRows)
            selected.Add(r);
        selected.Sort((a, b) => a.Index - b.Index);
        UltraGridRow[] rows = selected.ConvertAll(r => new UltraGridRow(this, r.Index)).ToArray();
        BeforeRowsDeletedEventArgs e = new BeforeRowsDeletedEventArgs(rows);
        if (BeforeRowsDeleted != null)
            BeforeRowsDeleted(this, e);
        if (e.Cancel)
            return;
        foreach (DataGridViewRow r in selected)
        {
            DataRowView item = r.DataBoundItem as DataRowView;
            if (item != null)
                item.Delete();
            else
                base.Rows.Remove(r);
        }
        if (AfterRowsDeleted != null)
            AfterRowsDeleted(this, EventArgs.Empty);
    }

    // A click or key that would make a Disabled cell (or, for keys, a TabStop=false cell) current goes on to the
    // next cell that takes it, in the direction of the move.
    protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress,
        bool validateCurrentCell, bool throughMouseClick)
    {
        if (columnIndex >= 0 && rowIndex >= 0 && Skips(columnIndex, throughMouseClick))
        {
            int n = ColumnCount;
            int target = rowIndex * n + columnIndex;
            Point cur = CurrentCellAddress;
            int step = !throughMouseClick && cur.Y >= 0 && target < cur.Y * n + cur.X ? -1 : 1;
            int found = NextCell(target, step, throughMouseClick);
            if (found < 0)
                found = NextCell(target, -step, throughMouseClick);
            if (found < 0)
                return false;
            columnIndex = found % n;
            rowIndex = found / n;
        }
        return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
    }

    int NextCell(int target, int step, bool mouse)
    {
        int n = ColumnCount;
        for (int i = target + step; i >= 0 && i < base.Rows.Count * n; i += step)
        {
            if (!Skips(i % n, mouse))
                return i;
        }
        return -1;
    }

    bool Skips(int columnIndex, bool mouse)
    {
        UltraGridColumn c = Columns[columnIndex].Tag as UltraGridColumn;
        return c != null && (c.CellActivation == Activation.Disabled || !mouse && !c.TabStop);
    }
}

/// <summary>
/// The grid-based combo of the grid family; here a plain UltraGridBase, for the grid designers' UltraComboDesigner.
/// </summary>
[Designer(typeof(Design.UltraComboDesigner))]
public class UltraCombo : UltraGridBase {
}

public class RowsCollection {
    readonly UltraGrid _grid;

    internal RowsCollection(UltraGrid grid)
    {
        _grid = grid;
    }

    public int Count
    {
        get { return ((DataGridView)_grid).Rows.Count; }
    }

    public UltraGridRow this[int index]
    {
        get { return new UltraGridRow(_grid, index); }
    }
}

public class UltraGridRow {
    readonly UltraGrid _grid;

    internal UltraGridRow(UltraGrid grid, int index)
    {
        _grid = grid;
        Index = index;
    }

    public int Index { get; }

    public CellsCollection Cells
    {
        get { return new CellsCollection(_grid, Index); }
    }

    public bool HasNextSibling()
    {
        return Index < _grid.Rows.Count - 1;
    }
}

public class CellsCollection {
    readonly UltraGrid _grid;
    readonly int _row;

    internal CellsCollection(UltraGrid grid, int row)
    {
        _grid = grid;
        _row = row;
    }

    public UltraGridCell this[int index]
    {
        get { return new UltraGridCell(_grid, ((DataGridView)_grid).Rows[_row].Cells[index]); }
    }
}

public class UltraGridCell {
    readonly UltraGrid _grid;
    internal readonly DataGridViewCell Cell;

    internal UltraGridCell(UltraGrid grid, DataGridViewCell cell)
    {
        _grid = grid;
        Cell = cell;
    }

    public object Value
    {
        get { return Cell.Value; }
        set { Cell.Value = value; }
    }

    public bool IsInEditMode
    {
        get { return _grid.IsCurrentCellInEditMode && _grid.CurrentCell == Cell; }
    }

    /// <summary>
    /// Replaces the selected text of the cell's editor (a text editor only).
    /// </summary>
    public string SelText
    {
        set
        {
            TextBoxBase box = IsInEditMode ? _grid.EditingControl as TextBoxBase : null;
            if (box != null)
                box.SelectedText = value;
        }
    }

    public UltraGridRow Row
    {
        get { return new UltraGridRow(_grid, Cell.RowIndex); }
    }

    public bool Activate()
    {
        _grid.CurrentCell = Cell;
        return _grid.CurrentCell == Cell;
    }
}

// The DropDownCalendar column: a date cell edited with a DateTimePicker.
internal class CalendarColumn : DataGridViewColumn {
    public CalendarColumn()
        : base(new CalendarCell())
    {
        DefaultCellStyle.Format = "d";
    }
}

internal class CalendarCell : DataGridViewTextBoxCell {
    public override Type EditType
    {
        get { return typeof(CalendarEditor); }
    }

    public override Type ValueType
    {
        get { return typeof(DateTime); }
    }

    // Not the text cell's own, which (under Mono) puts a TextBox in place of the picker.
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle style)
    {
        CalendarEditor editor = (CalendarEditor)DataGridView.EditingControl;
        editor.EditingControlDataGridView = DataGridView;
        editor.ApplyCellStyleToEditingControl(style);
        object value = GetValue(rowIndex);
        editor.Loading = true;
        editor.Value = value is DateTime ? (DateTime)value : DateTime.Today;
        editor.Loading = false;
    }
}

internal class CalendarEditor : DateTimePicker, IDataGridViewEditingControl {
    // True while the cell puts its value in, which is no change by the user.
    internal bool Loading;

    public CalendarEditor()
    {
        Format = DateTimePickerFormat.Short;
    }

    public DataGridView EditingControlDataGridView { get; set; }

    public int EditingControlRowIndex { get; set; }

    public bool EditingControlValueChanged { get; set; }

    public object EditingControlFormattedValue
    {
        get { return Value.ToShortDateString(); }
        set { Value = DateTime.Parse((string)value); }
    }

    public Cursor EditingPanelCursor
    {
        get { return Cursor; }
    }

    public bool RepositionEditingControlOnValueChange
    {
        get { return false; }
    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        return EditingControlFormattedValue;
    }

    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style)
    {
        Font = style.Font;
    }

    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Left:
            case Keys.Right:
            case Keys.Up:
            case Keys.Down:
            case Keys.Home:
            case Keys.End:
                return true;
        }
        return !dataGridViewWantsInputKey;
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
    }

    protected override void OnValueChanged(EventArgs e)
    {
        base.OnValueChanged(e);
        if (Loading)
            return;
        EditingControlValueChanged = true;
        if (EditingControlDataGridView != null)
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
    }
}
}
