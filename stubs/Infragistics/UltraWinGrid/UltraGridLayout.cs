// Stand-in for the layout part of the Infragistics UltraGrid (Infragistics.Win.UltraWinGrid): the display layout and
// the designer-serialized bands and columns. A band applies to the bound table of the same name, a column to the
// table column of the same key; the grid (UltraGrid.cs) builds its DataGridView columns from them. The layout's
// own settings (those of the layout, its boxes and its Override) are what the grid wizards edit, copy, reset, save
// and load; bands and value lists stay with the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid {
public enum ViewStyle { SingleBand, MultiBand }

public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }

public enum TabNavigation { NextCell, NextControl }

public enum AddNewBoxStyle { Full, Compact }

public enum ShowBandLabels { All, None }

public enum TipStyle { Default, Show, Hide }

public enum RowSizing { Default, Fixed, Free }

public enum RowSizingArea { Default, RowSelectorsOnly, EntireRow }

public enum HeaderClickAction { Default, Select, Sort }

public enum AllowColSwapping { Default, NotAllowed, WithinBand }

public enum AllowColSizing { Default, None, Free }

public enum AllowColMoving { Default, NotAllowed, WithinBand }

public enum AllowGroupSwapping { Default, NotAllowed, WithinBand }

public enum AllowGroupMoving { Default, NotAllowed, WithinBand }

public enum AllowAddNew { Default, No, Yes }

public enum SelectType { Default, None, Single, Extended }

public enum CellClickAction { Default, Edit, RowSelect, CellSelect }

/// <summary>
/// The groups of layout settings that the layout wizard copies, resets, saves and loads.
/// </summary>
[Flags]
public enum PropertyCategories { General = 1, Override = 2, All = General | Override }

public enum Scrollbars { Default, Vertical }

public enum Activation { Default, Disabled }

public enum Nullable { Default, EmptyString }

public enum ColumnStyle { Default, Edit, DropDownCalendar, DropDownList }

public enum ButtonDisplayStyle { Default, Always }

public class AddNewBox {
    public string Prompt { get; set; }

    public AddNewBoxStyle Style { get; set; }

    public bool Hidden { get; set; } = true;
}

public class GroupByBox {
    public string Prompt { get; set; }

    public ShowBandLabels ShowBandLabels { get; set; }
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

    public string GroupByRowDescriptionMask { get; set; }

    public int RowSpacingAfter { get; set; }

    public int RowSpacingBefore { get; set; }

    public int RowSizingAutoMaxLines { get; set; }

    public int MaxSelectedCells { get; set; }

    public int MaxSelectedRows { get; set; }

    public int CellSpacing { get; set; }

    public int CellPadding { get; set; }

    public int GroupByRowPadding { get; set; }

    public int DefaultRowHeight { get; set; }

    public int DefaultColWidth { get; set; }

    public RowSizingArea RowSizingArea { get; set; }

    public RowSizing RowSizing { get; set; }

    public HeaderClickAction HeaderClickAction { get; set; }

    public AllowColSwapping AllowColSwapping { get; set; }

    public AllowColSizing AllowColSizing { get; set; }

    public AllowColMoving AllowColMoving { get; set; }

    public AllowGroupSwapping AllowGroupSwapping { get; set; }

    public AllowGroupMoving AllowGroupMoving { get; set; }

    public AllowAddNew AllowAddNew { get; set; }

    public SelectType SelectTypeGroupByRow { get; set; }

    public SelectType SelectTypeRow { get; set; }

    public SelectType SelectTypeCol { get; set; }

    public SelectType SelectTypeCell { get; set; }

    public CellClickAction CellClickAction { get; set; }

    public DefaultableBoolean RowSelectors { get; set; }

    public DefaultableBoolean AllowUpdate { get; set; }

    public DefaultableBoolean AllowDelete { get; set; }

    public DefaultableBoolean GroupByColumnsHidden { get; set; }

    public DefaultableBoolean CellMultiLine { get; set; }

    public TipStyle TipStyleRowConnector { get; set; }

    public TipStyle TipStyleScroll { get; set; }

    public TipStyle TipStyleCell { get; set; }
}

public class UltraGridLayout : IDisposable {
    // The first line of a saved layout, and its last (what follows is not read).
    const string Header = "UltraGridLayout", End = "End";
    internal readonly UltraGridBase Grid;
    bool _bAutoFit;
    Scrollbars _scrollbars;

    /// <summary>
    /// A layout of no grid (to load, save or keep settings).
    /// </summary>
    public UltraGridLayout()
        : this(null)
    {
    }

    internal UltraGridLayout(UltraGridBase grid)
    {
        Grid = grid;
        Override = new UltraGridOverride(this);
        BandsSerializer = new BandsSerializer(this);
        ValueLists.Changed = Changed;
    }

    /// <summary>
    /// The name of a layout of the grid's Layouts.
    /// </summary>
    internal string Key { get; set; }

    public AddNewBox AddNewBox { get; } = new AddNewBox();

    public GroupByBox GroupByBox { get; } = new GroupByBox();

    public UltraGridOverride Override { get; }

    public BandsSerializer BandsSerializer { get; }

    public ValueListsCollection ValueLists { get; } = new ValueListsCollection();

    public ViewStyle ViewStyle { get; set; }

    public ViewStyleBand ViewStyleBand { get; set; }

    public int InterBandSpacing { get; set; }

    public int MaxRowScrollRegions { get; set; }

    public int MaxColScrollRegions { get; set; }

    public TabNavigation TabNavigation { get; set; }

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
        if (Grid != null)
            Grid.ApplyLayout();
    }

    public override string ToString()
    {
        return Key ?? string.Empty;
    }

    public void Dispose()
    {
    }

    public UltraGridLayout Clone()
    {
        UltraGridLayout clone = new UltraGridLayout();
        clone.Key = Key;
        clone.CopyFrom(this);
        return clone;
    }

    /// <summary>
    /// Gives every setting its default.
    /// </summary>
    public void Reset()
    {
        CopyFrom(new UltraGridLayout());
    }

    public void CopyFrom(UltraGridLayout source)
    {
        CopyFrom(source, PropertyCategories.All);
    }

    /// <summary>
    /// Takes the settings of the categories from source.
    /// </summary>
    public void CopyFrom(UltraGridLayout source, PropertyCategories categories)
    {
        if (Grid != null)
            Grid.BeginUpdate();
        try
        {
            foreach (Setting s in Settings(categories))
                s.Property.SetValue(s.Of(this), s.Property.GetValue(s.Of(source), null), null);
        }
        finally
        {
            if (Grid != null)
                Grid.EndUpdate();
        }
    }

    public void Save(Stream stream)
    {
        Save(stream, PropertyCategories.All);
    }

    /// <summary>
    /// Writes the settings of the categories, a line "name=value" each, between a header and an end line.
    /// </summary>
    public void Save(Stream stream, PropertyCategories categories)
    {
        StreamWriter w = new StreamWriter(stream);
        w.WriteLine(Header);
        foreach (Setting s in Settings(categories))
        {
            object value = s.Property.GetValue(s.Of(this), null);
            if (value != null)
                w.WriteLine(s.Name + "=" + Uri.EscapeDataString(value.ToString()));
        }
        w.WriteLine(End);
        w.Flush();
    }

    /// <summary>
    /// Reads what Save wrote into this layout; throws InvalidDataException when the stream holds no layout.
    /// </summary>
    public void Load(Stream stream)
    {
        StreamReader r = new StreamReader(stream);
        if (r.ReadLine() != Header)
            throw new InvalidDataException("Not a grid layout.");
        Dictionary<string, Setting> settings = new Dictionary<string, Setting>();
        foreach (Setting s in Settings(PropertyCategories.All))
            settings.Add(s.Name, s);
        for (string line = r.ReadLine(); line != End; line = r.ReadLine())
        {
            int eq = line == null ? -1 : line.IndexOf('=');
            Setting s;
            if (eq < 0 || !settings.TryGetValue(line.Substring(0, eq), out s))
                throw new InvalidDataException("Not a grid layout setting: " + line);
            string text = Uri.UnescapeDataString(line.Substring(eq + 1));
            Type t = s.Property.PropertyType;
            s.Property.SetValue(s.Of(this), t.IsEnum ? Enum.Parse(t, text) : Convert.ChangeType(text, t), null);
        }
    }

    // A setting: a settable string, int, bool or enum property of the layout, of one of its boxes or of its
    // Override, named by its path ("Override.NullText").
    struct Setting {
        internal string Part;
        internal string Name;
        internal PropertyInfo Property;

        internal object Of(UltraGridLayout layout)
        {
            return Part == "" ? (object)layout : Part == "AddNewBox" ? (object)layout.AddNewBox
                : Part == "GroupByBox" ? (object)layout.GroupByBox : layout.Override;
        }
    }

    static IEnumerable<Setting> Settings(PropertyCategories categories)
    {
        foreach (string part in new[] { "", "AddNewBox", "GroupByBox", "Override" })
        {
            PropertyCategories category = part == "Override" ? PropertyCategories.Override : PropertyCategories.General;
            if ((categories & category) == 0)
                continue;
            Setting s = new Setting { Part = part };
            foreach (PropertyInfo p in s.Of(new UltraGridLayout()).GetType().GetProperties())
            {
                Type t = p.PropertyType;
                if (p.CanWrite && (t.IsEnum || t == typeof(string) || t == typeof(int) || t == typeof(bool)))
                    yield return new Setting { Part = part, Name = part == "" ? p.Name : part + "." + p.Name, Property = p };
            }
        }
    }
}

/// <summary>
/// The named layouts a grid keeps besides its DisplayLayout.
/// </summary>
public class LayoutsCollection {
    readonly List<UltraGridLayout> _layouts = new List<UltraGridLayout>();

    public UltraGridLayout Add(string key)
    {
        UltraGridLayout layout = new UltraGridLayout();
        layout.Key = key;
        _layouts.Add(layout);
        return layout;
    }

    public LayoutEnumerator GetEnumerator()
    {
        return new LayoutEnumerator(_layouts);
    }
}

public class LayoutEnumerator : IEnumerator {
    readonly IEnumerator _e;

    internal LayoutEnumerator(List<UltraGridLayout> layouts)
    {
        _e = layouts.GetEnumerator();
    }

    public object Current
    {
        get { return _e.Current; }
    }

    public bool MoveNext()
    {
        return _e.MoveNext();
    }

    public void Reset()
    {
        _e.Reset();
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
            // DataGridViewContentAlignment has ContentAlignment's values.
            if (CellAppearance.TextHAlign != HAlign.Default)
                style.Alignment = (DataGridViewContentAlignment)AppearanceData.ContentAlignmentFromHVAlign(CellAppearance.TextHAlign, VAlign.Middle);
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

    // The editor shows the cell's item (Mono's cell gives the editor the list but leaves its first item selected).
    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle style)
    {
        base.InitializeEditingControl(rowIndex, initialFormattedValue, style);
        object value = GetValue(rowIndex);
        int i = ListItems.FindIndex(item => Equals(item.DataValue, value));
        if (i >= 0)
            ((ComboBox)DataGridView.EditingControl).SelectedIndex = i;
    }

    public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
        TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
    {
        ValueListItem item = ListItems.Find(i => Equals(i.DisplayText, formattedValue));
        return item != null ? item.DataValue : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
    }
}
}
