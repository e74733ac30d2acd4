/*
 * Drives MainForm the way a user would and checks the document that results. Each test gets its
 * own form, with its tree and property grid, and its own temp folder holding the two sample files;
 * Dispose removes them. Run must wrap any step that opens a modal window. Its timer answers each
 * window from a script while the window's own message loop runs inside the step. The other helpers
 * find tree nodes by element path, enter grid values, build the tree's context menu without
 * showing it, and render print documents to bitmaps so their lines can be counted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using eMetaEdit2;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using Xunit;

namespace eMetaEdit.Tests {
// Program 2's document jobs as a user does them: MainForm's menu items, the tree's context menu and
// the property grid, with the program's file dialogs and message boxes answered while they are open.
public class DocumentJobTests : IDisposable {
    /// <summary>
    /// Reaches non-public instance members: the msgbox_text field of message windows,
    /// ContextMenu.OnPopup and Control.OnKeyDown.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    // Two contacts and a Tokyo-datum box; B's variant is a plane-zone box of zone 9 whose north-east
    // corner is the zone's origin (36N 139d50'E on the Tokyo datum).
    const string Doc = @"<?xml version=""1.0"" encoding=""utf-8""?>
<jmp20:Metadata xsi:schemaLocation=""http://zgate.gsi.go.jp/ch/jmp/ JMP20_prototype_shortTag.xsd"" xmlns:jmp20=""http://zgate.gsi.go.jp/ch/jmp/"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <mdFileID>A-0001</mdFileID><mdLang>jpn</mdLang><mdChar>004</mdChar>
  <mdContact><rpIndName>山田太郎</rpIndName><role>007</role></mdContact>
  <mdContact><rpOrgName>国土地理院</rpOrgName><role>003</role></mdContact>
  <mdDateSt>2024-04-01</mdDateSt>
  <dataIdInfo>
    <idCitation><resTitle>数値地図</resTitle><resRefDate><refDate>2024-03-01</refDate><refDateType>001</refDateType></resRefDate></idCitation>
    <idAbs>試験用</idAbs><idPurp></idPurp><dataLang>jpn</dataLang><tpCat>013</tpCat>
    <dataExt><BOX><exRefSys><identCode>CODE</identCode></exRefSys>CORNERS</BOX></dataExt>
  </dataIdInfo>
</jmp20:Metadata>";

    /// <summary>
    /// A field initializer, so each test class instance, and with it each Fact, gets a new form.
    /// </summary>
    readonly MainForm _frm = new MainForm();
    readonly UltraTree _tree;
    readonly PropertyGrid _pg;
    /// <summary>
    /// The GUID in "N" format (32 hex digits, no hyphens) keeps each instance's folder apart from
    /// any other run's. Dispose deletes the folder with everything in it.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "DocumentJobTests" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Full paths of the two sample documents, written by the constructor.
    /// </summary>
    readonly string _a, _b;

    public DocumentJobTests()
    {
        Directory.CreateDirectory(_dir);
        // The Replace calls are case-sensitive, so "CODE" does not touch identCode, and "BOX" hits
        // only the placeholder tags. A.xml holds a GeoBndBox on the Tokyo datum, west 139 to east
        // 140, south 35 to north 36.
        _a = Write("a.xml", Doc.Replace("BOX", "GeoBndBox").Replace("CODE", "TD/(B,L)")
            .Replace("CORNERS", "<westBL>139.0</westBL><eastBL>140.0</eastBL><southBL>35.0</southBL><northBL>36.0</northBL>"));
        // B.xml holds a zone 9 plane box in metres: 20 km west and 30 km south of the origin, with
        // its east and north edges at 0.
        _b = Write("b.xml", Doc.Replace("BOX", "CoordBndBox").Replace("CODE", "TD/9(X,Y)")
            .Replace("CORNERS", "<westCoord>-20000</westCoord><eastCoord>0</eastCoord><southCoord>-30000</southCoord><northCoord>0</northCoord>"));
        // Show raises the form's Load before any test step runs, as when a user starts the
        // program.
        _frm.Show();
        // Find searches all nested controls by name. Index 0 throws if the name is missing, so a
        // renamed control fails every test here.
        _tree = (UltraTree)_frm.Controls.Find("tree", true)[0];
        _pg = (PropertyGrid)_frm.Controls.Find("pg", true)[0];
    }

    public void Dispose()
    {
        // The form is disposed first, then the whole temp folder with every file the test wrote.
        _frm.Dispose();
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Returns the full path, which the tests pass on to Open or compare with the window title.
    /// </summary>
    string Write(string name, string text)
    {
        string s = Path.Combine(_dir, name);
        File.WriteAllText(s, text);
        return s;
    }

    // Runs act; each modal window that opens meanwhile gets the next answer (an unexpected one is
    // cancelled). Returns what each window said: a message box's text, a log's lines, else its title.
    internal static List<string> Run(Action act, params Action<Form>[] answers)
    {
        // Entries in the order the windows were met, plus timeout notes and any exception an
        // answer throws.
        List<string> said = new List<string>();
        List<Form> met = new List<Form>();
        // Counts 50 ms ticks, so 400 ticks is the 20 s limit. An answer that throws sets it to
        // 1000, which always fails the final assertion.
        int ticks = 0;
        // A Windows Forms timer ticks on the UI thread, so it keeps ticking inside a modal
        // window's message loop while act is blocked in ShowDialog.
        using (Timer t = new Timer()) {
            t.Interval = 50;
            t.Tick += delegate {
                // A window left open for 20 s is closed, and the run fails.
                if (++ticks > 400)
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal && f.Visible) {
                            said.Add("left open: " + f.Text);
                            f.Close();
                            return;
                        }
                // Looks for the first visible modal form not met before. The met list makes sure
                // each window is read and answered once only.
                foreach (Form f in Application.OpenForms) {
                    if (!f.Modal || !f.Visible || met.Contains(f))
                        continue;
                    met.Add(f);
                    // The program's message windows keep their text in the private field
                    // msgbox_text. Any other window falls back to the first read-only TextBox,
                    // then to its title.
                    FieldInfo box = f.GetType().GetField("msgbox_text", Private);
                    string text = box == null ? null : (string)box.GetValue(f);
                    foreach (Control c in All(f))
                        if (text == null && c is TextBox && ((TextBox)c).ReadOnly)
                            text = c.Text;
                    said.Add(text ?? f.Text);
                    // The n-th window met gets answers[n-1]. For example, with Press(Yes),
                    // Press(OK), FileName(p), the third window gets the file name, and a fourth is
                    // cancelled and makes the count check fail.
                    Action<Form> a = met.Count <= answers.Length ? answers[met.Count - 1] : Press(DialogResult.Cancel);
                    // Answered after the tick, so that a window it opens in turn is met too.
                    f.BeginInvoke((MethodInvoker)delegate {
                        try {
                            a(f);
                        }
                        catch (Exception ex) {
                            said.Add(ex.ToString());
                            ticks = 1000;
                            f.Close();
                        }
                    });
                    // One window per tick: a window an answer opens is met on a later tick, in
                    // order.
                    break;
                }
            };
            t.Start();
            // Returns only when every window it opened has closed. Leaving the using block then
            // stops the timer.
            act();
        }
        // Fails when more or fewer windows came than answers were given, on a timeout, or on a
        // thrown answer. The message lists everything said, joined with " / ".
        Assert.True(met.Count == answers.Length && ticks <= 400, string.Join(" / ", said.ToArray()));
        return said;
    }

    // Runs act on a later tick of the dialog's message loop, if the dialog is still open then.
    internal static void Later(Form f, Action act)
    {
        // Not in a using block, because the timer must outlive this method. It is disposed on its
        // first tick, so act runs at most once.
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += delegate {
            t.Dispose();
            if (f.Visible)
                act();
        };
        t.Start();
    }

    /// <summary>
    /// Depth-first and pre-order: each control comes before its children, to any depth.
    /// </summary>
    static IEnumerable<Control> All(Control c)
    {
        foreach (Control x in c.Controls) {
            yield return x;
            foreach (Control y in All(x))
                yield return y;
        }
    }

    /// <summary>
    /// Setting DialogResult on a modal form closes it and makes ShowDialog return that value.
    /// </summary>
    internal static Action<Form> Press(DialogResult r)
    {
        return f => f.DialogResult = r;
    }

    // A file dialog: types the folder, then the file name, and presses Open or Save each time.
    internal static Action<Form> FileName(string path)
    {
        return f => {
            // The last match wins, because the loop does not break. The exact type check leaves
            // out ComboBox subclasses. If nothing matches, name stays null and Run reports the
            // exception.
            ComboBox name = null;
            foreach (Control c in All(f))
                if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                    name = (ComboBox)c;
            // The folder is accepted first, so the dialog moves there, then the bare file name is
            // accepted in it.
            name.Text = Path.GetDirectoryName(path);
            ((Button)f.AcceptButton).PerformClick();
            name.Text = Path.GetFileName(path);
            ((Button)f.AcceptButton).PerformClick();
        };
    }

    void Click(string text)
    {
        // The assertion message is the item text, so a menu item that was missing or renamed shows
        // up in the failure.
        Assert.True(Click(_frm.Menu.MenuItems, text), text);
    }

    /// <summary>
    /// Depth-first over the whole menu. Text must match exactly, including mnemonic markers such as
    /// "(&amp;N)". Only the first match is clicked.
    /// </summary>
    static bool Click(Menu.MenuItemCollection items, string text)
    {
        foreach (MenuItem i in items) {
            if (i.Text == text) {
                i.PerformClick();
                return true;
            }
            if (Click(i.MenuItems, text))
                return true;
        }
        return false;
    }

    void Open(string file)
    {
        // Exactly one window is expected, the file dialog, so an open that also shows a message
        // fails Run's count.
        Run(() => Click("開く"), FileName(file));
    }

    UltraTreeNode Node(string path)
    {
        return Node(_tree, path);
    }

    internal static UltraTreeNode Node(UltraTree tree, string path)
    {
        // Starts at the root node, which stands for the document element, so paths leave out the
        // root's own name.
        UltraTreeNode n = tree.Nodes[0];
        foreach (string name in path.Split('/')) {
            UltraTreeNode next = null;
            // Matches the qualified element name and takes the first child that has it, so
            // "mdContact" means the first contact.
            foreach (UltraTreeNode c in n.Nodes)
                if (next == null && new TreeXmlNodeInfo(c).Element.Name == name)
                    next = c;
            // A missing segment leaves null. On the last segment Node returns null, as the undo
            // tests expect; before that, the next step throws.
            n = next;
        }
        return n;
    }

    UltraTreeNode Contact(int i)
    {
        // Zero-based: the post-decrement lets i matches go by before returning, so Contact(1) is
        // the second contact. Returns null when there are fewer.
        foreach (UltraTreeNode c in _tree.Nodes[0].Nodes)
            if (new TreeXmlNodeInfo(c).Element.Name == "mdContact" && i-- == 0)
                return c;
        return null;
    }

    string Selected()
    {
        // Gives the first selected node's element path with prefixes, for example
        // "/jmp20:Metadata/mdContact/role".
        return new TreeXmlNodeInfo(_tree.SelectedNodes[0]).GetElementPath();
    }

    string Value(string xpath)
    {
        // The XPath is relative to the document element and reads the live document, not the tree.
        // It returns null when nothing matches.
        XmlNode n = _frm.Doc.Xml.DocumentElement.SelectSingleNode(xpath);
        return n == null ? null : n.InnerText;
    }

    int Count(string xpath)
    {
        return _frm.Doc.Xml.DocumentElement.SelectNodes(xpath).Count;
    }

    // Selects the node's row in the grid and enters the value there, as typing it and pressing Enter.
    void Type(string path, string value)
    {
        // Selecting the root first makes the target's selection a change even when it is already
        // selected.
        _tree.Nodes[0].Selected = true;
        Node(path).Selected = true;
        // Relies on the form selecting the node's own row in the grid when the node is selected.
        GridItem item = _pg.SelectedGridItem;
        object[] args = { value, null };
        // Reflection writes the method's second, out argument back into args, so args[1] holds the
        // grid's error text when SetValue returns false.
        Assert.True((bool)item.GetType().GetMethod("SetValue").Invoke(item, args), (string)args[1]);
    }

    // Right-clicks the node: the tree's context menu is built for it.
    ContextMenu Popup(UltraTreeNode n)
    {
        // The menu is built for the active node; null stands for a click on empty space.
        _tree.ActiveNode = n;
        // OnPopup is protected. Invoking it raises Popup without showing the menu, so no modal
        // loop is needed.
        typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(_tree.ContextMenu, new object[] { EventArgs.Empty });
        return _tree.ContextMenu;
    }

    static List<string> Offers(ContextMenu m)
    {
        List<string> s = new List<string>();
        // Item 1 is the add submenu and item 0 the delete item. A hidden add submenu gives an
        // empty list, the same as one with no entries.
        if (m.MenuItems[1].Visible)
            foreach (MenuItem i in m.MenuItems[1].MenuItems)
                s.Add(i.Text);
        return s;
    }

    [Fact]
    public void New_AsksToSaveTheDocument_ThenStartsAFreshOneWithItsRequiredElements()
    {
        Open(_a);
        Type("dataIdInfo/idCitation/resTitle", "変えた題名");
        // Cancel at the save prompt keeps the edited document as it is.
        Run(() => Click("新規(&N)"), Press(DialogResult.Cancel));
        Assert.Equal("変えた題名", Value("dataIdInfo/idCitation/resTitle"));

        string saved = Path.Combine(_dir, "saved.xml");
        // Four windows in order: the save prompt (Yes), the check result (OK), the save dialog,
        // then nothing more.
        List<string> said = Run(() => Click("新規(&N)"), Press(DialogResult.Yes), Press(DialogResult.OK), FileName(saved));
        Assert.Equal("'" + _a + "' を保存しますか", said[0]);
        Assert.Contains("変えた題名", File.ReadAllText(saved));
        Assert.Equal(AppX.ProjectTitle, _frm.Text);
        Assert.Null(Value("mdFileID"));
        // The fresh document holds one contact, which has a role node.
        Assert.Equal(1, Count("mdContact"));
        Assert.NotNull(Node("mdContact/role"));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Value("mdDateSt"));
        // The model holds the language in its displayed form; saving writes "jpn" back, as the
        // save test checks.
        Assert.Equal("日本語", Value("mdLang"));
        Assert.Equal("メタデータ", _tree.Nodes[0].Text);
        // The root node stands for the document element itself, not for a copy of it.
        Assert.Same(_frm.Doc.Xml.DocumentElement, new TreeXmlNodeInfo(_tree.Nodes[0]).Element);
        CheckRequired(_tree.Nodes[0]);
        Assert.IsType<PgMetadata>(_pg.SelectedObject);
        // Undo straight after New leaves the fresh document as it is, with its one contact.
        Click("Undo");
        Assert.Equal(1, Count("mdContact"));
    }

    // Every node stands for the element at the same place in the document, and has at least
    // MinOccurs children for each element of its schema sequence.
    static void CheckRequired(UltraTreeNode n)
    {
        TreeXmlNodeInfo info = new TreeXmlNodeInfo(n);
        XmlNodeList els = info.Element.SelectNodes("*");
        // Node children mirror element children one to one, in the same order, checked all the way
        // down by the recursion.
        Assert.Equal(els.Count, n.Nodes.Count);
        for (int i = 0; i < els.Count; i++) {
            Assert.Same(els[i], new TreeXmlNodeInfo(n.Nodes[i]).Element);
            CheckRequired(n.Nodes[i]);
        }
        // Elements without a schema sequence have no MinOccurs counts to check here.
        if (info.XSchemaElement.SchemaSequence == null)
            return;
        // Only element particles are counted; other schema items in the sequence are skipped.
        foreach (XmlSchemaObject o in info.XSchemaElement.SchemaItems) {
            XmlSchemaElement sel = o as XmlSchemaElement;
            if (sel != null)
                Assert.True(info.GetSubInfo(sel).Length >= sel.MinOccurs, info.GetElementPath() + "/" + sel.Name);
        }
    }

    [Fact]
    public void Open_ShowsTheFileInTheTree_ContactsByRole_LanguageInJapanese()
    {
        Open(_a);
        Assert.Equal(AppX.ProjectTitle + " -  a.xml", _frm.Text);
        // Contact nodes show their role in parentheses: role 007 for the first sample contact and
        // 003 for the second.
        Assert.Equal("問合せ先(問合せ先)", Node("mdContact").Text);
        Assert.Equal("問合せ先(所有者)", Contact(1).Text);
        Assert.Equal("日本語", Value("mdLang"));
        Assert.Equal("地理境界ボックス", Node("dataIdInfo/dataExt/GeoBndBox").Text);
        // Values keep their text exactly as in the file: "35.0", not a reformatted number.
        Assert.Equal("35.0", Value("dataIdInfo/dataExt/GeoBndBox/southBL"));
    }

    [Fact]
    public void Open_GoesThroughTheInputXslWhenItIsBesideTheProgram()
    {
        // A long-form file (default namespace) and a stylesheet that gives the short-tag document.
        string xsl = MainDoc.XsltInputFileName.Replace('\\', '/');
        // The stylesheet renames the default-namespace root to the prefixed short-tag root. It
        // copies every other element by its local name, which drops the namespace.
        File.WriteAllText(xsl, @"<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" xmlns:j=""http://zgate.gsi.go.jp/ch/jmp/"">
  <xsl:template match=""/j:MD_Metadata""><jmp20:Metadata xmlns:jmp20=""http://zgate.gsi.go.jp/ch/jmp/""><xsl:apply-templates/></jmp20:Metadata></xsl:template>
  <xsl:template match=""*""><xsl:element name=""{local-name()}""><xsl:apply-templates/></xsl:element></xsl:template>
</xsl:stylesheet>");
        try {
            Open(Write("long.xml", @"<MD_Metadata xmlns=""http://zgate.gsi.go.jp/ch/jmp/""><mdFileID>L-1</mdFileID><mdLang>jpn</mdLang>"
                + "<mdContact><rpIndName>長</rpIndName><role>003</role></mdContact><mdDateSt>2024-01-01</mdDateSt></MD_Metadata>"));
        }
        finally {
            // Deleted even when the open fails, so later tests open files without the stylesheet.
            File.Delete(xsl);
        }
        Assert.Equal("Metadata", _frm.Doc.Xml.DocumentElement.LocalName);
        Assert.Equal("L-1", Value("mdFileID"));
        Assert.Equal("日本語", Value("mdLang"));
        Assert.Equal("問合せ先(所有者)", Node("mdContact").Text);
        // The transformed document still carries a UTF-8 XML declaration.
        Assert.Equal("utf-8", ((XmlDeclaration)_frm.Doc.Xml.FirstChild).Encoding.ToLower());
    }

    [Fact]
    public void SaveAs_AddsTheJgd2000CopyOfTheTokyoBox_AndWritesInTheEncodingOfMdChar_OnlyWhenTheCheckPasses()
    {
        Open(_a);
        // The grid takes the displayed form of mdChar; the save then writes the file in Shift_JIS.
        Type("mdChar", "shiftJIS");
        Type("dataIdInfo/idCitation/resTitle", "");
        string file = Path.Combine(_dir, "out.xml");
        // An empty title fails the check: only the message window opens and no save dialog
        // follows, so nothing is written.
        List<string> said = Run(() => Click("名前を付けて保存"), Press(DialogResult.OK));
        Assert.Contains("'識別情報/引用/題名'", said[0]);
        Assert.False(File.Exists(file));

        Type("dataIdInfo/idCitation/resTitle", "数値地図");
        // Three windows this time: the check result, its OK, then the save dialog.
        said = Run(() => Click("名前を付けて保存"), Press(DialogResult.OK), FileName(file));
        Assert.Equal("スキーマチェックをパスしました。", said[0]);
        Assert.Equal(AppX.ProjectTitle + " -  out.xml", _frm.Text);
        byte[] bytes = File.ReadAllBytes(file);
        // The declaration is ASCII in Shift_JIS too, so reading the bytes as ASCII is enough to
        // see it.
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"shift_jis\"?>", Encoding.ASCII.GetString(bytes));
        XmlDocument x = new XmlDocument();
        // The body is decoded as Shift_JIS before parsing, so the Japanese text compares
        // correctly.
        x.LoadXml(Encoding.GetEncoding("shift_jis").GetString(bytes));
        Assert.Equal("山田太郎", x.DocumentElement["mdContact"]["rpIndName"].InnerText);
        Assert.Equal("jpn", x.DocumentElement["mdLang"].InnerText);
        XmlNodeList boxes = x.DocumentElement.SelectNodes("dataIdInfo/dataExt/GeoBndBox");
        Assert.Equal(2, boxes.Count);
        Assert.Equal("JGD2000/(B,L)", boxes[1]["exRefSys"]["identCode"].InnerText);
        // The copy is the Tokyo box shifted onto JGD2000. A south edge of 35.0 moves north by
        // about 11.5", and 35.0032 to 35.0034 is 11.52" to 12.24".
        Assert.InRange(double.Parse(boxes[1]["southBL"].InnerText), 35.0032, 35.0034);

        // Saving again adds no second copy.
        Run(() => Click("保存(&S)"), Press(DialogResult.OK));
        // A known file name means only the check window opens, and the JGD2000 box already there
        // is not added again.
        Assert.Equal(2, Count("dataIdInfo/dataExt/GeoBndBox"));
    }

    // The datum change fills the JGD2000 copy's reference system from a template and shows the selected node's
    // page again: a reference system's date, two levels below the page's root, keeps its row.
    [Fact]
    public void CoordinateTransform_KeepsTheRowOfTheSelectedNode()
    {
        // Inserts reference system information with a JGD2000 code before dataIdInfo.
        Open(Write("r.xml", File.ReadAllText(_a).Replace("<dataIdInfo>", "<refSysInfo><refSysID><identAuth><resTitle>GSI</resTitle>"
            + "<resRefDate><refDate>2024-05-01</refDate><refDateType>003</refDateType></resRefDate></identAuth>"
            + "<identCode>JGD2000/(B,L)</identCode></refSysID></refSysInfo><dataIdInfo>")));
        Node("refSysInfo/refSysID/identAuth/resRefDate/refDate").Selected = true;
        // The grid row is checked before and after, so a rebuilt page must select the same
        // property again.
        Assert.Equal("refDate", _pg.SelectedGridItem.PropertyDescriptor.Name);
        // Called directly, so no window opens and Run is not needed.
        _frm.Doc.SaveXml_CoordinateTransform();
        Assert.Equal(2, Count("dataIdInfo/dataExt/GeoBndBox"));
        Assert.Equal("refDate", _pg.SelectedGridItem.PropertyDescriptor.Name);
    }

    // The published three-parameter shift from the Tokyo datum to JGD2000, in seconds of arc: at 36N 139d50'E
    // +11.54" in latitude, -11.71" in longitude.
    [Fact]
    public void CoordinateTransform_GivesJgd2000LatitudeLongitude_ForTokyoPlaneZones()
    {
        Open(_b);
        _frm.Doc.SaveXml_CoordinateTransform();
        // Index 1 is the added copy; index 0 is the original plane box.
        XmlNode box = _frm.Doc.Xml.DocumentElement.SelectNodes("dataIdInfo/dataExt/CoordBndBox")[1];
        // The north-east corner at (0,0) is the zone origin, so its latitude and longitude are the
        // Tokyo origin plus the datum shift.
        Seconds(11.54, box["northCoord"], 36.0);
        Seconds(-11.71, box["eastCoord"], 139.0 + 50.0 / 60);
        // 30 km south of 36N is about 0.270 degrees, so about 35.730 on the Tokyo datum, and about
        // 35.733 after the shift.
        Assert.InRange(double.Parse(box["southCoord"].InnerText), 35.72, 35.74);
        Assert.Equal("JGD2000/(B,L)", box["exRefSys"]["identCode"].InnerText);
        // The tree under dataExt shows the new box beside the old one.
        Assert.Equal(2, Node("dataIdInfo/dataExt").Nodes.Count);
    }

    // Within 0.05" (1.5 m) of the shift expected from the Tokyo-datum degrees.
    static void Seconds(double expected, XmlElement el, double tokyo)
    {
        // Degrees minus the Tokyo value, times 3600, gives the shift in seconds. For example,
        // 36.0032 gives 11.52", inside 11.54" plus or minus 0.05".
        Assert.InRange((double.Parse(el.InnerText) - tokyo) * 3600, expected - 0.05, expected + 0.05);
    }

    [Fact]
    public void SaveTemp_WritesWithoutACheck_AndTheXmlsaveFileOpensAndSavesAsXml()
    {
        Open(_a);
        Type("dataIdInfo/idCitation/resTitle", "");
        string temp = Path.Combine(_dir, "a.xmlsave");
        // Only the file dialog opens: the temporary save runs no check, so an empty title is
        // allowed.
        Run(() => Click("一時保存"), FileName(temp));
        // The title still names a.xml, so the temporary save does not take over as the document's
        // file.
        Assert.Equal(AppX.ProjectTitle + " -  a.xml", _frm.Text);
        XmlDocument x = new XmlDocument();
        x.Load(temp);
        Assert.Equal("", x.DocumentElement["dataIdInfo"]["idCitation"]["resTitle"].InnerText.Trim());
        // A temporary save adds no JGD2000 copy of the box.
        Assert.Equal(1, x.DocumentElement.SelectNodes("dataIdInfo/dataExt/GeoBndBox").Count);

        Open(temp);
        Assert.Equal(AppX.ProjectTitle + " -  a.xmlsave", _frm.Text);
        Assert.Equal("", Value("dataIdInfo/idCitation/resTitle"));
        Type("dataIdInfo/idCitation/resTitle", "数値地図2");
        // The file is deleted first, so the later Contains proves the save wrote a.xml anew.
        File.Delete(_a);
        // One check window only, and the save goes to a.xml rather than to the .xmlsave file that
        // was opened.
        Run(() => Click("保存(&S)"), Press(DialogResult.OK));
        Assert.Equal(AppX.ProjectTitle + " -  a.xml", _frm.Text);
        Assert.Contains("数値地図2", File.ReadAllText(_a));
    }

    [Fact]
    public void CheckXml_ListsTheErrorsWithTheirJapanesePaths_AndLeavesADocumentBesideTheProgram()
    {
        // Runs on the form's fresh document, since no file is opened first, and expects one
        // message listing three problems.
        List<string> said = Run(() => Click("XMLチェック"), Press(DialogResult.OK));
        string[] lines = said[0].Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        Assert.Equal(3, lines.Length);
        // The empty contact is left out: the schema misses it before the date.
        Assert.Contains("'日付'", lines[0]);
        Assert.Contains("'親識別子, 階層レベル, 階層レベルの名称, 問合せ先'", lines[0]);
        Assert.Contains("namespace", lines[0]);
        Assert.StartsWith("'階層レベル'が'データ集合'または未入力のとき、'識別情報/範囲/水平要素'内では", lines[1]);
        Assert.Equal("'階層レベル'が'データ集合'または未入力のとき、'識別情報/主題分類'に値を設定してください。", lines[2]);

        string beside = Path.Combine(Application.StartupPath, "DocumentJobTests.xml");
        // Copied into the program's folder and opened there. The check must pass, and the opened
        // file must still exist afterwards.
        File.Copy(_a, beside, true);
        try {
            Open(beside);
            Assert.Equal("スキーマチェックをパスしました。", Run(() => Click("XMLチェック"), Press(DialogResult.OK))[0]);
            Assert.True(File.Exists(beside));
        }
        finally {
            File.Delete(beside);
        }
    }

    // Each MyCheckXml rule on its own: a failing document gives its message, a mended one none.
    [Fact]
    public void CheckRules_FlagWhatTheSchemaAllows()
    {
        // Wraps the body in a namespaced root and counts MyCheckXml's messages. No schema check is
        // involved.
        Func<string, int> check = body => MainDoc.MyCheckXml(Load("<jmp20:Metadata xmlns:jmp20=\"http://zgate.gsi.go.jp/ch/jmp/\">" + body + "</jmp20:Metadata>")).Count;
        // The baseline passes: it has a topic category and an extent of the geographic description
        // kind.
        const string ok = "<dataIdInfo><tpCat>013</tpCat><dataExt><GeoDesc/></dataExt></dataIdInfo>";
        Assert.Equal(0, check(ok));
        // A contact with a role but no person, organisation or position name gives one message.
        Assert.Equal(1, check("<mdContact><role>001</role></mdContact>" + ok));
        Assert.Equal(0, check("<mdContact><rpPosName>係長</rpPosName></mdContact>" + ok));
        // An empty person name in the contact point, together with a coordinate box extent, gives
        // a single message.
        Assert.Equal(1, check("<dataIdInfo><tpCat>013</tpCat><idPoC><rpIndName/></idPoC><dataExt><CoordBndBox/></dataExt></dataIdInfo>"));
        // A dataset-level quality scope needs a report or a lineage; others need a level description.
        Assert.Equal(1, check(ok + "<dqInfo><dqScope><scpLvl>005</scpLvl></dqScope></dqInfo>"));
        Assert.Equal(0, check(ok + "<dqInfo><dqScope><scpLvl>005</scpLvl></dqScope><dataLineage/></dqInfo>"));
        Assert.Equal(1, check(ok + "<dqInfo><dqScope><scpLvl>009</scpLvl></dqScope></dqInfo>"));
        Assert.Equal(0, check(ok + "<dqInfo><dqScope><scpLvl>006</scpLvl></dqScope></dqInfo>"));
        // One message however many reports lack a result.
        Assert.Equal(1, check(ok + "<dqInfo><dqScope><scpLvl>006</scpLvl></dqScope><dqReport/><dqReport/></dqInfo>"));
        Assert.Equal(0, check(ok + "<dqInfo><dqScope><scpLvl>006</scpLvl></dqScope><dqReport><QuanResult/></dqReport></dqInfo>"));
        // Another hierarchy level than dataset needs its name and the parent; extent and topic are then free.
        Assert.Equal(2, check("<mdHrLv>006</mdHrLv>"));
        Assert.Equal(0, check("<mdParentID>P</mdParentID><mdHrLv>006</mdHrLv><mdHrLvName>系列</mdHrLvName>"));
        Assert.Equal(2, check("<mdHrLv>005</mdHrLv>"));
        // A topic category with no extent gives one message.
        Assert.Equal(1, check("<dataIdInfo><tpCat>013</tpCat></dataIdInfo>"));
    }

    static XmlDocument Load(string xml)
    {
        XmlDocument x = new XmlDocument();
        x.LoadXml(xml);
        return x;
    }

    [Fact]
    public void UndoAndRedo_OfValueEdits()
    {
        Open(_a);
        Type("dataIdInfo/idCitation/resTitle", "新題名");
        Type("dataIdInfo/idPurp", "目的");
        // Undo takes back the latest edit first.
        Click("Undo");
        Assert.Equal("", Value("dataIdInfo/idPurp"));
        Click("Undo");
        Assert.Equal("数値地図", Value("dataIdInfo/idCitation/resTitle"));
        // Undo also selects the node it changed.
        Assert.Equal("/jmp20:Metadata/dataIdInfo/idCitation/resTitle", Selected());
        Click("Redo");
        Assert.Equal("新題名", Value("dataIdInfo/idCitation/resTitle"));
        Click("Redo");
        Assert.Equal("目的", Value("dataIdInfo/idPurp"));
    }

    [Fact]
    public void UndoAndRedo_OfElementAdditionsAndDeletions()
    {
        Open(_a);
        ContextMenu m = Popup(Node("dataIdInfo/dataExt"));
        // Offers lists the submenu's texts in order, so its index is also the item's index in the
        // submenu.
        m.MenuItems[1].MenuItems[Offers(m).IndexOf("境界ポリゴン")].PerformClick();
        // The added element becomes the selected node.
        Assert.Equal("/jmp20:Metadata/dataIdInfo/dataExt/BoundPoly", Selected());
        // Item 0 deletes the second contact, the one with the organisation name.
        Popup(Contact(1)).MenuItems[0].PerformClick();
        Assert.Equal(1, Count("mdContact"));

        Click("Undo");
        Assert.Equal(2, Count("mdContact"));
        // The restored contact comes back with its child nodes rebuilt, the organisation name
        // first.
        Assert.Equal("組織名", Contact(1).Nodes[0].Text);
        Click("Undo");
        Assert.Equal(0, Count("dataIdInfo/dataExt/BoundPoly"));
        Assert.Null(Node("dataIdInfo/dataExt/BoundPoly"));
        // Redo brings back the box together with its polygon child, in the document and in the
        // tree.
        Click("Redo");
        Assert.Equal(1, Count("dataIdInfo/dataExt/BoundPoly/polygon"));
        Assert.NotNull(Node("dataIdInfo/dataExt/BoundPoly/polygon"));
        Click("Redo");
        Assert.Equal(1, Count("mdContact"));
        // After all the steps, the tree's top level still has one node per child element of the
        // root.
        Assert.Equal(Count("*"), _tree.Nodes[0].Nodes.Count);
    }

    // A value edit that takes out an element's text and comment, and a step that took the text out of a contact
    // that holds elements too: undo puts them back, the contact's text before its elements, and redo takes
    // them out again.
    [Fact]
    public void UndoAndRedo_OfTextAndCommentRemovals()
    {
        // Puts text before the first contact's person name, and a comment after the abstract's
        // text.
        Open(Write("m.xml", File.ReadAllText(_a).Replace("<mdContact><rpIndName>", "<mdContact>担当<rpIndName>").Replace("試験用<", "試験用<!--メモ--><")));
        Type("dataIdInfo/idAbs", "新");
        XmlElement c = new TreeXmlNodeInfo(Node("mdContact")).Element;
        // Save points before and after the direct DOM change make the removal one undo step.
        _frm.UndoAddSavePoint();
        c.RemoveChild(c.FirstChild);
        _frm.UndoAddSavePoint();
        Click("Undo");
        Assert.Equal("担当", c.FirstChild.Value);
        // Text is not shown as a node, so the contact still has its two element nodes.
        Assert.Equal(2, Node("mdContact").Nodes.Count);
        Click("Undo");
        Assert.Equal("試験用", Value("dataIdInfo/idAbs"));
        Assert.Equal(1, Count("dataIdInfo/idAbs/comment()"));
        Click("Redo");
        Assert.Equal("新", Value("dataIdInfo/idAbs"));
        Assert.Equal(0, Count("dataIdInfo/idAbs/comment()"));
        Click("Redo");
        Assert.Equal("rpIndName", c.FirstChild.Name);
    }

    [Fact]
    public void UpAndBack_WalkToTheParentAndBackThroughTheSelections()
    {
        Open(_a);
        // Two selections give the back history something to walk through.
        Node("mdContact/role").Selected = true;
        Node("dataIdInfo/dataExt/GeoBndBox/westBL").Selected = true;
        Click("上へ");
        Assert.Equal("/jmp20:Metadata/dataIdInfo/dataExt/GeoBndBox", Selected());
        // The protected OnKeyDown is invoked directly, so F7 goes up without any real key press.
        typeof(Control).GetMethod("OnKeyDown", Private).Invoke(_frm, new object[] { new KeyEventArgs(Keys.F7) });
        Assert.Equal("/jmp20:Metadata/dataIdInfo/dataExt", Selected());
        // Back retraces the selections, the up steps included, newest first.
        Click("前に戻る");
        Assert.Equal("/jmp20:Metadata/dataIdInfo/dataExt/GeoBndBox", Selected());
        Click("前に戻る");
        Assert.Equal("/jmp20:Metadata/dataIdInfo/dataExt/GeoBndBox/westBL", Selected());
        Click("前に戻る");
        Assert.Equal("/jmp20:Metadata/mdContact/role", Selected());
    }

    [Fact]
    public void TreeMenu_DeleteReAddsARequiredElement_AddOffersWhatTheSchemaStillAllows()
    {
        Open(_a);
        ContextMenu m = Popup(_tree.Nodes[0]);
        // The root cannot be deleted, so its delete item is hidden.
        Assert.False(m.MenuItems[0].Visible);
        Assert.Equal(new List<string> { "親識別子", "階層レベル", "階層レベルの名称", "問合せ先", "メタデータ標準の名称", "メタデータ標準の版", "参照系情報", "配布情報", "データ品質情報" }, Offers(m));

        // Deleting a required title leaves an empty one in place, in the document and in the tree.
        Popup(Node("dataIdInfo/idCitation/resTitle")).MenuItems[0].PerformClick();
        Assert.Equal(1, Count("dataIdInfo/idCitation/resTitle"));
        Assert.Equal("", Value("dataIdInfo/idCitation/resTitle"));
        Assert.NotNull(Node("dataIdInfo/idCitation/resTitle"));

        m = Popup(Node("dataIdInfo/dataExt/GeoBndBox"));
        Assert.Equal(new List<string> { "範囲型コード" }, Offers(m));
        // Item 0 is the only entry offered: the extent type code.
        m.MenuItems[1].MenuItems[0].PerformClick();
        Assert.Equal(1, Count("dataIdInfo/dataExt/GeoBndBox/exTypeCode"));
        Assert.Empty(Offers(Popup(Node("dataIdInfo/dataExt/GeoBndBox"))));
        // Right-clicking empty space offers neither.
        m = Popup(null);
        Assert.False(m.MenuItems[0].Visible);
        Assert.Empty(Offers(m));
    }

    // Surface offers its polygon, a PolygonType element nothing, a ring its coordinates, a coordinate X and Y.
    [Fact]
    public void TreeMenu_AddOffersTheGeometryCases()
    {
        // A boundary polygon whose ring holds one coordinate with only X.
        Open(Write("p.xml", Doc.Replace("BOX", "BoundPoly").Replace("CODE", "TD/(B,L)").Replace("CORNERS",
            "<polygon><polygon><exterior><LinearRing><coord><X>139</X></coord></LinearRing></exterior></polygon></polygon>")));
        Assert.Equal(new List<string> { "ポリゴン" }, Offers(Popup(Node("dataIdInfo/dataExt/BoundPoly/polygon"))));
        Assert.Empty(Offers(Popup(Node("dataIdInfo/dataExt/BoundPoly/polygon/polygon"))));
        Assert.Equal(new List<string> { "座標列" }, Offers(Popup(Node("dataIdInfo/dataExt/BoundPoly/polygon/polygon/exterior/LinearRing"))));
        ContextMenu m = Popup(Node("dataIdInfo/dataExt/BoundPoly/polygon/polygon/exterior/LinearRing/coord"));
        Assert.Equal(new List<string> { "Y座標" }, Offers(m));
        m.MenuItems[1].MenuItems[0].PerformClick();
        Assert.Equal(1, Count("dataIdInfo/dataExt/BoundPoly/polygon/polygon/exterior/LinearRing/coord/Y"));
    }

    [Fact]
    public void PrintPreview_ShowsTheIndentedDocumentOnThePagesOfPageSetup()
    {
        Open(_a);
        int portrait = 0, landscape = 0, longer = 0;
        // Counts the preview's pages, then closes the dialog itself, so no answer is needed for a
        // second window.
        Run(() => Click("印刷プレビュー"), f => { portrait = Pages((PrintPreviewDialog)f); f.Close(); });
        // Finds the controls of the page setup dialog by their English labels, chooses landscape
        // and accepts.
        Run(() => Click("ページ設定"), f => {
            foreach (Control c in All(f))
                if (c is RadioButton && c.Text == "L&andscape")
                    ((RadioButton)c).Checked = true;
            foreach (Control c in All(f))
                if (c is Button && c.Text == "OK")
                    ((Button)c).PerformClick();
        });
        Run(() => Click("印刷プレビュー"), f => { landscape = Pages((PrintPreviewDialog)f); f.Close(); });
        // About 45 indented lines: one page upright, two across.
        Assert.Equal(1, portrait);
        Assert.Equal(2, landscape);
        // Twenty more contacts, some eighty lines, go on over further pages.
        Open(Write("long.xml", File.ReadAllText(_a).Replace("<mdDateSt>",
            string.Concat(Enumerable.Repeat("<mdContact><rpOrgName>国土地理院</rpOrgName><role>003</role></mdContact>", 20)) + "<mdDateSt>")));
        Run(() => Click("印刷プレビュー"), f => { longer = Pages((PrintPreviewDialog)f); f.Close(); });
        Assert.True(longer > landscape, longer + " pages");

        // Lines of the same text are each drawn whole, none cut off at the bottom margin, and none lost.
        List<int>[] same = Pages(new EmXmlPrintDocument(string.Concat(Enumerable.Repeat("<a/>\n", 100))));
        Assert.Equal(2, same.Length);
        Assert.Equal(100, same.Sum(p => p.Count));
        Assert.All(same.SelectMany(p => p), h => Assert.InRange(h, same[0][0] - 1, same[0][0] + 1));
        // A line that does not fit above the bottom margin goes on at the top of the next page, the last line too.
        float row = 0;
        Rectangle bounds = Rectangle.Empty;
        EmXmlPrintDocument probe = new EmXmlPrintDocument("");
        // Measures the row height at the preview's resolution and the margin bounds of the page.
        probe.PrintPage += (s, e) => { row = new Font("ＭＳ Ｐゴシック", 10).GetHeight(e.Graphics); bounds = e.MarginBounds; };
        Pages(probe);
        // Leaves room for two rows. Say the height is 900 and a row is 15: 60 rows, less 2, gives
        // 58 short lines before a line that does not fit.
        int rows = (int)(bounds.Height / row) - 2;
        Assert.Equal(2, Pages(new EmXmlPrintDocument(string.Concat(Enumerable.Repeat("<a/>\n", rows)) + new string('x', 600))).Length);
        // A line longer than two pages goes on over a third, and the lines after it follow.
        string longLine = new string('x', 10000);
        int alone = Pages(new EmXmlPrintDocument(longLine)).Length;
        Assert.True(alone > 2, alone + " pages");
        Assert.True(Pages(new EmXmlPrintDocument(longLine + string.Concat(Enumerable.Repeat("\n<a/>", 100)))).Length > alone);
    }

    static int Pages(PrintPreviewDialog d)
    {
        return Pages(Assert.IsType<EmXmlPrintDocument>(d.Document)).Length;
    }

    // Renders the document as the preview does, and gives each page's lines of text as the heights of the
    // runs of pixel rows drawn on. Nothing is drawn in the bottom margin.
    internal static List<int>[] Pages(PrintDocument d)
    {
        // PreviewPrintController draws each page to an image rather than sending it to a printer.
        PreviewPrintController c = new PreviewPrintController();
        d.PrintController = c;
        d.Print();
        return c.GetPreviewPageInfo().Select(page => {
            Bitmap b = (Bitmap)page.Image;
            // Locks the bitmap as 32-bit ARGB, so each pixel is one int in the copy.
            BitmapData data = b.LockBits(new Rectangle(Point.Empty, b.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] argb = new int[b.Width * b.Height];
            Marshal.Copy(data.Scan0, argb, 0, argb.Length);
            b.UnlockBits(data);
            List<int> lines = new List<int>();
            int run = 0;
            for (int y = 0; y < b.Height; y++) {
                bool ink = false;
                for (int i = y * b.Width; i < (y + 1) * b.Width && !ink; i++) {
                    Color p = Color.FromArgb(argb[i]);
                    // A pixel counts as ink when it is not transparent and its red part is dark,
                    // below 128.
                    ink = p.A > 0 && p.R < 128;
                }
                if (ink) {
                    // Checks the row against the bottom margin, measured from the bottom of the
                    // page image.
                    Assert.True(y < b.Height - d.DefaultPageSettings.Margins.Bottom, "drawn in the bottom margin at " + y);
                    run++;
                }
                else if (run > 0) {
                    lines.Add(run);
                    run = 0;
                }
            }
            return lines;
        }).ToArray();
    }

    [Fact]
    public void Exit_AsksToSave_AndTheWindowComesBackWhereItWas()
    {
        // The form position values are saved here and restored at the end, so the test leaves the
        // registry as it found it.
        RegistryKey key = AppX.GetSubRegistryKey("FormPosition");
        Dictionary<string, object> before = new Dictionary<string, object>();
        foreach (string name in key.GetValueNames())
            before[name] = key.GetValue(name);
        try {
            _frm.Bounds = new System.Drawing.Rectangle(31, 42, 901, 702);
            // Cancel at the exit prompt keeps the form open.
            Assert.Equal("現在の編集データを保存して終了しますか", Run(() => Click("終了(&X)"), Press(DialogResult.Cancel))[0]);
            Assert.True(_frm.Visible);
            // A save that fails, onto a file that another program holds locked, keeps the window open.
            Open(_a);
            string locked = Write("locked.xml", "");
            // With FileShare.None no other handle can open the file. The five windows are answered
            // in order, and the save onto the locked file fails.
            using (new FileStream(locked, FileMode.Open, FileAccess.Read, FileShare.None))
                Run(() => Click("終了(&X)"), Press(DialogResult.Yes), Press(DialogResult.OK), FileName(locked), Press(DialogResult.Yes), Press(DialogResult.OK));
            Assert.True(_frm.Visible);
            // No exits without saving, and the form is disposed.
            Run(() => Click("終了(&X)"), Press(DialogResult.No));
            Assert.True(_frm.IsDisposed);
            using (MainForm again = new MainForm()) {
                again.Show();
                // A new form shows at the bounds the closed one stored on exit.
                Assert.Equal(new System.Drawing.Rectangle(31, 42, 901, 702), again.Bounds);
            }
        }
        finally {
            // Clears every value, then writes back those saved before the test.
            foreach (string name in key.GetValueNames())
                key.DeleteValue(name);
            foreach (KeyValuePair<string, object> v in before)
                key.SetValue(v.Key, v.Value);
        }
    }
}
}
