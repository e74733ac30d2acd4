/*
 * Drives frmMain through its buttons and menus, using a small schema written to a per-test
 * temporary folder. Each modal dialog is answered by a handler that When arms before the blocking
 * call that opens it. Exceptions inside a handler are stored in _dialogError, and Check rethrows
 * them once the blocking call returns. The remembered schema list is read in the constructor and
 * written back in Dispose, after which the folder is deleted.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace eMetaEdit.Tests {
// Program 1 (eMetaEdit.frmMain) driven as the user does: the start dialog, the menus, the element
// editor's buttons. Modal dialogs are answered from a timer that runs inside their message loop.
public class Program1Tests : IDisposable {
    /// <summary>
    /// Root r holds a sequence of a (with attribute x) then b. A valid instance needs a before b,
    /// so "&lt;r&gt;&lt;b&gt;t&lt;/b&gt;&lt;/r&gt;" fails validation at 'b'.
    /// </summary>
    const string Xsd =
        "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='r'><xs:complexType>" +
        "<xs:sequence><xs:element name='a'><xs:complexType><xs:attribute name='x'/></xs:complexType></xs:element>" +
        "<xs:element name='b' type='xs:string'/></xs:sequence></xs:complexType></xs:element></xs:schema>";
    /// <summary>
    /// The root refers to a type that is never declared, which gives the "undefinedType" error the
    /// tests expect.
    /// </summary>
    const string BrokenXsd =
        "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='r' type='undefinedType'/></xs:schema>";

    /// <summary>
    /// The GUID in "N" format (32 hex digits, no dashes) gives each test instance its own folder.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "p1_" + Guid.NewGuid().ToString("N"));
    readonly string _xsd;
    /// <summary>
    /// This instance is used only to reach the registry for the XSDFILES value.
    /// </summary>
    readonly EmeDoc _reg = new EmeDoc();
    readonly string[] _savedXsdList;
    frmMain _frm;
    Exception _dialogError;

    public Program1Tests()
    {
        Directory.CreateDirectory(_dir);
        _xsd = Write("s.xsd", Xsd);
        // The remembered schema list is the user's; it is put back afterwards.
        _savedXsdList = _reg.xRegistry.GetValueMultiString(_reg, "XSDFILES");
    }

    public void Dispose()
    {
        if (_frm != null && !_frm.IsDisposed)
            _frm.Dispose();
        // Writes back whatever was read at construction, undoing the schemas the tests added to
        // the list.
        _reg.xRegistry.SetValue(_reg, "XSDFILES", _savedXsdList);
        Directory.Delete(_dir, true);
    }

    string Write(string name, string text)
    {
        string path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    static T Ctl<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true)[0];
    }

    // Answers the next dialog of type T (and title, if given) once it shows; a failure inside
    // closes it and is rethrown by Check.
    void When<T>(Action<T> act, string title = null) where T : Form
    {
        // Must be armed before the call that shows the dialog, because that call does not return
        // until the dialog closes. The main form is skipped, and the timer is disposed on the
        // first match, so each When answers one dialog.
        Timer t = new Timer();
        t.Interval = 50;
        t.Tick += delegate {
            foreach (Form f in Application.OpenForms) {
                if (f is T && f != _frm && f.Visible && (title == null || f.Text == title)) {
                    t.Stop();
                    t.Dispose();
                    try { act((T)f); }
                    catch (Exception x) { _dialogError = x; f.Close(); }
                    return;
                }
            }
        };
        t.Start();
    }

    void Check()
    {
        // The dialog's exception is kept as the inner exception, so its stack shows where the
        // handler failed.
        if (_dialogError != null)
            throw new Exception("in a dialog", _dialogError);
    }

    // The main window with the schema picked at start.
    EmeDoc Start()
    {
        _frm = new frmMain();
        // The schema dialog appears while frmMain is being shown, so its handler is armed before
        // Show.
        When<frmSelectXsd>(f => {
            // As the browse button leaves it after the file dialog.
            ComboBox c = Ctl<ComboBox>(f, "_cbx");
            c.Items.Add(_xsd);
            c.SelectedItem = _xsd;
            Ctl<Button>(f, "_btnOk").PerformClick();
        });
        _frm.Show();
        Check();
        return Ctl<EmeUcXmlTree>(_frm, "_XmlTree").Doc;
    }

    // Opens a file as ファイル → XMLファイルを開く does after its file dialog.
    EmeDoc Open(string xml)
    {
        EmeDoc doc = Start();
        // ExpandAll lets Find reach every node, and selecting the root makes it the current node.
        doc.OpenXmlFile(Write("in.xml", xml), true);
        doc.XmlTree.UltraTree.ExpandAll();
        doc.XmlTree.UltraTree.Nodes[0].Selected = true;
        return doc;
    }

    void Menu(int menu, int item)
    {
        // Menus are addressed by position. From the tests: (0,1) saves, (1,0) checks a schema,
        // (1,1) checks XML, and (1,2) opens the options.
        _frm.Menu.MenuItems[menu].MenuItems[item].PerformClick();
        Check();
    }

    void Click(string button)
    {
        Ctl<Button>(_frm, button).PerformClick();
        Check();
    }

    // The tree as text: name, attributes, 'text', children in brackets.
    static string Dump(TreeNodesCollection nodes)
    {
        // For "<r><a x='1'/><b>t<d/></b><c/></r>" the dump is "r(a @x=1 b('t' d) c)": text nodes
        // in quotes, attributes after their element, children in brackets.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < nodes.Count; i++) {
            EmeNode n = (EmeNode)nodes[i].Tag;
            sb.Append(i > 0 ? " " : "").Append(n is EmeText ? "'" + n.Value + "'" : n.Name);
            if (n.Atrs != null)
                foreach (EmeAttribute a in n.Atrs)
                    sb.Append(" @" + a.Name + "=" + a.Value);
            if (nodes[i].Nodes.Count > 0)
                sb.Append("(").Append(Dump(nodes[i].Nodes)).Append(")");
        }
        return sb.ToString();
    }

    static UltraTreeNode Find(TreeNodesCollection nodes, string label)
    {
        // Searches depth-first and returns the first node whose displayed text matches, such as
        // "<E>a" or "<Text>".
        for (int i = 0; i < nodes.Count; i++) {
            UltraTreeNode n = nodes[i];
            if (n.Text == label)
                return n;
            UltraTreeNode c = Find(n.Nodes, label);
            if (c != null)
                return c;
        }
        return null;
    }

    void Select(EmeDoc doc, string label)
    {
        // Selection goes through the tree control's SelectEmeNode, using the node's Tag.
        doc.XmlTree.SelectEmeNode = (EmeNode)Find(doc.XmlTree.UltraTree.Nodes, label).Tag;
    }

    [Fact]
    public void Start_PicksSchemaAndRemembersIt_CancelCloses()
    {
        EmeDoc doc = Start();
        Assert.Equal(_xsd, doc.XsdFileName);
        Assert.EndsWith(" - " + _xsd, _frm.Text);
        Assert.Contains(_xsd, doc.OpenXsdList);
        // A second window is started to check that the remembered list offers the schema, and that
        // cancelling disposes the main form.
        _frm.Dispose();

        ComboBox.ObjectCollection listed = null;
        _frm = new frmMain();
        When<frmSelectXsd>(f => { listed = Ctl<ComboBox>(f, "_cbx").Items; Ctl<Button>(f, "_btnCancel").PerformClick(); });
        _frm.Show();
        Check();
        Assert.True(listed.Contains(_xsd));
        Assert.True(_frm.IsDisposed);
    }

    [Fact]
    public void Open_KeepsEmptyElementsBesideTheirSiblings()
    {
        EmeDoc doc = Open("<r><a x='1'/><b>t<d/></b><c/></r>");
        Assert.Equal("r(a @x=1 b('t' d) c)", Dump(doc.XmlTree.UltraTree.Nodes));
        Assert.Equal("r", doc.CurNode.Name);
        Assert.Equal("in.xml", Path.GetFileName(doc.XmlFileName));
    }

    [Fact]
    public void Edit_NameTextAndAttributesReachTheNode()
    {
        EmeDoc doc = Open("<r><a x='1'/><b>t</b></r>");
        Select(doc, "<E>a");
        // The attribute grid is bound to a DataSet. Its first table is edited directly, including
        // a blank row that must not become an attribute.
        DataTable atr = ((DataSet)Ctl<UltraGrid>(_frm, "_gridAtr").DataSource).Tables[0];
        Assert.Equal("x", atr.Rows[0][0]);
        Ctl<ComboBox>(_frm, "_cbxElement").Text = "a2";
        atr.Rows[0][1] = "2";
        atr.Rows.Add("y", "3");
        atr.Rows.Add();                          // a new row never filled in
        Select(doc, "<Text>");
        Ctl<TextBox>(_frm, "_txtValue").Text = "t2";
        // The edits are checked after selecting another node: the name, text and attributes then
        // all appear in the dump.
        Select(doc, "<E>r");
        Assert.Equal("r(a2 @x=2 @y=3 b('t2'))", Dump(doc.XmlTree.UltraTree.Nodes));
    }

    [Fact]
    public void Add_ChildElementChildTextAndSibling()
    {
        EmeDoc doc = Open("<r><a/></r>");
        Select(doc, "<E>a");
        When<frmInputElement>(f => { Ctl<ComboBox>(f, "_cbx").Text = "k"; Ctl<Button>(f, "_btnOk").PerformClick(); });
        Click("_btnAddChildElement");
        When<frmInputText>(f => { f.InputText = "hello"; Ctl<Button>(f, "_btnOk").PerformClick(); });
        Click("_btnAddChildText");
        When<frmInputElement>(f => { Ctl<ComboBox>(f, "_cbx").Text = "s"; Ctl<Button>(f, "_btnOk").PerformClick(); });
        Click("_btnAddSiblingElement");
        Assert.Equal("r(a(k 'hello') s)", Dump(doc.XmlTree.UltraTree.Nodes));
        // Only "k" is expected in the remembered input elements.
        Assert.Equal(new[] { "k" }, doc.InputElements);
    }

    [Fact]
    public void Delete_RemovesTheNodeAndSelectsItsParent_ButNeverTheRoot()
    {
        EmeDoc doc = Open("<r><a><b/></a><c/></r>");
        Select(doc, "<E>b");
        Click("_btnCurDel");
        Assert.Equal("r(a c)", Dump(doc.XmlTree.UltraTree.Nodes));
        Assert.Equal("a", doc.CurNode.Name);

        Select(doc, "<E>r");
        bool said = false;
        // Deleting the root brings up a dialog with this title, which is just closed. The tree
        // keeps every node.
        When<Form>(f => { said = true; f.Close(); }, "カレントノードの削除");
        Click("_btnCurDel");
        Assert.True(said);
        Assert.Equal("r(a c)", Dump(doc.XmlTree.UltraTree.Nodes));
    }

    [Fact]
    public void Save_WritesANewFileThatReopensUnchanged()
    {
        EmeDoc doc = Open("<r><a x='1'/><b>t &amp; u</b><c/><d><![CDATA[x < y]]></d></r>");
        string before = Dump(doc.XmlTree.UltraTree.Nodes);
        Assert.Equal("r(a @x=1 b('t & u') c d('x < y'))", before);
        string saved = Path.Combine(_dir, "out.xml");
        // The save dialog starts with the open file's name, and a new path is typed over it.
        When<frmOutputXmlFile>(f => { Assert.Equal(doc.XmlFileName, f.FileName); Ctl<TextBox>(f, "_txtFile").Text = saved; Ctl<Button>(f, "_btnOk").PerformClick(); });
        Menu(0, 1);
        // Without a chosen encoding the declaration says utf-8.
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", File.ReadAllText(saved));

        doc.OpenXmlFile(saved, true);
        Assert.Equal(before, Dump(doc.XmlTree.UltraTree.Nodes));
    }

    [Fact]
    public void Option_EncodingIsUsedByTheSave()
    {
        EmeDoc doc = Open("<r><b>日本語</b></r>");
        When<frmOption>(f => { Ctl<ComboBox>(f, "_cbxEncoding").SelectedItem = "shift_jis"; Ctl<Button>(f, "_btnOk").PerformClick(); });
        Menu(1, 2);
        string saved = Path.Combine(_dir, "sjis.xml");
        When<frmOutputXmlFile>(f => { Ctl<TextBox>(f, "_txtFile").Text = saved; Ctl<Button>(f, "_btnOk").PerformClick(); });
        Menu(0, 1);

        // The file is decoded as Shift_JIS, so the Japanese text only matches if the save used
        // that encoding.
        string text = File.ReadAllText(saved, Encoding.GetEncoding("shift_jis"));
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"shift_jis\"?>", text);
        Assert.Contains("<b>日本語</b>", text);
    }

    // Runs a check tool from the ツール menu on each file and returns what it lists.
    string[][] RunTool<T>(int item, string field, string[] files) where T : Form
    {
        // One dialog checks every file in turn, and its log lines are captured after each check.
        EmeDoc doc = Start();
        string[][] lines = new string[files.Length][];
        When<T>(f => {
            for (int i = 0; i < files.Length; i++) {
                Ctl<TextBox>(f, field).Text = files[i];
                Ctl<Button>(f, "_btnCheck").PerformClick();
                lines[i] = Ctl<TextBox>(f, "_txtLog").Lines;
            }
            Ctl<Button>(f, "_btnClose").PerformClick();
        });
        Menu(1, item);
        return lines;
    }

    [Fact]
    public void ToolXsd_ListsNoErrorForAGoodSchema_AndTheErrorsOfABrokenOne()
    {
        // The third file is truncated XML, which is also reported as a single "Error: " line.
        string[][] lines = RunTool<frmToolXsd>(0, "_txtFile", new[] { _xsd, Write("broken.xsd", BrokenXsd), Write("bad.xsd", "<xs:schema") });
        Assert.Equal(new[] { "エラーはありません。" }, lines[0]);
        Assert.Equal("Error: Type 'undefinedType' is not declared.", Assert.Single(lines[1]));
        Assert.StartsWith("Error: ", Assert.Single(lines[2]));
    }

    [Fact]
    public void ToolXml_ValidatesAgainstTheChosenSchema()
    {
        string valid = Write("v.xml", "<r><a x='1'/><b>t</b></r>");
        string invalid = Write("i.xml", "<r><b>t</b></r>");
        string[][] lines = null;
        EmeDoc doc = Start();
        When<frmToolXml>(f => {
            Ctl<TextBox>(f, "_txtXsd").Text = _xsd;
            lines = new string[2][];
            string[] files = { valid, invalid };
            for (int i = 0; i < 2; i++) {
                Ctl<TextBox>(f, "_txtXml").Text = files[i];
                Ctl<Button>(f, "_btnCheck").PerformClick();
                lines[i] = Ctl<TextBox>(f, "_txtLog").Lines;
            }
            Ctl<Button>(f, "_btnClose").PerformClick();
        });
        Menu(1, 1);
        Assert.Equal(new[] { "エラーはありません。" }, lines[0]);
        Assert.StartsWith("Error: ", Assert.Single(lines[1]));
        // The invalid file lacks a, so the message names the 'b' element it found instead.
        Assert.Contains("'b'", lines[1][0]);
    }

    // The rules the start rests on.
    [Fact]
    public void OpenXsdFile_KeepsABrokenSchemaButReportsIt()
    {
        EmeDoc doc = Start();
        string broken = Write("broken.xsd", BrokenXsd);
        // A broken schema is refused but still kept as the current schema, with its error in the
        // log. A good schema afterwards clears the log.
        Assert.False(doc.OpenXsdFile(broken));
        Assert.Equal(broken, doc.XsdFileName);
        Assert.Equal(new[] { "Error: Type 'undefinedType' is not declared." }, doc.Log.GetLogStrings());
        Assert.True(doc.OpenXsdFile(_xsd));
        Assert.False(doc.Log.IsLog());
        // What reading finds counts too: a misspelt element is reported.
        Assert.False(doc.OpenXsdFile(Write("misspelt.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:elemnt name='a'/></xs:schema>")));
        // The misspelt element name appears in the single logged line.
        Assert.Contains("elemnt", Assert.Single(doc.Log.GetLogStrings()));
    }

    [Fact]
    public void OpenXsdList_ListsEachExistingSchemaOnce()
    {
        EmeDoc doc = Start();
        string other = Write("t.xsd", Xsd);
        // Adds the schema a second time and adds a path that does not exist. Neither may show up
        // twice or at all in OpenXsdList.
        doc.AddOpenXsdList(other);
        doc.AddOpenXsdList(_xsd);
        doc.AddOpenXsdList(Path.Combine(_dir, "gone.xsd"));
        string[] list = doc.OpenXsdList;
        Assert.Equal(1, Array.FindAll(list, s => s == _xsd).Length);
        Assert.Contains(other, list);
        Assert.DoesNotContain(Path.Combine(_dir, "gone.xsd"), list);
    }
}
}
