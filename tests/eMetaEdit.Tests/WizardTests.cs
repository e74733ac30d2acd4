using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Xml;
using eMetaEdit.Wiz;
using Mono.Data.Sqlite;
using Xunit;

namespace eMetaEdit.Tests {
// The wizard opened as frmMain's Tools > JMP2.0ウィザード opens it (ShowDialog over the main window).
// The steps run one per timer tick, inside the message loop of whatever window is modal then; clicks
// are posted, so a message box, the preview or the save dialog can open and take the next step.
public class WizardTests : IDisposable {
    readonly string _dir = Path.Combine(Path.GetTempPath(), "wiz_" + Guid.NewGuid().ToString("N"));
    // The postal-code database goes beside the program.
    readonly string _db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Yuubin.mdb");

    public WizardTests() { Directory.CreateDirectory(_dir); }

    public void Dispose()
    {
        Directory.Delete(_dir, true);
        File.Delete(_db);
    }

    static DialogResult Run(params Action<FrmWizStart>[] steps)
    {
        Queue<Action<FrmWizStart>> q = new Queue<Action<FrmWizStart>>(steps);
        Exception error = null;
        DialogResult r;
        using (Form main = new Form())
        using (FrmWizStart frm = new FrmWizStart())
        using (Timer t = new Timer()) {
            int idle = 0;
            t.Interval = 100;
            t.Tick += delegate {
                if (q.Count > 0 && error == null) {
                    try { q.Dequeue()(frm); }
                    catch (Exception x) { error = x; }
                } else if (++idle >= 30 && idle % 10 == 0) {
                    // Out of steps with windows still open: close them (again) so the test ends.
                    List<Form> open = new List<Form>();
                    foreach (Form f in Application.OpenForms)
                        if (f != main) open.Add(f);
                    open.ForEach(f => f.Close());
                }
            };
            main.Show();
            t.Start();
            r = frm.ShowDialog(main);
        }
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
        Assert.Empty(q);
        return r;
    }

    // A control of a page, by the names FrmWizStart reads (page "0030", control "textBox1").
    static Control Ctl(FrmWizStart frm, string page, string name)
    {
        return frm.Controls["_Wiz" + page].Controls[name];
    }

    static void Set(FrmWizStart frm, string page, string name, string text) { Ctl(frm, page, name).Text = text; }

    static void Click(Form frm, Control button) { frm.BeginInvoke((MethodInvoker)((Button)button).PerformClick); }

    static void Next(FrmWizStart frm) { Click(frm, frm.Controls["panel1"].Controls["_btnNext"]); }

    // The window over the wizard: a message box, the preview or the save dialog.
    static Form Top(FrmWizStart frm)
    {
        Form top = null;
        foreach (Form f in Application.OpenForms)
            if (f.Modal && f != frm) top = f;
        Assert.NotNull(top);
        return top;
    }

    // Mono's save dialog: the file-name box is the combo that does not hold the filter.
    static ComboBox FileNameBox(Form dlg)
    {
        foreach (Control c in dlg.Controls)
            if (c.GetType() == typeof(ComboBox) && !c.Text.StartsWith("xml")) return (ComboBox)c;
        return null;
    }

    // A button of the save dialog: Save or Cancel.
    static void Answer(FrmWizStart frm, string button)
    {
        Form dlg = Top(frm);
        foreach (Control c in dlg.Controls)
            if (c is Button && c.Text == button) Click(dlg, c);
    }

    // From the first page to the last with only the required fields (title, abstract, topic);
    // more fills other fields on the way (any page: XmlWrite reads them all at the end).
    static Action<FrmWizStart>[] Walk(string fileId, Action<FrmWizStart> more)
    {
        return new Action<FrmWizStart>[] {
            Next,
            f => { Set(f, "0020", "textBox1", fileId); Next(f); },
            Next,
            f => {
                Set(f, "0041", "textBox4", "題名");
                Set(f, "0041", "textBox2", "要約");
                Set(f, "0041", "comboBox1", "planningCadastre");
                more(f);
                Next(f);
            },
            Next, Next, Next,
            f => Assert.Equal(7, f.CurFormIndex),
        };
    }

    static Action<FrmWizStart>[] Steps(Action<FrmWizStart>[] walk, params Action<FrmWizStart>[] then)
    {
        List<Action<FrmWizStart>> all = new List<Action<FrmWizStart>>(walk);
        all.AddRange(then);
        return all.ToArray();
    }

    [Fact]
    public void Finish_WritesTheValues_ThenDefaultsToTheFileIdInTheLastFolder()
    {
        string named = Path.Combine(_dir, "named.xml");
        Assert.Equal(DialogResult.OK, Run(Steps(Walk("wiz-1", f => {
            Set(f, "0020", "textBox2", "parent-0");
            ((DateTimePicker)Ctl(f, "0020", "dateTimePicker1")).Value = new DateTime(2024, 5, 1);
            Set(f, "0030", "textBox1", "山田太郎");
            Set(f, "0030", "textBox6", "029-000-0000");
            Set(f, "0030", "mask1", "3050811");
            Set(f, "0030", "comboBox1", "茨城県");
            Set(f, "0030", "comboBox2", "つくば市");
            Set(f, "0041", "textBox1", "25000");
            Set(f, "0042", "textBox4", "土地利用");
            Set(f, "0050", "comboBox2", "GML");
        }), Next, f => { FileNameBox(Top(f)).Text = named; Answer(f, "Save"); })));

        XmlDocument doc = new XmlDocument();
        doc.Load(named);
        Func<string, string> at = x => doc.SelectSingleNode("/Metadata/" + x).InnerText;
        Assert.Equal("wiz-1", at("mdFileID"));
        Assert.Equal("parent-0", at("mdParentID"));
        Assert.Equal("2024-05-01", at("mdDateSt"));
        Assert.Equal("山田太郎", at("mdContact/rpIndName"));
        Assert.Equal("029-000-0000", at("mdContact/rpCntInfo/cntPhone/voiceNum"));
        Assert.Equal("3050811", at("mdContact/rpCntInfo/cntAddress/postCode"));
        Assert.Equal("茨城県", at("mdContact/rpCntInfo/cntAddress/adminArea"));
        Assert.Equal("つくば市", at("mdContact/rpCntInfo/cntAddress/city"));
        Assert.Equal("題名", at("dataIdInfo/idCitation/resTitle"));
        Assert.Equal("要約", at("dataIdInfo/idAbs"));
        Assert.Equal("planningCadastre", at("dataIdInfo/tpCat/MD_TopicCategoryCode_CodeList"));
        Assert.Equal("25000", at("dataIdInfo/dataScale/equScale/rfDenom"));
        Assert.Equal("土地利用", at("dataIdInfo/descKeys/keyword"));
        Assert.Equal("GML", at("distInfo/distFormat/formatName"));

        // A cancelled save dialog leaves the wizard open on its last page. The next save offers the file
        // identifier as the name, in the folder used last.
        Run(Steps(Walk("wiz-2", f => { }), Next, f => Answer(f, "Cancel"), f => { Assert.Equal(7, f.CurFormIndex); Next(f); },
            f => { Assert.Equal("wiz-2", FileNameBox(Top(f)).Text); Answer(f, "Save"); }));
        Assert.True(File.Exists(Path.Combine(_dir, "wiz-2.xml")));
    }

    [Fact]
    public void Preview_ShowsTheXmlOfTheValues()
    {
        string shown = null;
        Assert.Equal(DialogResult.Cancel, Run(Steps(Walk("wiz-p", f => { }),
            f => Click(f, Ctl(f, "9990", "button1")),
            f => { Form p = Top(f); Assert.IsType<FrmPreview>(p); shown = p.Controls["textBox1"].Text; p.Close(); },
            f => Click(f, f.Controls["panel1"].Controls["_btnCancel"]))));
        Assert.Contains("<mdFileID>wiz-p</mdFileID>", shown);
        Assert.Contains("<resTitle>題名</resTitle>", shown);
        Assert.Contains("<MD_TopicCategoryCode_CodeList>planningCadastre</MD_TopicCategoryCode_CodeList>", shown);
    }

    [Fact]
    public void EmptyRequiredField_KeepsTheWizardOnItsPage()
    {
        List<int> pages = new List<int>();
        Action<FrmWizStart> refused = f => { Assert.Equal("入力エラー", Top(f).Text); Top(f).Close(); };
        Run(Next, Next, Next, Next, refused,
            f => { pages.Add(f.CurFormIndex); Set(f, "0041", "textBox4", "題名"); Next(f); }, refused,
            f => { pages.Add(f.CurFormIndex); Set(f, "0041", "textBox2", "要約"); Next(f); }, refused,
            f => { pages.Add(f.CurFormIndex); Set(f, "0041", "comboBox1", "farming"); Next(f); },
            f => { pages.Add(f.CurFormIndex); f.Close(); });
        // Title, abstract and topic category missing in turn keep page 0041 (index 3).
        Assert.Equal(new[] { 3, 3, 3, 4 }, pages);
    }

    [Fact]
    public void PostalCode_FillsPrefectureAndCity_FromTheDatabaseBesideTheProgram()
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + _db)) {
            c.Open();
            using (SqliteCommand cmd = new SqliteCommand(
                "CREATE TABLE 郵便番号 (郵便番号 TEXT, 都道府県 TEXT, 市町村 TEXT);" +
                "INSERT INTO 郵便番号 VALUES ('3050811', '茨城県', 'つくば市');", c))
                cmd.ExecuteNonQuery();
        }
        string[] found = null, notFound = null;
        Run(Next, Next, f => {
            Set(f, "0030", "mask1", "1000001");
            notFound = new[] { Ctl(f, "0030", "comboBox1").Text, Ctl(f, "0030", "comboBox2").Text };
            Set(f, "0030", "mask1", "3050811");
            found = new[] { Ctl(f, "0030", "comboBox1").Text, Ctl(f, "0030", "comboBox2").Text };
            f.Close();
        });
        Assert.Equal(new[] { "", "" }, notFound);
        Assert.Equal(new[] { "茨城県", "つくば市" }, found);
    }
}
}
