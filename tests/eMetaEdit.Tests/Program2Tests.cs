using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using eMetaEdit2;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace eMetaEdit.Tests {
// Program 2 (eMetaEdit2.MainForm) started as Main starts it. It reads its data files (schema,
// dd.csv, templateXML.xml) from Application.StartupPath, the folder of the running exe.
public class Program2Tests : IDisposable {
    readonly MainForm _frm = new MainForm();
    readonly UltraTree _tree;
    readonly PropertyGrid _pg;

    public Program2Tests()
    {
        // Without its schema the program stops at a message box; the runner must start from the
        // test output folder, where the build copies eMetaEdit2's data files.
        Assert.True(File.Exists(Path.Combine(Application.StartupPath, MainDoc.DefaultXsdFileName)), "no data files in " + Application.StartupPath);
        _frm.Show();
        _tree = (UltraTree)_frm.Controls.Find("tree", true)[0];
        _pg = (PropertyGrid)_frm.Controls.Find("pg", true)[0];
    }

    public void Dispose()
    {
        _frm.Dispose();
    }

    static UltraTreeNode Find(UltraTreeNode n, string path)
    {
        foreach (string name in path.Split('/')) {
            UltraTreeNode next = null;
            foreach (UltraTreeNode c in n.Nodes)
                if (next == null && new TreeXmlNodeInfo(c).Element.Name == name)
                    next = c;
            n = next;
        }
        return n;
    }

    // Every node stands for the element at the same place in the document, and has at least
    // MinOccurs children for each element of its schema sequence.
    static void CheckRequired(UltraTreeNode n)
    {
        TreeXmlNodeInfo info = new TreeXmlNodeInfo(n);
        XmlNodeList els = info.Element.SelectNodes("*");
        Assert.Equal(els.Count, n.Nodes.Count);
        for (int i = 0; i < els.Count; i++) {
            Assert.Same(els[i], new TreeXmlNodeInfo(n.Nodes[i]).Element);
            CheckRequired(n.Nodes[i]);
        }
        if (info.XSchemaElement.SchemaSequence == null)
            return;
        foreach (XmlSchemaObject o in info.XSchemaElement.SchemaItems) {
            XmlSchemaElement sel = o as XmlSchemaElement;
            if (sel != null)
                Assert.True(info.GetSubInfo(sel).Length >= sel.MinOccurs, info.GetElementPath() + "/" + sel.Name);
        }
    }

    [Fact]
    public void Start_ShowsANewDocumentWithItsRequiredElements()
    {
        UltraTreeNode root = _tree.Nodes[0];
        Assert.Equal("メタデータ", root.Text);
        Assert.Same(_frm.Doc.Xml.DocumentElement, new TreeXmlNodeInfo(root).Element);
        CheckRequired(root);
        Assert.NotNull(Find(root, "dataIdInfo/idCitation/resTitle"));
        Assert.NotNull(Find(root, "mdContact/role"));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), _frm.Doc.Xml.DocumentElement["mdDateSt"].InnerText);
        Assert.Equal("日本語", _frm.Doc.Xml.DocumentElement["mdLang"].InnerText);
        Assert.IsType<PgMetadata>(_pg.SelectedObject);
    }

    [Fact]
    public void SelectingANode_ShowsThePageThatHoldsIt_OnItsRow()
    {
        UltraTreeNode citation = Find(_tree.Nodes[0], "dataIdInfo/idCitation");
        Find(citation, "resTitle").Selected = true;
        PgIdCitation page = Assert.IsType<PgIdCitation>(_pg.SelectedObject);
        Assert.Same(citation, page.info.Node);
        Assert.Equal("resTitle", _pg.SelectedGridItem.PropertyDescriptor.Name);
        Assert.Equal("題名", _pg.SelectedGridItem.Label);

        // A repeated element's rows are numbered from [1], as the grid-to-tree selection reads them.
        Find(citation, "resRefDate/refDateType").Selected = true;
        Assert.Equal("refDateType", _pg.SelectedGridItem.PropertyDescriptor.Name);
        Assert.Equal("[1]", _pg.SelectedGridItem.Parent.Label);
        Assert.Equal("refDateType", new TreeXmlNodeInfo(_tree.SelectedNodes[0]).Element.Name);
    }
}
}
