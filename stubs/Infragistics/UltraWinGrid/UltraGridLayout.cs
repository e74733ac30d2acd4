// Stand-in for the layout part of the Infragistics UltraGrid (Infragistics.Win.UltraWinGrid): the display layout and
// the designer-serialized bands and columns. A band applies to the bound table of the same name, a column to the
// table column of the same key; the grid (UltraGrid.cs) builds its DataGridView columns from them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid {
public enum ViewStyle { SingleBand }

public enum Scrollbars { Default, Vertical }

public enum Activation { Default, Disabled }

public enum Nullable { Default, EmptyString }

public enum ColumnStyle { Default, Edit, DropDownCalendar, DropDownList }

public enum ButtonDisplayStyle { Default, Always }

public class AddNewBox {
    public string Prompt { get; set; }
}

public class GroupByBox {
    public string Prompt { get; set; }
}

public class UltraGridOverride {
    readonly UltraGridLayout _layout;
    string _nullText;

    internal UltraGridOverride(UltraGridLayout layout)
    {
        _layout = layout;
    }

    /// <summary>
    /// Text shown in cells that hold no value.
    /// </summary>
    public string NullText
    {
        get { return _nullText; }
        set
        {
            _nullText = value;
            _layout.Changed();
        }
    }
}

public class UltraGridLayout {
    internal readonly UltraGridBase Grid;
    bool _bAutoFit;
    Scrollbars _scrollbars;

    internal UltraGridLayout(UltraGridBase grid)
    {
        Grid = grid;
        Override = new UltraGridOverride(this);
        BandsSerializer = new BandsSerializer(this);
        ValueLists.Changed = Changed;
    }

    public AddNewBox AddNewBox { get; } = new AddNewBox();

    public GroupByBox GroupByBox { get; } = new GroupByBox();

    public UltraGridOverride Override { get; }

    public BandsSerializer BandsSerializer { get; }

    public ValueListsCollection ValueLists { get; } = new ValueListsCollection();

    public ViewStyle ViewStyle { get; set; }

    /// <summary>
    /// Columns share the grid's width (in proportion to their widths).
    /// </summary>
    public bool AutoFitColumns
    {
        get { return _bAutoFit; }
        set
        {
            _bAutoFit = value;
            Changed();
        }
    }

    public Scrollbars Scrollbars
    {
        get { return _scrollbars; }
        set
        {
            _scrollbars = value;
            Changed();
        }
    }

    internal void Changed()
    {
        Grid.ApplyLayout();
    }
}

/// <summary>
/// The bands the designer wrote for the grid.
/// </summary>
public class BandsSerializer {
    readonly UltraGridLayout _layout;
    readonly List<UltraGridBand> _bands = new List<UltraGridBand>();

    internal BandsSerializer(UltraGridLayout layout)
    {
        _layout = layout;
    }

    public void Add(UltraGridBand band)
    {
        _bands.Add(band);
        _layout.Changed();
    }

    internal UltraGridBand Find(string key)
    {
        return _bands.Find(b => b.Key == key);
    }
}

public class UltraGridBand {
    internal readonly string Key;

    public UltraGridBand(string key, int parentIndex)
    {
        Key = key;
    }

    public ColumnsCollection Columns { get; } = new ColumnsCollection();

    public string AddButtonCaption { get; set; }
}

public class ColumnsCollection {
    readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();

    public int Add(UltraGridColumn column)
    {
        _columns.Add(column);
        return _columns.Count - 1;
    }

    public void AddRange(object[] columns)
    {
        foreach (object o in columns)
            Add((UltraGridColumn)o);
    }

    internal UltraGridColumn Find(string key)
    {
        return _columns.Find(c => c.Key == key);
    }
}

/// <summary>
/// Settings of the bound column whose key (the table column's name) this column has.
/// </summary>
public class UltraGridColumn {
    internal readonly string Key;
    // The ValueList (by its number) that a DropDownList column offers; 0 for none.
    readonly int _valueListKey;

    public UltraGridColumn(string key)
    {
        Key = key;
    }

    public UltraGridColumn(string key, int index, int valueListKey)
        : this(key)
    {
        _valueListKey = valueListKey;
    }

    /// <summary>
    /// Disabled: read-only, and neither a click nor a key makes its cells active.
    /// </summary>
    public Activation CellActivation { get; set; }

    public bool AutoEdit { get; set; }

    /// <summary>
    /// False: Tab and the arrow keys pass over its cells.
    /// </summary>
    public bool TabStop { get; set; } = true;

    public Appearance CellAppearance { get; set; }

    public int Width { get; set; }

    public DefaultableBoolean CellMultiLine { get; set; }

    /// <summary>
    /// EmptyString: a cell the user empties stores "" instead of DBNull.
    /// </summary>
    public Nullable Nullable { get; set; }

    public ColumnStyle Style { get; set; }

    public ButtonDisplayStyle ButtonDisplayStyle { get; set; }

    internal DataGridViewColumn CreateColumn(UltraGridLayout layout)
    {
        DataGridViewColumn col;
        if (Style == ColumnStyle.DropDownList)
        {
            ValueListColumn combo = new ValueListColumn(layout.ValueLists.Find(_valueListKey));
            combo.DisplayStyle = ButtonDisplayStyle == ButtonDisplayStyle.Always
                ? DataGridViewComboBoxDisplayStyle.DropDownButton : DataGridViewComboBoxDisplayStyle.Nothing;
            col = combo;
        }
        else if (Style == ColumnStyle.DropDownCalendar)
            col = new CalendarColumn();
        else
            col = new DataGridViewTextBoxColumn();
        col.Tag = this;
        if (Width > 0)
        {
            col.Width = Width;
            col.FillWeight = Width;
        }
        col.ReadOnly = CellActivation == Activation.Disabled;
        DataGridViewCellStyle style = col.DefaultCellStyle;
        if (CellAppearance != null)
        {
            if (!CellAppearance.BackColor.IsEmpty)
                style.BackColor = CellAppearance.BackColor;
            if (CellAppearance.TextHAlign == HAlign.Center)
                style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
        if (CellMultiLine == DefaultableBoolean.False)
            style.WrapMode = DataGridViewTriState.False;
        if (Nullable == Nullable.EmptyString)
            style.DataSourceNullValue = "";
        return col;
    }
}

// The DropDownList column: its cells store an item's DataValue and show its DisplayText.
internal class ValueListColumn : DataGridViewComboBoxColumn {
    internal readonly List<ValueListItem> ListItems;

    public ValueListColumn()
    {
        CellTemplate = new ValueListCell();
    }

    internal ValueListColumn(ValueList list)
        : this()
    {
        ListItems = list != null ? list.ValueListItems.Items : new List<ValueListItem>();
        DataSource = ListItems;
        ValueMember = "DataValue";
        DisplayMember = "DisplayText";
    }
}

internal class ValueListCell : DataGridViewComboBoxCell {
    List<ValueListItem> ListItems
    {
        get { return ((ValueListColumn)OwningColumn).ListItems; }
    }

    // A value that is no item's is shown as it is.
    protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
        TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
    {
        ValueListItem item = ListItems.Find(i => Equals(i.DataValue, value));
        if (item != null)
            return item.DisplayText;
        return value == null || value is DBNull ? cellStyle.NullValue : value.ToString();
    }

    public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
        TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
    {
        ValueListItem item = ListItems.Find(i => Equals(i.DisplayText, formattedValue));
        return item != null ? item.DataValue : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }
}
}
