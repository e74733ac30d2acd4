/*
 * Dialog for choosing a template name in the template folder, in Open or Save mode. InitCombo
 * lists the .xml files whose first element has the complex-type attribute equal to the type passed
 * to the constructor; when that type is null, no files are listed. Open mode allows only list
 * picks and closes with an error message when the list is empty. Save mode accepts a typed name
 * and asks before overwriting an existing file. OK sets SelectFileName to folder\name.xml, and
 * Delete removes the file named by the box's text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace eMetaEdit2
{
	/// <summary>
	/// FrmTemplateOpen の概要の説明です。
	/// </summary>
	public class FrmTemplateOpen : System.Windows.Forms.Form
	{

		/// <summary>
		/// Full path the caller reads after OK; it stays null unless a click on OK sets it.
		/// </summary>
		public string SelectFileName = null;

		public enum EMode { Open, Save };
		private EMode _eMode = EMode.Open;
		private MainDoc _doc = null;
		private string _sSchemaType = null;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button _btnDelete;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmTemplateOpen(MainDoc doc, EMode eMode, string sComplexType)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			_doc = doc;
			_eMode = eMode;
			_sSchemaType = sComplexType;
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBox);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 64);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "テンプレートの名称を入力/選択";
			// 
			// comboBox
			// 
			this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.comboBox.Location = new System.Drawing.Point(16, 24);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(304, 20);
			this.comboBox.TabIndex = 0;
			this.comboBox.Text = "comboBox1";
			this.comboBox.TextChanged += new System.EventHandler(this.comboBox_TextChanged);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(176, 80);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// _btnDelete
			// 
			this._btnDelete.Location = new System.Drawing.Point(72, 80);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.TabIndex = 3;
			this._btnDelete.Text = "削除";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// FrmTemplateOpen
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 114);
			this.Controls.Add(this._btnDelete);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBox1);
			this.Name = "FrmTemplateOpen";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "テンプレート";
			this.Load += new System.EventHandler(this.FrmTemplateOpen_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void InitCombo()
		{
			string [] sFiles = Directory.GetFiles(_doc.f.TemlateFolder, "*.xml");

			ArrayList arresult = new ArrayList(); 
			foreach(string sfile in sFiles)
			{
				bool bAdd = false;
				//コンプレックスタイプのチェック
				if (_sSchemaType == null)
				{
					bAdd = false;
				}
				else
				{
					XmlTextReader xtr = new XmlTextReader(sfile);
					xtr.XmlResolver = null;
					xtr.WhitespaceHandling = WhitespaceHandling.None;
					try
					{
						while(xtr.Read())
						{
							if (xtr.NodeType == XmlNodeType.Element)
							{
								string stype;
								// Only the first element is examined: its attribute decides
								// inclusion, and then the loop stops. A file that fails to parse
								// is skipped.
								stype = xtr.GetAttribute(MainForm._sComplexTypeAtrName);

								if (stype == null)
								{
									bAdd = false;
								}
								else if (stype == _sSchemaType)
								{
									bAdd = true;
								}
								else
								{
									bAdd = false;
								}

								break;
							}
						}
					}
					catch (Exception)
					{
						// A template that cannot be read is not listed.
						bAdd = false;
					}
					xtr.Close();
				}

				if (bAdd)
				{
					FileInfo fi = new FileInfo(sfile);
					string s = fi.Name;
					// Drops the last four characters, ".xml", so "Header.xml" is listed as
					// "Header".
					s = s.Substring(0, s.Length-4);

					arresult.Add(s);
				}
			}
			comboBox.DataSource = arresult;
			if (_eMode != EMode.Open)
			{
				// In Save mode, clears the selection and the text, so the box starts empty instead
				// of showing the first template.
				comboBox.SelectedIndex = -1;
				comboBox.Text = "";
			}
		}
		private void FrmTemplateOpen_Load(object sender, System.EventArgs e)
		{
			InitCombo();
			if (_eMode == EMode.Open)
			{
				// オープンの場合で、選択できるテンプレートがない場合
				if (comboBox.Items.Count < 1)
				{
					MessageBox.Show(_doc.f, "保存されているテンプレートはありません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Closing from Load ends the dialog before the combo style and title are set.
					this.Close();
					return;
				}
				// 自由記入NG
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				this.Text = "読み込むテンプレートを選択";
			}
			else
			{
				comboBox.DropDownStyle = ComboBoxStyle.DropDown;
				this.Text = "保存するテンプレートの名称を入力";
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Keeps the dialog open unless a case below sets OK.
			this.DialogResult = DialogResult.None;
			if (_eMode == EMode.Open)
			{
				// In Open mode, only a selected list item produces OK.
				if (comboBox.SelectedIndex != -1)
				{
					string s = comboBox.SelectedItem.ToString();
					this.SelectFileName = _doc.f.TemlateFolder + "\\" + s + ".xml";
					this.DialogResult = DialogResult.OK;
				}
			}
			else if (_eMode == EMode.Save)
			{
				// The name is the box's text; picking an entry fills the text in.
				if (comboBox.Text.Length > 0)
				{
					// Empty text leaves SelectFileName as it was, which is null unless an earlier
					// click set it.
					this.SelectFileName = _doc.f.TemlateFolder + "\\" + comboBox.Text + ".xml";
				}

				if (this.SelectFileName != null && this.SelectFileName.Length > 0)
				{
					if(File.Exists(SelectFileName))
					{
						DialogResult dr;
						dr = MessageBox.Show(_doc.f, "すでに保存されているテンプレートに上書きします。よろしいですか。", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (dr != DialogResult.Yes)
						{
							// Answering No returns with DialogResult.None, so the dialog stays
							// open for a different name.
							return;
						}
					}

					this.DialogResult = DialogResult.OK;
				}
			}
		}

		private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			string s;
			s = "テンプレート '" + comboBox.Text + "' を削除します。";
			DialogResult dr = MessageBox.Show(this, s, "テンプレート削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			if (dr == DialogResult.OK)
			{
				// The path comes from the box's text, and the list is rebuilt after the file is
				// deleted.
				string sFileName = _doc.f.TemlateFolder + "\\" + comboBox.Text + ".xml";
				File.Delete(sFileName);
				InitCombo();
			}
		}

		private void comboBox_TextChanged(object sender, System.EventArgs e)
		{
			// The Delete button is enabled only while a file named by the current text exists.
			string sFileName = _doc.f.TemlateFolder + "\\" + comboBox.Text + ".xml";

			if (File.Exists(sFileName))
			{
				_btnDelete.Enabled = true;
			}
			else
			{
				_btnDelete.Enabled = false;
			}
		}
	}
}
