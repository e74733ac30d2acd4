/*
 * Runs a multi-page wizard that collects metadata and saves it as an XML document. The constructor
 * puts eight page controls into _arrCtl in display order and shows only the first. CurFormIndex
 * swaps the visible page and calls ResetNaviButton to relabel and enable the navigation buttons.
 * Next asks the current page's ICtlWizForm.IsInputDataOK before moving on, and on the last page it
 * opens a save dialog and writes the file. XmlWrite(TextWriter) reads controls on several pages
 * directly, so saving and the preview both build the same XML from whatever the pages hold at that
 * moment.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using BZ.Tool;

namespace eMetaEdit.Wiz
{
	/// <summary>
	/// FrmWizStart の概要の説明です。
	/// </summary>
	public class FrmWizStart : System.Windows.Forms.Form
	{
		/// <summary>
		/// Selects what the forward button does: Next moves to the following page, and Finish saves
		/// and closes the wizard.
		/// </summary>
		private enum NextButtonType 
		{
			Next
		,	Finish
		};

		private bool _EnableBack = true;
		private bool _EnableNext = true;
		/// <summary>
		/// The last value given to NextButton; _btnNext_Click switches on it to choose between
		/// advancing and saving.
		/// </summary>
		private FrmWizStart.NextButtonType _NextButton = FrmWizStart.NextButtonType.Next;
		/// <summary>
		/// Page controls in wizard order. Their positions are the values CurFormIndex takes, so
		/// index 0 is the first page and Count - 1 is the Finish page.
		/// </summary>
		private ArrayList _arrCtl;
		/// <summary>
		/// Stays -1 only until the constructor sets it to 0. The CurFormIndex setter reads _arrCtl
		/// at this index, so the field must already hold a valid index before that setter runs.
		/// </summary>
		private int _CurFormIndex = -1;

		public int CurFormIndex
		{
			get
			{
				return _CurFormIndex;
			}
			set
			{
				// Out-of-range values are ignored and the page does not change. For example, Back
				// on index 0 asks for -1, which is dropped here.
				int CtlCount = _arrCtl.Count;
				if(value < 0 || CtlCount <= value)
				{
					return;
				}
				// 非表示
				Control oldCurCtl = _arrCtl[_CurFormIndex] as Control;
				// The old page is hidden before the new one is shown, so only one docked page
				// fills the form at a time.
				if(oldCurCtl != null)
				{
					oldCurCtl.Hide();
				}
				Control curCtl = _arrCtl[value] as Control;
				// Docking to Fill replaces the designer's small sizes and positions, so the page
				// takes the client area not used by other docked controls.
				if(curCtl != null)
				{
					// コントロール位置指定
					curCtl.Dock = DockStyle.Fill;
					curCtl.Show();
					curCtl.Focus();
				}
				// The index is stored before ResetNaviButton runs because that method reads it
				// back through the getter.
				_CurFormIndex = value;
				ResetNaviButton();
			}
		}

		public bool EnableBack
		{
			get
			{
				return _EnableBack;
			}
			set
			{
				// Keeps the flag and the button's Enabled state together. ResetNaviButton sets
				// both on every page change.
				_EnableBack = value;
				_btnBack.Enabled = value;
			}
		}
		public bool EnableNext
		{
			get
			{
				return _EnableNext;
			}
			set
			{
				_EnableNext = value;
				_btnNext.Enabled = value;
			}
		}
		private NextButtonType NextButton
		{
			get
			{
				return _NextButton;
			}
			set
			{
				// Only the caption changes here. The click handler reads the stored value to
				// decide whether to save.
				_NextButton = value;
				switch(_NextButton) 
				{
					case NextButtonType.Finish:
						_btnNext.Text = "終了";
						break;
					default:
						_btnNext.Text = "次へ >";
						break;
				}
			}
		}
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// XmlWrite reads these pages' public child controls (text boxes, combo boxes, date
		/// pickers) directly when it builds the XML.
		/// </summary>
		private CtlWiz0010 _Wiz0010;
		private CtlWiz0020 _Wiz0020;
		private CtlWiz0030 _Wiz0030;
		private System.Windows.Forms.Button _btnNext;
		private System.Windows.Forms.Button _btnBack;
		private CtlWiz0041 _Wiz0041;
		private CtlWiz0042 _Wiz0042;
		private CtlWiz0050 _Wiz0050;
		private CtlWiz0060 _Wiz0060;
		private CtlWiz9990 _Wiz9990;
		private System.Windows.Forms.Button _btnCancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmWizStart()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// The order of the Add calls defines the page order: index 0 is _Wiz0010, and index 7,
			// the last, is _Wiz9990, the page that raises OnPreview.
			_arrCtl = new ArrayList();
			_arrCtl.Add(_Wiz0010);
			_arrCtl.Add(_Wiz0020);
			_arrCtl.Add(_Wiz0030);
			_arrCtl.Add(_Wiz0041);
			_arrCtl.Add(_Wiz0042);
			_arrCtl.Add(_Wiz0050);
			_arrCtl.Add(_Wiz0060);
			_arrCtl.Add(_Wiz9990);
			int CtlCount = _arrCtl.Count;
			if(_arrCtl.Count > 0)
			{
				// Every page starts hidden so that only the first page becomes visible, even
				// though the designer adds all of them to the form's Controls.
				for(int i = 0; i < CtlCount; i++)
				{
					Control hideCtl = _arrCtl[i] as Control;
					if(hideCtl != null)
					{
						hideCtl.Hide();
					}
				}
				// The field is set directly rather than through CurFormIndex, whose setter would
				// first read _arrCtl at -1 to hide a previous page.
				_CurFormIndex = 0;
				Control curCtl = _arrCtl[_CurFormIndex] as Control;
				if(curCtl != null)
				{
					// コントロール位置指定
					curCtl.Dock = DockStyle.Fill;
					curCtl.Show();
				}
			}
			ResetNaviButton();
		}
		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnNext = new System.Windows.Forms.Button();
			this._btnBack = new System.Windows.Forms.Button();
			this._Wiz0010 = new CtlWiz0010();
			this._Wiz0020 = new CtlWiz0020();
			this._Wiz0030 = new CtlWiz0030();
			this._Wiz0041 = new CtlWiz0041();
			this._Wiz0042 = new CtlWiz0042();
			this._Wiz0050 = new CtlWiz0050();
			this._Wiz0060 = new CtlWiz0060();
			this._Wiz9990 = new CtlWiz9990();
			this._btnCancel = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._btnNext);
			this.panel1.Controls.Add(this._btnBack);
			this.panel1.Controls.Add(this._btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 459);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(664, 47);
			this.panel1.TabIndex = 8;
			// 
			// _btnNext
			// 
			this._btnNext.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnNext.Location = new System.Drawing.Point(412, 10);
			this._btnNext.Name = "_btnNext";
			this._btnNext.Size = new System.Drawing.Size(98, 27);
			this._btnNext.TabIndex = 1;
			this._btnNext.Text = "次へ >";
			this._btnNext.Click += new System.EventHandler(this._btnNext_Click);
			// 
			// _btnBack
			// 
			this._btnBack.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnBack.Location = new System.Drawing.Point(314, 10);
			this._btnBack.Name = "_btnBack";
			this._btnBack.Size = new System.Drawing.Size(98, 27);
			this._btnBack.TabIndex = 0;
			this._btnBack.Text = "< 戻る";
			this._btnBack.Click += new System.EventHandler(this._btnBack_Click);
			// 
			// _Wiz0010
			// 
			this._Wiz0010.Location = new System.Drawing.Point(0, 0);
			this._Wiz0010.Name = "_Wiz0010";
			this._Wiz0010.Size = new System.Drawing.Size(560, 27);
			this._Wiz0010.TabIndex = 0;
			// 
			// _Wiz0020
			// 
			this._Wiz0020.Location = new System.Drawing.Point(0, 27);
			this._Wiz0020.Name = "_Wiz0020";
			this._Wiz0020.Size = new System.Drawing.Size(441, 26);
			this._Wiz0020.TabIndex = 1;
			// 
			// _Wiz0030
			// 
			this._Wiz0030.Location = new System.Drawing.Point(0, 53);
			this._Wiz0030.Name = "_Wiz0030";
			this._Wiz0030.Size = new System.Drawing.Size(385, 27);
			this._Wiz0030.TabIndex = 2;
			// 
			// _Wiz0041
			// 
			this._Wiz0041.Location = new System.Drawing.Point(0, 80);
			this._Wiz0041.Name = "_Wiz0041";
			this._Wiz0041.Size = new System.Drawing.Size(357, 27);
			this._Wiz0041.TabIndex = 3;
			// 
			// _Wiz0042
			// 
			this._Wiz0042.Location = new System.Drawing.Point(0, 107);
			this._Wiz0042.Name = "_Wiz0042";
			this._Wiz0042.Size = new System.Drawing.Size(651, 33);
			this._Wiz0042.TabIndex = 4;
			// 
			// _Wiz0050
			// 
			this._Wiz0050.Location = new System.Drawing.Point(0, 140);
			this._Wiz0050.Name = "_Wiz0050";
			this._Wiz0050.Size = new System.Drawing.Size(427, 27);
			this._Wiz0050.TabIndex = 5;
			// 
			// _Wiz0060
			// 
			this._Wiz0060.Location = new System.Drawing.Point(0, 167);
			this._Wiz0060.Name = "_Wiz0060";
			this._Wiz0060.Size = new System.Drawing.Size(266, 33);
			this._Wiz0060.TabIndex = 6;
			// 
			// _Wiz9990
			// 
			this._Wiz9990.Location = new System.Drawing.Point(7, 293);
			this._Wiz9990.Name = "_Wiz9990";
			this._Wiz9990.Size = new System.Drawing.Size(329, 27);
			this._Wiz9990.TabIndex = 7;
			this._Wiz9990.OnPreview += new PreviewEventHandler(this._Wiz9990_OnPreview);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(552, 10);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(98, 27);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// FrmWizStart
			// 
			this.AcceptButton = this._btnNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(664, 506);
			this.ControlBox = false;
			this.Controls.Add(this._Wiz9990);
			this.Controls.Add(this._Wiz0060);
			this.Controls.Add(this._Wiz0050);
			this.Controls.Add(this._Wiz0042);
			this.Controls.Add(this._Wiz0041);
			this.Controls.Add(this._Wiz0030);
			this.Controls.Add(this._Wiz0020);
			this.Controls.Add(this._Wiz0010);
			this.Controls.Add(this.panel1);
			this.Name = "FrmWizStart";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "メタデータ簡易入力ウィザード";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmWizStart_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ResetNaviButton()
		{
			// With eight pages, index 0 disables Back, index 7 shows Finish, and indexes 1 to 6
			// enable both and show Next. Next stays enabled on every page; input is checked in the
			// click handler instead.
			int curFormIndex = this.CurFormIndex;
			if(curFormIndex == 0)
			{
				this.EnableBack = false;
				this.EnableNext = true;
				this.NextButton = FrmWizStart.NextButtonType.Next;
			}
			else if (curFormIndex == _arrCtl.Count - 1)
			{
				this.EnableBack = true;
				this.EnableNext = true;
				this.NextButton = FrmWizStart.NextButtonType.Finish;
			}
			else
			{
				this.EnableBack = true;
				this.EnableNext = true;
				this.NextButton = FrmWizStart.NextButtonType.Next;
			}
		}

		/// <summary>
		/// The last saved name and folder are read from XRegistry under this form. A non-empty file
		/// ID on the _Wiz0020 page replaces the remembered name. Returns whether the file was written.
		/// </summary>
		private bool XmlWrite()
		{
			XRegistry xreg = new XRegistry();
			string File_key = "XmlWrite_File";
			string Folder_key = "XmlWrite_Folder";
			string fileSaveName = xreg.GetValueString(this, File_key);

			// プログラム内で指定したファイル名を設定
			if(_Wiz0020.textBox1.Text.Length > 0) 
			{
				fileSaveName = _Wiz0020.textBox1.Text;
			}
			string SaveFoldeName = xreg.GetValueString(this, Folder_key);
			// OverwritePrompt asks before replacing an existing file, and RestoreDirectory
			// restores the current directory after the dialog closes.
			SaveFileDialog SaveDialog = new SaveFileDialog();

			SaveDialog.DefaultExt = "xml";
			SaveDialog.FileName = fileSaveName;
			SaveDialog.InitialDirectory = SaveFoldeName;
			SaveDialog.Filter ="xmlファイル(*.xml)|*.xml|全ファイル|*.*";
			SaveDialog.OverwritePrompt=true;
			SaveDialog.RestoreDirectory = true;

			DialogResult saveResult = SaveDialog.ShowDialog(this);

			if (saveResult == DialogResult.OK && SaveDialog.FileName.Length >0)
			{
				// The file is truncated (append is false) and written as UTF-8. The writer is
				// closed before the chosen name and folder are stored for the next run.
				StreamWriter writer = new StreamWriter(SaveDialog.FileName, false, System.Text.Encoding.UTF8);
				XmlWrite(writer);
				writer.Close();
				System.IO.FileInfo fi = new System.IO.FileInfo(SaveDialog.FileName);
				// The chosen path is split into Name and DirectoryName. The next dialog then opens
				// in the same folder with the same name, unless a file ID typed on _Wiz0020
				// replaces the name.
				xreg.SetValue(this, File_key, fi.Name);
				xreg.SetValue(this, Folder_key, fi.DirectoryName);
				return true;
			}
			return false;
		}

		private void XmlWrite(TextWriter tw)
		{
			// Writes one Metadata root element. Most elements appear only when their source
			// control has text. mdLang, mdChar, mdHrLv, mdContact with its role, mdDateSt,
			// mdStanName, mdStanVer, mdExtInfo, dataIdInfo and distInfo are always written,
			// possibly empty.
			XmlTextWriter XmlWriter = new XmlTextWriter(tw);
			XmlWriter.Formatting = Formatting.Indented;
			XmlWriter.WriteStartDocument();
			XmlWriter.WriteStartElement("Metadata");
			XmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			XmlWriter.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "JMP20_prototype_shortTag.xsd");
			if(_Wiz0020.textBox1.Text.Length > 0) 
			{
				XmlWriter.WriteElementString("mdFileID", _Wiz0020.textBox1.Text);
			}
			XmlWriter.WriteElementString("mdLang", "ja");
			XmlWriter.WriteStartElement("mdChar");
			XmlWriter.WriteElementString("MD_CharacterSetCode_CodeList", "shiftJIS");
			XmlWriter.WriteEndElement();
			if(_Wiz0020.textBox2.Text.Length > 0) 
			{
				XmlWriter.WriteElementString("mdParentID", _Wiz0020.textBox2.Text);
			}
			XmlWriter.WriteStartElement("mdHrLv");
			XmlWriter.WriteElementString("MD_ScopeCode_CodeList", "dataset");
			XmlWriter.WriteEndElement();

			// RP連絡先情報
			XmlWriter.WriteStartElement("mdContact");
			if(_Wiz0030.textBox1.Text.Length > 0) 
			{
				XmlWriter.WriteElementString("rpIndName", _Wiz0030.textBox1.Text);
			}
			if(_Wiz0030.textBox2.Text.Length > 0) 
			{
				XmlWriter.WriteElementString("rpOrgName", _Wiz0030.textBox2.Text);
			}
			if(_Wiz0030.textBox4.Text.Length > 0) 
			{
				XmlWriter.WriteElementString("rpPosName", _Wiz0030.textBox4.Text);
			}
			// 連絡先
			string Voice			= _Wiz0030.textBox6.Text;
			string FaxNum			= _Wiz0030.textBox8.Text;
			string DelPoint			= _Wiz0030.textBox5.Text;
			string City				= _Wiz0030.comboBox2.Text;
			string AdminArea		= _Wiz0030.comboBox1.Text;
			string PostCode			= _Wiz0030.mask1.Value.ToString();
			string CountryCode		= "ja";
			string EMailAdd			= _Wiz0030.textBox7.Text;
			string OrLinkage		= _Wiz0030.textBox10.Text;
			string OrDesc			= _Wiz0030.textBox11.Text;
			string CntHours			= _Wiz0030.textBox9.Text;
			string CntInstr			= _Wiz0030.textBox12.Text;
			// rpCntInfo is opened only when at least one contact field has text, so an empty
			// contact section produces no empty wrapper. Each sub-element below applies the same
			// test to its own subset of fields.
			if(Voice.Length > 0 || FaxNum.Length > 0 || 
				DelPoint.Length > 0 || City.Length > 0 || AdminArea.Length > 0 ||
				PostCode.Length > 0 || EMailAdd.Length > 0 || OrLinkage.Length > 0 ||
				OrDesc.Length > 0 || CntHours.Length > 0 || CntInstr.Length > 0)
			{

				XmlWriter.WriteStartElement("rpCntInfo");
				if(Voice.Length > 0 || FaxNum.Length > 0)
				{
					XmlWriter.WriteStartElement("cntPhone");
					if(Voice.Length > 0)
					{
						XmlWriter.WriteElementString("voiceNum", Voice);
					}
					if(FaxNum.Length > 0)
					{
						XmlWriter.WriteElementString("faxNum", FaxNum);
					}
					XmlWriter.WriteEndElement();
				}
				if(DelPoint.Length > 0 || City.Length > 0 || AdminArea.Length > 0 ||
					PostCode.Length > 0 || EMailAdd.Length > 0)
				{
					XmlWriter.WriteStartElement("cntAddress");
					if(DelPoint.Length > 0)
					{
						XmlWriter.WriteElementString("delPoint", DelPoint);
					}
					if(City.Length > 0)
					{
						XmlWriter.WriteElementString("city", City);
					}
					if(AdminArea.Length > 0)
					{
						XmlWriter.WriteElementString("adminArea", AdminArea);
					}
					if(PostCode.Length > 0)
					{
						XmlWriter.WriteElementString("postCode", PostCode);
					}
					// CountryCode is fixed to ja, so this test always passes and country is
					// written whenever cntAddress is. Note that eMailAdd is placed inside
					// cntAddress.
					if(CountryCode.Length > 0)
					{
						XmlWriter.WriteStartElement("country");
						XmlWriter.WriteElementString("CI_CountryCode_CodeList", CountryCode);
						XmlWriter.WriteEndElement();
					}
					if(EMailAdd.Length > 0)
					{
						XmlWriter.WriteElementString("eMailAdd", EMailAdd);
					}
					XmlWriter.WriteEndElement();
				}
				// Once either field has text, linkage is always written. A description with no
				// link therefore gives an empty linkage element next to orDesc.
				if(OrDesc.Length > 0 || OrLinkage.Length > 0)
				{
					XmlWriter.WriteStartElement("cntOnlineRes");
					XmlWriter.WriteElementString("linkage", OrLinkage);
					if(OrDesc.Length > 0) 
					{
						XmlWriter.WriteElementString("orDesc", OrDesc);
					}
					XmlWriter.WriteEndElement();
				}
				if(CntHours.Length > 0)
				{
					XmlWriter.WriteElementString("cntHours", CntHours);
				}
				if(CntInstr.Length > 0)
				{
					XmlWriter.WriteElementString("cntInstr", CntInstr);
				}
				XmlWriter.WriteEndElement();

			}
			XmlWriter.WriteStartElement("role");
			XmlWriter.WriteElementString("CI_RoleCode_CodeList", "resourceProvider");
			XmlWriter.WriteEndElement();
			// The call before this one closes role, and this one closes mdContact. mdContact is
			// therefore always present with at least the resourceProvider role.
			XmlWriter.WriteEndElement();

			// Dates are written as a four-digit year, month and day joined by hyphens.
			XmlWriter.WriteElementString("mdDateSt", _Wiz0020.dateTimePicker1.Value.ToString("yyyy-MM-dd"));
			XmlWriter.WriteElementString("mdStanName", "Japan Metadata Profile");
			XmlWriter.WriteElementString("mdStanVer", "2.0");

			// メタデータの補足情報
			XmlWriter.WriteStartElement("mdExtInfo");
			if(_Wiz0050.textBox5.Text.Length > 0 ||
				_Wiz0050.textBox7.Text.Length > 0)
			{

				// As in cntOnlineRes, linkage is written even when empty as soon as either field
				// has text.
				XmlWriter.WriteStartElement("extOnRes");
				XmlWriter.WriteElementString("linkage", _Wiz0050.textBox5.Text);
				if(_Wiz0050.textBox7.Text.Length > 0)
				{
					XmlWriter.WriteElementString("orDesc", _Wiz0050.textBox7.Text);
				}
				XmlWriter.WriteEndElement();
			}
			// mdExtInfo is closed even when extOnRes was skipped, which leaves an empty element.
			XmlWriter.WriteEndElement();

			XmlWriter.WriteStartElement("dataIdInfo");
			XmlWriter.WriteStartElement("idCitation");
			// Title, reference date, abstract and topic category are written without a length
			// check, so empty inputs give empty elements.
			XmlWriter.WriteElementString("resTitle", _Wiz0041.textBox4.Text);
			XmlWriter.WriteElementString("resRefDate", _Wiz0041.dateTimePicker1.Value.ToString("yyyy-MM-dd"));
			XmlWriter.WriteEndElement();
			XmlWriter.WriteElementString("idAbs", _Wiz0041.textBox2.Text);

			if(_Wiz0042.textBox1.Text.Length > 0 ||
				_Wiz0042.textBox2.Text.Length > 0)
			{
				XmlWriter.WriteStartElement("graphOver");
				if(_Wiz0042.textBox1.Text.Length > 0) 
				{
					XmlWriter.WriteElementString("bgFileName", _Wiz0042.textBox1.Text);
				}
				if(_Wiz0042.textBox2.Text.Length > 0) 
				{
					XmlWriter.WriteElementString("bgFileDesc", _Wiz0042.textBox2.Text);
				}
				XmlWriter.WriteEndElement();
			}

			if(_Wiz0042.textBox4.Text.Length > 0) 
			{
				XmlWriter.WriteStartElement("descKeys");
				XmlWriter.WriteElementString("keyword", _Wiz0042.textBox4.Text);
				XmlWriter.WriteEndElement();
			}
			if(_Wiz0041.textBox3.Text.Length > 0) 
			{
				XmlWriter.WriteStartElement("resConst");
				XmlWriter.WriteElementString("useLimit", _Wiz0041.textBox3.Text);
				XmlWriter.WriteEndElement();
			}
			if(_Wiz0041.comboBox2.Text.Length > 0)
			{
				XmlWriter.WriteStartElement("spatRpType");
				XmlWriter.WriteElementString("MD_SpatialRepresentationTypeCode_CodeList", _Wiz0041.comboBox2.Text);
				XmlWriter.WriteEndElement();
			}
			if (_Wiz0041.textBox1.Text.Length > 0) {
				XmlWriter.WriteStartElement("dataScale");
				XmlWriter.WriteStartElement("equScale");
				XmlWriter.WriteElementString("rfDenom", _Wiz0041.textBox1.Text);
				XmlWriter.WriteEndElement();
				XmlWriter.WriteEndElement();
			}
			XmlWriter.WriteElementString("dataLang", "ja");
			XmlWriter.WriteStartElement("dataChar");
			XmlWriter.WriteElementString("MD_CharacterSetCode_CodeList", "shiftJIS");
			XmlWriter.WriteEndElement();
			XmlWriter.WriteStartElement("tpCat");
			XmlWriter.WriteElementString("MD_TopicCategoryCode_CodeList", _Wiz0041.comboBox1.Text);
			XmlWriter.WriteEndElement();
			if (_Wiz0042.textBox3.Text.Length > 0) 
			{
				XmlWriter.WriteStartElement("dataExt");
				XmlWriter.WriteElementString("exDesc", _Wiz0042.textBox3.Text);
				XmlWriter.WriteEndElement();
			}
			XmlWriter.WriteEndElement();

			XmlWriter.WriteStartElement("distInfo");
			if(_Wiz0050.comboBox2.Text.Length > 0 || _Wiz0050.textBox1.Text.Length > 0)
			{
				// formatName and formatVer are both written when either one has text, so one of
				// them may be empty.
				XmlWriter.WriteStartElement("distFormat");
				XmlWriter.WriteElementString("formatName", _Wiz0050.comboBox2.Text);
				XmlWriter.WriteElementString("formatVer", _Wiz0050.textBox1.Text);
				XmlWriter.WriteEndElement();
			}
			XmlWriter.WriteEndElement();

			XmlWriter.WriteEndElement();
			XmlWriter.WriteEndDocument();
		}

		private void FrmWizStart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void _btnBack_Click(object sender, System.EventArgs e)
		{
			// Back is disabled at index 0. If the decrement still reached -1, the setter would
			// ignore it.
			this.CurFormIndex --;
		}

		private void _btnNext_Click(object sender, System.EventArgs e)
		{
			ICtlWizForm curCtl;
			switch(this.NextButton) 
			{
					// ウィザードを終了する
				case FrmWizStart.NextButtonType.Finish:
					// A page that does not implement ICtlWizForm yields null here, so neither
					// Finish nor Next does anything on it.
					curCtl = this._arrCtl[this.CurFormIndex] as ICtlWizForm;
					if(curCtl != null && curCtl.IsInputDataOK()) 
					{
						// メタデータ生成
						// The form closes with OK only when XmlWrite wrote the file; a cancelled
						// save dialog leaves the wizard open.
						if(this.XmlWrite())
						{
							this.DialogResult = DialogResult.OK;
							this.Close();
						}
					}
					break;
					// 次へ進む
				default:
					curCtl = this._arrCtl[this.CurFormIndex] as ICtlWizForm;
					if(curCtl != null && curCtl.IsInputDataOK()) 
					{
						// Moving forward requires the current page's IsInputDataOK to return true;
						// moving back needs no check.
						this.CurFormIndex ++;
					}
					break;
			}
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			// Escape also triggers this button because it is the form's CancelButton.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void _Wiz9990_OnPreview(object sender, System.EventArgs e)
		{
			// The preview runs the same XmlWrite body as saving but writes into memory, so no file
			// or registry value is touched.
			StringWriter stringWriter = new StringWriter();

			this.XmlWrite(stringWriter);

			StringCollection strCol = new StringCollection();
			StringReader strReader  = new StringReader(stringWriter.ToString());
			string buffer;
			// The text is split into lines because TextBox.Lines takes an array. ReadLine strips
			// the line breaks, and the text box joins the lines with its own.
			while((buffer = strReader.ReadLine()) != null)
			{
				strCol.Add(buffer);
			}
			string[] strs = new string[strCol.Count];
			strCol.CopyTo(strs, 0);

			FrmPreview dlg = new FrmPreview();
			dlg.textBox1.Lines = strs;
			dlg.ShowDialog(this);
			// ShowDialog blocks until the preview closes. The dialog is disposed explicitly
			// because a modally shown form is not disposed when it closes.
			dlg.Dispose();
		}
	}
}
