/*
 * Drives the program's tool jobs end to end through a live main window: each test fills the
 * document or writes input files, starts a job from a menu item or toolbar button, and lets Run
 * answer the forms that open while that job's modal loop runs. Run polls the open forms on a
 * timer, records message-box texts and hands every other new form to the next queued step, which
 * acts on it through Get, Click and reflection on private members. The constructor shows the
 * window and snapshots the batch-edit registry values, and Dispose restores them and deletes the
 * temporary folder. xUnit builds a new instance per test, so each test starts from a fresh window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using eMetaEdit2;
using GrapeCity.Win.Editors;
using GrapeCity.Win.ElTabelle;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using Xunit;

namespace eMetaEdit.Tests {
// Program 2's tool jobs: find/replace, templates, batch edit, XML->CSV, CSV->XML and layout print, each
// reached from MainForm's menu or toolbar (hidden menu items included) as the user reaches it. Run stands in
// for the user at every modal form a job opens.
public class ToolJobTests : IDisposable {
    /// <summary>
    /// CSV inputs are written, and CSV outputs read, in this encoding so that their Japanese names
    /// and values compare as plain strings.
    /// </summary>
    static readonly Encoding ShiftJis = Encoding.GetEncoding("shift-jis");
    /// <summary>
    /// Namespace of the metadata documents: bound to the prefix or used as the default namespace in
    /// the test inputs, and expected on generated output.
    /// </summary>
    const string Jmp = "http://zgate.gsi.go.jp/ch/jmp/";
    /// <summary>
    /// One main window per test instance; its Doc holds the new, empty document that the tests fill
    /// through _root.
    /// </summary>
    readonly MainForm _frm = new MainForm();
    readonly UltraTree _tree;
    /// <summary>
    /// Wraps the tree's first node, the document element, so that tests can set or add sub-elements
    /// by name path.
    /// </summary>
    readonly TreeXmlNodeInfo _root;
    /// <summary>
    /// A unique folder per instance, so parallel or repeated runs never share input or output
    /// files; Dispose deletes it recursively.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "tooljobs-" + Guid.NewGuid().ToString("N"));
    // Batch edit's remembered folders are the user's; they are put back afterwards (through a key opened
    // each time: under Mono, the program closing its own handle to the key ends every other one).
    readonly Dictionary<string, object> _savedIkkatu = new Dictionary<string, object>();

    public ToolJobTests()
    {
        // The values are copied before the window is shown, so that anything the batch-edit job or
        // a test writes later can be undone.
        using (RegistryKey ikkatu = AppX.GetSubRegistryKey("FrmIkkatu"))
            foreach (string name in ikkatu.GetValueNames())
                _savedIkkatu[name] = ikkatu.GetValue(name);
        // Showing the form creates its controls and puts it in Application.OpenForms, where Run's
        // seen set picks it up and never treats it as a new form.
        _frm.Show();
        // Searches nested controls as well; indexing [0] throws if no control has this name.
        _tree = (UltraTree)_frm.Controls.Find("tree", true)[0];
        _root = new TreeXmlNodeInfo(_tree.Nodes[0]);
        Directory.CreateDirectory(_dir);
    }

    public void Dispose()
    {
        // All values are deleted before the snapshot is written back, so values that a test added
        // do not survive it.
        _frm.Dispose();
        using (RegistryKey ikkatu = AppX.GetSubRegistryKey("FrmIkkatu")) {
            foreach (string name in ikkatu.GetValueNames())
                ikkatu.DeleteValue(name);
            foreach (KeyValuePair<string, object> v in _savedIkkatu)
                ikkatu.SetValue(v.Key, v.Value);
        }
        // Recursive delete; it throws if a test left a file inside still open.
        Directory.Delete(_dir, true);
    }

    // Runs `open` while standing in for the user: each message box is recorded and answered OK (Yes),
    // and each other form that opens is handed to the next step, which must close it. A step runs after
    // the tick that found its form, so that the forms it opens in turn are answered too.
    static List<string> Run(Action open, params Action<Form>[] steps)
    {
        // Message-box texts, in the order the boxes appeared.
        List<string> messages = new List<string>();
        // Steps are consumed in order, one per non-message form; any left over fail the
        // Assert.Empty check at the end.
        Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
        // Forms open before the job starts (the main window) are never handed to a step.
        HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        // Only the first failure is kept; it is rethrown once open returns.
        Exception error = null;
        // The candidate from the previous tick; a form must be newest on two ticks in a row before
        // it is handled.
        Form pending = null;
        // A Windows Forms timer ticks on the UI thread, so its handler keeps running inside the
        // modal loop that open starts. Disposing it when open returns stops the polling.
        using (Timer timer = new Timer()) {
            // With two ticks required, a new form is handled between 50 and 100 ms after it first
            // becomes the newest.
            timer.Interval = 50;
            timer.Tick += delegate {
                // The newest form is the one on top (a form may still be loading under its first dialog,
                // so a form is only taken when it is still the newest at the next tick).
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                // A different or missing newest form restarts the wait with that form as the new
                // candidate.
                if (form == null || form != pending) {
                    pending = form;
                    return;
                }
                // Marked as handled, so the next tick looks past it for the next new form.
                seen.Add(form);
                // A dialog shown again (Mono keeps one form per common dialog) is met again.
                form.VisibleChanged += delegate { if (!form.Visible) seen.Remove(form); };
                // Field returns null on forms without this private field, and that is how message
                // boxes are told apart from the program's own forms.
                object text = Field(form, "msgbox_text");
                if (text != null) {
                    messages.Add((string)text);
                    MessageBoxButtons b = (MessageBoxButtons)Field(form, "msgbox_buttons");
                    // Setting DialogResult on a modal form closes it. Yes/No and Yes/No/Cancel
                    // boxes get Yes and all others OK, so Cancel or No is never chosen here.
                    form.DialogResult = b == MessageBoxButtons.YesNo || b == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
                    // Returning before the dequeue keeps message boxes from using up steps.
                    return;
                }
                // A null step means more forms appeared than steps were given; it fails inside the
                // posted call so that the failure is recorded and the form closed.
                Action<Form> step = queue.Count > 0 ? queue.Dequeue() : null;
                // Posting lets the tick handler return first. A step that opens its own modal form
                // blocks in a nested loop, and running it inline would hold up the handler that
                // must answer that form.
                form.BeginInvoke((MethodInvoker)delegate {
                    try {
                        if (step == null)
                            throw new InvalidOperationException("unexpected form " + form.Text);
                        step(form);
                    }
                    catch (Exception e) {
                        if (error == null)
                            error = e;
                        // Closing the form ends its modal loop, so open can return and the failure
                        // surfaces instead of the test hanging.
                        form.Close();
                    }
                });
            };
            timer.Start();
            open();
        }
        // Capture keeps the step's original stack trace when the exception is rethrown on the test
        // thread.
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
        Assert.Empty(queue);
        return messages;
    }

    static object Field(object o, string name)
    {
        // Finds non-public instance fields visible on the object's runtime type; private fields
        // declared only on a base type are not found and give null.
        FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        return f == null ? null : f.GetValue(o);
    }

    static T Get<T>(Control form, string name) where T : Control
    {
        // Matches by control name at any depth; throws IndexOutOfRangeException when none matches,
        // and an invalid cast when the type differs.
        return (T)form.Controls.Find(name, true)[0];
    }

    static void Click(Control form, string button)
    {
        Get<Button>(form, button).PerformClick();
    }

    static MenuItem FindMenu(Menu m, string text)
    {
        // Depth-first, pre-order: an item is compared before its children, and the first exact
        // text match wins, ampersand mnemonic included.
        foreach (MenuItem i in m.MenuItems) {
            MenuItem found = i.Text == text ? i : FindMenu(i, text);
            if (found != null)
                return found;
        }
        return null;
    }

    void Menu(string text)
    {
        // Throws NullReferenceException when no item anywhere in the menu has this text.
        FindMenu(_frm.Menu, text).PerformClick();
    }

    void ToolButton(string text)
    {
        ToolBar bar = (ToolBar)_frm.Controls.Find("toolBar", true)[0];
        // Single also fails the test when two buttons share the text.
        ToolBarButton b = bar.Buttons.Cast<ToolBarButton>().Single(x => x.Text == text);
        // A button the user cannot see cannot be pressed, so a hidden button fails the test here
        // instead of being clicked.
        Assert.True(b.Visible, text);
        // ToolBarButton has no PerformClick, so the protected OnButtonClick is called through
        // reflection, which raises ButtonClick as a real click would.
        typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(b) });
    }

    XmlElement SelectedElement()
    {
        // Reads the first selected node; it throws when nothing is selected.
        return new TreeXmlNodeInfo(_tree.SelectedNodes[0]).Element;
    }

    string Selected()
    {
        return SelectedElement().InnerText;
    }

    // The tree node of an element.
    TreeXmlNodeInfo Info(XmlElement e)
    {
        // An explicit stack walks every node. Elements are compared by reference, so e must be the
        // very instance the document holds; the method returns null when no node shows it.
        Stack<UltraTreeNode> todo = new Stack<UltraTreeNode>(_tree.Nodes.Cast<UltraTreeNode>());
        while (todo.Count > 0) {
            UltraTreeNode n = todo.Pop();
            if (new TreeXmlNodeInfo(n).Element == e)
                return new TreeXmlNodeInfo(n);
            foreach (UltraTreeNode c in n.Nodes)
                todo.Push(c);
        }
        return null;
    }

    // The new document, with "Tokyo" in a contact's organisation and in the title.
    void FillFindDocument()
    {
        // Going down from the root, "Tokyo" is met first in rpOrgName and then in resTitle, and
        // "Osaka" only in idAbs; the find tests rely on this order.
        _root.SetSubElementInnerText("mdFileID", "MAP-1");
        _root.SetSubElementInnerText(new[] { "mdContact", "rpOrgName" }, "Tokyo Office");
        _root.SetSubElementInnerText(new[] { "dataIdInfo", "idCitation", "resTitle" }, "Tokyo map");
        _root.SetSubElementInnerText(new[] { "dataIdInfo", "idAbs" }, "Map of Osaka");
    }

    static void SetFind(Form d, int option, string find, string rep, bool down)
    {
        // Option index as the find tests use it: 0 matches part of the text, 1 the whole text and
        // 2 a regular expression.
        Get<ComboBox>(d, "cbxFind").SelectedIndex = option;
        Get<TextBox>(d, "textFind").Text = find;
        Get<TextBox>(d, "textRep").Text = rep;
        Get<RadioButton>(d, down ? "rdDown" : "rdUp").Checked = true;
    }

    XmlElement El(string xpath)
    {
        // The path is relative to the document element and has no prefixes, so it matches the
        // unqualified child names of the new document.
        return (XmlElement)_frm.Doc.Xml.DocumentElement.SelectSingleNode(xpath);
    }

    [Fact]
    public void FindReplace_SelectsEachMatch_AndReplacesOnlyWhatIsNotReadOnly()
    {
        FillFindDocument();
        // Gets through reflection the single row whose PATH is the contact organisation's path;
        // the test marks it read-only later while the dialog is still open.
        dd._dd_csvRow org = ((dd)typeof(MainForm).GetProperty("dd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_frm))
            ._dd_csv.Select("PATH='Metadata/mdContact/rpOrgName'").Cast<dd._dd_csvRow>().Single();
        // The first two messages come from the third Next and from the search that follows the
        // replacement of resTitle; the third comes from refusing the read-only replacement.
        List<string> messages = Run(() => Menu("検索/置換(&F)"), d => {
            SetFind(d, 0, "Tokyo", "Kyoto", true);
            Click(d, "btnNext");
            Assert.Equal("Tokyo Office", Selected());
            Click(d, "btnNext");
            Assert.Equal("Tokyo map", Selected());
            Click(d, "btnNext");                     // no further match: a message, and the selection stays
            Assert.Equal("Tokyo map", Selected());
            Click(d, "btnRep");                      // replaces the selected match, then finds on
            Assert.Equal("Kyoto map", El("dataIdInfo/idCitation/resTitle").InnerText);
            // Marked read-only only after the first replacement, so the earlier replace of
            // resTitle still goes through.
            org.READONLY = 1;
            Get<RadioButton>(d, "rdUp").Checked = true;
            Click(d, "btnNext");
            Assert.Equal("Tokyo Office", Selected());
            Click(d, "btnRep");
            d.Close();
        });
        // Unchanged, because rpOrgName was read-only when its match was selected and replaced.
        Assert.Equal("Tokyo Office", El("mdContact/rpOrgName").InnerText);
        Assert.Equal(new[] { "XMLの最後まで検索しました。", "XMLの最後まで検索しました。", "ReadOnlyです。" }, messages);
    }

    [Fact]
    public void FindOptions_MatchPartOfTheText_TheWholeText_OrAPattern()
    {
        FillFindDocument();
        // The root is selected again before each search; when a search finds nothing the selection
        // stays there and is recorded as null.
        XmlElement start = _frm.Doc.Xml.DocumentElement;
        List<string> found = new List<string>();
        List<string> messages = Run(() => Menu("検索/置換(&F)"), d => {
            // Expected trace: part "Osaka" finds idAbs; whole "Tokyo" finds nothing; whole "Tokyo
            // map" finds resTitle; the anchored pattern finds idAbs; "Tok.o O" finds rpOrgName;
            // "(" is not a valid pattern and finds nothing.
            foreach (object[] c in new[] {
                new object[] { 0, "Osaka" }, new object[] { 1, "Tokyo" }, new object[] { 1, "Tokyo map" },
                new object[] { 2, @"^Map of \w+$" }, new object[] { 2, "Tok.o O" }, new object[] { 2, "(" } }) {
                _frm.ChangeNodeFromOther(_tree.Nodes[0]);
                SetFind(d, (int)c[0], (string)c[1], "", true);
                Click(d, "btnNext");
                found.Add(SelectedElement() == start ? null : Selected());
            }
            // A pattern's match is what is replaced.
            _frm.ChangeNodeFromOther(_tree.Nodes[0]);
            // Only the matched "Tokyo" is replaced, so "Tokyo Office" becomes "Kyoto Office" and
            // the rest of the text is kept.
            SetFind(d, 2, "Tok.o", "Kyoto", true);
            Click(d, "btnNext");
            Click(d, "btnRep");
            d.Close();
        });
        Assert.Equal(new[] { "Map of Osaka", null, "Tokyo map", "Map of Osaka", "Tokyo Office", null }, found);
        Assert.Equal("Kyoto Office", El("mdContact/rpOrgName").InnerText);
        Assert.Equal(2, messages.Count);            // the end of the document, and the faulty pattern
        Assert.Equal("XMLの最後まで検索しました。", messages[0]);
    }

    [Fact]
    public void Templates_SaveAContact_AndLoadItIntoAnother()
    {
        // Templates go to the program's template folder and not to _dir, so the finally block
        // deletes both files by name.
        string name = "tooljobs-" + Guid.NewGuid().ToString("N");
        string file = Path.Combine(_frm.TemlateFolder, name + ".xml");
        string file2 = Path.Combine(_frm.TemlateFolder, name + "-2.xml");
        try {
            _root.SetSubElementInnerText(new[] { "mdContact", "rpOrgName" }, "Tokyo Office");
            _root.SetSubElementInnerText(new[] { "mdContact", "role" }, "007");
            // A second, empty contact; it later receives the saved template.
            TreeXmlNodeInfo second = _root.AddSubElement("mdContact");
            XmlElement first = El("mdContact");

            // A child of the first contact is selected, yet the saved file's root is the whole
            // mdContact.
            Info(El("mdContact/rpOrgName")).Node.Selected = true;
            Run(() => ToolButton("テンプレート保存"), d => {
                Get<ComboBox>(d, "comboBox").Text = name;
                Click(d, "btnOk");
            });
            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            Assert.Equal("mdContact", saved.DocumentElement.Name);
            Assert.Equal("CI_ResponsibleParty", saved.DocumentElement.GetAttribute("_ComplexName"));
            Assert.Equal("Tokyo Office", saved.DocumentElement["rpOrgName"].InnerText);
            // The type name is written only into the template file; the document's own element
            // gets no attribute.
            Assert.False(first.HasAttribute("_ComplexName"));

            // Picking the saved template asks to overwrite it, and No keeps the dialog open for another name.
            bool open = false;
            // DocumentJobTests.Run is used here because this class's Run always answers Yes, and
            // the overwrite question must be answered No.
            DocumentJobTests.Run(() => ToolButton("テンプレート保存"), d => {
                Get<ComboBox>(d, "comboBox").SelectedItem = name;
                Click(d, "btnOk");
                DocumentJobTests.Later(d, () => {
                    open = true;
                    Click(d, "btnCancel");
                });
            }, DocumentJobTests.Press(DialogResult.No));
            Assert.True(open);

            // With a template of the type saved, an empty box keeps the dialog open with no question,
            // and a new name makes a second template.
            string firstText = File.ReadAllText(file);
            _root.SetSubElementInnerText(new[] { "mdContact", "rpOrgName" }, "Osaka Office");
            open = false;
            // An empty list means no message box appeared, neither for the empty name nor for the
            // new one.
            Assert.Empty(Run(() => ToolButton("テンプレート保存"), d => {
                Click(d, "btnOk");
                DocumentJobTests.Later(d, () => {
                    open = true;
                    Get<ComboBox>(d, "comboBox").Text = name + "-2";
                    Click(d, "btnOk");
                });
            }));
            Assert.True(open);
            saved.Load(file2);
            Assert.Equal("Osaka Office", saved.DocumentElement["rpOrgName"].InnerText);
            Assert.Equal(firstText, File.ReadAllText(file));

            // A node inside the empty second contact is selected, so the template is loaded into
            // that contact.
            second.GetSubInfo("role")[0].Node.Selected = true;
            Run(() => ToolButton("テンプレート開く"), d => {
                ComboBox combo = Get<ComboBox>(d, "comboBox");
                combo.SelectedItem = name;
                Assert.Equal(name, combo.SelectedItem);
                Click(d, "btnOk");
            });
            Assert.Equal("Tokyo Office", second.Element["rpOrgName"].InnerText);
            Assert.Equal("007", second.Element["role"].InnerText);
            // The contact ends with exactly the template's children, in template order, with
            // nothing doubled.
            Assert.Equal(new[] { "rpOrgName", "role" }, second.GetSubInfo().Select(i => i.Element.Name));
        }
        finally {
            File.Delete(file);
            File.Delete(file2);
        }
    }

    [Fact]
    public void Templates_AreListedAndLoadedOnlyForTheirComplexType()
    {
        string prefix = "tooljobs-" + Guid.NewGuid().ToString("N");
        string contact = Path.Combine(_frm.TemlateFolder, prefix + "-contact.xml");
        string bare = Path.Combine(_frm.TemlateFolder, prefix + "-bare.xml");
        const string jgd = "日本測地系2000：緯度経度";
        try {
            // Of these two, only the first names its type with _ComplexName; the second has the
            // element name alone.
            File.WriteAllText(contact, "<mdContact _ComplexName=\"CI_ResponsibleParty\"><rpOrgName>A</rpOrgName><role>007</role></mdContact>");
            File.WriteAllText(bare, "<mdContact><rpOrgName>B</rpOrgName><role>001</role></mdContact>");
            // Opens the dialog directly for a given type and reads the listed names before closing
            // it.
            Func<string, string[]> listed = type => {
                string[] items = null;
                Run(() => new FrmTemplateOpen(_frm.Doc, FrmTemplateOpen.EMode.Open, type).ShowDialog(_frm), d => {
                    items = Get<ComboBox>(d, "comboBox").Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    d.Close();
                });
                return items;
            };
            string[] contacts = listed("CI_ResponsibleParty");
            Assert.Contains(prefix + "-contact", contacts);
            Assert.DoesNotContain(prefix + "-bare", contacts);
            Assert.DoesNotContain(jgd, contacts);
            string[] identifiers = listed("RS_Identifier");
            Assert.Contains(jgd, identifiers);
            Assert.DoesNotContain(prefix + "-contact", identifiers);

            // A type without templates: a message, and the dialog ends at once.
            DialogResult r = DialogResult.None;
            // No steps are given: the dialog must end on its own after its message, and any other
            // form would fail Run.
            List<string> messages = Run(() => r = new FrmTemplateOpen(_frm.Doc, FrmTemplateOpen.EMode.Open, "DQ_Element").ShowDialog(_frm));
            Assert.Equal(new[] { "保存されているテンプレートはありません。" }, messages);
            Assert.NotEqual(DialogResult.OK, r);

            // Loading checks the type again; a template without _ComplexName goes where its element name fits.
            TreeXmlNodeInfo citation = Info(El("dataIdInfo/idCitation"));
            int before = citation.GetSubInfo().Length;
            // A contact template offered to the citation is refused with a message, and the
            // citation's child count stays the same.
            messages = Run(() => _frm.Doc.InsertTemplate(contact, citation));
            Assert.StartsWith("このノードの位置には読み込めません。", Assert.Single(messages));
            Assert.Equal(before, citation.GetSubInfo().Length);
            TreeXmlNodeInfo person = Info(El("mdContact"));
            // The untyped template is loaded into mdContact, which has its element name, with no
            // message.
            Assert.Empty(Run(() => _frm.Doc.InsertTemplate(bare, person)));
            Assert.Equal("B", person.Element["rpOrgName"].InnerText);
        }
        finally {
            File.Delete(contact);
            File.Delete(bare);
        }
    }

    [Fact]
    public void BatchEdit_ShowsEachFilesValue_AndWritesTheNewValueToTheTickedFiles()
    {
        string inDir = Path.Combine(_dir, "in"), outDir = Path.Combine(_dir, "out");
        Directory.CreateDirectory(inDir);
        Directory.CreateDirectory(outDir);
        // a and b have an unprefixed mdFileID, c has none and d has a prefixed one; this gives the
        // value, missing and prefix cases.
        foreach (string[] f in new[] { new[] { "a", "<mdFileID>A-1</mdFileID>" }, new[] { "b", "<mdFileID>B-1</mdFileID>" }, new[] { "c", "" },
            new[] { "d", "<jmp20:mdFileID>D-1</jmp20:mdFileID>" } })
            File.WriteAllText(Path.Combine(inDir, f[0] + ".xml"), "<jmp20:Metadata xmlns:jmp20=\"" + Jmp + "\">" + f[1] + "<mdLang>jpn</mdLang></jmp20:Metadata>");
        // A file that does not load is reported and gets no row.
        File.WriteAllText(Path.Combine(inDir, "broken.xml"), "<jmp20:Metadata");
        // The folder dialogs open at the folders last used.
        AppX.WriteRegistry("FrmIkkatu", "Folder", inDir);
        AppX.WriteRegistry("FrmIkkatu", "OutputFolder", outDir);
        // The first step accepts the input-folder dialog; the last two accept the folder dialogs
        // met later inside the batch dialog.
        List<string> messages = Run(() => Menu("一括変換"), browse => browse.DialogResult = DialogResult.OK, d => {
            ComboBox files = Get<ComboBox>(d, "_cbxSelectXml");
            // Items are looked up by their displayed text, since the combo box may hold objects
            // rather than strings.
            files.SelectedIndex = files.Items.Cast<object>().Select(files.GetItemText).ToList().IndexOf("a.xml");
            Get<ComboBox>(d, "_cbxPath").SelectedItem = "/jmp20:Metadata/mdFileID[1]";
            Sheet sheet = Get<Sheet>(d, "_sheet0");
            // Rows are found by their header caption, so the test does not depend on the row
            // order.
            Func<string, int> row = n => Enumerable.Range(0, sheet.MaxRows).Single(i => sheet.RowHeaders[i].Caption == n + ".xml");
            // Column 0 holds each file's current value, with a placeholder for c, which has no
            // such element.
            Assert.Equal(new[] { "A-1", "B-1", "<ありません>" }, new[] { "a", "b", "c" }.Select(n => sheet[0, row(n)].Text));
            Get<TextBox>(d, "_textRep").Text = "NEW-ID";
            Click(d, "_btnrep");
            // Column 1 previews the new value; c gets a different placeholder and is left out of
            // the write.
            Assert.Equal(new[] { "NEW-ID", "NEW-ID", "<処理されません>" }, new[] { "a", "b", "c" }.Select(n => sheet[1, row(n)].Text));
            // Column 2 is the tick; only a is ticked, so applying changes a's current value and
            // leaves b's.
            sheet[2, row("a")].Value = 1;
            Click(d, "_btnApp");
            Assert.Equal(new[] { "NEW-ID", "B-1" }, new[] { "a", "b" }.Select(n => sheet[0, row(n)].Text));
            // Saving writes to the output folder; the input file keeps its old value, as checked
            // below.
            Click(d, "_btnSave");
            // A file whose elements carry the prefix gives its paths with the prefix, which find them.
            files.SelectedIndex = files.Items.Cast<object>().Select(files.GetItemText).ToList().IndexOf("d.xml");
            Assert.Equal("/jmp20:Metadata/jmp20:mdFileID[1]", Get<ComboBox>(d, "_cbxPath").SelectedItem);
            Assert.Equal("D-1", sheet[0, row("d")].Text);
            // A folder without a loadable file leaves nothing to apply.
            AppX.WriteRegistry("FrmIkkatu", "Folder", _dir);
            FindMenu(d.Menu, "フォルダ指定...").PerformClick();
            Assert.Equal(0, sheet.MaxRows);
            Assert.Empty(Get<ComboBox>(d, "_cbxPath").Items);
            Click(d, "_btnApp");
            d.Close();
        }, browse => browse.DialogResult = DialogResult.OK, browse => browse.DialogResult = DialogResult.OK);
        // Exactly one message box appears over the whole batch session.
        Assert.Single(messages);
        Func<string, string, string> id = (dir, n) => {
            XmlDocument x = new XmlDocument();
            x.Load(Path.Combine(dir, n + ".xml"));
            XmlNode e = x.DocumentElement.SelectSingleNode("mdFileID");
            return e == null ? null : e.InnerText;
        };
        // b is written with its old value because it was not ticked; c is written without any
        // mdFileID.
        Assert.Equal(new[] { "NEW-ID", "B-1", null }, new[] { "a", "b", "c" }.Select(n => id(outDir, n)));
        Assert.Equal("A-1", id(inDir, "a"));
    }

    // A short-tag document as the program saves it, with two contacts.
    string WriteShortTagFile()
    {
        // The root element carries the prefix and its children carry none, as in the program's own
        // files.
        string xml = Path.Combine(_dir, "map.xml");
        File.WriteAllText(xml, "<jmp20:Metadata xmlns:jmp20=\"" + Jmp + "\"><mdFileID>MAP-001</mdFileID>"
            + "<mdContact><rpOrgName>東京事務所</rpOrgName><role>007</role></mdContact>"
            + "<mdContact><rpOrgName>Osaka Office</rpOrgName><role>007</role></mdContact></jmp20:Metadata>");
        return xml;
    }

    [Fact]
    public void XmlToCsv_WritesEachElementWithItsJapaneseNameAndValue()
    {
        string xml = WriteShortTagFile(), csv = Path.Combine(_dir, "map.csv");
        // The first run names a missing input file: it gives a message and writes no CSV. The
        // second run succeeds with the second message.
        List<string> messages = Run(() => Menu("XML(JMP2.0)からCSVへ変換"), d => {
            Get<TextBox>(d, "_txtXml").Text = Path.Combine(_dir, "none.xml");
            Get<TextBox>(d, "_txtCsv").Text = csv;
            Click(d, "_btnRun");
            Assert.False(File.Exists(csv));
            Get<TextBox>(d, "_txtXml").Text = xml;
            Click(d, "_btnRun");
            d.Close();
        });
        Assert.Equal(2, messages.Count);
        Assert.Equal("CSVファイルに変換しました。", messages[1]);
        // One line per leaf: a path with 1-based positions and without the root's prefix, the
        // element's display name, then the value, each quoted.
        Assert.Equal(new[] {
            "\"/Metadata[1]/mdFileID[1]\",\"ファイル識別子\",\"MAP-001\"",
            "\"/Metadata[1]/mdContact[1]/rpOrgName[1]\",\"組織名\",\"東京事務所\"",
            "\"/Metadata[1]/mdContact[1]/role[1]\",\"役割\",\"007\"",
            "\"/Metadata[1]/mdContact[2]/rpOrgName[1]\",\"組織名\",\"Osaka Office\"",
            "\"/Metadata[1]/mdContact[2]/role[1]\",\"役割\",\"007\"" }, File.ReadAllLines(csv, ShiftJis));
    }

    // Long-tag records, one column each, as CSV->XML reads them: the third lacks its identifier and date.
    string WriteRecordsCsv()
    {
        // Column 0 is the path, column 1 is empty, and columns 2 to 4 each hold one record.
        string csv = Path.Combine(_dir, "records.csv");
        File.WriteAllLines(csv, new[] {
            "/MD_Metadata[1]/fileIdentifier[1],,MAP-001,MAP-002,",
            "/MD_Metadata[1]/characterSet[1],,023,004,004",
            "/MD_Metadata[1]/contact[1]/organisationName[1],,東京事務所,大阪事務所,名古屋事務所",
            "/MD_Metadata[1]/contact[1]/role[1],,007,007,007",
            "/MD_Metadata[1]/dateStamp[1],,2024-01-10,2024-02-20,",
            "/MD_Metadata[1]/identificationInfo[1]/citation[1]/title[1],,東京,大阪,名古屋",
            "/MD_Metadata[1]/identificationInfo[1]/citation[1]/date[1]/date[1],,2024-01-01,2024-01-01,2024-01-01",
            "/MD_Metadata[1]/identificationInfo[1]/citation[1]/date[1]/dateType[1],,001,001,001",
            "/MD_Metadata[1]/identificationInfo[1]/abstract[1],,地図,地図,地図",
            "/MD_Metadata[1]/identificationInfo[1]/language[1],,jpn,jpn,jpn" }, ShiftJis);
        return csv;
    }

    [Fact]
    public void CsvToXml_ChecksEachRecord_AndWritesTheGoodOnesOneFileEach()
    {
        string csv = WriteRecordsCsv(), outDir = Path.Combine(_dir, "out"), blank = Path.Combine(_dir, "blank.csv");
        Directory.CreateDirectory(outDir);
        // A path line with no record values, used to test a file without records.
        File.WriteAllText(blank, "/MD_Metadata[1]/fileIdentifier[1],,,");
        FrmCsv2Xml form = null;
        string log = null;
        List<string> messages = Run(() => Menu("CSVからXML(JMP2.0)へ変換"), d => {
            form = (FrmCsv2Xml)d;
            Click(d, "_btnCSV");
            Sheet sheet = Get<Sheet>(d, "_sheet");
            // Three records give three rows; the third is red because its check fails.
            Assert.Equal(3, sheet.MaxRows);
            Assert.Equal(new[] { "Black", "Black", "Red" }, Enumerable.Range(0, 3).Select(i => ((ButtonEditor)sheet[2, i].Editor).ForeColor.Name));
            // Cancel leaves the loaded CSV as it is, and so does a file without records.
            Click(d, "_btnCSV");
            // The first click took the CSV step and this one the blank file, whose message is
            // answered before the text is checked.
            Click(d, "_btnCSV");
            Assert.Equal(csv, Get<TextBox>(d, "_txtCSV").Text);
            Click(d, "_btnAllFileName");
            // Names come from each record's fileIdentifier; the third has none and is named from
            // its zero-based row index, 2 giving EDIT00002.
            Assert.Equal(new[] { "MAP-001.xml", "MAP-002.xml", "EDIT00002.xml" }, Enumerable.Range(0, 3).Select(i => sheet[0, i].Text.Substring(outDir.Length + 1)));
            // OK opens the folder dialog, whose step sets the path through the form's private
            // dialog field, and then asks before writing all files at once.
            Click(d, "_btnOK");
            // Raising the cell-content click on column 2, row 2 opens the log form of the failing
            // record.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(sheet, new object[] { new DataGridViewCellEventArgs(2, 2) });
            d.Close();
        }, DocumentJobTests.FileName(csv), cancel => cancel.DialogResult = DialogResult.Cancel, DocumentJobTests.FileName(blank), browse => {
            ((FolderBrowserDialog)Field(form, "_folderBrowserDialog1")).SelectedPath = outDir;
            browse.DialogResult = DialogResult.OK;
        }, logForm => {
            log = string.Join("\n", logForm.Controls.OfType<TextBox>().Single().Lines);
            logForm.Close();
        });
        // The order is: the check error reported on the first load, the blank file's message, then
        // the question before output.
        Assert.Equal(new[] { "1個のXMLファイルでXMLチェックエラーがありました。", "3行目以降のデータがありません。", "一括してXMLファイルを出力します。" }, messages);
        Assert.Contains("dateStamp", log);
        // Only the two records that pass the check are written; the red one is skipped.
        Assert.Equal(new[] { "MAP-001.xml", "MAP-002.xml" }, Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(n => n));
        string first = File.ReadAllText(Path.Combine(outDir, "MAP-001.xml"), ShiftJis);
        // The XML declaration names the encoding the files are written in.
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"shift_jis\"?>", first);
        XmlDocument x = new XmlDocument();
        x.Load(Path.Combine(outDir, "MAP-002.xml"));
        Assert.Equal(Jmp, x.DocumentElement.NamespaceURI);
        // local-name() is used because the output elements are in the default namespace.
        Assert.Equal("大阪事務所", x.DocumentElement.SelectSingleNode("*[local-name()='contact']/*[local-name()='organisationName']").InnerText);
    }

    static IEnumerable<string> Leaves(XmlDocument x)
    {
        // Every element without child elements becomes its namespace, its slash path of local
        // names and its text. Comparing these sequences checks order and count but not positions,
        // prefixes or attributes.
        return x.SelectNodes("//*[not(*)]").Cast<XmlElement>().Select(e => e.NamespaceURI + " " + ElementPath(e) + "=" + e.InnerText);
    }

    static string ElementPath(XmlElement e)
    {
        // The recursion stops at the document element, whose parent is the XmlDocument.
        return e.ParentNode is XmlElement ? ElementPath((XmlElement)e.ParentNode) + "/" + e.LocalName : e.LocalName;
    }

    [Fact]
    public void XmlToCsvToXml_GivesBackTheSameDocument()
    {
        string xml = Path.Combine(_dir, "long.xml"), csv = Path.Combine(_dir, "long.csv");
        // The comma and quotes in the first organisation name test CSV quoting; the two contacts
        // and two dates test repeated paths with indexes.
        File.WriteAllText(xml, "<MD_Metadata xmlns=\"" + Jmp + "\"><fileIdentifier>MAP-001</fileIdentifier><characterSet>004</characterSet>"
            + "<contact><organisationName>東京, \"本局\"</organisationName><role>007</role></contact>"
            + "<contact><organisationName>大阪</organisationName><role>010</role></contact>"
            + "<identificationInfo><citation><title>地図</title><date><date>2024-01-01</date><dateType>001</dateType></date>"
            + "<date><date>2024-02-01</date><dateType>003</dateType></date></citation></identificationInfo></MD_Metadata>");
        new Xml2Csv(xml, csv).Run();
        Csv2Xml back = new Csv2Xml(csv);
        Assert.True(back.LoadData(true));
        // One document gives one record.
        Assert.Equal(1, back.Count);
        XmlDocument original = new XmlDocument();
        original.Load(xml);
        Assert.Equal(Leaves(original), Leaves(back.CreateXml(0)));
        // The file name is taken from fileIdentifier.
        Assert.Equal("MAP-001.xml", back.GetFileName(0));
    }

    [Fact]
    public void CsvToXml_DropsBlankRecords_AndKeepsEmptyCellsAsEmptyElements()
    {
        string csv = Path.Combine(_dir, "blank.csv");
        // Records: column 2 has an identifier, role and date; column 3 has only the organisation
        // and role; column 4 is blank and dropped. The "short,line" row and the ID in column 1
        // give no elements.
        File.WriteAllLines(csv, new[] {
            "/MD_Metadata[1]/fileIdentifier[1],ID,MAP-001,,",
            "short,line",
            "/MD_Metadata[1]/contact[1]/organisationName[1],,,東京,",
            "/MD_Metadata[1]/contact[1]/role[1],,007,007,",
            "/MD_Metadata[1]/dateStamp[1],,2024-01-10" }, ShiftJis);    // trailing empty cells trimmed
        Csv2Xml c = new Csv2Xml(csv);
        Assert.True(c.LoadData(true));
        Assert.Equal(2, c.Count);
        XmlDocument second = c.CreateXml(1);
        Assert.Equal(new[] { Jmp + " MD_Metadata/fileIdentifier=", Jmp + " MD_Metadata/contact/organisationName=東京", Jmp + " MD_Metadata/contact/role=007", Jmp + " MD_Metadata/dateStamp=" }, Leaves(second));
        // The second record has no identifier and gets an empty name; the CSV->XML form supplies
        // the EDIT name in that case.
        Assert.Equal("", c.GetFileName(1));
    }

    [Fact]
    public void LayoutPrint_ShowsTheDocumentThroughPrintXsl()
    {
        FillFindDocument();
        string[] lines = null;
        List<int>[] pages = null;
        // The first step reads the layout dialog's text and opens the preview; the second counts
        // the preview's pages.
        Run(() => Menu("レイアウト印刷"), d => {
            lines = Get<TextBox>(d, "_text").Lines;
            Click(d, "_btnPreview");
            d.Close();
        }, preview => {
            pages = DocumentJobTests.Pages(((PrintPreviewDialog)preview).Document);
            preview.Close();
        });
        Assert.Equal("Metadata", lines[0]);
        // The preview shows the text on one page.
        Assert.NotEmpty(Assert.Single(pages));
        // Each nesting level indents by two spaces, so the depth of each element can be read from
        // its line.
        Assert.Contains("  mdFileID: MAP-1", lines);
        Assert.Contains("    rpOrgName: Tokyo Office", lines);
        Assert.Contains("      resTitle: Tokyo map", lines);
    }
}
}
