// Stand-in for the Infragistics.Win part of the Infragistics controls (appearance, value lists, shared enums).
// Only what 001 and 002 call; the grid (UltraWinGrid) reads these settings when it builds its columns.
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win {
// Enums: Default is 0 wherever "not set" must be the starting value.
public enum HAlign { Default, Center }

public enum DefaultableBoolean { Default, False }

public enum AlphaBlendMode { Default, Disabled }

public enum UIElementBorderStyle { Default, Dotted }

/// <summary>
/// Display settings of a grid column's cells; Color.Empty and HAlign.Default leave the grid's own.
/// </summary>
public class Appearance {
    public Color BackColor { get; set; }

    public HAlign TextHAlign { get; set; }
}

/// <summary>
/// One choice of a drop-down list: the value stored in the data and the text shown for it.
/// </summary>
public class ValueListItem {
    public object DataValue { get; set; }

    public string DisplayText { get; set; }
}

public class ValueListItemsCollection {
    internal readonly List<ValueListItem> Items = new List<ValueListItem>();

    public ValueListItem Add(ValueListItem item)
    {
        Items.Add(item);
        return item;
    }
}

/// <summary>
/// A list of choices, found by the number it was made with (a grid column names its list that way).
/// </summary>
public class ValueList {
    internal readonly int Key;

    public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();

    public ValueList(int key)
    {
        Key = key;
    }
}

public class ValueListsCollection {
    internal readonly List<ValueList> Lists = new List<ValueList>();
    internal System.Action Changed;

    public void AddRange(ValueList[] lists)
    {
        Lists.AddRange(lists);
        if (Changed != null)
            Changed();
    }

    internal ValueList Find(int key)
    {
        return Lists.Find(l => l.Key == key);
    }
}
}
