/*
 * Drives MainForm's tree and PropertyGrid in the test's own process and checks the XML the
 * document then saves. Rows are found by property name: Row climbs to the grid's root item and
 * searches depth-first. Type, Pick and Enter set values through the row's PropertyDescriptor and
 * TypeConverter, with the GridItem itself as the descriptor context. Button runs a row's modal
 * UITypeEditor against the grid's own editor service, while a timer answers the dialog the editor
 * opens. Each test gets a freshly shown MainForm, disposed afterwards, and checks results in the
 * saved file, the rows and the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using eMetaEdit2;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace eMetaEdit.Tests {
// Program 2's property-grid pages used as the user uses them: a node selected in the tree, a "..." jump or an
// "追加..." entry shows a page through PgBase.SelectPgBase; its rows are typed into, picked from their drop-downs
// or edited in their dialogs as the PropertyGrid does it, and the saved document is read back.
public class PageTests : IDisposable {
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so each test gets its own window and
    /// its own document.
    /// </summary>
    readonly MainForm _frm = new MainForm();
    readonly UltraTree _tree;
    readonly PropertyGrid _pg;

    public PageTests()
    {
        // The form is shown before its controls are looked up. Controls.Find with
        // searchAllChildren true also searches nested containers, and indexing [0] throws if no
        // control has that name.
        _frm.Show();
        _tree = (UltraTree)_frm.Controls.Find("tree", true)[0];
        _pg = (PropertyGrid)_frm.Controls.Find("pg", true)[0];
    }

    public void Dispose()
    {
        _frm.Dispose();
    }

    /// <summary>
    /// This is the live in-memory root, so it holds edits before any save. Saved gives the written
    /// form instead, where code lists hold codes rather than labels.
    /// </summary>
    XmlElement Doc { get { return _frm.Doc.Xml.DocumentElement; } }

    // The document as MainForm saves it, read back from the file.
    XmlElement Saved()
    {
        // SaveXml must report success. The file is then loaded into a separate XmlDocument and
        // deleted, so assertions see exactly what the save wrote.
        string file = Path.GetTempFileName();
        Assert.True(_frm.Doc.SaveXml(file, _frm.Doc.Xml));
        XmlDocument x = new XmlDocument();
        x.Load(file);
        File.Delete(file);
        return x.DocumentElement;
    }

    static string Text(XmlElement root, string xpath)
    {
        XmlNode n = root.SelectSingleNode(xpath);
        // Returns null when the XPath matches nothing. This keeps a missing element distinct from
        // an empty one, which gives "".
        return n == null ? null : n.InnerText;
    }

    static string[] Texts(XmlElement root, string xpath)
    {
        // SelectNodes returns nodes in document order, so callers can compare ordered arrays such
        // as { "005", "006" }.
        ArrayList al = new ArrayList();
        foreach (XmlNode n in root.SelectNodes(xpath))
            al.Add(n.InnerText);
        return (string[])al.ToArray(typeof(string));
    }

    // The tree nodes of the elements at path.
    int Count(string path)
    {
        // The path is split at its last '/'. For "dataIdInfo/resConst/useLimit", the parent node
        // is "dataIdInfo/resConst" and its children named "useLimit" are counted. For "mdHrLv", i
        // is -1, the parent is the first root node, and Substring(0) is the whole name.
        int i = path.LastIndexOf('/');
        UltraTreeNode p = i < 0 ? _tree.Nodes[0] : Node(path.Substring(0, i));
        int n = 0;
        foreach (UltraTreeNode c in p.Nodes)
            if (new TreeXmlNodeInfo(c).Element.Name == path.Substring(i + 1))
                n++;
        return n;
    }

    UltraTreeNode Node(string path)
    {
        return DocumentJobTests.Node(_tree, path);
    }

    void Select(string path)
    {
        Node(path).Selected = true;
    }

    T Page<T>() where T : PgBase
    {
        // Assert.IsType requires the exact runtime type, not a subclass, and returns the page
        // typed so that its fields can be read.
        return Assert.IsType<T>(_pg.SelectedObject);
    }

    static GridItem Root(PropertyGrid pg)
    {
        // Climbing to the top lets Find search every row, not only the selected row's subtree.
        // This requires some row to be selected.
        GridItem g = pg.SelectedGridItem;
        while (g.Parent != null)
            g = g.Parent;
        return g;
    }

    static GridItem Find(GridItem g, string name)
    {
        // Matches on the descriptor's Name, not on the shown Label, and returns the first match in
        // depth-first order. Category rows have no descriptor and are only searched through.
        if (g.PropertyDescriptor != null && g.PropertyDescriptor.Name == name)
            return g;
        foreach (GridItem c in g.GridItems) {
            GridItem r = Find(c, name);
            if (r != null)
                return r;
        }
        return null;
    }

    GridItem Row(string name)
    {
        // Refresh rebuilds the rows first, so rows that earlier edits added or changed are
        // present.
        _pg.Refresh();
        GridItem g = Find(Root(_pg), name);
        Assert.True(g != null, "no row " + name + " on " + _pg.SelectedObject);
        return g;
    }

    // The n-th (1-based) entry row of an array row, expanded.
    static GridItem Entry(GridItem array, int n)
    {
        // Both the array and the entry are expanded so that their child items exist. n is 1-based
        // to match the "[n]" labels, so n = 2 reads GridItems[1].
        array.Expanded = true;
        GridItem g = array.GridItems[n - 1];
        g.Expanded = true;
        return g;
    }

    // Text typed into the row and Enter, as the grid sets it: false when the row does not take the value.
    static bool Type(GridItem g, string text)
    {
        // The GridItem also serves as the ITypeDescriptorContext. Through it the converter and
        // setter get the page instance the row belongs to.
        ITypeDescriptorContext c = (ITypeDescriptorContext)g;
        if (g.PropertyDescriptor.IsReadOnly)
            return false;
        try {
            // Converts in the current culture, sets the value, then reads it back. A conversion
            // exception, or a setter that keeps the old value, gives false; for example "1.5" into
            // the whole-number rfDenom, or "north" into a decimal bound.
            object v = g.PropertyDescriptor.Converter.ConvertFrom(c, CultureInfo.CurrentCulture, text);
            g.PropertyDescriptor.SetValue(c.Instance, v);
            return Equals(v, g.PropertyDescriptor.GetValue(c.Instance));
        } catch (Exception) {
            return false;
        }
    }

    static string[] Choices(GridItem g)
    {
        // Takes the converter's standard values with the row as context. The cast to string[]
        // throws if any value is not a string.
        ArrayList al = new ArrayList(g.PropertyDescriptor.Converter.GetStandardValues((ITypeDescriptorContext)g));
        return (string[])al.ToArray(typeof(string));
    }

    // An entry of the row's drop-down list picked.
    static void Pick(GridItem g, string label)
    {
        // Unlike Enter, Pick first asserts that the label is on offer, so a missing choice fails
        // here and not at save time.
        Assert.Contains(label, Choices(g));
        Enter(g, label);
    }

    // A text entered in the row, whether its drop-down lists it or not.
    static void Enter(GridItem g, string text)
    {
        // Sets the raw string with no conversion. Tests use this to try entry numbers past the
        // last one, which the drop-down does not list.
        g.PropertyDescriptor.SetValue(((ITypeDescriptorContext)g).Instance, text);
    }

    // While act runs, the dialog it opens is handed to fill, which closes it.
    void WithDialog(Action<Form> fill, Action act)
    {
        // act blocks in ShowDialog, so the 50 ms timer ticks inside the dialog's own message loop.
        // The timer is stopped before fill runs, so fill's clicks cannot trigger it again, and
        // only the first visible modal form is handed over.
        Form seen = null;
        Timer t = new Timer();
        t.Interval = 50;
        t.Tick += delegate {
            foreach (Form f in Application.OpenForms) {
                if (f.Modal && f.Visible) {
                    t.Stop();
                    seen = f;
                    fill(f);
                    return;
                }
            }
        };
        t.Start();
        try {
            act();
        } finally {
            // Stopping in finally keeps the timer from firing into later code when act throws.
            t.Stop();
        }
        // A missing dialog is accepted only when fill is null, as for the jump rows.
        Assert.True(seen != null || fill == null, "no dialog");
    }

    // The row's "..." button: the editor runs with the grid as its editor service, and what it returns is set.
    void Button(GridItem g, Action<Form> fill)
    {
        // The row's editor must have the modal "..." style. A ServiceContainer layered over the
        // row supplies the grid's own IWindowsFormsEditorService, so the editor shows its dialog
        // through the grid.
        UITypeEditor ed = (UITypeEditor)g.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
        Assert.Equal(UITypeEditorEditStyle.Modal, ed.GetEditStyle((ITypeDescriptorContext)g));
        ServiceContainer sc = new ServiceContainer((IServiceProvider)g);
        sc.AddService(typeof(IWindowsFormsEditorService), EditorService(_pg));
        WithDialog(fill, delegate {
            object old = g.Value;
            object v = ed.EditValue((ITypeDescriptorContext)g, sc, old);
            // The value is compared by reference and set only when the editor hands back a
            // different object. A returned old value leaves the page untouched, which is how the
            // jump rows behave here.
            if (v != old)
                g.PropertyDescriptor.SetValue(((ITypeDescriptorContext)g).Instance, v);
        });
    }

    static object EditorService(Control p)
    {
        foreach (Control c in p.Controls) {
            // Searches depth-first through the child controls and returns the first one
            // implementing the service. If none is found, the result is null.
            object o = c is IWindowsFormsEditorService ? c : EditorService(c);
            if (o != null)
                return o;
        }
        return null;
    }

    static T Control<T>(Form f, string name) where T : Control
    {
        return (T)f.Controls.Find(name, true)[0];
    }

    static void Click(Control p, string text)
    {
        Assert.True(Click1(p, text), "no button " + text);
    }

    static bool Click1(Control p, string text)
    {
        foreach (Control c in p.Controls) {
            // Searches depth-first, clicks the first Button whose text matches exactly, and stops
            // there.
            if (c is Button && c.Text == text) {
                ((Button)c).PerformClick();
                return true;
            }
            if (Click1(c, text))
                return true;
        }
        return false;
    }

    static void Key(Control c, Keys k)
    {
        // OnKeyDown is protected, so it is invoked by reflection to deliver the key to the grid's
        // own handler as if it had been pressed.
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(k) });
    }

    // A cell of a dialog's grid clicked and edited.
    static Control Edit(DataGridView g, int row, int col)
    {
        // Making the cell current and then calling BeginEdit(true) creates the editing control.
        // The control is returned so the caller can set Text or Value.
        g.CurrentCell = g.Rows[row].Cells[col];
        g.BeginEdit(true);
        return g.EditingControl;
    }

    // FrmStringCollection2: each value typed into the last row, then Enter (which adds the next row).
    static Action<Form> Strings(params string[] values)
    {
        return delegate(Form f) {
            DataGridView g = Control<DataGridView>(f, "_grid");
            foreach (string s in values) {
                // Rows.Count - 1 is the blank new row at the bottom. Column 1 gets the text, and
                // Enter commits it and moves to the next new row, so "limit1", "limit2" fill rows
                // 0 and 1.
                Edit(g, g.Rows.Count - 1, 1).Text = s;
                Key(g, Keys.Enter);
            }
            Click(f, "OK");
        };
    }

    // The collection editor of an array of objects: an entry added, its rows set, OK.
    static Action<Form> AddEntry(params string[] rowAndValue)
    {
        return delegate(Form f) {
            // Takes the arguments in name/value pairs, stepping i by 2. Type's result is ignored
            // here, so a refused value simply does not appear in the saved file.
            Click(f, "Add");
            PropertyGrid ipg = Control<PropertyGrid>(f, "PropertyGrid");
            for (int i = 0; i < rowAndValue.Length; i += 2)
                Type(Find(Root(ipg), rowAndValue[i]), rowAndValue[i + 1]);
            Click(f, "OK");
        };
    }

    // FrmDateCollection: the row's date picked in its calendar, its type in its list, then Enter.
    static void DateRow(DataGridView g, int row, DateTime dt, string type)
    {
        ((DateTimePicker)Edit(g, row, 1)).Value = dt;
        // Column 1 holds a DateTimePicker and column 2 a ComboBox. FindStringExact returns -1 for
        // a label that is not listed.
        ComboBox cb = (ComboBox)Edit(g, row, 2);
        cb.SelectedIndex = cb.FindStringExact(type);
        Key(g, Keys.Enter);
    }

    // FrmPolygon: each vertex typed into the new row; read is handed the vertices the dialog shows.
    static Action<Form> Vertices(Action<string[]> read, params string[] xy)
    {
        return delegate(Form f) {
            DataGridView g = Control<DataGridView>(f, "_grid");
            // The dialog's rows are read, without the blank new row, before any vertex is added.
            // read therefore sees what the dialog loaded from the document, as "x,y" strings.
            ArrayList shown = new ArrayList();
            foreach (DataGridViewRow r in g.Rows)
                if (!r.IsNewRow)
                    shown.Add(r.Cells[0].Value + "," + r.Cells[1].Value);
            if (read != null)
                read((string[])shown.ToArray(typeof(string)));
            for (int i = 0; i < xy.Length; i += 2) {
                int row = g.Rows.Count - 1;
                // Each pair goes into the current last row, x in column 0 and y in column 1.
                // Editing that row makes the grid offer a fresh new row below it.
                Edit(g, row, 0).Text = xy[i];
                Edit(g, row, 1).Text = xy[i + 1];
            }
            Click(f, "OK");
        };
    }

    [Fact]
    public void Metadata_TypedDateAndPickedValuesAreSavedAndShownInTheTree()
    {
        // The metadata page is showing as the form starts. mdChar shows the label "utf8", while
        // the file stores codes: picking "shiftJIS" saves "023".
        Page<PgMetadata>();
        Assert.Equal("utf8", Row("mdChar").Value);
        Assert.True(Type(Row("mdFileID"), "FILE-1"));
        Assert.True(Type(Row("mdDateSt"), "2024-05-01"));
        Pick(Row("mdChar"), "shiftJIS");

        XmlElement x = Saved();
        Assert.Equal("FILE-1", Text(x, "mdFileID"));
        Assert.Equal("2024-05-01", Text(x, "mdDateSt"));
        Assert.Equal("023", Text(x, "mdChar"));
        // mdLang is not edited in this test, so "jpn" is in the document from the start.
        Assert.Equal("jpn", Text(x, "mdLang"));
        Assert.Equal("shiftJIS", Row("mdChar").Value);
        // The tree node holds the document's own element object, not a copy.
        Assert.Same(Doc["mdFileID"], new TreeXmlNodeInfo(Node("mdFileID")).Element);
    }

    [Fact]
    public void CodeListArray_EditedInItsCollectionEditor_SavesTheCodesOfThePickedLabels()
    {
        // Each "Add" gives a new entry with a "値" row in the editor's inner grid. The picked
        // labels are saved as codes in the order they were added: "データ集合" then "シリーズ" give "005"
        // and "006", and each entry becomes its own tree node.
        Button(Row("mdHrLv"), delegate(Form f) {
            PropertyGrid ipg = Control<PropertyGrid>(f, "PropertyGrid");
            foreach (string label in new string[] { "データ集合", "シリーズ" }) {
                Click(f, "Add");
                Pick(Find(Root(ipg), "値"), label);
            }
            Click(f, "OK");
        });

        Assert.Equal(new string[] { "005", "006" }, Texts(Saved(), "mdHrLv"));
        Assert.Equal("シリーズ", Entry(Row("mdHrLv"), 2).Value.ToString());
        Assert.Equal(2, Count("mdHrLv"));
    }

    [Fact]
    public void Contact_OpenedByItsJump_StoresTheCodesOfPickedLabels()
    {
        // A jump row opens no dialog. It switches the grid to the target element's page.
        Button(Row("mdContact"), null);
        Page<PgContact>();
        Assert.True(Type(Row("voiceNum"), "03-1234"));
        Pick(Row("role"), "問合せ先");
        Pick(Row("country"), "日本");

        XmlElement x = Saved();
        // The three rows are written at different depths under mdContact. The label "日本" is stored
        // as "JPN", and "問合せ先" as "007".
        Assert.Equal("03-1234", Text(x, "mdContact/rpCntInfo/cntPhone/voiceNum"));
        Assert.Equal("007", Text(x, "mdContact/role"));
        Assert.Equal("JPN", Text(x, "mdContact/rpCntInfo/cntAddress/country"));
        Assert.Equal("問合せ先", Row("role").Value);
        Node("mdContact/rpCntInfo/cntPhone/voiceNum");
    }

    [Fact]
    public void RefSysInfo_AddedFromTheMetadataPage_WritesCodeTitleAndDatesUnderIdentAuth()
    {
        // With no refSysInfo yet, "追加..." is the only choice. Picking it adds an element and opens
        // its page.
        Assert.Equal(new string[] { "追加..." }, Choices(Row("refSysInfo")));
        Pick(Row("refSysInfo"), "追加...");
        Page<PgRefSysInfo>();
        Assert.True(Type(Row("identCode"), "JGD2000 / (B, L)"));
        Assert.True(Type(Row("resTitle"), "GSI"));
        Button(Row("resRefDate"), delegate(Form f) {
            // The date type label "改訂日" is saved as the code "003".
            DateRow(Control<DataGridView>(f, "_grid"), 0, new DateTime(2024, 5, 1), "改訂日");
            Click(f, "OK");
        });

        XmlElement x = Saved();
        Assert.Equal("JGD2000 / (B, L)", Text(x, "refSysInfo/refSysID/identCode"));
        Assert.Equal("GSI", Text(x, "refSysInfo/refSysID/identAuth/resTitle"));
        Assert.Equal("2024-05-01", Text(x, "refSysInfo/refSysID/identAuth/resRefDate/refDate"));
        Assert.Equal("003", Text(x, "refSysInfo/refSysID/identAuth/resRefDate/refDateType"));

        // Its entry "1" on the metadata page goes back to it; a number past the last goes nowhere.
        Select("mdLang");
        // Entry numbers on the metadata page lead to that entry's page. With one refSysInfo, "2"
        // leaves the metadata page showing.
        Pick(Row("refSysInfo"), "1");
        Assert.Equal("GSI", Page<PgRefSysInfo>().resTitle);
        Select("mdLang");
        Enter(Row("refSysInfo"), "2");
        Page<PgMetadata>();
    }

    [Fact]
    public void IdCitation_ShownForItsTitleNode_EditsTitleAndADateInItsRow()
    {
        Select("dataIdInfo/idCitation/resTitle");
        // Selecting a child node shows its parent element's page, with the child's row selected
        // and shown under its display label "題名".
        Assert.Same(Node("dataIdInfo/idCitation"), Page<PgIdCitation>().info.Node);
        Assert.Equal("resTitle", _pg.SelectedGridItem.PropertyDescriptor.Name);
        Assert.Equal("題名", _pg.SelectedGridItem.Label);
        Assert.True(Type(Row("resTitle"), "Title A"));
        // The new document already holds one resRefDate entry, and its refDate and refDateType
        // rows are edited in place.
        GridItem date = Entry(Row("resRefDate"), 1);
        Assert.True(Type(Find(date, "refDate"), "2023-04-01"));
        Pick(Find(date, "refDateType"), "刊行日");

        XmlElement x = Saved();
        Assert.Equal("Title A", Text(x, "dataIdInfo/idCitation/resTitle"));
        Assert.Equal("2023-04-01", Text(x, "dataIdInfo/idCitation/resRefDate/refDate"));
        Assert.Equal("002", Text(x, "dataIdInfo/idCitation/resRefDate/refDateType"));
    }

    // A 日付要素 keeps a date with its type: the row shows the stored date with its type's label, the dialog
    // gets each date with its type and the saved document gets each back with its type's code, in order.
    [Fact]
    public void DateDialog_KeepsEachDateWithItsType()
    {
        // The date and code are written straight into the document before the page is shown. The
        // row then reads "2023-04-01,刊行日", with the code "002" turned back into its label.
        XmlElement d = (XmlElement)Doc.SelectSingleNode("dataIdInfo/idCitation/resRefDate");
        d["refDate"].InnerText = "2023-04-01";
        d["refDateType"].InnerText = "002";
        Select("dataIdInfo/idCitation/resTitle");
        Assert.Equal("2023-04-01,刊行日", Entry(Row("resRefDate"), 1).Value.ToString());

        Button(Row("resRefDate"), delegate(Form f) {
            DataGridView g = Control<DataGridView>(f, "_grid");
            Assert.Equal(new DateTime(2023, 4, 1), g.Rows[0].Cells[1].Value);
            Assert.Equal("刊行日", ((ComboBox)Edit(g, 0, 2)).Text);
            // Enter commits row 0 unchanged, so row 1 is the blank row that DateRow fills.
            Key(g, Keys.Enter);
            DateRow(g, 1, new DateTime(2021, 2, 3), "作成日");
            Click(f, "OK");
        });

        XmlElement x = Saved();
        Assert.Equal(new string[] { "2023-04-01", "2021-02-03" }, Texts(x, "dataIdInfo/idCitation/resRefDate/refDate"));
        Assert.Equal(new string[] { "002", "001" }, Texts(x, "dataIdInfo/idCitation/resRefDate/refDateType"));
        Assert.Equal("2021-02-03,作成日", Entry(Row("resRefDate"), 2).Value.ToString());
    }

    [Fact]
    public void DataIdInfo_OpenedByItsJump_EditsTextAndStringListAndJumpsToItsCitation()
    {
        // The jump from the metadata row opens the data identification page on the document's
        // dataIdInfo.
        Button(Row("dataIdInfo"), null);
        Page<PgDataIdInfo>();
        Assert.True(Type(Row("idAbs"), "Abstract"));
        // The string list is saved as one useLimit element per dialog row, each with its own tree
        // node.
        Button(Row("resConst"), Strings("limit1", "limit2"));

        XmlElement x = Saved();
        Assert.Equal("Abstract", Text(x, "dataIdInfo/idAbs"));
        Assert.Equal(new string[] { "limit1", "limit2" }, Texts(x, "dataIdInfo/resConst/useLimit"));
        Assert.Equal(2, Count("dataIdInfo/resConst/useLimit"));

        // The nested jump opens the citation page on this dataIdInfo's own idCitation element.
        Button(Row("idCitation"), null);
        Assert.Same(Doc["dataIdInfo"]["idCitation"], Page<PgIdCitation>().info.Element);
    }

    [Fact]
    public void GraphOver_AddedFromItsEntryList_EditsItsTexts()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("graphOver"), "追加...");
        Page<PgGraphOver>();
        Assert.True(Type(Row("bgFileName"), "a.png"));
        Assert.True(Type(Row("bgFileType"), "PNG"));

        Assert.Equal("a.png", Text(Saved(), "dataIdInfo/graphOver/bgFileName"));
        Select("dataIdInfo/idAbs");
        // After one graphOver is added, its number "1" is listed after "追加...".
        Assert.Equal(new string[] { "追加...", "1" }, Choices(Row("graphOver")));
    }

    [Fact]
    public void DescKeys_StoresTheKeywordTypeCodeAndTheKeywordsOfItsDialog()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("descKeys"), "追加...");
        Page<PgDescKeys>();
        // The keyword type label "主題" is saved as "005".
        Pick(Row("keyTyp"), "主題");
        Button(Row("keyword"), Strings("kw1", "kw2"));

        XmlElement x = Saved();
        Assert.Equal("005", Text(x, "dataIdInfo/descKeys/keyTyp"));
        Assert.Equal(new string[] { "kw1", "kw2" }, Texts(x, "dataIdInfo/descKeys/keyword"));
    }

    // The rows of a repeated element are numbered from [1]: row [n] stands for the element at XPath position n,
    // from the grid to the tree and back.
    [Fact]
    public void ArrayRows_AreNumberedAsXPathPositions()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("descKeys"), "追加...");
        Button(Row("keyword"), Strings("kw1", "kw2"));
        XmlNode second = Doc.SelectSingleNode("dataIdInfo/descKeys/keyword[2]");

        // Selecting entry [2] in the grid selects the tree node of keyword[2], the same XmlNode
        // that XPath returns.
        _pg.SelectedGridItem = Entry(Row("keyword"), 2);
        Assert.Equal("[2]", _pg.SelectedGridItem.Label);
        Assert.Same(second, new TreeXmlNodeInfo(_tree.SelectedNodes[0]).Element);

        Node("dataIdInfo/descKeys/keyword").Selected = true;
        Assert.Equal("[1]", _pg.SelectedGridItem.Label);
        // In the other direction, the second child node of descKeys selects grid row [2], which
        // holds "kw2".
        Node("dataIdInfo/descKeys").Nodes[1].Selected = true;
        Assert.Equal("[2]", _pg.SelectedGridItem.Label);
        Assert.Equal("kw2", _pg.SelectedGridItem.Value);
    }

    [Fact]
    public void DataScale_StoresWholeDenominatorAndDecimalDistanceWithItsUnitCode()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("dataScale"), "追加...");
        Page<PgDataScale>();
        // "1.5" is refused and 25000 stays. ScaleValue is saved as the text typed, so "0.50" keeps
        // its trailing zero.
        Assert.True(Type(Row("rfDenom"), "25000"));
        Assert.False(Type(Row("rfDenom"), "1.5"));
        Assert.True(Type(Row("ScaleValue"), "0.50"));
        Pick(Row("name"), "メートル");

        XmlElement x = Saved();
        Assert.Equal("25000", Text(x, "dataIdInfo/dataScale/equScale/rfDenom"));
        Assert.Equal("0.50", Text(x, "dataIdInfo/dataScale/scaleDist/value"));
        Assert.Equal("m", Text(x, "dataIdInfo/dataScale/scaleDist/uom/UnitOfMeasure/name"));
    }

    [Fact]
    public void DistInfo_EditsFormatsAndTransferOptionsWithTheirOnlineResources()
    {
        Button(Row("distInfo"), null);
        Page<PgDistInfo>();
        // The collection editor adds a second entry after an existing empty one. That is why
        // formatName reads "", then "GML", and why "版" of entry 2 is then retyped on the main
        // grid.
        Button(Row("distFormat"), AddEntry("交換形式名称", "GML", "版", "3.2"));
        Button(Row("distTranOps"), AddEntry("unitsODist", "MB"));
        GridItem ops = Entry(Row("distTranOps"), 1);
        // onLineSrc is a nested array row under distTranOps entry 1, and its own editor adds the
        // linkage.
        Button(Find(ops, "onLineSrc"), AddEntry("linkage", "http://example.jp/"));
        Assert.True(Type(Find(Entry(Row("distFormat"), 2), "版"), "3.3"));

        XmlElement x = Saved();
        Assert.Equal(new string[] { "", "GML" }, Texts(x, "distInfo/distFormat/formatName"));
        Assert.Equal("3.3", Text(x, "distInfo/distFormat[2]/formatVer"));
        Assert.Equal("MB", Text(x, "distInfo/distTranOps/unitsODist"));
        Assert.Equal("http://example.jp/", Text(x, "distInfo/distTranOps/onLineSrc/linkage"));
        Assert.Equal(1, Count("distInfo/distTranOps/onLineSrc"));
    }

    [Fact]
    public void DqInfo_StoresScopeLevelAndDescriptionsAndJumpsToItsScopeExtent()
    {
        // The metadata page is still showing from the constructor, so dqInfo is added there.
        Pick(Row("dqInfo"), "追加...");
        Page<PgDqInfo>();
        Pick(Row("scpLvl"), "データ集合");
        Button(Row("scpLvlDesc"), Strings("desc1"));
        Assert.True(Type(Row("statement"), "lineage"));

        XmlElement x = Saved();
        Assert.Equal("005", Text(x, "dqInfo/dqScope/scpLvl"));
        Assert.Equal("desc1", Text(x, "dqInfo/dqScope/scpLvlDesc"));
        Assert.Equal("lineage", Text(x, "dqInfo/dataLineage/statement"));

        Button(Row("scpExt"), null);
        Assert.Same(Doc.SelectSingleNode("dqInfo/dqScope/scpExt"), Page<PgExExtent>().info.Element);
    }

    [Fact]
    public void DqReport_StoresEvaluationResultsAndValues()
    {
        Pick(Row("dqInfo"), "追加...");
        Pick(Row("dqReport"), "追加...");
        Page<PgDqReport>();
        Pick(Row("typeQuanEval"), "定義域一貫性");
        // The label "合格" is stored as "true", and "定義域一貫性" as "004".
        Pick(Row("conPass"), "合格");
        Assert.True(Type(Row("errStat"), "RMSE"));
        Button(Row("quanVal"), Strings("0.5", "0.7"));

        XmlElement x = Saved();
        Assert.Equal("004", Text(x, "dqInfo/dqReport/typeQuanEval"));
        Assert.Equal("true", Text(x, "dqInfo/dqReport/ConResult/conPass"));
        Assert.Equal("RMSE", Text(x, "dqInfo/dqReport/QuanResult/errStat"));
        Assert.Equal(new string[] { "0.5", "0.7" }, Texts(x, "dqInfo/dqReport/QuanResult/quanVal"));

        Button(Row("conSpec"), null);
        // The conSpec jump shows a citation page bound to ConResult/conSpec.
        Assert.Same(Doc.SelectSingleNode("dqInfo/dqReport/ConResult/conSpec"), Page<PgIdCitation>().info.Element);
    }

    // GeoBndBox, CoordBndBox and GeoDesc: an extent type code, decimal bounds and a reference system behind a jump.
    [Fact]
    public void BoundingBox_StoresDecimalsRefusesANonNumberAndJumpsToItsReferenceSystem()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("dataExt"), "追加...");
        Page<PgExExtent>();
        Assert.True(Type(Row("exDesc"), "Japan"));
        Pick(Row("GeoBndBox"), "追加...");
        Page<PgGeoBndBox>();
        Pick(Row("exTypeCode"), "含む");
        Assert.True(Type(Row("westBL"), "139.5"));
        Assert.True(Type(Row("northBL"), "36.25"));
        // The refused text must leave the whole document unchanged, and the row must keep its last
        // accepted value.
        string before = Doc.OuterXml;
        Assert.False(Type(Row("northBL"), "north"));
        Assert.Equal(before, Doc.OuterXml);
        Assert.Equal("36.25", Row("northBL").Value);

        XmlElement x = Saved();
        Assert.Equal("Japan", Text(x, "dataIdInfo/dataExt/exDesc"));
        // The extent type label "含む" is stored as "true".
        Assert.Equal("true", Text(x, "dataIdInfo/dataExt/GeoBndBox/exTypeCode"));
        Assert.Equal("139.5", Text(x, "dataIdInfo/dataExt/GeoBndBox/westBL"));

        Button(Row("exRefSys"), null);
        Assert.True(Type(Row("identCode"), "JGD2000 / (B, L)"));
        Assert.Equal("JGD2000 / (B, L)", Text(Saved(), "dataIdInfo/dataExt/GeoBndBox/exRefSys/identCode"));
    }

    [Fact]
    public void VerticalExtent_StoresDecimalsAndUnitAndJumpsToItsDatum()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("dataExt"), "追加...");
        Pick(Row("vertEle"), "追加...");
        Page<PgExVerticalExtent>();
        Assert.True(Type(Row("vertMinVal"), "-10.5"));
        Assert.False(Type(Row("vertMaxVal"), "high"));
        Pick(Row("name"), "メートル");

        XmlElement x = Saved();
        Assert.Equal("-10.5", Text(x, "dataIdInfo/dataExt/vertEle/vertMinVal"));
        // The refused value leaves vertMaxVal as an empty element rather than removing it.
        Assert.Equal("", Text(x, "dataIdInfo/dataExt/vertEle/vertMaxVal"));
        Assert.Equal("m", Text(x, "dataIdInfo/dataExt/vertEle/vertUoM/name"));

        Button(Row("vertDatum"), null);
        // The datum jump opens the reference-system page on datumID inside vertDatum.
        Assert.Same(Doc.SelectSingleNode("dataIdInfo/dataExt/vertEle/vertDatum/datumID"), Page<PgRefSysInfo>().info.Element);
    }

    [Fact]
    public void StartEndTime_AddedAsATemporalExtent_StoresBeginAndEnd()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("dataExt"), "追加...");
        Pick(Row("tempEle"), "追加...");
        Page<PgStartEndTime>();
        Assert.True(Type(Row("begin"), "2020-01-01"));
        Assert.True(Type(Row("end"), "2020-12-31"));

        XmlElement x = Saved();
        Assert.Equal("2020-01-01", Text(x, "dataIdInfo/dataExt/tempEle/exTemp/begin"));
        Assert.Equal("2020-12-31", Text(x, "dataIdInfo/dataExt/tempEle/exTemp/end"));

        Select("dataIdInfo/dataExt/tempEle");
        // Entry "1" of tempEle reopens the temporal page, whose end field holds the parsed
        // DateTime.
        Pick(Row("tempEle"), "1");
        Assert.Equal(new DateTime(2020, 12, 31), Page<PgStartEndTime>().end);

        // Collection drop-downs (extents, temporal extents): "1" goes to the entry, a number past the last nowhere.
        Select("dataIdInfo/idAbs");
        // Entry numbers work the same way for extents: "2" with one dataExt leaves the page as it
        // was, and "1" opens the extent.
        Enter(Row("dataExt"), "2");
        Page<PgDataIdInfo>();
        Pick(Row("dataExt"), "1");
        Assert.Same(Doc.SelectSingleNode("dataIdInfo/dataExt"), Page<PgExExtent>().info.Element);
        Enter(Row("tempEle"), "2");
        Page<PgExExtent>();
    }

    // A polygon's vertices are written as "x,y x,y ...", and read back splitting at any white space.
    [Fact]
    public void BoundPoly_PolygonDialog_WritesAndReadsCoordinates()
    {
        Select("dataIdInfo/idAbs");
        Pick(Row("dataExt"), "追加...");
        Pick(Row("BoundPoly"), "追加...");
        Page<PgBoundPoly>();
        // Picking "追加..." on polygon opens the vertex dialog straight away, so the pick runs
        // inside WithDialog. The new polygon ends up at position 2 under BoundPoly.
        WithDialog(Vertices(null, "139.5", "35", "140", "35.25", "140", "36"), () => Pick(Row("polygon"), "追加..."));
        string path = "dataIdInfo/dataExt/BoundPoly/polygon[2]/polygon/exterior/LinearRing/coordinates";
        Assert.Equal("139.5,35 140,35.25 140,36", Text(Saved(), path));

        // A double space and a newline both separate vertices: the dialog shows three pairs, and
        // the added "7,8" is appended, saved with single spaces.
        Doc.SelectSingleNode(path).InnerText = "1,2  3,4\n5,6";
        string[] shown = null;
        WithDialog(Vertices(s => shown = s, "7", "8"), () => Pick(Row("polygon"), "2"));
        Assert.Equal(new string[] { "1,2", "3,4", "5,6" }, shown);
        Assert.Equal("1,2 3,4 5,6 7,8", Text(Saved(), path));
        // A number past the last polygon opens nothing.
        Enter(Row("polygon"), "3");
        Page<PgBoundPoly>();

        // A vertex that is not a number is refused with a message, and the dialog stays open.
        bool open = false;
        // OK is pressed with "東経" as an x value. The later click on "キャンセル" only works if the
        // dialog stayed open, which open records, and said[1] is the refusal message that was
        // shown.
        List<string> said = DocumentJobTests.Run(() => Pick(Row("polygon"), "2"), f => {
            DataGridView g = Control<DataGridView>(f, "_grid");
            Edit(g, g.Rows.Count - 1, 0).Text = "東経";
            Edit(g, g.Rows.Count - 1, 1).Text = "35.5";
            Click(f, "OK");
            DocumentJobTests.Later(f, () => {
                open = true;
                Click(f, "キャンセル");
            });
        }, DocumentJobTests.Press(DialogResult.OK));
        Assert.True(open);
        Assert.Equal("座標には数値を入力してください。", said[1]);
        // Cancelling after the refusal leaves the coordinates saved before.
        Assert.Equal("1,2 3,4 5,6 7,8", Text(Saved(), path));
    }

    // Code lists: the labels are the CODE\<type>.csv lines in their order; a label is stored as its code and a
    // code is shown as its label; what is neither passes unchanged.
    [Fact]
    public void CodeList_LabelsAndCodesMapThroughTheCsvOfTheType()
    {
        // mdChar's list has 29 labels in CSV order, with "shiftJIS" at index 22 and code "023". An
        // unknown code such as "999" is shown as it is, and a code given as a label is passed back
        // unchanged.
        XXmlSchemaElement xse = new TreeXmlNodeInfo(_tree.Nodes[0]).XSchemaElement.GetSubSchemaElement2("mdChar");
        string[] labels = xse.GetEnumDisplays();
        Assert.Equal(29, labels.Length);
        Assert.Equal("ucs2", labels[0]);
        Assert.Equal("shiftJIS", labels[22]);
        Assert.Equal("023", xse.GetCodeFromEnumDisplay("shiftJIS"));
        Assert.Equal("shiftJIS", xse.GetEnumDisplayFromCode("023"));
        Assert.Equal("999", xse.GetEnumDisplayFromCode("999"));
        Assert.Equal("004", xse.GetCodeFromEnumDisplay("004"));

        Doc["mdChar"].InnerText = "999";
        // A stored code with no label is shown on the row as the raw code.
        Assert.Equal("999", Row("mdChar").Value);
    }

    // Rows the dictionary marks read-only refuse typing; a jump row takes no text.
    [Fact]
    public void ReadOnlyRows_StayReadOnly()
    {
        // Marking the dictionary rows for this path READONLY at run time is enough to make the
        // grid row read-only. The neighbouring mdStanVer stays editable.
        foreach (eMetaEdit2.dd._dd_csvRow r in _frm.Doc.GetDdCnvRowFromPath("/jmp20:Metadata/mdStanName"))
            r.READONLY = 1;
        string before = Doc.OuterXml;
        Assert.True(Row("mdStanName").PropertyDescriptor.IsReadOnly);
        Assert.False(Type(Row("mdStanName"), "JMP"));
        Assert.False(Row("mdStanVer").PropertyDescriptor.IsReadOnly);

        // A jump row refuses typed text. The document is unchanged and the metadata page stays
        // showing.
        Assert.False(Type(Row("dataIdInfo"), "text"));
        Assert.Equal(before, Doc.OuterXml);
        Page<PgMetadata>();
    }
}
}
