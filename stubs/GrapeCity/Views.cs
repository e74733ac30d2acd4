// Stand-in for GrapeCity's ElTabelle view types (GrapeCity.Views.ElTabelle) and its alignment enums
// (GrapeCity.Drawing): positions, ranges, the sheet's designer settings and its event arguments, as
// eMetaEdit2 uses them with the Sheet stand-in in ElTabelle.cs.
using System;

namespace GrapeCity.Views.ElTabelle {
public struct Position {
    readonly int _column;
    readonly int _row;

    public Position(int column, int row) { _column = column; _row = row; }

    public int Column { get { return _column; } }
    public int Row { get { return _row; } }
}

public class Range {
    internal readonly Position TopLeft;
    internal readonly Position BottomRight;

    public Range(Position topLeft, Position bottomRight) { TopLeft = topLeft; BottomRight = bottomRight; }

    public int LeftColumn { get { return TopLeft.Column; } }
    public int TopRow { get { return TopLeft.Row; } }
}

// The part of the sheet that Sheet.HitTest finds under a point.
public enum SheetArea { Cells, ColumnHeaders, RowHeaders, GrayArea }

public enum AlternateColor { White }

public enum SelectionType { Cell, OneRange, WorkbookSheet }

public enum SelectableArea { Excel }

public enum ViewMode { Display }

public class CellNotifyEventArgs : EventArgs {
    readonly string _name;
    readonly Position _position;

    internal CellNotifyEventArgs(string name, Position position) { _name = name; _position = position; }

    public string Name { get { return _name; } }
    public Position Position { get { return _position; } }
}

public delegate void CellNotifyEventHandler(object sender, CellNotifyEventArgs e);

public class ValueChangedEventArgs : EventArgs {
}

public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
}

namespace GrapeCity.Drawing {
public enum AlignHorizontal { Left, Center }

public enum AlignVertical { Center }
}
