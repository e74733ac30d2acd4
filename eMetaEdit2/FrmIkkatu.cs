/*
 * Edits one XML element across a folder of XML files at once. Choosing a folder loads every file
 * into _items, and the first loaded file becomes the reference whose element paths fill the path
 * combo. Picking a path builds a grid with one row per file, showing the element's current text
 * and an editable new value. Apply writes ticked rows into the documents in memory, and Save
 * writes every document to a chosen output folder. Grid row i and _items[i] must stay in step, and
 * the chain from the XmlFiles setter through Init and both combo handlers to InitGrid keeps them
 * so.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Tky2JgdX;

namespace eMetaEdit2
{
	/// <summary>
	/// FrmIkkatu の概要の説明です。
	/// </summary>
	public class FrmIkkatu : System.Windows.Forms.Form
	{
		//------------------------------------------------------------------------

		private const int COLUMN_CURRENT = 0;
		/// <summary>
		/// Columns 0 and 1 of the three-column sheet hold the current and new text; column 2,
		/// reached by its literal index, is the tick column.
		/// </summary>
		private const int COLUMN_VALUE = 1;

		/// <summary>
		/// Hosts _sheet0 as its only sheet, with tabs hidden.
		/// </summary>
		private GrapeCity.Win.ElTabelle.WorkBook _wb;

		/// <summary>
		/// Files that loaded, in the order Directory.GetFiles returned them. Index i is also grid
		/// row i, which Apply relies on to find a row's file.
		/// </summary>
		private ArrayList _items = new ArrayList();

		/// <summary>
		/// Starts empty, so a form that never got a folder has no items and no rows.
		/// </summary>
		private string[] _XmlFiles = new string[0];

		private string[] XmlFiles
		{
			get { return _XmlFiles; }
			set
			{
				_XmlFiles = value;
				// Assigning a file list reloads every item and refills the reference combo, which
				// cascades into the path list and the grid.
				Init();
			}
		}

		//------------------------------------------------------------------------

		private void Init()
		{
			// The previous folder's items are dropped here, so edits that were applied but not
			// saved are lost.
			_items.Clear();

			for ( int i=0; i<XmlFiles.Length; i++ )
			{
				XmlFileItem xfi = new XmlFileItem();

				try
				{
					xfi.Load( XmlFiles[i] );
					_items.Add( xfi );
				}
				catch ( Exception ex )
				{
					// A file that fails to load is reported and left out of _items, so neither
					// combo lists it.
					MessageBox.Show( this, ex.Message, XmlFiles[i], MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}

			_cbxSelectXml.Items.Clear();
			_cbxSelectXml.Items.AddRange( (object[])_items.ToArray(typeof(XmlFileItem)) );
			// The combo shows each item's Name, the same text InitGrid uses as the row caption.
			_cbxSelectXml.DisplayMember = "Name";

			if ( _cbxSelectXml.Items.Count > 0 )
			{
				// Setting the index fires SelectedIndexChanged, which fills the path list and,
				// through it, builds the grid.
				_cbxSelectXml.SelectedIndex = 0;
			}
			else
			{
				// Without a loaded file the path list and the grid of the last folder are cleared.
				_cbxPath.Items.Clear();
				_sheet0.MaxRows = 0;
			}
		}

		//========================================================================

		private System.Windows.Forms.FolderBrowserDialog folderBrowser;

		/// <summary>
		/// Registry value that remembers the last source folder; it is read back to preselect the
		/// dialog.
		/// </summary>
		const string _sRegKey_Folder = "Folder";
		
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnuSelectFolder;
		private System.Windows.Forms.Panel panel2;

		//========================================================================

		private void mnuSelectFolder_Click(object sender, System.EventArgs e)
		{
			DoFolderSelect();
		}

		/// <summary>
		/// フォルダを指定する
		/// </summary>
		/// <returns></returns>
		private DialogResult DoFolderSelect()
		{
			//------------------------------------------
			folderBrowser.SelectedPath = AppX.GetRegistry( this, _sRegKey_Folder );

			// Cancel leaves the current files and grid as they were. The result is returned so the
			// Load handler can close the form.
			DialogResult ret = folderBrowser.ShowDialog();
			if ( ret == DialogResult.OK )
			{
				//------------------------------------------
				AppX.WriteRegistry( this, _sRegKey_Folder, folderBrowser.SelectedPath );

				//------------------------------------------
				string[] files = Directory.GetFiles( folderBrowser.SelectedPath, "*.xml" );

				// Assigning through the property runs Init.
				XmlFiles = files;
			}

			return ret;
		}
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cbxSelectXml;

		private void _cbxSelectXml_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is -1 when the combo's items have just been cleared.
			if ( _cbxSelectXml.SelectedIndex < 0 ) return;

			XmlFileItem xfi = _cbxSelectXml.SelectedItem as XmlFileItem;

			if ( xfi==null ) return;

			// Paths come from the reference file only, so other files may lack the chosen element.
			// InitGrid marks those rows.
			string[] paths = xfi.GetPath();

			_cbxPath.Items.Clear();
			_cbxPath.Items.AddRange( paths );

			if ( _cbxPath.Items.Count > 0 )
			{
				// This raises the path combo's SelectedIndexChanged, which rebuilds the grid.
				_cbxPath.SelectedIndex = 0;
			}
		}

		private System.Windows.Forms.ComboBox _cbxPath;
		private System.Windows.Forms.Label label2;

		//========================================================================

		private void _cbxPath_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitGrid();
		}

		/// <summary>
		/// Lays out the columns, then fills every row for the selected path. It runs on each path
		/// change and again after Apply.
		/// </summary>
		private void InitGrid()
		{
			if ( _cbxPath.SelectedIndex < 0 ) return;

			XmlFileItem xfi = _cbxSelectXml.SelectedItem as XmlFileItem;

			if ( xfi==null ) return;

			// The same path text is looked up in every file with GetElement.
			string path = _cbxPath.SelectedItem.ToString();

			GrapeCity.Win.ElTabelle.Sheet sheet = _sheet0;

			sheet.ColumnHeaders.AlignHorizontal = GrapeCity.Drawing.AlignHorizontal.Center;
			sheet.ColumnHeaders.AlignVertical = GrapeCity.Drawing.AlignVertical.Center;
			sheet.ColumnHeaders[COLUMN_CURRENT].Caption = "現在の値";
			sheet.ColumnHeaders[COLUMN_VALUE].Caption = "新しい値";

			// Autofit runs first so the width sum below reflects the content. Hidden columns are
			// skipped because they take no space.
			sheet.AutofitColumnWidth();
			int w = 0;

			for ( int i=0; i<sheet.Columns.Count; i++ )
			{
				if ( sheet.Columns[i].Hidden ) continue;

				w += sheet.Columns[i].Width;
			}

			// The row header, 150 wide from the designer, shares the sheet width and so counts
			// toward w.
			w += sheet.RowHeaders.Width;


			// Surplus width is split evenly between the two value columns. For example, a sheet
			// width of 707 with columns of 100, 120 and 40 plus a 150 row header gives w = 410, so
			// c = (297 + 220) / 2 = 258 for each column. The tick column keeps its autofit width.
			if ( w < sheet.Width )
			{
				int c = sheet.Width - w;
				c += sheet.Columns[COLUMN_CURRENT].Width + sheet.Columns[COLUMN_VALUE].Width;
				c /= 2;

				sheet.Columns[COLUMN_CURRENT].Width  = c;
				sheet.Columns[COLUMN_VALUE].Width = c;
			}

			// With Protect on, only unlocked cells accept input, so only the new-value column is
			// editable.
			sheet.Protect = true;
			// These column locks are defaults; the per-cell locks set in the loop below override
			// them row by row.
			sheet.Columns[COLUMN_CURRENT].Lock = true;
			sheet.Columns[COLUMN_VALUE].Lock = false;

			// There is one row per loaded file, and row i is read from _items[i].
			sheet.MaxRows = _items.Count;

			for ( int i=0; i<_items.Count; i++ )
			{
				//----------------------------------------------------

				sheet.RowHeaders.AlignHorizontal = GrapeCity.Drawing.AlignHorizontal.Left;
				sheet.RowHeaders.AlignVertical = GrapeCity.Drawing.AlignVertical.Center;
				sheet.RowHeaders[i].Caption = ((XmlFileItem)_items[i]).Name;



				XmlFileItem item = _items[i] as XmlFileItem;

				//----------------------------------------------------

				if ( xfi != null )
				{
					//----------------------------------------------------

					XmlElement e = item.GetElement(path);

					// A file without the element gets both cells locked. The bulk-fill and apply
					// handlers skip locked value cells, so such rows are never changed.
					if ( e == null )
					{
						sheet[COLUMN_CURRENT, i ].Text = "<ありません>";
						sheet[COLUMN_VALUE,i ].Text = "<処理されません>";

						sheet[COLUMN_CURRENT, i ].Lock = true;
						sheet[COLUMN_VALUE,i ].Lock = true;

						continue;
					}

					sheet[COLUMN_CURRENT, i ].Text = e.InnerText;
					// The new value starts empty on every rebuild, so typed but unapplied values
					// are discarded.
					sheet[COLUMN_VALUE,i ].Text = "";

					sheet[COLUMN_CURRENT, i ].Lock = true;
					sheet[COLUMN_VALUE,i ].Lock = false;
				}
				else
				{
					sheet[COLUMN_CURRENT, i ].Text = "" ;
					sheet[COLUMN_VALUE,i ].Text = "" ;

					sheet[COLUMN_CURRENT, i ].Lock = true;
					sheet[COLUMN_VALUE,i ].Lock = true;
				}
			}
		}

		private void _checkDo_CheckedChanged(object sender, System.EventArgs e)
		{
			// After InitGrid, MaxRows equals _items.Count. Rows without the element are ticked
			// too, but Apply skips them by their lock.
			int max = _sheet0.MaxRows;

			for ( int iRow=0; iRow<max; iRow++ )
			{
				// Column 2 holds the per-row tick as 1 or 0.
				_sheet0[2, iRow].Value = _checkDo.Checked ? 1 : 0;
			}
		}

		private void _btnrep_Click(object sender, System.EventArgs e)
		{
			// Copies the text box into every editable value cell, overwriting values typed per
			// row. Ticks are left unchanged.
			int max = _sheet0.MaxRows;

			for ( int iRow=0; iRow<max; iRow++ )
			{
				// A locked value cell marks a row without the element.
				if ( _sheet0[COLUMN_VALUE, iRow].Lock ) continue;
				_sheet0[COLUMN_VALUE, iRow].Text = _textRep.Text;
			}
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox _checkDo;
		private System.Windows.Forms.TextBox _textRep;
		private System.Windows.Forms.Button _btnrep;
		private System.Windows.Forms.ToolTip _toolTip;

		//========================================================================

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void _btnApp_Click(object sender, System.EventArgs e)
		{
			int max = _sheet0.MaxRows;

			for ( int iRow=0; iRow<max; iRow++ )
			{
				// The lock test comes before the tick read, so rows without the element are never
				// looked up.
				if ( _sheet0[COLUMN_VALUE, iRow].Lock ) continue;

				// Only ticked rows are applied.
				if ( (int)_sheet0[2,iRow].Value == 0 ) continue;

				// Every row uses the path currently selected in the combo.
				string path = _cbxPath.SelectedItem.ToString();

				// The row number is the item index because InitGrid built the rows from _items in
				// order.
				XmlFileItem xfi = (XmlFileItem)_items[iRow];

				XmlElement elem = xfi.GetElement(path);

				// This changes the document in memory only. Nothing reaches disk until Save.
				elem.InnerText = _sheet0[COLUMN_VALUE, iRow].Text;
			}

			// Rebuilding shows the applied text as the current value and clears the new-value
			// column.
			InitGrid();
		}

		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button _btnApp;
		private System.Windows.Forms.Button _btnSave;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.FolderBrowserDialog outputFolderBrowser;
		private GrapeCity.Win.ElTabelle.Sheet _sheet0;
		const string _sRegKey_OutputFolder = "OutputFolder";
		private System.ComponentModel.IContainer components;

		private void _btnSave_Click(object sender, System.EventArgs e)
		{
			//------------------------------------------
			outputFolderBrowser.SelectedPath = AppX.GetRegistry( this, _sRegKey_OutputFolder );

			if ( outputFolderBrowser.ShowDialog() == DialogResult.OK )
			{
				//------------------------------------------
				AppX.WriteRegistry( this, _sRegKey_OutputFolder, outputFolderBrowser.SelectedPath );

				// Each item receives the same DirectoryInfo and writes itself into it.
				DirectoryInfo di = new DirectoryInfo( outputFolderBrowser.SelectedPath );

				foreach ( XmlFileItem xfi in _items )
				{
					// Every loaded item is written, whether or not it was edited.
					xfi.Save( di );
				}
			}
		}

		private void FrmIkkatu_Load(object sender, System.EventArgs e)
		{
			// The form opens straight into folder selection and closes if it is cancelled.
			DialogResult ret = DoFolderSelect();

			// Closing from Load dismisses the form before the user works with it.
			if ( ret != DialogResult.OK )
			{
				Close();
			}
		}


		//========================================================================
		public FrmIkkatu()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing is true only on an explicit Dispose. The container holds the tooltip
			// created in InitializeComponent.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base form releases its own handle and controls in both cases.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmIkkatu));
			this._wb = new GrapeCity.Win.ElTabelle.WorkBook();
			this._sheet0 = new GrapeCity.Win.ElTabelle.Sheet();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuSelectFolder = new System.Windows.Forms.MenuItem();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._cbxSelectXml = new System.Windows.Forms.ComboBox();
			this._cbxPath = new System.Windows.Forms.ComboBox();
			this._checkDo = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this._btnrep = new System.Windows.Forms.Button();
			this._textRep = new System.Windows.Forms.TextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnSave = new System.Windows.Forms.Button();
			this._btnApp = new System.Windows.Forms.Button();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.outputFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this._wb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._sheet0)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// _wb
			// 
			this._wb.Controls.Add(this._sheet0);
			this._wb.Dock = System.Windows.Forms.DockStyle.Fill;
			this._wb.Location = new System.Drawing.Point(0, 96);
			this._wb.Name = "_wb";
			this._wb.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._wb.ShowTabs = false;
			this._wb.Size = new System.Drawing.Size(728, 347);
			this._wb.TabIndex = 2;
			// 
			// _sheet0
			// 
			this._sheet0.AllowClipboard = true;
			this._sheet0.Data = ((GrapeCity.Win.ElTabelle.SheetData)(resources.GetObject("_sheet0.Data")));
			this._sheet0.Location = new System.Drawing.Point(2, 2);
			this._sheet0.MaxColumns = 3;
			this._sheet0.MaxRows = 1;
			this._sheet0.Name = "_sheet0";
			this._sheet0.RowHeaders.AllowResize = false;
			this._sheet0.RowHeaders.CaptionFormat = "";
			this._sheet0.RowHeaders.Width = 150;
			this._sheet0.SelectableArea = GrapeCity.Views.ElTabelle.SelectableArea.Excel;
			this._sheet0.SelectionType = GrapeCity.Views.ElTabelle.SelectionType.WorkbookSheet;
			this._sheet0.Size = new System.Drawing.Size(707, 343);
			this._sheet0.TabIndex = 0;
			this._sheet0.Text = "_sheet0";
			// 
			// folderBrowser
			// 
			this.folderBrowser.Description = "変換元XMLファイルが格納されているフォルダの選択";
			this.folderBrowser.ShowNewFolderButton = false;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuSelectFolder});
			// 
			// mnuSelectFolder
			// 
			this.mnuSelectFolder.Index = 0;
			this.mnuSelectFolder.Text = "フォルダ指定...";
			this.mnuSelectFolder.Click += new System.EventHandler(this.mnuSelectFolder_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this._cbxSelectXml);
			this.panel2.Controls.Add(this._cbxPath);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(728, 56);
			this.panel2.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(160, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(552, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "XPath";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._toolTip.SetToolTip(this.label2, "変更の対象とするエレメントのXPath。");
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "基準のXML";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._toolTip.SetToolTip(this.label1, "XPathを生成する基準のXMLファイル。");
			// 
			// _cbxSelectXml
			// 
			this._cbxSelectXml.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxSelectXml.Location = new System.Drawing.Point(8, 24);
			this._cbxSelectXml.Name = "_cbxSelectXml";
			this._cbxSelectXml.Size = new System.Drawing.Size(136, 20);
			this._cbxSelectXml.TabIndex = 1;
			this._toolTip.SetToolTip(this._cbxSelectXml, "XPathを生成する基準のXMLファイル。");
			this._cbxSelectXml.SelectedIndexChanged += new System.EventHandler(this._cbxSelectXml_SelectedIndexChanged);
			// 
			// _cbxPath
			// 
			this._cbxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cbxPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxPath.Location = new System.Drawing.Point(160, 24);
			this._cbxPath.Name = "_cbxPath";
			this._cbxPath.Size = new System.Drawing.Size(552, 20);
			this._cbxPath.TabIndex = 3;
			this._toolTip.SetToolTip(this._cbxPath, "変更の対象とするエレメントのXPath。");
			this._cbxPath.SelectedIndexChanged += new System.EventHandler(this._cbxPath_SelectedIndexChanged);
			// 
			// _checkDo
			// 
			this._checkDo.Location = new System.Drawing.Point(256, 8);
			this._checkDo.Name = "_checkDo";
			this._checkDo.Size = new System.Drawing.Size(152, 24);
			this._checkDo.TabIndex = 2;
			this._checkDo.Text = "一括実行チェック";
			this._toolTip.SetToolTip(this._checkDo, "実行のチェックを一括して指定。");
			this._checkDo.CheckedChanged += new System.EventHandler(this._checkDo_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this._btnrep);
			this.panel1.Controls.Add(this._textRep);
			this.panel1.Controls.Add(this._checkDo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 56);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(728, 40);
			this.panel1.TabIndex = 1;
			// 
			// _btnrep
			// 
			this._btnrep.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this._btnrep.Location = new System.Drawing.Point(8, 8);
			this._btnrep.Name = "_btnrep";
			this._btnrep.Size = new System.Drawing.Size(136, 24);
			this._btnrep.TabIndex = 0;
			this._btnrep.Text = "一括変更[新しい値]:";
			this._btnrep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._toolTip.SetToolTip(this._btnrep, "新しい値を一括して指定。");
			this._btnrep.Click += new System.EventHandler(this._btnrep_Click);
			// 
			// _textRep
			// 
			this._textRep.Location = new System.Drawing.Point(144, 8);
			this._textRep.Name = "_textRep";
			this._textRep.Size = new System.Drawing.Size(96, 19);
			this._textRep.TabIndex = 1;
			this._textRep.Text = "";
			this._toolTip.SetToolTip(this._textRep, "新しい値を一括して指定。");
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this._btnCancel);
			this.panel3.Controls.Add(this._btnSave);
			this.panel3.Controls.Add(this._btnApp);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 443);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(728, 40);
			this.panel3.TabIndex = 3;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(624, 8);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(88, 23);
			this._btnCancel.TabIndex = 2;
			this._btnCancel.Text = "終了";
			this._toolTip.SetToolTip(this._btnCancel, "処理を終了します。");
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _btnSave
			// 
			this._btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSave.Location = new System.Drawing.Point(456, 8);
			this._btnSave.Name = "_btnSave";
			this._btnSave.Size = new System.Drawing.Size(88, 23);
			this._btnSave.TabIndex = 1;
			this._btnSave.Text = "保存...";
			this._toolTip.SetToolTip(this._btnSave, "全ファイルを保存します。");
			this._btnSave.Click += new System.EventHandler(this._btnSave_Click);
			// 
			// _btnApp
			// 
			this._btnApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnApp.Location = new System.Drawing.Point(352, 8);
			this._btnApp.Name = "_btnApp";
			this._btnApp.Size = new System.Drawing.Size(88, 23);
			this._btnApp.TabIndex = 0;
			this._btnApp.Text = "適用";
			this._toolTip.SetToolTip(this._btnApp, "現在の値を新しい値で書き換えます。");
			this._btnApp.Click += new System.EventHandler(this._btnApp_Click);
			// 
			// outputFolderBrowser
			// 
			this.outputFolderBrowser.Description = "変更されたXMLファイルを保存するフォルダ";
			// 
			// FrmIkkatu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(728, 483);
			this.Controls.Add(this._wb);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "FrmIkkatu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "一括変換";
			this.Load += new System.EventHandler(this.FrmIkkatu_Load);
			this._wb.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._sheet0)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
