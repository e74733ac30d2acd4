/*
 * Loads a CSV through Csv2Xml, shows one sheet row per record, checks the XML built for each row
 * and writes rows out as XML files. Choosing a CSV replaces _csv2xml, resizes the sheet, clears
 * _hsLog and checks every row. Each check builds the row's XML, runs it through the stylesheet
 * named by MainDoc.XsltInputFileName when that file exists, validates the result and records
 * failures in _hsLog. Writing, for all rows or for one row from column 3, takes the output name
 * from column 0 and uses _hsLog to hold back failed rows. The output controls stay disabled until
 * a CSV with at least one record loads.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace eMetaEdit2
{
	//===============================================================================
	/// <summary>
	///		CSVをJMPXMLに変換する
	/// </summary>
	//===============================================================================
	public class FrmCsv2Xml : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry value name for the last output folder.
		/// </summary>
		private const string			REG_KEY_OUTPUT_FOLDER = "REG_KEY_OUTPUT_FOLDER";
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox _txtCSV;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _btnCSV;
		private System.Windows.Forms.OpenFileDialog _openFileDialogCSV;
		private System.Windows.Forms.GroupBox _groupOutput;
		private System.Windows.Forms.ToolTip toolTip1;
		private GrapeCity.Win.ElTabelle.WorkBook workBook1;
		private System.Windows.Forms.Button _btnAllFileName;
		private System.Windows.Forms.Button _btnAllValidate;
		private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog1;
		/// <summary>
		/// Column 0 holds the output file name, column 1 a check action, column 2 the log button
		/// and column 3 the single-row write action; row indexes match Csv2Xml record indexes and
		/// _hsLog keys.
		/// </summary>
		private GrapeCity.Win.ElTabelle.Sheet _sheet;
		/// <summary>
		/// Reads and writes the last output folder under REG_KEY_OUTPUT_FOLDER, with this form
		/// passed as the first argument.
		/// </summary>
		BZ.Tool.XRegistry		_Reg = new BZ.Tool.XRegistry();
		/// <summary>
		/// Keyed by row index and holds the XLoadXml result of a failed check.
		/// </summary>
		Hashtable				_hsLog = new Hashtable();
		/// <summary>
		/// Null until the first CSV loads; every control whose handler reads it sits inside
		/// _groupOutput, which stays disabled until a load gives at least one record.
		/// </summary>
		Csv2Xml					_csv2xml = null;

		//===============================================================================
		/// <summary>
		/// 		コンストラクタ
		/// </summary>
		//===============================================================================
		public FrmCsv2Xml()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The designer container also owns toolTip1, so disposing it releases the tooltips.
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
		//===============================================================================
		/// <summary>
		/// 		エラーメッセージ
		/// </summary>
		//===============================================================================
		private void ErrorMsgBox( string s )
		{
			MessageBox.Show(this, s, AppX.ProjectTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}
		//===============================================================================
		/// <summary>
		/// 		出力Gridの制御
		/// </summary>
		//===============================================================================
		void EnableOutputCtrl( bool bEnable )
		{
			// Hiding the sheet as well keeps the rows of an earlier CSV out of view when a later
			// CSV has no records.
			_groupOutput.Enabled = bEnable;
			_sheet.Visible		 = bEnable;
		}
		//===============================================================================
		/// <summary>
		/// 	XMLチェック
		/// </summary>
		//===============================================================================
		public bool ValidateXml( int index )
		{
			// Returns true only when the generated XML, or its transform output when a stylesheet
			// exists, passes validation.
			bool	bRet = false;
			string	xmlDataFileXslt = "CheckXslt.xml";
			string	xmlDataFileX = "Check.xml";
			string	s_file = AppX.StartupFolder + "\\" + xmlDataFileXslt;
			string	x_file = AppX.StartupFolder + "\\" + xmlDataFileX;

			// CreateXml builds the document for one CSV record; index is the same row index used
			// by the sheet and _hsLog.
			XmlDocument doc = _csv2xml.CreateXml( index );

			// Without the stylesheet file, the generated XML is checked as is.
			if( !File.Exists( MainDoc.XsltInputFileName )) {
				doc.Save( x_file );
			}
			else {
				// The saved copy in s_file, not doc itself, is the input to the transform, which
				// is why doc is saved before it is cleared.
				doc.Save( s_file );
				// Clear the document so the transform output replaces the generated XML instead of
				// being appended to it.
				doc.RemoveAll();
				BZ.XML.XXslTransform.Transform( s_file, MainDoc.XsltInputFileName, doc );
				// InsertAfter with a null reference puts the node first, so the saved file starts
				// with a UTF-8 declaration.
				XmlDeclaration xmldecl = doc.CreateXmlDeclaration( "1.0", System.Text.Encoding.UTF8.BodyName, null );
				doc.InsertAfter( xmldecl, null );
				doc.Save( x_file );
			}
			BZ.XML.XLoadXml xload = new BZ.XML.XLoadXml();
			xload.ValidateOnly( x_file );
			// MainDoc.CheckXml_ReCheckLog receives the result before Success is read below.
			MainDoc.CheckXml_ReCheckLog( xload );
			if( !xload.Success ) {
				// Only failed checks are stored. The log cell and the output buttons look up this
				// entry by row index.
				_hsLog[index] = xload;
				this.SetValidateError( index, true );
				bRet = false;
			}
			else {
				this.SetValidateError( index, false );
				bRet = true;
			}
			// Both files are deleted every time because every check reuses the same two names in
			// the startup folder. File.Delete does not throw when a file does not exist.
			File.Delete( x_file );
			File.Delete( s_file );
			return bRet;
		}
		#region Windows Form Designer generated code
		//===============================================================================
		/// <summary>
		/// 		Designerサポートに必要なメソッドです。コードエディタで変更しないでください。
		/// </summary>
		//===============================================================================
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmCsv2Xml));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._btnCSV = new System.Windows.Forms.Button();
			this._txtCSV = new System.Windows.Forms.TextBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._openFileDialogCSV = new System.Windows.Forms.OpenFileDialog();
			this._groupOutput = new System.Windows.Forms.GroupBox();
			this._btnAllValidate = new System.Windows.Forms.Button();
			this._btnAllFileName = new System.Windows.Forms.Button();
			this.workBook1 = new GrapeCity.Win.ElTabelle.WorkBook();
			this._sheet = new GrapeCity.Win.ElTabelle.Sheet();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.groupBox1.SuspendLayout();
			this._groupOutput.SuspendLayout();
			this.workBook1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._sheet)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this._btnCSV);
			this.groupBox1.Controls.Add(this._txtCSV);
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(572, 60);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "入力ファイル(CSV)";
			// 
			// _btnCSV
			// 
			this._btnCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCSV.Image = ((System.Drawing.Image)(resources.GetObject("_btnCSV.Image")));
			this._btnCSV.Location = new System.Drawing.Point(524, 24);
			this._btnCSV.Name = "_btnCSV";
			this._btnCSV.Size = new System.Drawing.Size(36, 23);
			this._btnCSV.TabIndex = 1;
			this._btnCSV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this._btnCSV, "CSVファイル読み込み後に出力オプションが指定できます。");
			this._btnCSV.Click += new System.EventHandler(this._btnCSV_Click);
			// 
			// _txtCSV
			// 
			this._txtCSV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._txtCSV.Location = new System.Drawing.Point(12, 24);
			this._txtCSV.Name = "_txtCSV";
			this._txtCSV.ReadOnly = true;
			this._txtCSV.Size = new System.Drawing.Size(504, 19);
			this._txtCSV.TabIndex = 0;
			this._txtCSV.TabStop = false;
			this._txtCSV.Text = "";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.Location = new System.Drawing.Point(436, 276);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(120, 23);
			this._btnOK.TabIndex = 2;
			this._btnOK.Text = "一括XML出力";
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(508, 404);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "終了";
			// 
			// _openFileDialogCSV
			// 
			this._openFileDialogCSV.Filter = "CSVファイル(*.CSV)|*.CSV|すべてのファイル|*.*";
			// 
			// _groupOutput
			// 
			this._groupOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._groupOutput.Controls.Add(this._btnAllValidate);
			this._groupOutput.Controls.Add(this.workBook1);
			this._groupOutput.Controls.Add(this._btnAllFileName);
			this._groupOutput.Controls.Add(this._btnOK);
			this._groupOutput.Enabled = false;
			this._groupOutput.Location = new System.Drawing.Point(16, 84);
			this._groupOutput.Name = "_groupOutput";
			this._groupOutput.Size = new System.Drawing.Size(572, 312);
			this._groupOutput.TabIndex = 1;
			this._groupOutput.TabStop = false;
			this._groupOutput.Text = "出力(XMLファイル)";
			// 
			// _btnAllValidate
			// 
			this._btnAllValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAllValidate.Location = new System.Drawing.Point(308, 276);
			this._btnAllValidate.Name = "_btnAllValidate";
			this._btnAllValidate.Size = new System.Drawing.Size(116, 23);
			this._btnAllValidate.TabIndex = 1;
			this._btnAllValidate.Text = "一括XMLチェック";
			this._btnAllValidate.Click += new System.EventHandler(this._btnAllValidate_Click);
			// 
			// _btnAllFileName
			// 
			this._btnAllFileName.Location = new System.Drawing.Point(12, 24);
			this._btnAllFileName.Name = "_btnAllFileName";
			this._btnAllFileName.Size = new System.Drawing.Size(156, 23);
			this._btnAllFileName.TabIndex = 0;
			this._btnAllFileName.Text = "一括出力先フォルダ指定";
			this.toolTip1.SetToolTip(this._btnAllFileName, "出力フォルダを指定して出力ファイル名を一括設定します。");
			this._btnAllFileName.Click += new System.EventHandler(this._btnAllFileName_Click);
			// 
			// workBook1
			// 
			this.workBook1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.workBook1.AutoCalculate = false;
			this.workBook1.Controls.Add(this._sheet);
			this.workBook1.Location = new System.Drawing.Point(12, 56);
			this.workBook1.Name = "workBook1";
			this.workBook1.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.workBook1.ShowTabs = false;
			this.workBook1.Size = new System.Drawing.Size(544, 208);
			this.workBook1.TabIndex = 3;
			// 
			// _sheet
			// 
			this._sheet.ColumnHeaders.CaptionFormat = "";
			this._sheet.ColumnHeaders.Height = 19;
			this._sheet.Data = ((GrapeCity.Win.ElTabelle.SheetData)(resources.GetObject("_sheet.Data")));
			this._sheet.Location = new System.Drawing.Point(2, 2);
			this._sheet.MaxColumns = 4;
			this._sheet.MaxRows = 1;
			this._sheet.Name = "_sheet";
			this._sheet.RowHeaders.Visible = false;
			this._sheet.RowHeaders.Width = 33;
			this._sheet.SelectionType = GrapeCity.Views.ElTabelle.SelectionType.Cell;
			this._sheet.Size = new System.Drawing.Size(523, 204);
			this._sheet.TabIndex = 0;
			this._sheet.Text = "sheet1";
			this._sheet.CellNotify += new GrapeCity.Views.ElTabelle.CellNotifyEventHandler(this._sheet_CellNotify);
			this._sheet.ValueChanged += new GrapeCity.Views.ElTabelle.ValueChangedEventHandler(this._sheet_ValueChanged);
			// 
			// _folderBrowserDialog1
			// 
			this._folderBrowserDialog1.Description = "出力先フォルダ名指定";
			this._folderBrowserDialog1.SelectedPath = "C:\\Documents and Settings\\dev\\デスクトップ";
			// 
			// FrmCsv2Xml
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(600, 438);
			this.ControlBox = false;
			this.Controls.Add(this._groupOutput);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this.groupBox1);
			this.MinimizeBox = false;
			this.Name = "FrmCsv2Xml";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CSVからXML(JMP2.0)へ変換";
			this.Load += new System.EventHandler(this.FrmCsv2Xml_Load);
			this.groupBox1.ResumeLayout(false);
			this._groupOutput.ResumeLayout(false);
			this.workBook1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._sheet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//===============================================================================
		/// <summary>
		/// 		フォームロード
		/// </summary>
		//===============================================================================
		private void FrmCsv2Xml_Load(object sender, System.EventArgs e)
		{
			// Hiding _btnAllValidate and column 1 leaves the automatic check in _btnCSV_Click as
			// the way rows get checked.
			this.EnableOutputCtrl( false );
			_btnAllValidate.Visible = false;
			_sheet.Columns[1].Hidden = true;
		}

		//===============================================================================
		/// <summary>
		/// 	受託ボタンクリック
		/// </summary>
		//===============================================================================
		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// Writes in two passes: the first confirms that every row has a name, the second
			// writes each row whose stored check did not fail. A failed write is reported and the
			// loop moves on to the next row.
			using( new BZ.Tool.XWaitCursor()) {
				try {
					if( MessageBox.Show(this, "一括してXMLファイルを出力します。", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) == DialogResult.OK) {
						// The record count is also the row count, because _btnCSV_Click sets
						// _sheet.MaxRows from it.
						Int32	nCount = _csv2xml.Count;
						for( int ii = 0; ii < nCount; ii ++ ) {
							// Every row must have a name before any file is written, so a missing
							// name stops the run with nothing written.
							string	outFileName = _sheet[0,ii].Text;
							if( outFileName == null || outFileName.Length < 1 ) {
								ErrorMsgBox( "出力ファイル名が指定されていません。" );
								return;
							}
						}
						//------------ XML一括生成 -------------
						for( int ii = 0; ii < nCount; ii ++ ) {
							string	outFileName = _sheet[0,ii].Text;
							try {
								BZ.XML.XLoadXml	xload = _hsLog[ii] as BZ.XML.XLoadXml;
								// Rows whose stored check failed are skipped without a message.
								// Rows with no entry are written.
								if( xload == null || xload.Success ) {
									_csv2xml.WriteFile( ii, outFileName );
								}
							}
							catch( System.Exception ex ) {
								string s = "'" + outFileName + "'の出力に失敗\r\n" + ex.Message;
								ErrorMsgBox( s );
							}
						}
					}
				}
				catch( System.Exception ex ) {
					// Catches errors from the name pass and the dialog; write errors are caught
					// per row inside the loop.
					MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}

		//===============================================================================
		/// <summary>
		/// 		CSVファイル指定ボタンクリック
		/// </summary>
		//===============================================================================
		private void _btnCSV_Click(object sender, System.EventArgs e)
		{
			// Seeding the dialog with the current path opens it at the last CSV.
			_openFileDialogCSV.FileName = _txtCSV.Text;
			if( _openFileDialogCSV.ShowDialog() == DialogResult.OK && _openFileDialogCSV.FileName.Length > 0 ) {
				Csv2Xml csv2xml = new Csv2Xml( _openFileDialogCSV.FileName );
				// The cursor is restored in finally, so it comes back even when LoadData returns
				// false, because the return still runs finally, or throws.
				Cursor c = this.Cursor;
				this.Cursor = Cursors.WaitCursor;
				try {
					// When loading fails, the loaded CSV, its name and the output controls keep their
					// previous state.
					if( !csv2xml.LoadData(true) )		return;
					_csv2xml = csv2xml;
					_txtCSV.Text= _openFileDialogCSV.FileName;
					// A CSV with no records still replaces _csv2xml and the shown name but
					// disables and hides the output controls.
					if( _csv2xml.Count < 1 ) {
						this.EnableOutputCtrl( false );
					}
					else {
						this.EnableOutputCtrl( true );
						// There is one sheet row per CSV record. Each row starts with a black log
						// button.
						_sheet.MaxRows = _csv2xml.Count;
						for( int ii = 0 ; ii < _sheet.MaxRows; ii ++ ) {
							_sheet.Rows[ii].Height = 25;
							SetValidateError( ii, false );
						}
						// The old log is cleared because its row indexes belong to the previous
						// CSV. DoAllValidate then fills it again.
						_hsLog.Clear();
						_sheet.AutofitColumnWidth();
						// Column 0 takes the width left after columns 2 and 3.
						_sheet.Columns[0].Width = _sheet.Width - (_sheet.Columns[2].Width + _sheet.Columns[3].Width );
						// Every row is checked now, so _hsLog and the red log buttons are ready
						// before any write.
						this.DoAllValidate();
					}
				}
				catch( System.Exception ex ) {
					MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				finally {
					this.Cursor = c;
				}
			}
		}

		/// <summary>
		/// Fills column 0 of every row with a path in the chosen folder, using the record's own
		/// file name from GetFileName when it has one.
		/// </summary>
		private void _btnAllFileName_Click(object sender, System.EventArgs e)
		{
			// The folder remembered in the registry preselects the dialog.
			_folderBrowserDialog1.SelectedPath = _Reg.GetValueString( this, REG_KEY_OUTPUT_FOLDER );
			if( _folderBrowserDialog1.ShowDialog() == DialogResult.OK ) {
				Int32		nCount = _sheet.Rows.Count;
				for( Int32 ii = 0 ; ii < nCount; ii ++ ) {
					string	filename = _csv2xml.GetFileName( ii );
					string	outfile = "";
					if( filename.Length < 1 ) {
						// A row without its own name gets a numbered name. For example, row 7 in
						// folder C:\out gives C:\out\EDIT00007.xml.
						outfile = _folderBrowserDialog1.SelectedPath + "\\EDIT" + ii.ToString("d5") + ".xml";
					}
					else {
						// A record name such as a.xml with folder C:\out gives C:\out\a.xml.
						outfile = _folderBrowserDialog1.SelectedPath + "\\" + filename;
					}
					_sheet[0, ii].Text = outfile;
				}
				// The chosen folder is stored so the next dialog opens there.
				_Reg.SetValue( this, REG_KEY_OUTPUT_FOLDER, _folderBrowserDialog1.SelectedPath );
			}
		}

		/// <summary>
		/// Handles clicks by column: 1 checks the row, 2 shows the row's failure log, and 3 writes
		/// the row to the name in column 0 after a confirmation. Any exception is shown as an error
		/// message.
		/// </summary>
		private void _sheet_CellNotify(object sender, GrapeCity.Views.ElTabelle.CellNotifyEventArgs e)
		{
			try {
				if( e.Name == "Click" ) {
					if( e.Position.Column == 1 ) {
						if( !ValidateXml( e.Position.Row )) {
							// ValidateXml has already turned the row's log button red and stored
							// the log for column 2.
							ErrorMsgBox( "XMLチェック処理でエラーが発生しました。" );
						}
					}
					else if( e.Position.Column == 2 ) {
						// Only rows whose check failed have an entry.
						if( _hsLog[e.Position.Row] == null ) {
							this.ErrorMsgBox( "XMLチェックのログはありません。" );
						}
						else {
							BZ.XML.XLoadXml	logX = (BZ.XML.XLoadXml)_hsLog[e.Position.Row];
							logX.ShowLog();
						}
					}
					else if( e.Position.Column == 3 ) {
						BZ.XML.XLoadXml	logX = _hsLog[e.Position.Row] as BZ.XML.XLoadXml;
						// The high bit of GetKeyState's result is set while a key is held. Holding
						// either of these keys lets a row whose last check failed be written
						// anyway.
						uint	bLShift = (uint)(BZ.Windows.API.GetKeyState((int)Keys.LShiftKey) & int.MinValue);
						uint	bRShift = (uint)(BZ.Windows.API.GetKeyState((int)Keys.RShiftKey) & int.MinValue);
						// The name test comes first, so a row without a name is refused even while
						// Shift is held.
						if( _sheet[0, e.Position.Row].Text == null || _sheet[0, e.Position.Row].Text.Length < 1 ) {
							this.ErrorMsgBox( "出力ファイル名を指定してください。" );
						}
						else if( bLShift == 0 && bRShift == 0 && logX != null && !logX.Success ) {
							this.ErrorMsgBox( "XMLチェックでエラーが発生しています。出力できません。" );
						}
						else {
							string	s = "ファイル '" + _sheet[0, e.Position.Row].Text + "' を出力します。";
							if( MessageBox.Show(this, s, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) == DialogResult.OK) {
								_csv2xml.WriteFile( e.Position.Row, _sheet[0, e.Position.Row].Text );
							}
						}
					}
				}
			}
			catch( System.Exception ex ) {
				this.ErrorMsgBox( ex.Message );
			}
		}
		/// <summary>
		/// XML検証エラーの表示設定
		/// </summary>
		void SetValidateError( int index, bool bError )
		{
			// A new editor is set on each call. The red caption marks a row whose check failed.
			GrapeCity.Win.Editors.ButtonEditor	editor = new GrapeCity.Win.Editors.ButtonEditor("表示...");
			editor.ForeColor = bError ? Color.Red : Color.Black;
			// Column 2 is the log column that _sheet_CellNotify opens on a click.
			this._sheet[2, index].Editor = editor;
		}
		//===============================================================================
		/// <summary>
		/// すべてのXMLファイルの検証実施
		/// </summary>
		//===============================================================================
		private void _btnAllValidate_Click(object sender, System.EventArgs e)
		{
			DoAllValidate();
		}
		//===============================================================================
		/// <summary>
		/// すべてのXMLファイルの検証実施
		/// </summary>
		//===============================================================================
		private void DoAllValidate()
		{
			// Uses _sheet.MaxRows, which _btnCSV_Click sets to the record count, so each record is
			// checked once.
			Int32	nCount = _sheet.MaxRows;
			Int32	nError = 0;
			for( int ii = 0; ii < nCount; ii ++ ) {
				// ValidateXml updates _hsLog and each row's log button as it runs; only the count
				// of failures is kept here.
				if( !this.ValidateXml( ii ) ) {
					nError ++;
				}
			}
			if( nError > 0 ) {
				// Failures are reported once as a count rather than per row.
				ErrorMsgBox( nError.ToString() + "個のXMLファイルでXMLチェックエラーがありました。" );
			}
		}

		/// <summary>
		/// Edits to column 0 need no handling here because the write handlers read the name from
		/// the cell when they run.
		/// </summary>
		private void _sheet_ValueChanged(object sender, GrapeCity.Views.ElTabelle.ValueChangedEventArgs e)
		{
		}
	}
}
