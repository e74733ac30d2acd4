/*
 * Dialog that edits two save settings of an EmeDoc: the encoding and the DTD text. The constructor
 * fills the controls from the document, and only the OK click handler writes them back, so Cancel
 * or closing the window leaves the document unchanged. The encoding travels as its WebName string
 * in a drop-down list and is turned back into an Encoding on OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace eMetaEdit
{
	/// <summary>
	/// Edits the document's save settings: the encoding of the saved file and the system id of
	/// its DOCTYPE. OK writes both back to the document; Cancel leaves it as it was.
	/// </summary>
	public class frmOption : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _cbxEncoding;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _txtDtd;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Button _btnCancel;

		/// <summary>
		/// Document that receives the settings on OK; it is set once in the constructor.
		/// </summary>
		private EmeDoc _doc = null;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmOption( EmeDoc doc )
		{
			InitializeComponent();

			_doc = doc;
			// An encoding that is not in the list is added, so the current setting is always shown.
			string sName = doc.Encoding.WebName;
			if( !_cbxEncoding.Items.Contains( sName ) )
			{
				_cbxEncoding.Items.Add( sName );
			}
			// This follows the Add because, in a DropDownList, setting SelectedItem to an unlisted
			// string would leave nothing selected.
			_cbxEncoding.SelectedItem = sName;
			_txtDtd.Text = doc.DTD;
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
			this._cbxEncoding = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this._txtDtd = new System.Windows.Forms.TextBox();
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
			this.label1.Text = "エンコーディング";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _cbxEncoding
			// 
			this._cbxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbxEncoding.Items.AddRange(new object[] {
															  "utf-8",
															  "shift_jis",
															  "euc-jp",
															  "utf-16"});
			this._cbxEncoding.Location = new System.Drawing.Point(136, 8);
			this._cbxEncoding.Name = "_cbxEncoding";
			this._cbxEncoding.Size = new System.Drawing.Size(160, 23);
			this._cbxEncoding.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "DTD";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _txtDtd
			// 
			this._txtDtd.Location = new System.Drawing.Point(136, 40);
			this._txtDtd.Name = "_txtDtd";
			this._txtDtd.Size = new System.Drawing.Size(336, 22);
			this._txtDtd.TabIndex = 3;
			this._txtDtd.Text = "";
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(288, 80);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(88, 23);
			this._btnOk.TabIndex = 4;
			this._btnOk.Text = "OK";
			this._btnOk.Click += new System.EventHandler(this._btnOk_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(384, 80);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(88, 23);
			this._btnCancel.TabIndex = 5;
			this._btnCancel.Text = "キャンセル";
			// 
			// frmOption
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 112);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._btnCancel,
																		  this._btnOk,
																		  this._txtDtd,
																		  this.label2,
																		  this._cbxEncoding,
																		  this.label1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOption";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.ResumeLayout(false);

		}
		#endregion

		private void _btnOk_Click(object sender, System.EventArgs e)
		{
			// The WebName round-trips through GetEncoding, so "shift_jis" gives back the Shift-JIS
			// encoding. The cast relies on an item being selected, which the constructor arranges.
			_doc.Encoding = Encoding.GetEncoding( (string)_cbxEncoding.SelectedItem );
			// The DTD text is stored as typed, without trimming; an empty box stores an empty
			// string.
			_doc.DTD = _txtDtd.Text;
		}
	}
}
