// Stand-in for the Infragistics.Win part of the Infragistics controls (appearance, value lists, shared enums).
// What the two programs and the library's own fragments call; the grid (UltraWinGrid) reads these settings when it
// builds its columns. An Appearance keeps its values in an AppearanceData.
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win {
// Enums: Default is 0 wherever "not set" must be the starting value.
public enum HAlign { Default, Left, Center, Right }

public enum VAlign { Default, Top, Middle, Bottom }

public enum DefaultableBoolean { Default, False, True }

public enum AlphaBlendMode { Default, Disabled }

public enum UIElementBorderStyle { Default, None, Dotted, Solid, Inset, InsetSoft, RaisedSoft }

/// <summary>
/// Display settings of a grid column's cells; Color.Empty and HAlign.Default leave the grid's own.
/// </summary>
public class Appearance {
    // The values, with the flags of those that are set; this appearance is the data's owner.
    AppearanceData _data;

    public Appearance()
    {
        _data.InternalSetOwner(this);
    }

    public Color BackColor
    {
        get { return _data.BackColor; }
        set { _data.BackColor = value; }
    }

    public HAlign TextHAlign
    {
        get { return _data.TextHAlign; }
        set { _data.TextHAlign = value; }
    }

    // AppearanceData tells its owner of each change. The stand-in's controls read an appearance when they build
    // their columns, so nothing waits for the notice.
    internal void NotifyPropChange(AppearancePropIds id)
    {
    }

    internal void OnFontDataCreated()
    {
    }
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
public class ValueList : IValueList {
    internal readonly int Key;

    public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();

    public ValueList(int key)
    {
        Key = key;
    }

    List<ValueListItem> Items
    {
        get { return ValueListItems.Items; }
    }

    // The items have text only: no item has a picture and no recently-used list is kept.
    public bool ItemHasImages
    {
        get { return false; }
    }

    public IMRUListProvider MRUListProvider
    {
        get { return null; }
    }

    public bool ShouldDisplayImage
    {
        get { return ItemHasImages; }
    }

    public bool ShouldDisplayText
    {
        get { return true; }
    }

    // The list itself has no picked item (-1); an editor keeps its own value.
    public int SelectedItemIndex
    {
        get { return -1; }
    }

    public int ItemCount
    {
        get { return Items.Count; }
    }

    public void ResolveItemAppearance(int index, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
    {
    }

    /// <summary>
    /// The value of the item showing text; index is set to the item's, -1 when none shows it.
    /// </summary>
    public object GetValue(string text, ref int index)
    {
        index = Items.FindIndex(i => i.DisplayText == text);
        return index < 0 ? null : Items[index].DataValue;
    }

    /// <summary>
    /// The text of the item holding value; index is set to the item's, -1 when none holds it.
    /// </summary>
    public string GetText(object value, ref int index)
    {
        index = Items.FindIndex(i => Equals(i.DataValue, value));
        return index < 0 ? null : Items[index].DisplayText;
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
