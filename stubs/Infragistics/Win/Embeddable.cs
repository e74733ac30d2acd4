// Stand-in for the Infragistics.Win embeddable editors that the EditorWith*UIElement classes belong to: an editor
// (text, or text with a drop-down list) draws its value through elements inside any owner, and the owner, asked
// with its own context object, says how (display style, appearance, value, value list, ...).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win {
// Standard and WindowsDefault are one style: the owner's borders, or the visual style's edit area.
public enum EmbeddableElementDisplayStyle { Standard, WindowsDefault = Standard, Office2000, OfficeXP }

public enum EmbeddableEditorArea { Text, Button, Custom }

public enum ButtonAlignment { Right, Left }

public enum UltraComboStyle { DropDown, DropDownList }

/// <summary>
/// A list of items (value, text, appearance) that an editor shows and picks from.
/// </summary>
public interface IValueList {
    bool ShouldDisplayImage { get; }

    bool ShouldDisplayText { get; }

    int SelectedItemIndex { get; }

    int ItemCount { get; }

    void ResolveItemAppearance(int index, ref AppearanceData appData, ref AppearancePropFlags requestedProps);

    object GetValue(string text, ref int index);

    string GetText(object value, ref int index);
}

public interface IMRUListProvider {
    ICollection MRUList { get; }
}

/// <summary>
/// An element whose drop-down button shows borders while the mouse is over it.
/// </summary>
public interface ISupportsActiveBorders {
    EmbeddableElementDisplayStyle DisplayStyle { get; }

    bool IsMouseOver { get; }

    Color BackColor { get; }

    void ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps);
}

/// <summary>
/// What hosts an editor (a grid cell, a control). Each answer is for one owner context; an owner overrides the
/// ones it has something to say about, the rest keep these plain answers.
/// </summary>
public abstract class EmbeddableEditorOwnerBase {
    readonly Hashtable _editorContexts = new Hashtable();

    public virtual EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext) { return EmbeddableElementDisplayStyle.Standard; }

    public bool ResolveAppearance(object ownerContext, ref AppearanceData appData, ref AppearancePropFlags requestedProps,
        EmbeddableEditorArea area)
    {
        return ResolveAppearance(ownerContext, ref appData, ref requestedProps, area, false, null);
    }

    public bool ResolveAppearance(object ownerContext, ref AppearanceData appData, ref AppearancePropFlags requestedProps,
        EmbeddableEditorArea area, bool hotTracking)
    {
        return ResolveAppearance(ownerContext, ref appData, ref requestedProps, area, hotTracking, null);
    }

    /// <summary>
    /// Merges the owner's appearance for an area (customArea names a part of the Custom area) into appData;
    /// false when the owner has none, and the editor's defaults apply.
    /// </summary>
    public virtual bool ResolveAppearance(object ownerContext, ref AppearanceData appData, ref AppearancePropFlags requestedProps,
        EmbeddableEditorArea area, bool hotTracking, string customArea) { return false; }

    public virtual bool UseDefaultEditorCursor(object ownerContext) { return true; }

    public virtual bool IsEnabled(object ownerContext) { return true; }

    public virtual DefaultableBoolean DrawAsActive(object ownerContext) { return DefaultableBoolean.Default; }

    public virtual bool MustSelectFromList(object ownerContext) { return false; }

    public virtual object GetValue(object ownerContext) { return null; }

    public virtual void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
    {
        format = null;
        provider = null;
    }

    public virtual Color GetImageTransparentColor(object ownerContext) { return Color.Transparent; }

    public virtual bool IsMultiLine(object ownerContext) { return false; }

    public virtual bool GetPadding(object ownerContext, out Size padding)
    {
        padding = Size.Empty;
        return false;
    }

    public virtual bool WrapText(object ownerContext) { return false; }

    public virtual bool IsReadOnly(object ownerContext) { return false; }

    public virtual bool EnterEditModeOnClick(object ownerContext) { return true; }

    public virtual Control GetControl(object ownerContext) { return null; }

    public virtual bool IsHotTrackingEnabled(object ownerContext) { return false; }

    public virtual bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
    {
        borderStyle = UIElementBorderStyle.Default;
        return false;
    }

    /// <summary>
    /// What the editor last stored for the context (SetEditorContext).
    /// </summary>
    public virtual object GetEditorContext(object ownerContext) { return ownerContext == null ? null : _editorContexts[ownerContext]; }

    public virtual void SetEditorContext(object ownerContext, object editorContext)
    {
        if (ownerContext != null)
            _editorContexts[ownerContext] = editorContext;
    }

    public virtual ImageList GetImageList(object ownerContext) { return null; }

    public virtual IValueList GetValueList(object ownerContext) { return null; }

    public virtual bool GetSizeOfImages(object ownerContext, out Size size)
    {
        size = Size.Empty;
        return false;
    }

    public virtual bool GetNullText(object ownerContext, out string nullText)
    {
        nullText = string.Empty;
        return false;
    }

    public virtual bool ShouldDrawFocus(object ownerContext) { return false; }
}

/// <summary>
/// An editor: it makes the elements that show a value and edits one element at a time.
/// </summary>
public abstract class EmbeddableEditorBase {
    public event EventHandler<HandledMouseEventArgs> MouseDown;
    public event EventHandler DoubleClick;

    public EmbeddableUIElementBase ElementBeingEdited { get; protected set; }

    public bool IsInEditMode
    {
        get { return ElementBeingEdited != null; }
    }

    /// <summary>
    /// The type of the outermost element the editor makes.
    /// </summary>
    public abstract Type GetEmbeddableElementType();

    /// <summary>
    /// Shows the editor's drop-down; false for an editor that has none.
    /// </summary>
    public virtual bool DropDown()
    {
        return false;
    }

    internal bool RaiseMouseDown(EmbeddableUIElementBase element, MouseEventArgs e)
    {
        if (MouseDown == null)
            return false;
        HandledMouseEventArgs args = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        MouseDown(element, args);
        return args.Handled;
    }

    internal void RaiseDoubleClick(EmbeddableUIElementBase element)
    {
        if (DoubleClick != null)
            DoubleClick(element, EventArgs.Empty);
    }
}

/// <summary>
/// The outermost element of an editor inside its owner.
/// </summary>
public abstract class EmbeddableUIElementBase : UIElement {
    protected EmbeddableUIElementBase(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor,
        object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
        : base(parentElement)
    {
        Initialize(owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
    }

    public EmbeddableEditorOwnerBase Owner { get; private set; }

    public EmbeddableEditorBase Editor { get; private set; }

    public object OwnerContext { get; private set; }

    /// <summary>
    /// Whether the element has its edit parts (the drop-down button).
    /// </summary>
    public bool IncludeEditElements { get; private set; }

    /// <summary>
    /// Whether the space of the edit parts is kept when they are not shown.
    /// </summary>
    public bool ReserveSpaceForEditElements { get; private set; }

    public bool DrawOuterBorders { get; private set; }

    public bool IsToolTip { get; private set; }

    /// <summary>
    /// Sets what the element shows again (a recycled element), to be positioned anew.
    /// </summary>
    public void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
        bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
    {
        Owner = owner;
        Editor = editor;
        OwnerContext = ownerContext;
        IncludeEditElements = includeEditElements;
        ReserveSpaceForEditElements = reserveSpaceForEditElements;
        DrawOuterBorders = drawOuterBorders;
        IsToolTip = isToolTip;
        DirtyChildElements(false);
    }

    /// <summary>
    /// Whether the whole value fits in the element.
    /// </summary>
    public virtual bool IsDataFullyVisible
    {
        get { return true; }
    }

    /// <summary>
    /// Raises the editor's MouseDown for element; true when a handler handled it.
    /// </summary>
    public bool RaiseMouseDownEvent(EmbeddableUIElementBase element, MouseEventArgs e, bool adjustableArea)
    {
        return Editor.RaiseMouseDown(element, e);
    }

    public void RaiseDoubleClickEvent(EmbeddableUIElementBase element, bool adjustableArea)
    {
        Editor.RaiseDoubleClick(element);
    }

    /// <summary>
    /// The size an image is shown at: the owner's image size if it sets one, else the image's.
    /// </summary>
    public void GetImageSize(Image image, out Size size)
    {
        if (!Owner.GetSizeOfImages(OwnerContext, out size))
            size = image.Size;
    }
}

/// <summary>
/// Edits a value as text: the value is shown as formatted text, and edited in a TextBox over the element.
/// </summary>
public class EditorWithText : EmbeddableEditorBase {
    TextBox _textBox;

    public override Type GetEmbeddableElementType()
    {
        return typeof(EditorWithTextUIElement);
    }

    /// <summary>
    /// The TextBox that edits the element being edited, placed on the owner's control.
    /// </summary>
    public TextBox TextBox
    {
        get
        {
            if (_textBox == null)
                _textBox = new TextBox { BorderStyle = BorderStyle.None, Visible = false };
            return _textBox;
        }
    }

    /// <summary>
    /// Where the TextBox goes, set by the element being edited when it positions its children.
    /// </summary>
    public Rectangle TextBoxRect { get; set; }

    public bool EnteringEditFromMouseClick { get; set; }

    /// <summary>
    /// Fills what is still requested with the editor's look: window colours, image left and middle.
    /// </summary>
    public virtual void ApplyDefaultAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
    {
        AppearanceData defaults = new AppearanceData();
        defaults.BackColor = SystemColors.Window;
        defaults.ForeColor = SystemColors.WindowText;
        defaults.BorderColor = SystemColors.ControlDark;
        defaults.ImageHAlign = HAlign.Left;
        defaults.ImageVAlign = VAlign.Middle;
        AppearanceData.Merge(ref appData, ref defaults, ref requestedProps);
    }

    /// <summary>
    /// The text an element shows: the TextBox's while it is edited, else the owner's value in its format.
    /// </summary>
    public virtual string GetElementText(EmbeddableUIElementBase element, bool ignorePasswordChar)
    {
        if (IsInEditMode && element == ElementBeingEdited)
            return TextBox.Text;
        object value = element.Owner.GetValue(element.OwnerContext);
        if (value == null || value is DBNull)
            return string.Empty;
        string format;
        IFormatProvider provider;
        element.Owner.GetFormatInfo(element.OwnerContext, out format, out provider);
        IFormattable f = value as IFormattable;
        return f != null && format != null ? f.ToString(format, provider) : Convert.ToString(value, provider);
    }

    public virtual IValueList GetValueList(EmbeddableUIElementBase element)
    {
        return element.Owner.GetValueList(element.OwnerContext);
    }

    public bool DisplaysTextBoxWhenInEditMode(EmbeddableUIElementBase element)
    {
        return true;
    }

    /// <summary>
    /// Starts editing element with the text it shows, in a TextBox on the owner's control.
    /// </summary>
    public bool EnterEditMode(EmbeddableUIElementBase element)
    {
        ExitEditMode(true, true);
        TextBox.Text = GetElementText(element, true);
        ElementBeingEdited = element;
        TextBox.Parent = element.Owner.GetControl(element.OwnerContext);
        element.DirtyChildElements();
        return true;
    }

    public bool ExitEditMode(bool forceExit, bool applyChanges)
    {
        if (!IsInEditMode)
            return true;
        EmbeddableUIElementBase element = ElementBeingEdited;
        ElementBeingEdited = null;
        TextBox.Visible = false;
        TextBox.Parent = null;
        element.DirtyChildElements();
        return true;
    }

    /// <summary>
    /// Puts the TextBox where the element being edited wants it.
    /// </summary>
    public virtual void OnPositionChildElementsCompleted()
    {
        if (!IsInEditMode || TextBox.Parent == null)
            return;
        TextBox.Bounds = TextBoxRect;
        TextBox.Visible = true;
    }
}

/// <summary>
/// A text editor with a drop-down button.
/// </summary>
public class EditorWithTextAndDropDownBase : EditorWithText {
    public ButtonAlignment ButtonAlignment { get; set; }

    /// <summary>
    /// Fills what is still requested with the button's look: control colours.
    /// </summary>
    public virtual void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
    {
        AppearanceData defaults = new AppearanceData();
        defaults.BackColor = SystemColors.Control;
        defaults.ForeColor = SystemColors.ControlText;
        AppearanceData.Merge(ref appData, ref defaults, ref requestedProps);
    }
}

/// <summary>
/// Picks its value from a value list; it shows the text of the item holding the value.
/// </summary>
public class EditorWithCombo : EditorWithTextAndDropDownBase {
    public IValueList ValueList { get; set; }

    public object Value { get; set; }

    public UltraComboStyle DropDownStyle { get; set; }

    public bool IsDroppedDown { get; private set; }

    public override Type GetEmbeddableElementType()
    {
        return typeof(EditorWithComboUIElement);
    }

    public override IValueList GetValueList(EmbeddableUIElementBase element)
    {
        return ValueList ?? base.GetValueList(element);
    }

    public override string GetElementText(EmbeddableUIElementBase element, bool ignorePasswordChar)
    {
        EditorWithComboUIElement combo = element as EditorWithComboUIElement;
        if (combo == null || IsInEditMode && element == ElementBeingEdited)
            return base.GetElementText(element, ignorePasswordChar);
        return combo.GetSelectedItemText();
    }
}

/// <summary>
/// The drop-down button of a text editor's element; it takes its look from that element.
/// </summary>
public class EditorWithTextBaseDropDownButtonUIElement : UIElement {
    public EditorWithTextBaseDropDownButtonUIElement(UIElement parent)
        : base(parent)
    {
    }

    /// <summary>
    /// A scroll bar's width in the Standard style, narrower in the Office styles.
    /// </summary>
    public static int GetButtonWidth(EmbeddableElementDisplayStyle displayStyle)
    {
        return displayStyle == EmbeddableElementDisplayStyle.Standard ? SystemInformation.VerticalScrollBarWidth : 13;
    }

    ISupportsActiveBorders ActiveBorders
    {
        get { return Parent as ISupportsActiveBorders; }
    }

    protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
    {
        if (ActiveBorders != null)
            ActiveBorders.ResolveButtonAppearance(ref appearance, ref requestedProps);
        else
            base.InitAppearance(ref appearance, ref requestedProps);
    }

    /// <summary>
    /// In the Office styles a solid border while the mouse is over the editor; none otherwise.
    /// </summary>
    public override UIElementBorderStyle BorderStyle
    {
        get
        {
            ISupportsActiveBorders a = ActiveBorders;
            return a != null && a.DisplayStyle != EmbeddableElementDisplayStyle.Standard && a.IsMouseOver
                ? UIElementBorderStyle.Solid : UIElementBorderStyle.None;
        }
        set { }
    }

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
        ControlPaint.DrawComboButton(drawParams.Graphics, RectInsideBorders, Enabled ? ButtonState.Flat : ButtonState.Inactive);
    }
}

public class EditorWithComboDropDownButtonUIElement : EditorWithTextBaseDropDownButtonUIElement {
    public EditorWithComboDropDownButtonUIElement(UIElement parent)
        : base(parent)
    {
    }
}
}
