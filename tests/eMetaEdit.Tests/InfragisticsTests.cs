/*
 * Runs xUnit tests against Infragistics Windows Forms pieces: appearance merging and checks, node
 * connector painting, combo editor layout and text, text element borders, and the grid designer
 * with its wizards. The drawing tests paint onto a bitmap cleared to white and treat any pixel
 * that is not white as painted. The combo tests go through a stub owner whose fields choose the
 * display style, outer borders, value list, multiline mode and selected-text colour. The wizard
 * tests reach private controls and methods by reflection, through Field and Call, and run modal
 * dialogs through the DocumentJobTests helpers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.Design;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace eMetaEdit.Tests {
// The Infragistics library's own fragments through their own code: AppearanceData, the tree's node connector, the
// combo editor's elements, a text element's borders, and the grid designer with its two wizards.
public class InfragisticsTests {
    /// <summary>
    /// NonPublic with Instance and no Public flag, so Field, Call and the wizard's CreateInstance
    /// match only non-public instance members.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    [Fact]
    public void AppearanceData_Merge_FillsEachRequestedSettingFromTheFirstSourceThatSetsIt()
    {
        AppearanceData first = new AppearanceData();
        first.BackColor = Color.Red;
        first.ForeColor = Color.Blue;
        first.FontData.Bold = DefaultableBoolean.True;
        AppearanceData second = new AppearanceData();
        second.BackColor = Color.Green;
        second.TextHAlign = HAlign.Right;
        AppearanceData target = new AppearanceData();
        AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.FontBold | AppearancePropFlags.TextHAlign;

        // Trace: requested starts as BackColor, FontBold and TextHAlign. The first merge copies
        // red and bold and clears those two flags; ForeColor is set but was not requested, so it
        // is not copied. The second merge finds only TextHAlign still requested, so green is
        // skipped and Right is copied.
        AppearanceData.Merge(ref target, ref first, ref requested);
        AppearanceData.Merge(ref target, ref second, ref requested);

        Assert.Equal(Color.Red, target.BackColor);
        Assert.Equal(HAlign.Right, target.TextHAlign);
        Assert.Equal(DefaultableBoolean.True, target.FontData.Bold);
        Assert.Equal(AppearancePropFlags.BackColor | AppearancePropFlags.FontBold | AppearancePropFlags.TextHAlign,
            target.NonDefaultSettings);
        // Merge clears each flag it fills, so after both sources every requested setting has been
        // found.
        Assert.Equal((AppearancePropFlags)0, requested);
    }

    [Fact]
    public void AppearanceData_DefaultValueUnsetsASetting_CloneKeepsItsOwnFont_ResetFontDataUnsetsTheFont()
    {
        AppearanceData a = new AppearanceData();
        a.BackColor = Color.Red;
        a.TextHAlign = HAlign.Center;
        a.FontData.Italic = DefaultableBoolean.True;
        // Assigning the default value (Color.Empty, HAlign.Default) unsets the setting rather than
        // storing it, which leaves only the italic flag.
        a.BackColor = Color.Empty;
        a.TextHAlign = HAlign.Default;
        Assert.Equal(AppearancePropFlags.FontItalic, a.NonDefaultSettings);

        // The clone has its own font data: changing its italic leaves the original's True.
        AppearanceData b = a.Clone();
        b.FontData.Italic = DefaultableBoolean.False;
        Assert.Equal(DefaultableBoolean.True, a.FontData.Italic);

        // ResetFontData drops the font object, and with it the FontItalic flag, so no settings
        // remain.
        a.ResetFontData();
        Assert.False(a.HasFontData);
        Assert.Equal((AppearancePropFlags)0, a.NonDefaultSettings);
    }

    [Fact]
    public void AppearanceData_RejectsValuesOutOfRange_WithTheResourceMessages()
    {
        AppearanceData a = new AppearanceData();
        // The range is 0 to 255: 256 and -1 both throw, and 255 is accepted and marked as set.
        ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => a.AlphaLevel = 256);
        Assert.Equal("AlphaLevel", e.ParamName);
        Assert.StartsWith("The alpha level must be from 0 to 255.", e.Message);
        Assert.Throws<ArgumentOutOfRangeException>(() => a.AlphaLevel = -1);
        a.AlphaLevel = 255;
        Assert.True(a.HasPropertyBeenSet(AppearancePropFlags.AlphaLevel));

        // An enum value outside the defined members throws ArgumentException, and the rejected
        // assignment does not mark the property as set.
        Assert.Throws<ArgumentException>(() => a.BackHatchStyle = (BackHatchStyle)99);
        Assert.Throws<ArgumentException>(() => a.TextVAlign = (VAlign)99);
        Assert.False(a.HasPropertyBeenSet(AppearancePropFlags.BackHatchStyle | AppearancePropFlags.TextVAlign));

        Assert.Equal(BackHatchStyle.Horizontal, AppearanceData.ConvertFromHatchStyle(HatchStyle.Horizontal));
        Assert.Equal(HatchStyle.SolidDiamond, AppearanceData.ConvertToHatchStyle(BackHatchStyle.SolidDiamond));
        // None has no GDI+ hatch counterpart, so converting it throws, naming the parameter
        // backHatchStyle.
        e = Assert.Throws<ArgumentOutOfRangeException>(() => AppearanceData.ConvertToHatchStyle(BackHatchStyle.None));
        Assert.Equal("backHatchStyle", e.ParamName);
    }

    // The connector of an element at 10,0 (10 x 20), drawn with a style onto white.
    static Bitmap DrawConnector(UIElementBorderStyle style, Rectangle invalidRect)
    {
        // The connector reads its colour and border style from the tree behind the control element
        // it is parented to.
        UltraTree tree = new UltraTree { NodeConnectorColor = Color.Blue, NodeConnectorBorderStyle = style };
        NodeConnectorUIElement connector = new NodeConnectorUIElement(new ControlUIElementBase(tree));
        connector.Rect = new Rectangle(10, 0, 10, 20);
        // The bitmap reaches past the element's right and bottom edges (x 20, y 20), so any
        // painting beyond the element shows up.
        Bitmap b = new Bitmap(30, 30);
        using (Graphics g = Graphics.FromImage(b))
        {
            g.Clear(Color.White);
            connector.Draw(g, invalidRect, AlphaBlendMode.Disabled);
        }
        return b;
    }

    static bool Painted(Bitmap b, int x, int y)
    {
        // Any colour other than white counts, including shaded pixels of the soft styles.
        return b.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
    }

    /// <summary>
    /// The element spans x 10 to 19, so its middle is column 15. Solid paints column 15, rows 0 to
    /// 20: 21 rows for a 20-high element. Dotted keeps even rows only, InsetSoft covers columns 15
    /// and 16, and RaisedSoft covers 14 and 15.
    /// </summary>
    [Theory]
    [InlineData(UIElementBorderStyle.Solid, 15, 15, false)]
    [InlineData(UIElementBorderStyle.Dotted, 15, 15, true)]
    [InlineData(UIElementBorderStyle.InsetSoft, 15, 16, false)]
    [InlineData(UIElementBorderStyle.RaisedSoft, 14, 15, false)]
    public void NodeConnector_IsALineDownTheMiddleOneLongerThanTheElement(UIElementBorderStyle style, int left, int right, bool dotted)
    {
        using (Bitmap b = DrawConnector(style, new Rectangle(0, 0, 30, 30)))
        {
            for (int x = 0; x < 30; x++)
            {
                for (int y = 0; y < 30; y++)
                    Assert.True(Painted(b, x, y) == (x >= left && x <= right && y <= 20 && (!dotted || y % 2 == 0)), x + "," + y);
            }
            // Only the solid style is checked for the exact connector colour.
            if (style == UIElementBorderStyle.Solid)
                Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(15, 10).ToArgb());
        }
    }

    [Fact]
    public void NodeConnector_DrawsNothingOutsideTheInvalidRect_OrWithNoBorderStyle()
    {
        // The first invalid rect starts at x 21 and so excludes column 15; the second covers
        // everything but has no border style. Column 15 must stay white in both.
        foreach (Bitmap b in new[] {
            DrawConnector(UIElementBorderStyle.Solid, new Rectangle(21, 0, 9, 30)),
            DrawConnector(UIElementBorderStyle.None, new Rectangle(0, 0, 30, 30)) })
        {
            using (b)
            {
                for (int y = 0; y < 30; y++)
                    Assert.False(Painted(b, 15, y));
            }
        }
    }

    /// <summary>
    /// Stub owner: each field drives one override, and each test sets only the fields it needs.
    /// </summary>
    class Owner : EmbeddableEditorOwnerBase {
        internal EmbeddableElementDisplayStyle Style;
        /// <summary>
        /// Passed straight into the combo element's constructor by Combo, so it must be set before
        /// Combo is called.
        /// </summary>
        internal bool OuterBorders = true;
        internal IValueList List;
        internal bool MultiLine;
        // The back colour the owner gives the "SelectedText" area; none when empty.
        internal Color SelectedBackColor;

        public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext) { return Style; }

        public override bool IsMultiLine(object ownerContext) { return MultiLine; }

        /// <summary>
        /// Answers only the "SelectedText" area and only when a colour is set; otherwise it returns
        /// false and leaves appData alone. Going through Merge fills BackColor only if it is still
        /// requested and clears that flag.
        /// </summary>
        public override bool ResolveAppearance(object ownerContext, ref AppearanceData appData, ref AppearancePropFlags requestedProps,
            EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
            if (customArea != "SelectedText" || SelectedBackColor.IsEmpty)
                return false;
            AppearanceData selected = new AppearanceData();
            selected.BackColor = SelectedBackColor;
            AppearanceData.Merge(ref appData, ref selected, ref requestedProps);
            return true;
        }

        public override IValueList GetValueList(object ownerContext) { return List; }

        /// <summary>
        /// Always supplies "(none)" and returns true, which is what the combo shows when its value
        /// matches no list item or is null.
        /// </summary>
        public override bool GetNullText(object ownerContext, out string nullText)
        {
            nullText = "(none)";
            return true;
        }
    }

    // A combo element 100 x 20, positioned.
    static EditorWithComboUIElement Combo(Owner owner, EditorWithCombo editor, bool includeEditElements, bool reserveSpace)
    {
        // The outer-borders argument comes from the owner, so the expected rectangles in the
        // layout test depend on Owner.OuterBorders.
        EditorWithComboUIElement e = new EditorWithComboUIElement(new ControlUIElementBase(new Control()), owner, editor,
            null, includeEditElements, reserveSpace, owner.OuterBorders, false);
        e.Rect = new Rectangle(0, 0, 100, 20);
        // Child elements are built and placed from Rect, so Rect has to be assigned before this
        // call.
        e.VerifyChildElements();
        return e;
    }

    static Rectangle RectOf(UIElement parent, Type type)
    {
        // A missing descendant yields Rectangle.Empty, so "no button" can be asserted by comparing
        // against Rectangle.Empty.
        UIElement child = parent.GetDescendant(type);
        return child == null ? Rectangle.Empty : child.Rect;
    }

    [Fact]
    public void Combo_PutsTheButtonAtItsSide_AndTheTextBesideIt_PerDisplayStyle()
    {
        // The button widths come from the library per style, so the expected rectangles are
        // written in terms of ws and wo.
        int ws = EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth(EmbeddableElementDisplayStyle.Standard);
        int wo = EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth(EmbeddableElementDisplayStyle.Office2000);
        Type button = typeof(EditorWithComboDropDownButtonUIElement), text = typeof(EditorWithTextUIElement);
        Action<EmbeddableElementDisplayStyle, ButtonAlignment, bool, bool, bool, Rectangle, Rectangle> check =
            (style, align, include, reserve, borders, buttonRect, textRect) =>
            {
                EditorWithComboUIElement e = Combo(new Owner { Style = style, OuterBorders = borders },
                    new EditorWithCombo { ButtonAlignment = align }, include, reserve);
                Assert.Equal(buttonRect, RectOf(e, button));
                Assert.Equal(textRect, RectOf(e, text));
            };
        // Standard: inside the inset borders (2 pixels), the button takes its width off the text, which
        // starts one pixel in.
        check(EmbeddableElementDisplayStyle.Standard, ButtonAlignment.Right, true, false, true,
            new Rectangle(98 - ws, 2, ws, 16), new Rectangle(3, 2, 95 - ws, 16));
        // Left alignment mirrors the right case. With the inset borders the inner area runs from x
        // 2 to 98: the button takes x 2 to 2 + ws, and the text runs from 3 + ws to 98, again 95 -
        // ws wide.
        check(EmbeddableElementDisplayStyle.Standard, ButtonAlignment.Left, true, false, true,
            new Rectangle(2, 2, ws, 16), new Rectangle(3 + ws, 2, 95 - ws, 16));
        // Without outer borders nothing is inset: the button spans the full 20-pixel height at the
        // right edge, and the text starts at x 1 and is 99 - ws wide.
        check(EmbeddableElementDisplayStyle.Standard, ButtonAlignment.Right, true, false, false,
            new Rectangle(100 - ws, 0, ws, 20), new Rectangle(1, 0, 99 - ws, 20));
        // Reserved space without the button.
        check(EmbeddableElementDisplayStyle.Standard, ButtonAlignment.Right, false, true, true,
            Rectangle.Empty, new Rectangle(3, 2, 95 - ws, 16));
        // Office styles: no border until active; the button sits over the border inset (2 or 1), the text
        // right around it.
        check(EmbeddableElementDisplayStyle.Office2000, ButtonAlignment.Right, true, false, true,
            new Rectangle(98 - wo, 2, wo, 16), new Rectangle(0, 0, 100 - wo, 20));
        // OfficeXP insets the button by 1 instead of 2, giving it height 18; the text starts at x
        // wo and keeps the full height.
        check(EmbeddableElementDisplayStyle.OfficeXP, ButtonAlignment.Left, true, false, true,
            new Rectangle(1, 1, wo, 18), new Rectangle(wo, 0, 100 - wo, 20));
    }

    [Fact]
    public void Combo_KeepsItsButtonWhenPositionedAgain()
    {
        EditorWithComboUIElement e = Combo(new Owner(), new EditorWithCombo(), true, false);
        UIElement button = e.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement));
        // The element is narrowed and its children are placed again without building a new combo.
        e.Rect = new Rectangle(0, 0, 80, 20);
        e.VerifyChildElements();
        // The same button instance is reused, moved so that its right edge is the new width minus
        // the 2-pixel inset border: 80 - 2 = 78.
        Assert.Same(button, e.GetDescendant(typeof(EditorWithComboDropDownButtonUIElement)));
        Assert.Equal(80 - 2, button.Rect.Right);
    }

    // The text the combo's text element shows, after a draw (which also counts the characters that fit).
    static string DrawnText(EditorWithComboUIElement e)
    {
        // Marks the children dirty, so the draw below rebuilds them and picks up a changed editor
        // value.
        e.DirtyChildElements(false);
        using (Bitmap b = new Bitmap(100, 20))
        using (Graphics g = Graphics.FromImage(b))
            e.Draw(g, e.Rect, AlphaBlendMode.Disabled);
        // The display-text element is read back as a TextUIElement to get the string that was
        // actually shown.
        return ((TextUIElement)e.GetDescendant(typeof(EditorWithTextDisplayTextUIElement))).Text;
    }

    [Fact]
    public void Combo_ShowsTheTextOfTheItemHoldingItsValue_OrTheNullText_AndTellsWhetherItFits()
    {
        ValueList list = new ValueList(1);
        list.ValueListItems.Add(new ValueListItem { DataValue = "001", DisplayText = "作成日" });
        list.ValueListItems.Add(new ValueListItem { DataValue = "002", DisplayText = "A rather long text for a small combo" });
        EditorWithCombo editor = new EditorWithCombo { Value = "001" };
        EditorWithComboUIElement e = Combo(new Owner { List = list }, editor, true, false);

        // The value "001" matches the first item's DataValue, so its display text is shown rather
        // than the raw value.
        Assert.Equal("作成日", DrawnText(e));
        Assert.True(e.IsDataFullyVisible);
        editor.Value = "002";
        Assert.Equal("A rather long text for a small combo", DrawnText(e));
        // The long text is wider than the 100-pixel element less its button, so the draw reports
        // the data as not fully visible.
        Assert.False(e.IsDataFullyVisible);
        // A value that matches no item, and a null value, both fall back to the owner's null text.
        editor.Value = "999";
        Assert.Equal("(none)", DrawnText(e));
        editor.Value = null;
        Assert.Equal("(none)", DrawnText(e));
    }

    [Fact]
    public void Combo_MultiLineTextStartsAtTheTop_WhenTheOwnerColoursTheSelectedText()
    {
        // Multiline mode plus a selected-text colour means ResolveAppearance answers true for the
        // "SelectedText" area during this draw.
        EditorWithComboUIElement e = Combo(new Owner { MultiLine = true, SelectedBackColor = Color.Yellow }, new EditorWithCombo(), true, false);
        // Three times taller than the default, so text drawn centred vertically would land in the
        // lower rows checked below.
        e.Rect = new Rectangle(0, 0, 100, 60);
        e.VerifyChildElements();
        using (Bitmap b = new Bitmap(100, 60))
        {
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                e.Draw(g, e.Rect, AlphaBlendMode.Disabled);
            }
            // The text "(none)", left of the button: drawn in the upper rows only.
            Func<int, int, bool> dark = (top, bottom) => {
                for (int y = top; y <= bottom; y++)
                    for (int x = 5; x < 60; x++)
                        if (b.GetPixel(x, y).GetBrightness() < 0.5f)
                            return true;
                return false;
            };
            // The scan stays in x 5 to 59, left of the button, and treats any pixel with
            // brightness under 0.5 as text. Rows 3 to 18 must have some, rows 30 to 55 none.
            Assert.True(dark(3, 18));
            Assert.False(dark(30, 55));
        }
    }

    [Fact]
    public void TextElement_BorderStyleNarrowsItsInside_AnUndefinedOneIsRejected()
    {
        TextUIElement t = new TextUIElement(new ControlUIElementBase(new Control()), "abc");
        t.Rect = new Rectangle(0, 0, 50, 20);
        // With no border style the inside equals the element's whole rect.
        Assert.Equal(t.Rect, t.RectInsideBorders);
        t.BorderStyle = UIElementBorderStyle.Inset;
        // Inset takes 2 pixels from each side: 50 - 4 = 46 wide and 20 - 4 = 16 high, from 2,2.
        Assert.Equal(new Rectangle(2, 2, 46, 16), t.RectInsideBorders);
        t.BorderStyle = UIElementBorderStyle.Solid;
        Assert.Equal(new Rectangle(1, 1, 48, 18), t.RectInsideBorders);
        Assert.Throws<ArgumentException>(() => t.BorderStyle = (UIElementBorderStyle)99);
        // The rejected value leaves the earlier Solid style in place.
        Assert.Equal(UIElementBorderStyle.Solid, t.BorderStyle);
    }

    // What a designer host gives a component: a name, no services.
    class Site : ISite {
        public Site(IComponent component)
        {
            Component = component;
        }

        public IComponent Component { get; }

        /// <summary>
        /// No container and no services: GetService returns null for every type, so the designer
        /// works with only the name and the design-mode flag.
        /// </summary>
        public IContainer Container { get { return null; } }

        public bool DesignMode { get { return true; } }

        public string Name { get; set; } = "grid1";

        public object GetService(Type serviceType) { return null; }
    }

    static string[] VerbTexts(UltraGridBase grid)
    {
        // The site puts the grid in design mode before the designer is created from the grid's own
        // metadata.
        grid.Site = new Site(grid);
        IDesigner designer = TypeDescriptor.CreateDesigner(grid, typeof(IDesigner));
        designer.Initialize(grid);
        int count = designer.Verbs.Count;
        // Reading Verbs a second time must give the same count, so the verbs are not added again
        // on each read.
        Assert.Equal(count, designer.Verbs.Count);
        string[] texts = new string[count];
        for (int i = 0; i < count; i++)
            texts[i] = designer.Verbs[i].Text;
        return texts;
    }

    [Fact]
    public void GridDesigner_OffersTheSetupWizardForAGridOnly_AndItsVerbsOnce()
    {
        // Only UltraGrid gets the Setup Wizard verb; UltraCombo gets only the layout verbs.
        Assert.Equal(new[] { "Setup Wizard...", "Layout Wizard...", "Reset Layout" }, VerbTexts(new UltraGrid()));
        Assert.Equal(new[] { "Layout Wizard...", "Reset Layout" }, VerbTexts(new UltraCombo()));
    }

    static T Field<T>(object o, string name)
    {
        // GetField with these flags does not return private fields of base classes, so the name
        // must be declared on the object's own runtime type; a wrong name gives null and then a
        // NullReferenceException.
        return (T)o.GetType().GetField(name, Private).GetValue(o);
    }

    static object Call(object o, string method)
    {
        // Only parameterless methods match, through Type.EmptyTypes; the return value comes back
        // boxed, or null for a void method.
        return o.GetType().GetMethod(method, Private, null, Type.EmptyTypes, null).Invoke(o, null);
    }

    [Fact]
    public void SetupWizard_ShowsTheGridsSettings_FinishWritesThemBack_OrNoneWhenOneCannotBeSet()
    {
        UltraGrid grid = new UltraGrid();
        grid.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
        grid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        grid.DisplayLayout.Override.TipStyleCell = TipStyle.Show;
        // The wizard is built through a non-public constructor that takes the grid, hence
        // CreateInstance with the Private flags.
        using (Form wizard = (Form)Activator.CreateInstance(typeof(UltraGridInitializationWizard), Private, null,
            new object[] { grid }, null))
        {
            // AllowDelete set to False shows as Unchecked, and AllowUpdate left at Default shows
            // as Indeterminate, so a default setting stays distinguishable in the three-state
            // check box.
            Assert.Equal(CheckState.Unchecked, Field<CheckBox>(wizard, "checkBoxAllowDelete").CheckState);
            Assert.Equal(CheckState.Indeterminate, Field<CheckBox>(wizard, "checkBoxAllowUpdate").CheckState);
            Assert.True(Field<RadioButton>(wizard, "radioButtonVSBHorizontal").Checked);
            Field<NumericUpDown>(wizard, "upDownCellPadding").Value = 4;
            Field<RadioButton>(wizard, "radioButtonViewStyleMulti").Checked = true;
            Field<ComboBox>(wizard, "comboBoxCellClickAction").SelectedItem = CellClickAction.RowSelect;
            // Nothing reaches the grid until ApplyChanges runs; the three edited controls are
            // written back here.
            Call(wizard, "ApplyChanges");
            Assert.Equal(4, grid.DisplayLayout.Override.CellPadding);
            Assert.Equal(ViewStyle.MultiBand, grid.DisplayLayout.ViewStyle);
            Assert.Equal(CellClickAction.RowSelect, grid.DisplayLayout.Override.CellClickAction);
            // Settings that were shown but left untouched come back unchanged, and Indeterminate
            // writes Default rather than False.
            Assert.Equal(ViewStyleBand.Horizontal, grid.DisplayLayout.ViewStyleBand);
            Assert.Equal(DefaultableBoolean.False, grid.DisplayLayout.Override.AllowDelete);
            Assert.Equal(DefaultableBoolean.Default, grid.DisplayLayout.Override.AllowUpdate);
            Assert.Equal(TipStyle.Show, grid.DisplayLayout.Override.TipStyleCell);

            // A combo with no choice fails part way: the layout is put back as it was.
            Field<NumericUpDown>(wizard, "upDownCellPadding").Value = 7;
            // The combo is left with no selection, the value that cannot be set.
            Field<ComboBox>(wizard, "comboBoxAllowGroupMoving").SelectedIndex = -1;
            DocumentJobTests.Run(() => Call(wizard, "ApplyChanges"), DocumentJobTests.Press(DialogResult.OK));
            // Padding is still 4, not the 7 entered just before, so settings written before the
            // failing one are rolled back too.
            Assert.Equal(4, grid.DisplayLayout.Override.CellPadding);
            Assert.Equal(CellClickAction.RowSelect, grid.DisplayLayout.Override.CellClickAction);
        }
    }

    [Fact]
    public void LayoutWizard_ResetsTheChosenCategoriesOfTheDisplayLayout_AndKeepsTheOthers()
    {
        UltraGrid grid = new UltraGrid();
        grid.DisplayLayout.ViewStyle = ViewStyle.MultiBand;
        grid.DisplayLayout.Override.NullText = "(none)";
        using (UltraGridLayoutWizard w = new UltraGridLayoutWizard(grid))
            DocumentJobTests.Run(() => w.ShowDialog(), f => {
                Field<RadioButton>(f, "radioButtonReset").Checked = true;
                Field<Button>(f, "buttonNext").PerformClick();
                CheckedListBox categories = Field<CheckedListBox>(f, "checkListCategories");
                categories.SetItemChecked(categories.Items.IndexOf(PropertyCategories.Override), true);
                Field<Button>(f, "buttonNext").PerformClick();
                Field<Button>(f, "buttonNext").PerformClick();
                Field<Button>(f, "buttonFinish").PerformClick();
            });
        // NullText belongs to Override and is reset, while ViewStyle lies in a category that was
        // not chosen and keeps MultiBand.
        Assert.Null(grid.DisplayLayout.Override.NullText);
        Assert.Equal(ViewStyle.MultiBand, grid.DisplayLayout.ViewStyle);
    }

    [Fact]
    public void LayoutWizard_SavesTheDisplayLayoutToAFile_AndLoadsTheChosenCategoriesIntoAnotherGrid()
    {
        // A fresh name per run keeps runs from reading each other's files; the finally block below
        // removes both files.
        string file = Path.Combine(Path.GetTempPath(), "layout_" + Guid.NewGuid().ToString("N") + ".lay");
        string other = file + ".txt";
        try
        {
            UltraGrid source = new UltraGrid();
            source.DisplayLayout.ViewStyle = ViewStyle.MultiBand;
            // A value with non-ASCII characters and an equals sign, which the reload further down
            // must return unchanged.
            source.DisplayLayout.AddNewBox.Prompt = "新しい行 = 1";
            source.DisplayLayout.Override.NullText = "(none)";
            source.DisplayLayout.Override.CellPadding = 3;
            using (UltraGridLayoutWizard save = new UltraGridLayoutWizard(source))
            {
                // The file saved with this box checked later holds the prompt and the view style,
                // settings outside Override.
                Field<CheckBox>(save, "checkBoxCategories").Checked = true;
                Field<TextBox>(save, "textBoxDestFileName").Text = file;
                // UpdateLayout reports success as true; here it writes the whole layout to file.
                Assert.True((bool)Call(save, "UpdateLayout"));
            }

            File.WriteAllText(other, "not a layout");
            UltraGrid target = new UltraGrid();
            using (UltraGridLayoutWizard load = new UltraGridLayoutWizard(target))
            {
                Field<TabControl>(load, "tabControl1").SelectedTab = Field<TabPage>(load, "tabPageSource");
                Field<RadioButton>(load, "radioButtonSourceFile").Checked = true;
                Field<TextBox>(load, "textBoxSrcFileName").Text = other;
                // Next stays disabled while the source names a file that is not a layout, and
                // becomes enabled once it names the saved one.
                Assert.False(Field<Button>(load, "buttonNext").Enabled);
                Field<TextBox>(load, "textBoxSrcFileName").Text = file;
                Assert.True(Field<Button>(load, "buttonNext").Enabled);

                // Loading into the display layout with only Override chosen copies just that
                // category from the file.
                Field<RadioButton>(load, "radioButtonDestDisplayLayout").Checked = true;
                CheckedListBox categories = Field<CheckedListBox>(load, "checkListCategories");
                categories.SetItemChecked(categories.Items.IndexOf(PropertyCategories.Override), true);
                Assert.True((bool)Call(load, "UpdateLayout"));
            }
            // Cancel asks first: No keeps the wizard open, Yes closes it.
            bool open = false;
            using (UltraGridLayoutWizard w = new UltraGridLayoutWizard(target))
                DocumentJobTests.Run(() => w.ShowDialog(), f => {
                    Field<Button>(f, "buttonCancel").PerformClick();
                    DocumentJobTests.Later(f, () => {
                        open = true;
                        Field<Button>(f, "buttonCancel").PerformClick();
                    });
                }, DocumentJobTests.Press(DialogResult.No), DocumentJobTests.Press(DialogResult.Yes));
            // open is set only inside the action passed to Later, so this shows that action ran.
            Assert.True(open);
            // The Override values arrived, while ViewStyle and the AddNewBox prompt, outside
            // Override, kept the target's own values.
            Assert.Equal("(none)", target.DisplayLayout.Override.NullText);
            Assert.Equal(3, target.DisplayLayout.Override.CellPadding);
            Assert.Equal(ViewStyle.SingleBand, target.DisplayLayout.ViewStyle);
            Assert.Null(target.DisplayLayout.AddNewBox.Prompt);

            // A fresh layout loaded from the file shows that the first save wrote settings beyond
            // Override.
            UltraGridLayout all = new UltraGridLayout();
            using (FileStream fs = File.OpenRead(file))
                all.Load(fs);
            Assert.Equal("新しい行 = 1", all.AddNewBox.Prompt);
            Assert.Equal(ViewStyle.MultiBand, all.ViewStyle);

            // Saved again, one category into the existing file: the file keeps its other settings, and ends
            // where the shorter layout ends.
            target.DisplayLayout.Override.NullText = "-";
            // Saving Override alone into a file that already exists merges into it instead of
            // replacing it.
            using (UltraGridLayoutWizard merge = new UltraGridLayoutWizard(target))
            {
                CheckedListBox categories = Field<CheckedListBox>(merge, "checkListCategories");
                categories.SetItemChecked(categories.Items.IndexOf(PropertyCategories.Override), true);
                Field<TextBox>(merge, "textBoxDestFileName").Text = file;
                Assert.True((bool)Call(merge, "UpdateLayout"));
            }
            all = new UltraGridLayout();
            using (FileStream fs = File.OpenRead(file))
                all.Load(fs);
            // The new NullText was written, and the settings from the first save are still there.
            Assert.Equal("-", all.Override.NullText);
            Assert.Equal("新しい行 = 1", all.AddNewBox.Prompt);
            Assert.Equal(ViewStyle.MultiBand, all.ViewStyle);
            string[] lines = File.ReadAllLines(file);
            // Trace: with n lines, "End" must sit at index n - 1, so no tail of the longer earlier
            // content is left after it.
            Assert.Equal(lines.Length - 1, Array.IndexOf(lines, "End"));
        }
        finally
        {
            // Runs even when an assert fails; File.Delete does not throw when the file was never
            // written.
            File.Delete(file);
            File.Delete(other);
        }
    }
}
}
