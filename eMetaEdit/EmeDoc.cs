/*
 * Acts as the central document object: it loads an XSD, loads an XML file into the tree control
 * with optional validation against that schema, saves the tree, and passes element, text and
 * delete actions to the tree. Messages from reading and compiling the schema and from validating
 * XML all go through ValidationCallbackOne into the shared log, and callers check Log.IsLog()
 * after an action to decide success and show the messages. XmlTree and ElementEdit are used
 * without null checks, so they must be assigned before any action that uses them. Paths of opened
 * XSD files are kept in the registry through XRegistry.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using InfrAssist;
using BZ.Text;
using BZ.Tool;
using BZ.Xml;
using BZ.Xml.Tool;
using BZ.Xml.Xsd;
using eMetaEdit;

namespace eMetaEdit
{
    public class EmeDoc : System.ComponentModel.Component
    {
        /// <summary>
        /// Name of the registry value that holds the list of previously opened XSD paths.
        /// </summary>
        private const string REGKEY_XSDFILES = "XSDFILES";

        #region "プロパティ"
        public static string CompanyName
        {
            get { return "pelsatro.co.jp"; }
        }
        public static string ProjectName
        {
            get { return "eMetaEdit"; }
        }
        [Browsable(false)]
        public EmeXmlLog Log
        {
            get { return _log; }
        }
        [Browsable(false)]
        public string XsdFileName
        {
            get { return _sXsdFileName; }
        }
        [Browsable(false)]
        public string XmlFileName
        {
            get { return _sXmlFileName; }
        }
        [Browsable(false)]
        public System.Text.Encoding Encoding
        {
            get { return _Encoding; }
            set { _Encoding = value; }
        }
        [Browsable(false)]
        public string DTD
        {
            get { return _DTD; }
            set { _DTD = value; }
        }

        [Browsable(false)]
        public XRegistry xRegistry
        {
            get { return _xRegistry; }
        }
        [Browsable(false)]
        public XmlSchema Xsd
        {
            get { return _xsd; }
        }
        [Browsable(false)]
        public string[] InputElements
        {
            get
            {
                // Returns a copy, so callers cannot change the recorded names; entries appear in
                // the order AddElement first saw them.
                string[] ss = new string[_ssElemnts.Count];
                _ssElemnts.CopyTo(ss, 0);
                return ss;
            }
        }
        [Browsable(false)]
        public string[] OpenXsdList
        {
            get
            {
                // The stored multi-string passes through XString.DupDelete and XTool.ExistFile
                // before it is returned; the setter stores the given array unchanged.
                string[] ss = xRegistry.GetValueMultiString(this, REGKEY_XSDFILES);
                ss = BZ.Text.XString.DupDelete(ss);
                ss = XTool.ExistFile(ss);
                return ss;
            }
            set
            {
                xRegistry.SetValue(this, REGKEY_XSDFILES, value);
            }
        }
        public EmeUcXmlTree XmlTree
        {
            get { return _XmlTree; }
            set { _XmlTree = value; }
        }
        public EmeUcElementEdit ElementEdit
        {
            get { return _emeElementEdit; }
            set { _emeElementEdit = value; }
        }

        /// <summary>
        /// Delegates to the tree's selection, so reading it while XmlTree is null throws.
        /// </summary>
        public EmeNode CurNode
        {
            get { return XmlTree.SelectEmeNode; }
        }
        public System.Windows.Forms.IWin32Window MainWindow
        {
            get { return _MainWindow; }
            set { _MainWindow = value; }
        }
        #endregion

        #region "メンバ変数"
        private EmeXmlLog _log = new EmeXmlLog();
        private string _sXsdFileName = "";
        private string _sXmlFileName = "";

        private System.Text.Encoding _Encoding = Encoding.UTF8;
        private string _DTD = "";
        /// <summary>
        /// Registry helper rooted at the current user, built from CompanyName and ProjectName.
        /// </summary>
        private XRegistry _xRegistry
            = new BZ.Tool.XRegistry(CompanyName, ProjectName, XRegistry.Type.CurrentUser);
        private XmlSchema _xsd = null;
        private ArrayList _ssElemnts = new ArrayList();
        private EmeUcXmlTree _XmlTree = null;
        private EmeUcElementEdit _emeElementEdit = null;
        private System.Windows.Forms.IWin32Window _MainWindow = null;

        private System.ComponentModel.Container components = null;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// Adding itself to the container means the component is disposed together with that
        /// container.
        /// </summary>
        public EmeDoc(System.ComponentModel.IContainer container)
        {
            ///
            /// MS Windows フォーム デザイナ サポートに必要です。
            ///
            container.Add(this);
            InitializeComponent();

            if (XmlTree != null)
            {
                XmlTree.ResetTree();
            }
        }

        public EmeDoc()
        {
            //
            // MS Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        #region "ドキュメントアクション"
        /// <summary>
        /// The bool result of OpenXsdFile is not used here; errors and warnings reach the user
        /// through the log dialog shown afterwards.
        /// </summary>
        public void DoOpenXsd()
        {
            frmSelectXsd frm = new frmSelectXsd(this);
            if (frm.ShowDialog(MainWindow) == System.Windows.Forms.DialogResult.OK)
            {
                string sFile = frm.SelectFilename;
                OpenXsdFile(sFile);
            }
            frm.Dispose();
            if (Log.IsLog())
            {
                Log.ShowDialog(MainWindow, "読み込み結果");
            }
        }
        #endregion
        #region "アクション"
        //---------------------------------------------------------------------
        //  Xsd
        //

        public bool OpenXsdFile(string sFileName)
        {
            StreamReader r = null;
            XmlSchema xs;

            // If reading fails the exception propagates and the current schema and file name stay
            // unchanged. The log is cleared before reading, so the messages of both reading and
            // compiling decide the result.
            _log.Clear();
            try
            {
                r = File.OpenText(sFileName);
                // With a handler given, schema problems found while reading are logged instead of
                // thrown; XML that is not well-formed still raises an exception.
                xs = XmlSchema.Read(r, ValidationCallbackOne);
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            // Compile runs after the reader is closed. The schema and file name are stored even
            // when compiling logs errors, so a false result still replaces _xsd.
            xs.Compile(ValidationCallbackOne);
            _xsd = xs;
            _sXsdFileName = sFileName;
            // Any entry counts, warnings included, so a schema that only has warnings also returns
            // false.
            if (_log.IsLog())
            {
                return false;	// エラーあり
            }
            return true;
        }
        //---------------------------------------------------------------------
        //  XML
        //
        public void DoOpenXml(System.Windows.Forms.IWin32Window owner)
        {
            try
            {
                // The chosen path is stored under the value OpenXml in this type's registry
                // section, i.e. ...\eMetaEdit\EmeDoc.
                string sReg = "OpenXml";
                string sFile = "";
                OpenFileDialog fo = new OpenFileDialog();
                fo.Filter = "xml(*.xml)|*.xml|すべてのファイル|*.*";
                if (fo.ShowDialog() == DialogResult.OK)
                {
                    sFile = fo.FileName;
                    EmeApp.WriteRegistry(this, sReg, sFile);
                    // Validation is always on here, so the document is checked against the
                    // currently loaded _xsd.
                    OpenXmlFile(sFile, true);
                    // After loading, the whole tree is expanded and its first top-level node is
                    // selected, which makes it the current node for later edits.
                    XmlTree.UltraTree.ExpandAll();
                    if (XmlTree.UltraTree.Nodes.Count > 0)
                    {
                        XmlTree.UltraTree.Nodes[0].Selected = true;
                    }
                }
                fo.Dispose();
            }
            catch (Exception e)
            {
                MessageBox.Show(owner, e.Message, e.Source
                    , MessageBoxButtons.OK);
            }
            if (Log.IsLog())
            {
                Log.ShowDialog(owner, "Xmlファイルの読み込み/コンパイル結果。");
            }
        }
        public bool OpenXmlFile(string sFileName, bool bValidate)
        {

            // Without validation the plain text reader is handed to the tree directly, so no
            // schema is needed for that path.
            XmlTextReader r = new XmlTextReader(sFileName);
            XmlReader reader;

            if (bValidate)
            {
                XmlValidatingReader v = new XmlValidatingReader(r);
                v.ValidationEventHandler += new ValidationEventHandler(ValidationCallbackOne);
                v.ValidationType = ValidationType.Schema;
                // The schema loaded at start is the one the document is validated against; errors
                // of a schema kept despite them go to the log instead of stopping the open.
                v.Schemas.ValidationEventHandler += new ValidationEventHandler(ValidationCallbackOne);
                v.Schemas.Add(_xsd);
                reader = v;
            }
            else
            {
                reader = r;
            }
            // The name is recorded before loading, so it stays set even when LoadXmlFile throws.
            _sXmlFileName = sFileName;
            try
            {
                XmlTree.LoadXmlFile(reader);
            }
            finally
            {
                // The file is released even when LoadXmlFile throws.
                reader.Close();
            }
            // Returns false when the log holds any entry, errors or warnings.
            if (_log.IsLog())
            {
                return false;	// エラーあり
            }
            return true;
        }
        public void DoSaveXml(System.Windows.Forms.IWin32Window owner)
        {
            // UpdateEdit is called before the dialog opens, even when the user then cancels.
            ElementEdit.UpdateEdit();
            frmOutputXmlFile frm = new frmOutputXmlFile(this);
            if (frm.ShowDialog(owner) == DialogResult.OK)
            {
                // Uses the document's Encoding (UTF-8 unless changed) and DTD (empty unless set).
                XmlTree.SaveXmlFile(frm.FileName, this.Encoding, this.DTD);
            }
            frm.Dispose();
        }
        //---------------------------------------------------------------------
        //  Xsd file
        //
        private void ValidationCallbackOne(object sender, ValidationEventArgs args)
        {
            // The same handler serves schema reading, schema compiling and XML validation;
            // XmlSeverityType.Error is logged as an error and every other severity as a warning.
            EmeXmlLog.Level type;
            XmlSeverityType s = args.Severity;
            if (s == XmlSeverityType.Error)
            {
                type = EmeXmlLog.Level.Error;
            }
            else
            {
                type = EmeXmlLog.Level.Warning;
            }
            _log.AddLog(args.Message, type);
        }
        //
        public void DebugPrintNode(
            XmlNode n
            , string sIndent
            , StreamWriter sw
            )
        {
            // Writes one line per node in depth-first pre-order, and each level adds one tab: a
            // root printed with indent "" puts its children at "\t" and its grandchildren at
            // "\t\t".
            sw.WriteLine(sIndent
                + " LocalName:" + n.LocalName
                + " NodeType:" + n.NodeType
                + " Name:" + n.Name
                + " Prefix:" + n.Prefix
                + " Value:" + n.Value
                );
            string sChildIndent = sIndent + "\t";
            foreach (XmlNode c in n.ChildNodes)
            {
                DebugPrintNode(c, sChildIndent, sw);
            }
        }

        public void AddElement(string sElement)
        {
            // The element is added relative to the current node, and its name is recorded only
            // once, so adding "item" twice leaves one "item" in InputElements.
            XmlTree.AddElementByCur(sElement);
            if (!_ssElemnts.Contains(sElement))
            {
                _ssElemnts.Add(sElement);
            }
        }

        public void AddText(string sText)
        {
            XmlTree.AddTextByCur(sText);
        }
        public void AddSiblingElement(string sElement)
        {
            XmlTree.AddSiblingElementByCur(sElement);
        }

        public void DoTreeUp()
        {
        }

        public void DoTreeDown()
        {
        }

        public void DoTreeLeft()
        {
        }

        public void DoTreeRight()
        {
        }

        public void ShowOptionDialog()
        {
            frmOption frm = new frmOption(this);
            frm.ShowDialog();
        }

        public void CurDelete(System.Windows.Forms.IWin32Window owner)
        {
            // With nothing selected the call does nothing.
            if (CurNode == null)
            {
                return;
            }
            // A node without a parent is the tree root and is refused with a message box.
            if (CurNode.Parent == null)
            {
                System.Windows.Forms.MessageBox.Show(owner, "このノードは削除できません。", "カレントノードの削除"
                    , System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            EmeNode nodeDel = CurNode;
            EmeNode nodeParent = CurNode.Parent;
            // Selection moves to the parent before the delete, so the parent becomes the current
            // node afterwards.
            XmlTree.SelectEmeNode = nodeParent;

            XmlTree.DeleteNode(nodeDel);
        }

        public void AddOpenXsdList(string sFile)
        {
            // Reads the filtered stored list, merges in the new path with XString.Merge and writes
            // the result back to the registry.
            string[] ss = OpenXsdList;
            string[] dd = { sFile };
            ss = XString.Merge(ss, dd);
            OpenXsdList = ss;
        }
        #endregion

    }
}
