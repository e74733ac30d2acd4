// Stand-in for the Infragistics.Win UI element framework that the library's own elements build on: a tree of elements
// with rectangles whose children are positioned when they are out of date, found by type or by context, and drawn
// onto a Graphics in one pass (back colour, image background, borders, foreground, then the children). Nothing
// here routes a control's mouse or paint events to the elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Infragistics.Win {
public abstract class UIElement {
    protected Rectangle rectValue;
    // Set to null by an element that positions its children anew; ChildElements makes a new one.
    protected UIElementsCollection childElementsCollection;
    readonly UIElement _parent;
    bool _bEnabled = true;
    // The children need positioning (a new Rect, or DirtyChildElements).
    bool _bDirty = true;
    bool _bDrawing;

    protected UIElement(UIElement parent)
    {
        _parent = parent;
    }

    public UIElement Parent
    {
        get { return _parent; }
    }

    public Rectangle Rect
    {
        get { return rectValue; }
        set
        {
            if (rectValue == value)
                return;
            rectValue = value;
            _bDirty = true;
        }
    }

    public virtual UIElementBorderStyle BorderStyle { get; set; }

    /// <summary>
    /// Rect less the widths of the borders of BorderStyle.
    /// </summary>
    public Rectangle RectInsideBorders
    {
        get
        {
            UIElementBorderWidths w = GetBorderWidths(BorderStyle);
            return Rectangle.FromLTRB(rectValue.Left + w.Left, rectValue.Top + w.Top, rectValue.Right - w.Right,
                rectValue.Bottom - w.Bottom);
        }
    }

    /// <summary>
    /// Inset borders are two pixels wide (dark and darker line), the other styles one, None none.
    /// </summary>
    public static UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style)
    {
        int n = style == UIElementBorderStyle.Inset ? 2
            : style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default ? 0 : 1;
        UIElementBorderWidths w = new UIElementBorderWidths();
        w.Left = w.Top = w.Right = w.Bottom = n;
        return w;
    }

    public UIElementsCollection ChildElements
    {
        get
        {
            if (childElementsCollection == null)
                childElementsCollection = new UIElementsCollection();
            return childElementsCollection;
        }
    }

    public virtual bool Enabled
    {
        get { return _bEnabled; }
        set { _bEnabled = value; }
    }

    /// <summary>
    /// The element's cursor; null leaves the control's.
    /// </summary>
    public virtual Cursor Cursor
    {
        get { return _parent == null ? null : _parent.Cursor; }
    }

    /// <summary>
    /// True while this element or an ancestor is being drawn.
    /// </summary>
    public bool IsDrawing
    {
        get { return _bDrawing || _parent != null && _parent.IsDrawing; }
    }

    /// <summary>
    /// True while the mouse is over the element (between OnMouseEnter and OnMouseLeave).
    /// </summary>
    public bool IsHotTracking { get; private set; }

    /// <summary>
    /// The control the element tree belongs to (its root element's).
    /// </summary>
    public virtual Control Control
    {
        get { return _parent == null ? null : _parent.Control; }
    }

    /// <summary>
    /// The object an element stands for, if any; GetContext looks it up from this element upwards.
    /// </summary>
    protected virtual object Context
    {
        get { return null; }
    }

    public object GetContext(Type type)
    {
        for (UIElement e = this; e != null; e = e._parent)
        {
            if (type.IsInstanceOfType(e.Context))
                return e.Context;
        }
        return null;
    }

    /// <summary>
    /// This element or its nearest ancestor that is a type.
    /// </summary>
    public UIElement GetAncestor(Type type)
    {
        for (UIElement e = this; e != null; e = e._parent)
        {
            if (type.IsInstanceOfType(e))
                return e;
        }
        return null;
    }

    /// <summary>
    /// The first positioned element below this one that is a type (depth first).
    /// </summary>
    public UIElement GetDescendant(Type type)
    {
        if (childElementsCollection == null)
            return null;
        foreach (UIElement child in childElementsCollection)
        {
            UIElement found = type.IsInstanceOfType(child) ? child : child.GetDescendant(type);
            if (found != null)
                return found;
        }
        return null;
    }

    public static UIElement ExtractExistingElement(UIElementsCollection elements, Type type, bool remove)
    {
        if (elements == null)
            return null;
        UIElement e = elements.Find(type);
        if (e != null && remove)
            elements.Remove(e);
        return e;
    }

    public void Invalidate()
    {
        Control c = Control;
        if (c != null)
            c.Invalidate(rectValue);
    }

    public void DirtyChildElements()
    {
        DirtyChildElements(true);
    }

    /// <summary>
    /// Marks the children for positioning before the next draw, and invalidates the element if asked.
    /// </summary>
    public void DirtyChildElements(bool invalidate)
    {
        _bDirty = true;
        if (invalidate)
            Invalidate();
    }

    /// <summary>
    /// Positions the children if they are out of date.
    /// </summary>
    public void VerifyChildElements()
    {
        if (!_bDirty)
            return;
        _bDirty = false;
        PositionChildElements();
    }

    protected virtual void PositionChildElements()
    {
    }

    /// <summary>
    /// Resolves the requested appearance settings into appearance; an element takes its parent's unless it
    /// resolves its own.
    /// </summary>
    protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
        if (_parent != null)
            _parent.InitAppearance(ref appearance, ref requestedProps);
    }

    protected internal virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
    {
        return false;
    }

    protected internal virtual bool OnMouseUp(MouseEventArgs e)
    {
        return false;
    }

    protected internal virtual void OnDoubleClick(bool adjustableArea)
    {
    }

    protected internal virtual void OnMouseEnter()
    {
        IsHotTracking = true;
    }

    protected internal virtual void OnMouseLeave()
    {
        IsHotTracking = false;
    }

    /// <summary>
    /// Draws the element, then its children, where they meet invalidRect.
    /// </summary>
    public void Draw(Graphics graphics, Rectangle invalidRect, AlphaBlendMode alphaBlendMode)
    {
        _bDrawing = true;
        try
        {
            OnBeforeDraw();
            VerifyChildElements();
            if (!invalidRect.IntersectsWith(rectValue))
                return;
            UIElementDrawParams p = new UIElementDrawParams();
            p.Graphics = graphics;
            p.InvalidRect = invalidRect;
            p.AlphaBlendMode = alphaBlendMode;
            AppearancePropFlags requested = AppearancePropFlags.AllRender;
            InitAppearance(ref p.AppearanceData, ref requested);
            if (!DrawTheme(ref p))
            {
                DrawBackColor(ref p);
                DrawImageBackground(ref p);
                DrawBorders(ref p);
            }
            DrawForeground(ref p);
            foreach (UIElement child in ChildElements)
                child.Draw(graphics, invalidRect, alphaBlendMode);
        }
        finally
        {
            _bDrawing = false;
        }
    }

    protected virtual void OnBeforeDraw()
    {
    }

    /// <summary>
    /// Draws the element's themed look instead of its back colour, image background and borders; false when
    /// it has none.
    /// </summary>
    protected virtual bool DrawTheme(ref UIElementDrawParams drawParams)
    {
        return false;
    }

    protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
    {
        DrawUtility.DrawBackColor(drawParams.Graphics, ref drawParams.AppearanceData, rectValue, drawParams.InvalidRect,
            Enabled, drawParams.AlphaBlendMode);
    }

    protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
    {
        Image image = drawParams.AppearanceData.ImageBackground;
        if (image == null)
            return;
        switch (drawParams.AppearanceData.ImageBackgroundStyle)
        {
            case ImageBackgroundStyle.Centered:
                drawParams.Graphics.DrawImage(image, rectValue.Left + (rectValue.Width - image.Width) / 2,
                    rectValue.Top + (rectValue.Height - image.Height) / 2, image.Width, image.Height);
                break;
            case ImageBackgroundStyle.Tiled:
                using (TextureBrush b = new TextureBrush(image))
                    drawParams.Graphics.FillRectangle(b, rectValue);
                break;
            default:
                drawParams.Graphics.DrawImage(image, rectValue);
                break;
        }
    }

    protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
    {
        drawParams.DrawBorders(BorderStyle, Border3DSide.All, drawParams.AppearanceData.BorderColor, rectValue,
            drawParams.InvalidRect);
    }

    protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
    {
    }
}

public class UIElementsCollection : IEnumerable<UIElement> {
    readonly List<UIElement> _items = new List<UIElement>();

    public int Count
    {
        get { return _items.Count; }
    }

    public UIElement this[int index]
    {
        get { return _items[index]; }
    }

    public void Add(UIElement element)
    {
        _items.Add(element);
    }

    public void Clear()
    {
        _items.Clear();
    }

    internal void Remove(UIElement element)
    {
        _items.Remove(element);
    }

    internal UIElement Find(Type type)
    {
        return _items.Find(e => e.GetType() == type);
    }

    public IEnumerator<UIElement> GetEnumerator()
    {
        return _items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

/// <summary>
/// The root element of a control's element tree; its context is the control.
/// </summary>
public class ControlUIElementBase : UIElement {
    readonly Control _control;

    public ControlUIElementBase(Control control)
        : base(null)
    {
        _control = control;
        rectValue = control.ClientRectangle;
    }

    public override Control Control
    {
        get { return _control; }
    }

    protected override object Context
    {
        get { return _control; }
    }
}

/// <summary>
/// What an element draws with: the Graphics, the part being drawn and the element's resolved appearance.
/// </summary>
public struct UIElementDrawParams {
    public Graphics Graphics;
    public Rectangle InvalidRect;
    public AppearanceData AppearanceData;
    public AlphaBlendMode AlphaBlendMode;

    /// <summary>
    /// Draws the sides of bounds in a border style: Solid and Dotted lines of color, the 3D styles in shades of
    /// color (the control colour when empty), dark at top and left for Inset and InsetSoft, light for RaisedSoft.
    /// </summary>
    public void DrawBorders(UIElementBorderStyle borderStyle, Border3DSide sides, Color color, Rectangle bounds,
        Rectangle invalidRect)
    {
        if (!bounds.IntersectsWith(invalidRect))
            return;
        Color c = color.IsEmpty ? SystemColors.Control : color;
        switch (borderStyle)
        {
            case UIElementBorderStyle.Solid:
            case UIElementBorderStyle.Dotted:
                DrawSides(bounds, sides, c, c, borderStyle == UIElementBorderStyle.Dotted);
                break;
            case UIElementBorderStyle.Inset:
                DrawSides(bounds, sides, ControlPaint.Dark(c), ControlPaint.LightLight(c), false);
                bounds.Inflate(-1, -1);
                DrawSides(bounds, sides, ControlPaint.DarkDark(c), ControlPaint.Light(c), false);
                break;
            case UIElementBorderStyle.InsetSoft:
                DrawSides(bounds, sides, ControlPaint.Dark(c), ControlPaint.LightLight(c), false);
                break;
            case UIElementBorderStyle.RaisedSoft:
                DrawSides(bounds, sides, ControlPaint.LightLight(c), ControlPaint.Dark(c), false);
                break;
        }
    }

    // Each side is a line one pixel wide along the inside of r; a dotted one sets every other pixel.
    void DrawSides(Rectangle r, Border3DSide sides, Color topLeft, Color bottomRight, bool dotted)
    {
        if ((sides & Border3DSide.Left) != 0)
            Line(topLeft, r.Left, r.Top, 0, 1, r.Height, dotted);
        if ((sides & Border3DSide.Top) != 0)
            Line(topLeft, r.Left, r.Top, 1, 0, r.Width, dotted);
        if ((sides & Border3DSide.Right) != 0)
            Line(bottomRight, r.Right - 1, r.Top, 0, 1, r.Height, dotted);
        if ((sides & Border3DSide.Bottom) != 0)
            Line(bottomRight, r.Left, r.Bottom - 1, 1, 0, r.Width, dotted);
    }

    void Line(Color color, int x, int y, int dx, int dy, int length, bool dotted)
    {
        using (SolidBrush b = new SolidBrush(color))
        {
            if (!dotted)
                Graphics.FillRectangle(b, x, y, dx * (length - 1) + 1, dy * (length - 1) + 1);
            for (int i = 0; dotted && i < length; i += 2)
                Graphics.FillRectangle(b, x + dx * i, y + dy * i, 1, 1);
        }
    }
}

/// <summary>
/// An element showing one image, at its own size or scaled to the element.
/// </summary>
public class ImageUIElement : UIElement {
    readonly Image _image;

    public ImageUIElement(UIElement parent, Image image)
        : base(parent)
    {
        _image = image;
    }

    /// <summary>
    /// Colours of the image drawn as others (e.g. a colour made transparent).
    /// </summary>
    public ColorMap[] ColorMaps { get; set; }

    public bool Scaled { get; set; }

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
        Rectangle dest = Scaled ? rectValue : new Rectangle(rectValue.Location, _image.Size);
        using (ImageAttributes a = new ImageAttributes())
        {
            if (ColorMaps != null)
                a.SetRemapTable(ColorMaps);
            drawParams.Graphics.DrawImage(_image, dest, 0, 0, _image.Width, _image.Height, GraphicsUnit.Pixel, a);
        }
    }
}

/// <summary>
/// An element showing text inside its borders and padding, aligned by its appearance.
/// </summary>
public abstract class TextUIElementBase : UIElement {
    protected TextUIElementBase(UIElement parent)
        : base(parent)
    {
    }

    public abstract string Text { get; set; }

    public abstract bool MultiLine { get; set; }

    public abstract bool WrapText { get; set; }

    public abstract bool Vertical { get; set; }

    public abstract Size Padding { get; set; }

    public abstract Border3DSide BorderSides { get; set; }

    public abstract System.Drawing.Text.HotkeyPrefix HotkeyPrefix { get; set; }

    protected virtual bool DrawsFocusRect
    {
        get { return false; }
    }

    /// <summary>
    /// When true, each draw counts the characters that fit (CharactersRendered).
    /// </summary>
    public bool TrackCharactersRendered { get; set; }

    public int CharactersRendered { get; private set; }

    protected override void DrawBorders(ref UIElementDrawParams drawParams)
    {
        drawParams.DrawBorders(BorderStyle, BorderSides, drawParams.AppearanceData.BorderColor, rectValue,
            drawParams.InvalidRect);
    }

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
        Rectangle r = RectInsideBorders;
        r.Inflate(-Padding.Width, -Padding.Height);
        if (string.IsNullOrEmpty(Text) || r.Width <= 0 || r.Height <= 0)
            return;
        AppearanceData app = drawParams.AppearanceData;
        Font baseFont = Control != null ? Control.Font : Control.DefaultFont;
        Font font = app.CreateFont(baseFont) ?? baseFont;
        Color fore = app.GetForeColor(Enabled);
        using (StringFormat format = new StringFormat())
        using (SolidBrush brush = new SolidBrush(fore.IsEmpty ? SystemColors.ControlText : fore))
        {
            format.Alignment = app.TextHAlign == HAlign.Center ? StringAlignment.Center
                : app.TextHAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = app.TextVAlign == VAlign.Top ? StringAlignment.Near
                : app.TextVAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Center;
            format.Trimming = app.TextTrimming == TextTrimming.Default ? StringTrimming.Character : (StringTrimming)(app.TextTrimming - 1);
            format.HotkeyPrefix = HotkeyPrefix;
            if (!(MultiLine && WrapText))
                format.FormatFlags |= StringFormatFlags.NoWrap;
            if (Vertical)
                format.FormatFlags |= StringFormatFlags.DirectionVertical;
            if (TrackCharactersRendered)
            {
                int chars, lines;
                drawParams.Graphics.MeasureString(Text, font, r.Size, format, out chars, out lines);
                CharactersRendered = chars;
            }
            drawParams.Graphics.DrawString(Text, font, brush, r, format);
            if (DrawsFocusRect && Control != null && Control.Focused)
                ControlPaint.DrawFocusRectangle(drawParams.Graphics, r);
        }
        if (font != baseFont)
            font.Dispose();
    }
}

public static class DrawUtility {
    /// <summary>
    /// Fills rect (where it meets invalidRect) with the appearance's back colour for the enabled state: a hatch or
    /// a gradient towards the second back colour when the appearance asks for one, else plain.
    /// </summary>
    public static void DrawBackColor(Graphics g, ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect,
        bool enabled, AlphaBlendMode alphaBlendMode)
    {
        Color c = appearance.GetBackColor(enabled);
        Rectangle r = Rectangle.Intersect(rect, invalidRect);
        if (c.IsEmpty || r.Width <= 0 || r.Height <= 0)
            return;
        Brush b;
        if (appearance.BackHatchStyle > BackHatchStyle.None)
            b = new HatchBrush(AppearanceData.ConvertToHatchStyle(appearance.BackHatchStyle), appearance.GetBackColor2(enabled), c);
        else if (appearance.BackGradientStyle == GradientStyle.Vertical || appearance.BackGradientStyle == GradientStyle.Horizontal)
            b = new LinearGradientBrush(rect, c, appearance.GetBackColor2(enabled), appearance.BackGradientStyle == GradientStyle.Vertical
                ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal);
        else
            b = new SolidBrush(c);
        using (b)
            g.FillRectangle(b, r);
    }

    /// <summary>
    /// Moves rect across container to the left, centre or right; Default leaves it.
    /// </summary>
    public static void AdjustHAlign(HAlign align, ref Rectangle rect, Rectangle container)
    {
        if (align == HAlign.Left)
            rect.X = container.Left;
        else if (align == HAlign.Center)
            rect.X = container.Left + (container.Width - rect.Width) / 2;
        else if (align == HAlign.Right)
            rect.X = container.Right - rect.Width;
    }

    public static void AdjustVAlign(VAlign align, ref Rectangle rect, Rectangle container)
    {
        if (align == VAlign.Top)
            rect.Y = container.Top;
        else if (align == VAlign.Middle)
            rect.Y = container.Top + (container.Height - rect.Height) / 2;
        else if (align == VAlign.Bottom)
            rect.Y = container.Bottom - rect.Height;
    }
}

/// <summary>
/// Draws an edit area in the system's visual style (when one is in use).
/// </summary>
public class ThemedEdit {
    public enum EditState { Normal, ReadOnly, Disabled }

    public bool DrawEditArea(EditState state, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect)
    {
        if (!Application.RenderWithVisualStyles || !rect.IntersectsWith(invalidRect))
            return false;
        TextBoxRenderer.DrawTextBox(drawParams.Graphics, rect, state == EditState.Disabled ? TextBoxState.Disabled
            : state == EditState.ReadOnly ? TextBoxState.Readonly : TextBoxState.Normal);
        return true;
    }
}

public static class XPThemes {
    public static ThemedEdit Edit { get; } = new ThemedEdit();
}

/// <summary>
/// A control whose elements may draw in the system's visual style.
/// </summary>
public class UltraControlBase : Control {
    public bool SupportThemes { get; set; } = true;
}
}
