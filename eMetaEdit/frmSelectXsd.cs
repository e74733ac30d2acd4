/*
 * Start-up dialog that picks a schema file. The drop-down list is filled from the document's
 * OpenXsdList with the first entry selected, and Browse adds a picked file if it is not already
 * listed. On OK a non-empty choice is passed to AddOpenXsdList before the dialog closes. With
 * nothing selected, OK closes as Cancel and the remembered list is left unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace eMetaEdit
{
	/// <summary>
	/// Picks the schema at start: from the remembered list (EmeDoc.OpenXsdList) or through a file
	/// dialog. OK adds the choice to the list; OK with nothing chosen returns Cancel.
	/// </summary>
	public class frmSelectXsd : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cbx;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// Document whose remembered list fills the combo box and which receives the choice on OK.
		/// </summary>
		private EmeDoc _doc = null;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 選択されたスキーマファイル名
		/// </summary>
		public string SelectFilename
		{
			// With the DropDownList style this is the selected item's text, or "" when nothing is
			// selected, for example when the remembered list is empty and nothing was browsed.
			get{ return _cbx.Text; }
		}

		public frmSelectXsd( EmeDoc doc )
		{
			InitializeComponent();

			_doc = doc;
			_cbx.Items.AddRange( doc.OpenXsdList );
			if( _cbx.Items.Count > 0 )
			{
				_cbx.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.label1 = new System.Windows.Forms.Label();
			this._cbx = new System.Windows.Forms.ComboBox();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "スキーマファイル";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _cbx
			// 
			this._cbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbx.Location = new System.Drawing.Point(8, 32);
			this._cbx.Name = "_cbx";
			this._cbx.Size = new System.Drawing.Size(400, 23);
			this._cbx.TabIndex = 1;
			// 
			// _btnBrowse
			// 
			this._btnBrowse.Location = new System.Drawing.Point(416, 32);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(56, 23);
			this._btnBrowse.TabIndex = 2;
			this._btnBrowse.Text = "参照...";
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(288, 72);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(88, 23);
			this._btnOk.TabIndex = 3;
			this._btnOk.Text = "OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(384, 72);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(88, 23);
			this._btnCancel.TabIndex = 4;
			this._btnCancel.Text = "キャンセル";
			// 
			// frmSelectXsd
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 104);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnCancel,
																		  this._btnOk,
																		  this._btnBrowse,
																		  this._cbx,
																		  this.label1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectXsd";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "スキーマの選択";
			this.ResumeLayout(false);

		}
		#endregion

		private void _btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fo = new OpenFileDialog();
			fo.Filter = "xsd(*.xsd)|*.xsd|すべてのファイル|*.*";
			if( fo.ShowDialog(this) == DialogResult.OK )
			{
				// Contains prevents a duplicate entry when the same file is browsed twice or is
				// already remembered.
				if( !_cbx.Items.Contains( fo.FileName ) )
				{
					_cbx.Items.Add( fo.FileName );
				}
				_cbx.SelectedItem = fo.FileName;
			}
		}

		/// <summary>
		/// The chosen name joins the remembered list; no name means no schema, as Cancel does.
		/// </summary>
		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			if( SelectFilename == "" )
			{
				this.DialogResult = DialogResult.Cancel;
				// Returning here skips AddOpenXsdList, so an empty name is never remembered.
				return;
			}
			_doc.AddOpenXsdList( SelectFilename );
		}
	}
}
