/*
 * Search-and-replace dialog over the shared document's XML tree. The find button turns the combo
 * index and input text into a FindOption, and NextFind walks the tree from the document element,
 * collecting matching text nodes into m_alFind. Fill then shows one sheet row per entry. The user
 * types replacement texts per row or in bulk, checks rows, and the replace button writes each
 * checked row's text into its stored text node. Row i of the sheet must stay paired with entry i
 * of m_alFind, which is why the replace panel starts disabled and is enabled only by Fill after a
 * search with hits.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Infragistics.Win.UltraWinTree;

namespace eMetaEdit2
{
	public class FrmFind : System.Windows.Forms.Form
	{
        public MainDoc Doc
        {
            get
            {
                return m_doc;
            }
        }
        /// <summary>
        /// Set once by the constructor. The find handler reads m_doc.Xml as the search root, and
        /// DoReplace uses m_doc.f for undo save points and the tab switch, so the form needs a
        /// non-null document.
        /// </summary>
        MainDoc m_doc = null;


        /// <summary>
        /// Holds boxed RefResRecord values in tree order. Each new search clears it, and its order
        /// is the sheet's row order.
        /// </summary>
        ArrayList m_alFind = new ArrayList();
		private System.Windows.Forms.Button m_btnFind;
		private System.Windows.Forms.TextBox m_textInput;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel m_panelRep;
		private System.Windows.Forms.Panel panel3;
		private GrapeCity.Win.ElTabelle.WorkBook workBook1;
		private System.Windows.Forms.Label label3;
		private GrapeCity.Win.ElTabelle.Sheet m_sheet;
		private System.Windows.Forms.Button m_btnRep;
		private System.Windows.Forms.CheckBox m_checkCheck;
		private System.Windows.Forms.TextBox m_textSetRep;
		private System.Windows.Forms.Button m_btnSetRep;
		private System.Windows.Forms.ComboBox m_comboBox;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;

		public FrmFind(MainDoc doc)
		{
			InitializeComponent();

            m_doc = doc;
            // Starts in partial match mode.
            m_comboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmFind));
            this.m_textInput = new System.Windows.Forms.TextBox();
            this.m_btnFind = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_comboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_panelRep = new System.Windows.Forms.Panel();
            this.m_btnRep = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.workBook1 = new GrapeCity.Win.ElTabelle.WorkBook();
            this.m_sheet = new GrapeCity.Win.ElTabelle.Sheet();
            this.label3 = new System.Windows.Forms.Label();
            this.m_checkCheck = new System.Windows.Forms.CheckBox();
            this.m_textSetRep = new System.Windows.Forms.TextBox();
            this.m_btnSetRep = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.m_panelRep.SuspendLayout();
            this.panel3.SuspendLayout();
            this.workBook1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_sheet)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_textInput
            // 
            this.m_textInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textInput.Location = new System.Drawing.Point(88, 48);
            this.m_textInput.Name = "_textInput";
            this.m_textInput.Size = new System.Drawing.Size(264, 19);
            this.m_textInput.TabIndex = 0;
            this.m_textInput.Text = "";
            // 
            // m_btnFind
            // 
            this.m_btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnFind.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.m_btnFind.Location = new System.Drawing.Point(360, 48);
            this.m_btnFind.Name = "_btnFind";
            this.m_btnFind.TabIndex = 1;
            this.m_btnFind.Text = "検索";
            this.m_btnFind.Click += new System.EventHandler(this.m_btnFind_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(536, 80);
            this.panel1.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.m_comboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.m_textInput);
            this.groupBox1.Controls.Add(this.m_btnFind);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(444, 76);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "検索条件";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "検索文字列:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_comboBox
            // 
            this.m_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBox.Items.AddRange(new object[] {
                                                            "部分一致",
                                                            "完全一致",
                                                            "正規表現"});
            this.m_comboBox.Location = new System.Drawing.Point(88, 16);
            this.m_comboBox.Name = "_comboBox";
            this.m_comboBox.Size = new System.Drawing.Size(176, 20);
            this.m_comboBox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "検索方法:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panelRep
            // 
            this.m_panelRep.Controls.Add(this.workBook1);
            this.m_panelRep.Controls.Add(this.panel3);
            this.m_panelRep.Controls.Add(this.panel2);
            this.m_panelRep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelRep.Enabled = false;
            this.m_panelRep.Location = new System.Drawing.Point(0, 80);
            this.m_panelRep.Name = "_panelRep";
            this.m_panelRep.Size = new System.Drawing.Size(536, 290);
            this.m_panelRep.TabIndex = 3;
            // 
            // m_btnRep
            // 
            this.m_btnRep.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.m_btnRep.Location = new System.Drawing.Point(416, 0);
            this.m_btnRep.Name = "_btnRep";
            this.m_btnRep.Size = new System.Drawing.Size(120, 23);
            this.m_btnRep.TabIndex = 0;
            this.m_btnRep.Text = "置き換え実行";
            this.toolTip.SetToolTip(this.m_btnRep, "実行がチェックされている項目の置き換えを行います。");
            this.m_btnRep.Click += new System.EventHandler(this.m_btnRep_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.m_btnSetRep);
            this.panel3.Controls.Add(this.m_textSetRep);
            this.panel3.Controls.Add(this.m_checkCheck);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(536, 40);
            this.panel3.TabIndex = 1;
            // 
            // workBook1
            // 
            this.workBook1.AllowTabsResize = false;
            this.workBook1.Controls.Add(this.m_sheet);
            this.workBook1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workBook1.Location = new System.Drawing.Point(0, 40);
            this.workBook1.Name = "workBook1";
            this.workBook1.ShowTabs = false;
            this.workBook1.Size = new System.Drawing.Size(536, 226);
            this.workBook1.TabIndex = 2;
            // 
            // m_sheet
            // 
            this.m_sheet.ColumnHeaders.Height = 19;
            this.m_sheet.Data = ((GrapeCity.Win.ElTabelle.SheetData)(resources.GetObject("_sheet.Data")));
            this.m_sheet.Location = new System.Drawing.Point(2, 2);
            this.m_sheet.MaxColumns = 4;
            this.m_sheet.MaxRows = 1;
            this.m_sheet.Name = "_sheet";
            this.m_sheet.RowHeaders.Visible = false;
            this.m_sheet.RowHeaders.Width = 33;
            this.m_sheet.Size = new System.Drawing.Size(515, 205);
            this.m_sheet.TabIndex = 0;
            this.m_sheet.Text = "検索結果";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 24);
            this.label3.TabIndex = 2;
            this.label3.Text = "検索結果:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_checkCheck
            // 
            this.m_checkCheck.Location = new System.Drawing.Point(400, 8);
            this.m_checkCheck.Name = "_checkCheck";
            this.m_checkCheck.Size = new System.Drawing.Size(120, 24);
            this.m_checkCheck.TabIndex = 3;
            this.m_checkCheck.Text = "実行一括チェック";
            this.m_checkCheck.CheckedChanged += new System.EventHandler(this.m_checkCheck_CheckedChanged);
            // 
            // m_textSetRep
            // 
            this.m_textSetRep.Location = new System.Drawing.Point(248, 8);
            this.m_textSetRep.Name = "_textSetRep";
            this.m_textSetRep.Size = new System.Drawing.Size(136, 19);
            this.m_textSetRep.TabIndex = 4;
            this.m_textSetRep.Text = "";
            // 
            // m_btnSetRep
            // 
            this.m_btnSetRep.Location = new System.Drawing.Point(128, 8);
            this.m_btnSetRep.Name = "_btnSetRep";
            this.m_btnSetRep.Size = new System.Drawing.Size(120, 24);
            this.m_btnSetRep.TabIndex = 5;
            this.m_btnSetRep.Text = "置き換え一括指定";
            this.m_btnSetRep.Click += new System.EventHandler(this.m_btnSetRep_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_btnRep);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 266);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(536, 24);
            this.panel2.TabIndex = 3;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(8, 8);
            this.m_btnCancel.Name = "_btnCancel";
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = "終了";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_btnCancel);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(444, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(88, 76);
            this.panel4.TabIndex = 2;
            // 
            // FrmFind
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(536, 370);
            this.Controls.Add(this.m_panelRep);
            this.Controls.Add(this.panel1);
            this.Name = "FrmFind";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "検索/置き換え";
            this.Load += new System.EventHandler(this.FrmFind_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.m_panelRep.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.workBook1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_sheet)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void m_btnFind_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Results from the previous search are dropped before the tree is searched again.
                m_alFind.Clear();

                // The search starts below the root with an empty path, so the root's own name
                // never appears in a path. A root's second <b> child under its first <a> is listed
                // as "/a[1]/b[2]".
                XmlElement elRoot = m_doc.Xml.DocumentElement;

                //構文解析
                FindOption op = null;
                // Index 0 and any other index, including -1 with nothing selected, fall back to
                // partial match.
                switch(m_comboBox.SelectedIndex)
                {
                    case 1:
                        op = new FindOption(FindOption.EOption.Full, m_textInput.Text);
                        break;
                    case 2:
                        op = new FindOption(FindOption.EOption.Regex, m_textInput.Text);
                        break;
                    default:
                        op = new FindOption(FindOption.EOption.Partial, m_textInput.Text);
                        break;
                }

                // In Regex mode an invalid pattern has already thrown in the FindOption
                // constructor, so neither the walk nor Fill runs.
                NextFind(elRoot, "", m_alFind, op);

                Fill();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Being a struct, each record is copied into and out of the ArrayList. sPath and el
        /// describe the parent element, while xt is the exact text node that DoReplace overwrites.
        /// </summary>
        private struct RefResRecord {
            public string sPath;
            public XmlElement el;
            public XmlText xt;
        }

        /// <summary>
        /// Holds the search mode and pattern for one search. In Regex mode the pattern is compiled
        /// here, so an invalid pattern throws and m_btnFind_Click shows the error.
        /// </summary>
        class FindOption {
            public EOption eOption;
            public string sFind;
            System.Text.RegularExpressions.Regex regex;
            public enum EOption { Partial, Full, Regex };

            public FindOption(EOption eOption_, string sFind_) {
                this.eOption = eOption_;
                this.sFind = sFind_;
                if (eOption_ == EOption.Regex) {
                    this.regex = new System.Text.RegularExpressions.Regex(sFind_);
                }
            }

            public bool Find(string sText) {
                switch (eOption) {
                    case EOption.Full:
                        return FindFull(sText);
                    case EOption.Regex:
                        return FindRegex(sText);
                    default:
                        return FindPartial(sText);
                }
            }

            /// <summary>
            /// An empty search string matches every text node.
            /// </summary>
            private bool FindPartial(string sText) {
                // String.IndexOf(string) compares case-sensitively using the current culture.
                if (sText.IndexOf(this.sFind) != (-1)) {
                    return true;
                } else {
                    return false;
                }
            }

            private bool FindFull(string sText) {
                // The whole text node must be equal, so leading or trailing whitespace makes a
                // node fail to match.
                if (sText == this.sFind) {
                    return true;
                } else {
                    return false;
                }
            }

            private bool FindRegex(string sText) {
                // IsMatch succeeds on a match anywhere in the text. To match the whole text the
                // pattern needs anchors, as in "^abc$".
                return this.regex.IsMatch(sText);
            }
        }


        /// <summary>
        /// Walks the tree depth-first and adds one record per matching text node whose parent is an
        /// element, carrying that element's path. Element paths are built as "/name[k]", with k
        /// counted from 1 among siblings of the same local name: two &lt;a&gt; children give
        /// "/a[1]" and "/a[2]". The root passes "", so its own text gets an empty path. Attributes
        /// are not searched, and an element whose text is split by child elements can be listed
        /// once per text node.
        /// </summary>
        private void NextFind(XmlNode n_, string sPath_, ArrayList alFind_, FindOption find_)
        {
            if (!n_.HasChildNodes) {    //子供がいなければreturn
                return;
            }

            // Sibling counts are local to this parent and start again for every recursive call, so
            // the [k] index is the position among same-named siblings only.
            Hashtable htElemCount = new Hashtable();
            
            foreach (XmlNode n in n_.ChildNodes) {
                // CDATA sections and whitespace nodes are not XmlText, so their contents are never
                // searched.
                if (n is XmlText && n.ParentNode is XmlElement) {    //戻ってきてXmlTextならばまずパスに追加
                    if (find_.Find(n.InnerText)) {
                        XmlText xt = (XmlText)n;
                        RefResRecord r = new RefResRecord();
                        r.sPath = sPath_;
                        r.el = (XmlElement)n.ParentNode;
                        r.xt = xt;
                        alFind_.Add(r);
                    }
                } else if (n is XmlElement ) {
                    string localName = n.LocalName;
                    if (!htElemCount.ContainsKey(localName)) {
                        htElemCount[localName] = 0;
                    }
                    htElemCount[localName] = (int)htElemCount[localName] + 1;
                    // Only the local name is used, so elements with different prefixes but the
                    // same local name share one counter and one path form.
                    string sPathChild = sPath_ + "/" + n.LocalName + "[" + (int)htElemCount[localName] + "]";
                    NextFind(n, sPathChild, alFind_, find_);    //再帰
                }
            }
        }

        /// <summary>
        /// Columns are 0 path, 1 element text, 2 replacement, 3 execute check. Only 2 and 3 are
        /// unlocked, so with Protect set the first two are read-only.
        /// </summary>
        private void Fill()
        {
            m_textSetRep.Text = "";
            // This raises CheckedChanged only if the box was checked, and that also clears column
            // 3.
            m_checkCheck.Checked = false;

            int n = m_alFind.Count;
            // With no hits, one blank row is kept and the replace panel is disabled.
            if(n < 1)
            {
                m_sheet.MaxRows = 1;
                m_sheet[0, 0].Text = "";
                m_sheet[1, 0].Text = "";
                m_sheet[2, 0].Text = "";
                m_panelRep.Enabled = false;

                MessageBox.Show("見つかりませんでした。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }



            //結果一覧に配置
            m_panelRep.Enabled = true;

            m_sheet.MaxRows = n;

            m_sheet.Protect = true;

            m_sheet.Columns[0].Lock = true;
            m_sheet.Columns[1].Lock = true;
            m_sheet.Columns[2].Lock = false;
            m_sheet.Columns[3].Lock = false;
            m_sheet.AllowClipboard = true;
            for (int i = 0; i < n; i++)
            {
                RefResRecord r = (RefResRecord)m_alFind[i];

                m_sheet[0, i].Text = r.sPath;
                // The column shows the parent element's full InnerText, which includes the text of
                // its descendants. For mixed content it can be longer than the single text node
                // that gets replaced.
                m_sheet[1, i].Text = r.el.InnerText;
                m_sheet[2, i].Text = "";
                // 0 means not selected. DoReplace acts only on rows whose value is exactly 1.
                m_sheet[3, i].Value = 0;
            }

            //列幅の自動調整
            m_sheet.AutofitColumnWidth();

            // After autofit, the widths of visible columns are summed to find any space left in
            // the sheet.
            int w = 0;
            for (int i = 0; i < m_sheet.Columns.Count; i++)
            {
                if (!m_sheet.Columns[i].Hidden)
                {
                    w += m_sheet.Columns[i].Width;
                }
            }
            // Spare width goes to the replacement column so the sheet is filled edge to edge.
            if (w < m_sheet.Width)
            {
                int col = 2;
                m_sheet.Columns[col].Width += m_sheet.Width - w;
            }
        }




        /// <summary>
        /// Rows map to m_alFind by index, which holds only because Fill sized the sheet to exactly
        /// m_alFind.Count. The save points before and after bracket all the edits as one undo step.
        /// </summary>
        private void DoReplace()
        {
            m_doc.f.UndoAddSavePoint();

            int n = m_sheet.Rows.Count;
            for (int Row = 0; Row < n; Row++)
            {
                // The cell value is cast straight to int, so the check cell must hold an int 0 or
                // 1.
                if ((int)m_sheet[3, Row].Value == 1)
                {
                    RefResRecord r = (RefResRecord)m_alFind[Row];
                    // Only the matched text node is replaced, so the element's child elements stay.
                    r.xt.Value = (string)m_sheet[2, Row].Text;
                }
            }

            m_doc.f.UndoAddSavePoint();

            m_doc.f.ChangeSelectTab(false);

            // m_alFind is not searched again, so the same elements are listed with their new text.
            // Fill also resets the bulk fields and checks.
            Fill();
        }

        private void FrmFind_Load(object sender, System.EventArgs e)
        {
        
        }

        private void m_btnSetRep_Click(object sender, System.EventArgs e)
        {
            int n = m_sheet.Rows.Count;
            for (int Row = 0; Row < n; Row++)
            {
                // The bulk text goes into every row, checked or not. Only the check column decides
                // which rows are written.
                m_sheet[2, Row].Text = m_textSetRep.Text;
            }
        }

        private void m_checkCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            int n = m_sheet.Rows.Count;
            for (int Row = 0; Row < n; Row++)
            {
                // Toggling the bulk box overwrites every row's individual check with the same
                // value.
                m_sheet[3, Row].Value = m_checkCheck.Checked ? 1 : 0;
            }
        }

        private void m_btnRep_Click(object sender, System.EventArgs e)
        {
            // Replacement uses the records from the last search. Tree edits made elsewhere since
            // then are not detected.
            DoReplace();
        }

    }
}
