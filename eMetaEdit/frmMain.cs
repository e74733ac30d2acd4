/*
 * Main editor window, with an XML tree docked left and an element editor docked right, separated
 * by a splitter. Both controls share one EmeDoc component, which in turn holds references to them
 * and to this form. On load it asks Doc to open a schema and closes itself if no schema file name
 * results; otherwise it adds that name to the title and resets the tree. Open, save and option
 * commands go to Doc, and the check tools and the wizard open as modal dialogs. Exceptions from
 * open, save and the check tools are shown in a message box instead of propagating.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace eMetaEdit
{
	/// <summary>
	/// frmMain の概要の説明です。
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu _mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.StatusBar _statusBar;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mnuToolSchemaCheck;
		private System.Windows.Forms.MenuItem mnuFileOpenXml;
		private System.Windows.Forms.MenuItem _mnuDebug;
		private System.Windows.Forms.MenuItem _mnuDebugXmlDebugOut;
		private System.Windows.Forms.MenuItem mnuFileSaveXml;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.MenuItem mnuOption;
        private System.Windows.Forms.MenuItem mnuToolJmp20Wiz;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Created with this.components as its container, so it is disposed along with the form.
		/// </summary>
		private EmeDoc Doc;
		private EmeUcXmlTree _XmlTree;
		private EmeUcElementEdit _ElementEdit;
        private System.Windows.Forms.MenuItem mnuToolXmlCheck;
		private System.ComponentModel.IContainer components;

		public frmMain()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			//____________________________
			// debugオプションは使用不可能、不可視とする
			//____________________________
			_mnuDebug.Enabled = false;
			// Hidden and disabled, so the XML structure output command cannot be reached from the
			// menu.
			_mnuDebug.Visible = false;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
            this._mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuFileOpenXml = new System.Windows.Forms.MenuItem();
            this.mnuFileSaveXml = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuToolSchemaCheck = new System.Windows.Forms.MenuItem();
            this.mnuToolXmlCheck = new System.Windows.Forms.MenuItem();
            this.mnuOption = new System.Windows.Forms.MenuItem();
            this.mnuToolJmp20Wiz = new System.Windows.Forms.MenuItem();
            this._mnuDebug = new System.Windows.Forms.MenuItem();
            this._mnuDebugXmlDebugOut = new System.Windows.Forms.MenuItem();
            this._statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.Doc = new eMetaEdit.EmeDoc(this.components);
            this._ElementEdit = new eMetaEdit.EmeUcElementEdit();
            this._XmlTree = new eMetaEdit.EmeUcXmlTree();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            // 
            // _mainMenu
            // 
            this._mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem4,
            this._mnuDebug});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFileOpenXml,
            this.mnuFileSaveXml,
            this.menuItem2,
            this.mnuExit});
            this.menuItem1.Text = "ファイル(&F)";
            // 
            // mnuFileOpenXml
            // 
            this.mnuFileOpenXml.Index = 0;
            this.mnuFileOpenXml.Text = "XMLファイルを開く";
            this.mnuFileOpenXml.Click += new System.EventHandler(this.mnuFileOpenXml_Click);
            // 
            // mnuFileSaveXml
            // 
            this.mnuFileSaveXml.Index = 1;
            this.mnuFileSaveXml.Text = "XMLファイルの保存";
            this.mnuFileSaveXml.Click += new System.EventHandler(this.mnuFileSaveXml_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 3;
            this.mnuExit.Text = "終了(&X)";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuToolSchemaCheck,
            this.mnuToolXmlCheck,
            this.mnuOption,
            this.mnuToolJmp20Wiz});
            this.menuItem4.Text = "ツール(&T)";
            // 
            // mnuToolSchemaCheck
            // 
            this.mnuToolSchemaCheck.Index = 0;
            this.mnuToolSchemaCheck.Text = "スキーマチェック...";
            this.mnuToolSchemaCheck.Click += new System.EventHandler(this.mnuToolSchemaCheck_Click);
            // 
            // mnuToolXmlCheck
            // 
            this.mnuToolXmlCheck.Index = 1;
            this.mnuToolXmlCheck.Text = "XMLチェック...";
            this.mnuToolXmlCheck.Click += new System.EventHandler(this.mnuToolXmlCheck_Click);
            // 
            // mnuOption
            // 
            this.mnuOption.Index = 2;
            this.mnuOption.Text = "オプション";
            this.mnuOption.Click += new System.EventHandler(this.mnuOption_Click);
            // 
            // mnuToolJmp20Wiz
            // 
            this.mnuToolJmp20Wiz.Index = 3;
            this.mnuToolJmp20Wiz.Text = "JMP2.0ウィザード";
            this.mnuToolJmp20Wiz.Click += new System.EventHandler(this.mnuToolJmp20Wiz_Click);
            // 
            // _mnuDebug
            // 
            this._mnuDebug.Index = 2;
            this._mnuDebug.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._mnuDebugXmlDebugOut});
            this._mnuDebug.Text = "Debug";
            // 
            // _mnuDebugXmlDebugOut
            // 
            this._mnuDebugXmlDebugOut.Index = 0;
            this._mnuDebugXmlDebugOut.Text = "Xml構造の出力";
            this._mnuDebugXmlDebugOut.Click += new System.EventHandler(this._mnuDebugXmlDebugOut_Click);
            // 
            // _statusBar
            // 
            this._statusBar.Location = new System.Drawing.Point(0, 457);
            this._statusBar.Name = "_statusBar";
            this._statusBar.ShowPanels = true;
            this._statusBar.Size = new System.Drawing.Size(537, 20);
            this._statusBar.TabIndex = 0;
            // 
            // Doc
            // 
            this.Doc.DTD = "";
            this.Doc.ElementEdit = this._ElementEdit;
            this.Doc.Encoding = ((System.Text.Encoding)(resources.GetObject("Doc.Encoding")));
            this.Doc.MainWindow = this;
            this.Doc.XmlTree = this._XmlTree;
            // 
            // _ElementEdit
            // 
            this._ElementEdit.CurEditNode = null;
            this._ElementEdit.Doc = this.Doc;
            this._ElementEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this._ElementEdit.Location = new System.Drawing.Point(134, 0);
            this._ElementEdit.Name = "_ElementEdit";
            this._ElementEdit.Size = new System.Drawing.Size(403, 457);
            this._ElementEdit.TabIndex = 6;
            this._ElementEdit.Tree = this._XmlTree;
            // 
            // _XmlTree
            // 
            this._XmlTree.Doc = this.Doc;
            this._XmlTree.Dock = System.Windows.Forms.DockStyle.Left;
            this._XmlTree.Edit = this._ElementEdit;
            this._XmlTree.Location = new System.Drawing.Point(0, 0);
            this._XmlTree.Name = "_XmlTree";
            this._XmlTree.Size = new System.Drawing.Size(131, 457);
            this._XmlTree.TabIndex = 4;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(131, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 457);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(537, 477);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this._ElementEdit,
            this.splitter1,
            this._XmlTree,
            this._statusBar});
            this.KeyPreview = true;
            this.Menu = this._mainMenu;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "eMetaEdit";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// 編集中ファイル名をメインウィンドウのタイトルに表示する
        /// </summary>
        private void DoChangeXmlFileName()
        {
            //__________________________
            // ファイル名書き替え
            //_________________________
            this.Text = EmeApp.ProjectName + "-" + Doc.XmlFileName;
        }

        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void mnuToolSchemaCheck_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Shown modally with this form as owner and disposed as soon as it closes.
                frmToolXsd dlg = new frmToolXsd();
                dlg.ShowDialog(this);
                dlg.Dispose();
            }
            catch (System.Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        private void mnuToolXmlCheck_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmToolXml dlg = new frmToolXml();
                dlg.ShowDialog(this);
                dlg.Dispose();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        private void _btnXml_Click(object sender, System.EventArgs e)
        {
            // Forwards the same sender and arguments, so both entry points behave identically.
            this.mnuFileOpenXml_Click(sender, e);
        }

        private void mnuFileOpenXml_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clearing the log first keeps entries from an earlier open out of this one.
                Doc.Log.Clear();
                Doc.DoOpenXml(this);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
            finally
            {
                // Runs whether the open succeeds, is cancelled or throws, so the title always
                // reflects the file name Doc currently holds.
                DoChangeXmlFileName();
            }
        }

        private void frmMain_Load(object sender, System.EventArgs e)
        {
            Doc.DoOpenXsd();
            // An empty schema file name after DoOpenXsd means no schema is loaded, so the window
            // closes before it is shown and returns Cancel.
            if (Doc.XsdFileName == "")
            {
                this.DialogResult = DialogResult.Cancel;
                // Mono gives the window its menu after Load, which fails on a form closed here.
                this.Menu = null;
                this.Close();
                return;
            }
            // Adds the schema name to the designer title, e.g. "eMetaEdit - a.xsd".
            // DoChangeXmlFileName later replaces the whole title with the project and XML file
            // names.
            this.Text += " - " + Doc.XsdFileName;
            // The tree is reset only once a schema is known.
            this._XmlTree.ResetTree();
        }

        private void _mnuDebugXmlDebugOut_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                using (StreamWriter sr = File.CreateText(dlg.FileName))
                {
                }
            }
        }

        private void mnuFileSaveXml_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This form is passed in as the owner of any dialog DoSaveXml shows.
                Doc.DoSaveXml(this);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
            finally
            {
                // Refreshes the title after a save, including a save under a new name.
                DoChangeXmlFileName();
            }
        }

        private void frmMain_KeyDown_1(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void frmMain_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        private void frmMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void mnuOption_Click(object sender, System.EventArgs e)
        {
            // The option dialog is displayed by Doc, not by this form.
            Doc.ShowOptionDialog();
        }

        private void _XmlTree_Load(object sender, System.EventArgs e)
        {
        }

        private void mnuToolJmp20Wiz_Click(object sender, System.EventArgs e)
        {
            // The wizard is shown modally with the main window as owner and disposed when it
            // returns.
            eMetaEdit.Wiz.FrmWizStart frm = new eMetaEdit.Wiz.FrmWizStart();
            frm.ShowDialog(this);
            frm.Dispose();

        }
    }
}
